/*
 * Toggles the background-music option between "On" and "Off" when clicked. The new value is
 * written to the "bgm" entry through CsFileReadWrite and stored in CsOptionSetting.option.
 * SettingManager.BGMonoff is then shown or hidden to match. Start must run first, because it finds
 * those components by object name.
 */
using UnityEngine;

public class CsBGMOnOff : MonoBehaviour {

	private CsFileReadWrite csFileReadWrite;
	private CsOptionSetting csOptionSetting;
	private SettingManager settingManager;

	
	// Use this for initialization
	void Start () {

		csFileReadWrite = GameObject.Find ("Option").GetComponent<CsFileReadWrite>();
		csOptionSetting = GameObject.Find ("Option").GetComponent<CsOptionSetting>();
		settingManager = GameObject.Find ("SettingManager").GetComponent<SettingManager>();
		return;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonClick(){
		
		// Only the exact strings "On" and "Off" are handled, so any other stored value makes the
		// click do nothing.
		if(csOptionSetting.option.bgmonoff == "On"){
			csFileReadWrite.writeStringToFile ("Off", "bgm");
			
			csOptionSetting.option.bgmonoff = "Off";
			
			csOptionSetting.option.oneTimeCheckBGM = true;
			
			settingManager.BGMonoff.SetActive(false);	
		}
		else if(csOptionSetting.option.bgmonoff == "Off"){
			csFileReadWrite.writeStringToFile ("On", "bgm");
			
			csOptionSetting.option.bgmonoff = "On";
			
			settingManager.BGMonoff.SetActive(true);	
			
			csOptionSetting.option.oneTimeCheckBGM = true;
		}	
	}
}
