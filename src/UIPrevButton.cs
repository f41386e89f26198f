/*
 * Returns to the lobby scene recorded in prevscenenum, 0.3 s after a click, then requests a
 * garbage collection.
 */
using UnityEngine;
using System.Collections;

public class UIPrevButton : MonoBehaviour {
	
	CsInGamePlayerData csInGamePlayerData;
	
    void Start() {
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
	}
    
    void Update () {
	}

    void ButtonClick()
    {
		StartCoroutine("Go");
    }
	
	IEnumerator Go() {
		// The delay comes before prevscenenum is read, so the value at that moment decides the
		// target; codes with no case load nothing.
		yield return new WaitForSeconds(0.3f);
		
		switch(csInGamePlayerData.classPlayer.prevscenenum)
		{
			case (int)SAVE_DATA.SCENE_MAIN:	
				Application.LoadLevel("Lobby(Main)");
			break;
			case (int)SAVE_DATA.SCENE_GARAGE:
				Application.LoadLevel("Lobby(Garage)");
			break;
			case (int)SAVE_DATA.SCENE_PART:
				Application.LoadLevel("Lobby(PartSetting)");
			break;
			case (int)SAVE_DATA.SCENE_SHOP:
				Application.LoadLevel("Lobby(Shop)");
			break;
			case (int)SAVE_DATA.SCENE_GAMESTART:
				Application.LoadLevel("Lobby(GameStart)");
			break;
			case (int)SAVE_DATA.SCENE_FRIEND:
				// Friend, mail and setting scenes reopen only when the current scene code is below
				// SCENE_FRIEND; otherwise the main lobby loads.
				if(csInGamePlayerData.classPlayer.currentscenenum < (int)SAVE_DATA.SCENE_FRIEND)
				{
					Application.LoadLevel ("Lobby(Friend)");
				}
				else
				{
					Application.LoadLevel ("Lobby(Main)");
				}
			break;
			case (int)SAVE_DATA.SCENE_MAIL:
				if(csInGamePlayerData.classPlayer.currentscenenum < (int)SAVE_DATA.SCENE_FRIEND)
				{
					Application.LoadLevel("Lobby(Mail)");
				}
				else
				{
					Application.LoadLevel ("Lobby(Main)");
				}
			break;
			case (int)SAVE_DATA.SCENE_SETTING:
				if(csInGamePlayerData.classPlayer.currentscenenum < (int)SAVE_DATA.SCENE_FRIEND)
				{
					Application.LoadLevel("Lobby(Setting)");
				}
				else
				{
					Application.LoadLevel ("Lobby(Main)");
				}
			break;
		}

		
		System.GC.Collect();
	}
}
