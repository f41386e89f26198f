/*
 * Advances the lobby tutorial on a click. In "Lobby(Main)" it loads "Lobby(GameStart)". In
 * "Lobby(GameStart)" it writes fixed tutorial characters into the shared player data and then
 * loads "GameLoad". Start finds the manager for the current scene, and ButtonClick goes ahead only
 * when that manager's tutoStop is true, after a 0.3 second delay.
 */
using UnityEngine;
using System.Collections;

public class CsMenuTutoTouch : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	MainManager mainManager;
	GameStartManager gameStartManager;
	/// <summary>
	/// Lets only one click start a scene change; it is cleared just before the coroutine starts.
	/// </summary>
	bool oneTimeCheck;
	// Use this for initialization
	void Start () {
	
		oneTimeCheck = true;
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		// Only the current scene's manager is found and the other field stays null; ButtonClick
		// checks the scene name again before using either.
		if(Application.loadedLevelName.Equals("Lobby(Main)"))
		{
			mainManager = GameObject.Find("LobbyMainManager").GetComponent<MainManager>();
		}
		else if(Application.loadedLevelName.Equals("Lobby(GameStart)"))
		{
			gameStartManager = GameObject.Find("GameStartManager").GetComponent<GameStartManager>();
		}
	}
	
	void ButtonClick()
	{
		if(oneTimeCheck)
		{
			
			if(Application.loadedLevelName.Equals("Lobby(Main)"))
			{
				// If tutoStop is false, oneTimeCheck stays set and a later click can try again.
				if(mainManager.tutoStop)
				{
					oneTimeCheck = false;
					// Started by name, so the string must match the coroutine method's name
					// exactly.
					StartCoroutine("GoGameStartScene");
				}
			}	
			else if(Application.loadedLevelName.Equals("Lobby(GameStart)"))
			{
				if(gameStartManager.tutoStop)
				{
					oneTimeCheck = false;
					StartCoroutine("Go");
				}
			}
		}
	}

	IEnumerator GoGameStartScene()
	{
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel("Lobby(GameStart)");
	}
	
	IEnumerator Go()
	{
		yield return new WaitForSeconds(0.3f);
		
		// When isTuto is false nothing is loaded, and since oneTimeCheck is already cleared,
		// further clicks do nothing.
		if(csInGamePlayerData.classPlayer.isTuto)
		{
			//튜토리얼 카드에 적용되는 유저 캐릭 정보
			DOG.guncount_current.Value = 7;
			csInGamePlayerData.classPlayer.chacode[0] = "A0000";
			csInGamePlayerData.classPlayer.att[0] = 100f;
			csInGamePlayerData.classPlayer.gunattack[0] = 200f;
			csInGamePlayerData.classPlayer.hp[0] = 100f;
			csInGamePlayerData.classPlayer.maxhp[0] = 100f;
			csInGamePlayerData.classPlayer.critical[0] = 10f;
			csInGamePlayerData.classPlayer.weapon[0] = "AAA10";
			csInGamePlayerData.classPlayer.gun[0] = "ABA10";
			csInGamePlayerData.classPlayer.head[0] = "ACA10";
			csInGamePlayerData.classPlayer.body[0] = "ADA10";
			csInGamePlayerData.classPlayer.arms[0] = "AEA10";
			csInGamePlayerData.classPlayer.legs[0] = "AFA10";
			csInGamePlayerData.classPlayer.att_speed[0] = 1.5f;
			csInGamePlayerData.classPlayer.att_delay[0] = 0.5f;
			
			//튜토리얼 카드에 적용되는 적캐릭 정보
			csInGamePlayerData.classPlayer.currentChar = 0;
			csInGamePlayerData.classPlayer.playChar = 0;
			// Slot 4 holds the friend character, matching the index written below; each per-slot
			// array needs at least five entries.
			csInGamePlayerData.classPlayer.friendChar = 4;
			
			csInGamePlayerData.classPlayer.friendcode = "B0000";
			csInGamePlayerData.classPlayer.chacode[4] = "B0000";
			csInGamePlayerData.classPlayer.att[4] = 500f;
			csInGamePlayerData.classPlayer.gunattack[4] = 500f;
			DOG.guncount_friend.Value = 7;
			csInGamePlayerData.classPlayer.hp[4] = 100f;
			csInGamePlayerData.classPlayer.maxhp[4] = 100f;
			csInGamePlayerData.classPlayer.critical[4] = 10f;
			csInGamePlayerData.classPlayer.weapon[4] = "BAC40";
			csInGamePlayerData.classPlayer.gun[4] = "BBC40";
			csInGamePlayerData.classPlayer.head[4] = "BCC40";
			csInGamePlayerData.classPlayer.body[4] = "BDC40";
			csInGamePlayerData.classPlayer.arms[4] = "BEC40";
			csInGamePlayerData.classPlayer.legs[4] = "BFC40";
			csInGamePlayerData.classPlayer.att_speed[4] = 1.9f;
			csInGamePlayerData.classPlayer.att_delay[4] = 0.3f;
			csInGamePlayerData.classPlayer.card = "ZYA00";
			
			yield return new WaitForSeconds(0.3f);
			Application.LoadLevel("GameLoad");
		}
	}
}
