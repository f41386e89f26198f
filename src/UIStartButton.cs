/*
 * Loads the game-start lobby 0.3 s after the first click. Later clicks are ignored, and in the
 * tutorial the click is used up without loading anything.
 */
using UnityEngine;
using System.Collections;

public class UIStartButton : MonoBehaviour {
	
	CsInGamePlayerData csInGamePlayerData;
	private bool oneTimeCheck;
	
	// Use this for initialization
    void Start() {
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		oneTimeCheck = true;
	}
	
    void ButtonClick() {
		if(oneTimeCheck)
		{
			oneTimeCheck = false;
			if(!csInGamePlayerData.classPlayer.isTuto)
			{
				StartCoroutine("Go");
			}
		}
    }
	
	IEnumerator Go() {
		yield return new WaitForSeconds(0.3f);
		
		Application.LoadLevel("Lobby(GameStart)");
	}
}
