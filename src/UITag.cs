/*
 * Drives the friend tag button. Init picks which of four background children to show from the
 * friend code, or hides the button when there are no friends. Update toggles a cover from the
 * player's run state and hides everything once friendCount drops to 0 or less. ButtonClick swaps
 * the player to the friend character and plays the tag effect.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI friend tag 불러오기
/// </summary>
public class UITag: MonoBehaviour {
	CsPlayer csPlayer;
	CsInGamePlayerData csInGamePlayerData;
	CsLand csLand;
	public GameObject cover;
	public bool load;
	int count;
	
	static Dictionary<string, int> jb;

	void Start () 
	{
		csPlayer = GameObject.Find ("Player").GetComponent<CsPlayer> ();
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		csLand = GameObject.Find ("LandManager").GetComponent<CsLand> ();
		Init ();
		load = false;
	}
	
	void Update () 
	{
		if(csPlayer.friendCount <= 0)
		{
			cover.SetActive(false);
			gameObject.SetActive(false);
		}
		else
		{
			// While paused or before the run starts, the cover keeps its last state.
			if(Time.timeScale != 0 && csPlayer.startRun)
			{
				if(csPlayer.startRun && csPlayer.startBackground > 0 && csInGamePlayerData.classPlayer.mode != 2 && !csLand.midMode && csPlayer.characterStatus != 7 && !csPlayer.callFriend)
				{
					cover.SetActive(false);
				}
				else
				{
					cover.SetActive(true);
				}
			}
		}
		
	}
	
	void Init()
	{
		// In the tutorial the button is forced on with Background2, whatever the friend code is.
		// Update still hides it on the first frame that friendCount is 0 or less.
		if(csInGamePlayerData.classPlayer.isTuto)
		{
			gameObject.SetActive(true);
			transform.gameObject.transform.FindChild ("Background1").gameObject.SetActive(false);
			transform.gameObject.transform.FindChild ("Background2").gameObject.SetActive(true);
			transform.gameObject.transform.FindChild ("Background3").gameObject.SetActive(false);
			transform.gameObject.transform.FindChild ("Background4").gameObject.SetActive(false);
		}
		else if(csPlayer.friendCount <= 0)
		{
			gameObject.SetActive (false);
		}
		else 
		{
			// All four are cleared first so that exactly one is shown, or none for an unknown
			// code.
			transform.gameObject.transform.FindChild ("Background1").gameObject.SetActive(false);
			transform.gameObject.transform.FindChild ("Background2").gameObject.SetActive(false);
			transform.gameObject.transform.FindChild ("Background3").gameObject.SetActive(false);
			transform.gameObject.transform.FindChild ("Background4").gameObject.SetActive(false);
			
			
			Debug.Log ("csInGamePlayerData.classPlayer.friendcode === " + csInGamePlayerData.classPlayer.friendcode);
			
			switch (csInGamePlayerData.classPlayer.friendcode)
			{
			case "A0000": transform.gameObject.transform.FindChild ("Background1").gameObject.SetActive(true);
				break;
			case "B0000": transform.gameObject.transform.FindChild ("Background2").gameObject.SetActive(true);
				break;
			case "C0000": transform.gameObject.transform.FindChild ("Background3").gameObject.SetActive(true);
				break;
			case "D0000": transform.gameObject.transform.FindChild ("Background4").gameObject.SetActive(true);
				break;
			}
		}
	}
	
	void ButtonClick()
	{
		if(Time.timeScale != 0)
		{
			// Unlike the gun and EMP buttons there is no time-based cooldown here; the cover's
			// run-state checks plus goBooster decide.
			if(csPlayer.startRun && csPlayer.startBackground > 0 && csInGamePlayerData.classPlayer.mode != 2 && !csLand.midMode && csPlayer.characterStatus != 7 && !csPlayer.goBooster)
			{
				csPlayer.CharacterChange(csInGamePlayerData.classPlayer.friendChar, false, false);
				csPlayer.TagEffect(true);
			}
		}
	}
}
