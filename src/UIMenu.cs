/*
 * Menu button that leaves the game in progress. It frees the level's object groups, forces a
 * garbage collection, restores normal time and resets the current character. It then ends the
 * tutorial or loads Lobby(Main).
 */
using UnityEngine;
using System;

/// <summary>
/// Game menu UI 화면
/// </summary>
public class UIMenu : MonoBehaviour {
	CsInGamePlayerData csInGamePlayerData;
	CsLand csLand;
	UIManager uiManager;

	void Start () {
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		
		csLand = GameObject.Find ("LandManager").GetComponent<CsLand> ();
		uiManager = GameObject.Find ("LandManager").GetComponent<UIManager> ();
	}

	void Update () {
	}

	/// <summary>
	/// 버튼 클릭
	/// </summary>
	void ButtonClick()
	{
		csLand.UnloadAsset(csLand.groupMob, false);
		csLand.UnloadAsset(csLand.groupAir, false);
		csLand.UnloadAsset(csLand.groupTrap, false);
		csLand.UnloadAsset(csLand.groupItemBox,false);
		csLand.UnloadAsset(csLand.groupBoss, false);
		
		//메모리 정리 코드.
		GC.Collect();
		
		// Pausing sets timeScale to 0, and that value persists across scene loads, so it is
		// restored before leaving.
		Time.timeScale = 1f;
		csInGamePlayerData.classPlayer.currentChar = csInGamePlayerData.classPlayer.playChar;

		if(csInGamePlayerData.classPlayer.isTuto)
		{
			uiManager.TutoEnd();
		}
		else 
		{
			Application.LoadLevel ("Lobby(Main)");
		}
	}
}
