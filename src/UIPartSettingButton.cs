/*
 * Button that opens the part-setting scene 0.3 s after a click, then requests a garbage
 * collection.
 */
using UnityEngine;
using System.Collections;

public class UIPartSettingButton : MonoBehaviour {
	
	public UILabel _la;
  	CsInGamePlayerData csInGamePlayerData;

    // Use this for initialization
    void Start() {
    	csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

		if(_la != null) {
			_la.text = "部件选择";
		}
    }

    void ButtonClick()
    {
		// In the main lobby, the character shown is the current one; elsewhere it is the one being
		// selected.
		if(Application.loadedLevelName.Equals("Lobby(Main)"))
		{
			csInGamePlayerData.iShowChaIndex = csInGamePlayerData.classPlayer.currentChar;
		}
		else
		{
			csInGamePlayerData.iShowChaIndex = csInGamePlayerData.classPlayer.selectingChar;
		}
        StartCoroutine("Go");
    }

	IEnumerator Go() {
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevelAsync("Lobby(PartSetting)");
		
		System.GC.Collect();
	}

	
}
