/*
 * Toggles vibration between "On" and "Off" when clicked. The new value goes to the "vibe" file
 * entry, to CsOptionSetting.option.vibrateonoff and to the visibility of SettingManager.Vibeonoff.
 * Any other stored value makes the click do nothing.
 */
using UnityEngine;

public class CsVibeOnOff : MonoBehaviour {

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
		
		if(csOptionSetting.option.vibrateonoff.Equals("On") == true){
			csFileReadWrite.writeStringToFile ("Off", "vibe");
			
			csOptionSetting.option.vibrateonoff = "Off";
			
			settingManager.Vibeonoff.SetActive(false);
		}
		else if(csOptionSetting.option.vibrateonoff.Equals("Off") == true){
			csFileReadWrite.writeStringToFile ("On", "vibe");
			
			csOptionSetting.option.vibrateonoff = "On";
			
			settingManager.Vibeonoff.SetActive(true);	
		}	
	}
}
