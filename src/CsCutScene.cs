/*
 * Shows a boss-warning cut scene that shakes on screen. InitCutScene activates cutScene, plays the
 * alert sound and voice, turns on the child named after the player's card and the child named by
 * the boss code, spawns a copy of the warning effect, and starts the shake coroutine.
 * DeleteCutScene undoes these steps in turn and restores the saved position. Start must run first,
 * because it caches the sound and player-data components and the resting position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsCutScene : MonoBehaviour {
	
	private CsInGamePlayerData csInGamePlayerData;
	private CsSound csSound;
	
	public GameObject cutScene;
	public GameObject warning;
	private GameObject warningEffect;
	
	private string bosscode;
	private bool loop;
	
	private Vector3 pos = Vector3.zero;
	private Vector3 posback = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		// The resting position is captured once here. It is restored after every shake cycle and
		// again in DeleteCutScene.
		posback = cutScene.transform.position;
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void InitCutScene(string boss) {
		
		// Takes the two characters at index 3 and 4, so boss needs at least five characters or
		// Substring throws. The result is kept so DeleteCutScene can find the same child again.
		bosscode = boss.Substring(3, 2);
		cutScene.SetActive(true);
		csSound.BossAlert();
		csSound.CutSceneVoice();
		
		cutScene.transform.FindChild(csInGamePlayerData.classPlayer.card).gameObject.SetActive(true);
		cutScene.transform.FindChild(bosscode).gameObject.SetActive(true);
		
		// The copy is stored so DeleteCutScene can destroy it. The warning prefab itself is left
		// untouched.
		warningEffect = Instantiate(warning, warning.transform.position, Quaternion.identity) as GameObject;
		
		StartCoroutine(EarthQuakeCutScene());
		
	}
	
	/// <summary>
	/// Loop never sets loop to false, so the shake runs until the coroutine stops, e.g. when
	/// DeleteCutScene stops it.
	/// </summary>
	IEnumerator EarthQuakeCutScene() {
		
		loop = true;
		
		yield return new WaitForSeconds(0.4f);
		
		while(loop) {
			
			// Each step offsets x and y by 0.01 from the current position and waits 0.05 s between
			// steps. Eight steps run before the snap back to posback, then the loop pauses 1.5 s
			// and repeats.
			pos = cutScene.transform.position;
			
			pos.x = cutScene.transform.position.x - 0.01f;
			cutScene.transform.position = pos;
		
			yield return new WaitForSeconds(0.05f);
			
			pos.x = cutScene.transform.position.x + 0.01f;
			pos.y = cutScene.transform.position.y + 0.01f;
			cutScene.transform.position = pos;
			
			yield return new WaitForSeconds(0.05f);
			
			pos.x = cutScene.transform.position.x + 0.01f;
			pos.y = cutScene.transform.position.y - 0.01f;
			cutScene.transform.position = pos;
			
			yield return new WaitForSeconds(0.05f);
			
			pos.x = cutScene.transform.position.x - 0.01f;
			pos.y = cutScene.transform.position.y - 0.01f;
			cutScene.transform.position = pos;
			
			yield return new WaitForSeconds(0.05f);
			
			pos.x = cutScene.transform.position.x - 0.01f;
			pos.y = cutScene.transform.position.y + 0.01f;
			cutScene.transform.position = pos;
			
			yield return new WaitForSeconds(0.05f);
			
			pos.x = cutScene.transform.position.x + 0.01f;
			pos.y = cutScene.transform.position.y + 0.01f;
			cutScene.transform.position = pos;
			
			yield return new WaitForSeconds(0.05f);
			
			pos.x = cutScene.transform.position.x + 0.01f;
			pos.y = cutScene.transform.position.y - 0.01f;
			cutScene.transform.position = pos;
			
			yield return new WaitForSeconds(0.05f);
			
			pos.x = cutScene.transform.position.x - 0.01f;
			pos.y = cutScene.transform.position.y - 0.01f;
			cutScene.transform.position = pos;
			
			yield return new WaitForSeconds(0.05f);
			
			pos.y = cutScene.transform.position.y + 0.01f;
			cutScene.transform.position = pos;
			
			// This runs with no yield after the y step above, so that step never shows and the
			// object rests exactly at posback.
			cutScene.transform.position = posback;
		
			yield return new WaitForSeconds(1.5f);
			
		}
		
	}
	
	void Warning() {
		
	}
	
	public void DeleteCutScene() {
		
		cutScene.transform.FindChild(csInGamePlayerData.classPlayer.card).gameObject.SetActive(false);
		cutScene.transform.FindChild(bosscode).gameObject.SetActive(false);
		Destroy(warningEffect);
		StopAllCoroutines();
		// StopAllCoroutines can halt the shake in the middle of a cycle, so the position is reset
		// here.
		cutScene.transform.position = posback;
		cutScene.SetActive(false);
	}
	
}
