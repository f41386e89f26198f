/*
 * Moves from this scene to "MainGame" once. In tutorial mode this happens right away; otherwise it
 * waits until CsDataReset reports its reset done. oneTimeCheck is cleared before the coroutine
 * starts, so later frames cannot start it again.
 */
using UnityEngine;
using System.Collections;

public class CsIntoGame : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData;
	CsDataReset csDataReset;
	
	bool oneTimeCheck;
	// Use this for initialization
	void Start () 
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csDataReset = GameObject.Find("LoadManager").GetComponent<CsDataReset>();
        oneTimeCheck = true;
	}
		
	// Update is called once per frame
	void Update () 
	{
		SceneMove();
	}
	
	void SceneMove()
	{
		
		if(csInGamePlayerData.classPlayer.isTuto)
		{
			if(oneTimeCheck)
			{
				oneTimeCheck = false;
				StartCoroutine("IntoGame");
			}
		}
		else
		{
			if(csDataReset.GetIsLoad() && oneTimeCheck)
			{
				oneTimeCheck = false;
				StartCoroutine("IntoGame");
			}
		}
	}
	
	IEnumerator IntoGame()
	{
		// Pauses for a fixed 3.5 seconds, then forces a garbage collection before the level load.
		yield return new WaitForSeconds(3.5f);
        System.GC.Collect();
		Application.LoadLevel("MainGame");
	}
}
