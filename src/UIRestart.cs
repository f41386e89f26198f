/*
 * Restart button. It fills the three popup labels at start. On click it frees the level's object
 * groups, forces a collection, restores normal time and resets the current character, then ends
 * the tutorial or loads Lobby(GameStart).
 */
using UnityEngine;
using System;

/// <summary>
/// Restart 버튼
/// </summary>
public class UIRestart : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	CsLand csLand;
	UIManager uiManager;
	public UILabel menu;
	public UILabel replay;
	public UILabel quit;

	void Start () {
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		
		csLand = GameObject.Find ("LandManager").GetComponent<CsLand> ();
		uiManager = GameObject.Find ("LandManager").GetComponent<UIManager> ();
		
		// The labels are filled only when menu is assigned; otherwise an error is logged and all
		// three keep their existing text.
		if (menu != null) {
			menu.text = "继续";
			replay.text = "重新开始";
			quit.text = "退出";
		}
		else {
			Debug.LogError("Label is null!");
		}
	}

	void Update () {
	}

	void ButtonClick()
	{
		csLand.UnloadAsset(csLand.groupMob, false);
		csLand.UnloadAsset(csLand.groupAir, false);
		csLand.UnloadAsset(csLand.groupTrap, false);
		csLand.UnloadAsset(csLand.groupItemBox,false);
		csLand.UnloadAsset(csLand.groupBoss, false);
		
		//메모리 정리 코드.
		GC.Collect();
		
		// timeScale persists across scene loads, so it has to be reset from a possible pause
		// before the reload.
		Time.timeScale = 1f;
		csInGamePlayerData.classPlayer.currentChar = csInGamePlayerData.classPlayer.playChar;
		
		if(csInGamePlayerData.classPlayer.isTuto)
		{
			uiManager.TutoEnd();
		}
		else 
		{
			Application.LoadLevel ("Lobby(GameStart)");
		}
	}
}
