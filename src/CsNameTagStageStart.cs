/*
 * Shows a stage start banner with the current stage number. The Num label is filled first, then
 * NormalStage, Num and Deco fade in and hold for 2.2 seconds. They then fade out, and this object
 * is destroyed 1.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class CsNameTagStageStart : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	
	UILabel stageLabel;
	
	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		StartCoroutine("StageStart");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator StageStart () 
	{
		stageLabel = gameObject.transform.FindChild("Num").gameObject.GetComponent<UILabel>();
		// The two-digit format shows stage 3 as "03"; larger numbers keep all their digits.
		stageLabel.text = csInGamePlayerData.classPlayer.currentstage.ToString("00");
		yield return null;
		
		TweenAlpha.Begin (gameObject.transform.FindChild("NormalStage").gameObject, 0.5f, 1);
		TweenAlpha.Begin (gameObject.transform.FindChild("Num").gameObject, 0.5f, 1);
		TweenAlpha.Begin (gameObject.transform.FindChild("Deco").gameObject, 0.5f, 1);
				
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(2.0f);
		
		TweenAlpha.Begin (gameObject.transform.FindChild("NormalStage").gameObject, 0.5f, 0);
		TweenAlpha.Begin (gameObject.transform.FindChild("Num").gameObject, 0.5f, 0);
		TweenAlpha.Begin (gameObject.transform.FindChild("Deco").gameObject, 0.5f, 0);
		
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}
}
