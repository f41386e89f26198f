/*
 * Toggles sound effects between "On" and "Off" when clicked. The new value is saved to the "se"
 * entry and stored in CsOptionSetting.option. SettingManager.SEonoff is then shown or hidden to
 * match.
 */
using UnityEngine;

public class CsSEOnOff : MonoBehaviour {

	private CsFileReadWrite csFileReadWrite;	
	
	private CsOptionSetting csOptionSetting;
	private SettingManager settingManager;

	private CsMenuSoundSE csMenuSoundSE;



	// Use this for initialization
	void Start () {
		csFileReadWrite = GameObject.Find ("Option").GetComponent<CsFileReadWrite>();
		csOptionSetting = GameObject.Find ("Option").GetComponent<CsOptionSetting>();
		settingManager = GameObject.Find ("SettingManager").GetComponent<SettingManager>();

		// The sound manager is found by path, so the SoundManagerSE object must sit under "CCS".
		csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();

		return;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonClick(){
		
		if(csOptionSetting.option.seonoff == "On"){
			csFileReadWrite.writeStringToFile ("Off", "se");

			csOptionSetting.option.seonoff = "Off";
			
			settingManager.SEonoff.SetActive(false);	
		}
		else if(csOptionSetting.option.seonoff == "Off"){
			csFileReadWrite.writeStringToFile ("On", "se");
			
			csOptionSetting.option.seonoff = "On";
			
			// A click sound is played only when turning effects on, after seonoff has already been
			// set to "On".
			csMenuSoundSE.ClickOn();
			
			settingManager.SEonoff.SetActive(true);	
		}	
	}
}
