/*
 * Toggles the hit-effect option, stored as earthquakeonoff, between "On" and "Off" when clicked.
 * The new value is written to the "earthquake" entry through CsFileReadWrite and stored in
 * CsOptionSetting.option. SettingManager.Hitonoff is then shown or hidden to match.
 */
using UnityEngine;

public class CsHitOnOff : MonoBehaviour {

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
	
	void ButtonClick(){

		// Values other than "On" and "Off" match neither branch, so the click changes nothing.
		if(csOptionSetting.option.earthquakeonoff.Equals("On") == true){
			csFileReadWrite.writeStringToFile ("Off", "earthquake");
			
			csOptionSetting.option.earthquakeonoff = "Off";
			
			settingManager.Hitonoff.SetActive(false);
		}
		else if(csOptionSetting.option.earthquakeonoff.Equals("Off") == true){
			csFileReadWrite.writeStringToFile ("On", "earthquake");
			
			csOptionSetting.option.earthquakeonoff = "On";
			
			settingManager.Hitonoff.SetActive(true);	
		}	
	}
}
