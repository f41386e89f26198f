/*
 * Shows a stage clear banner. One frame after Start, StageClear fades in the NormalStage, Clear
 * and Deco children and holds them 2.2 seconds. It then fades them out and destroys this object
 * 1.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class CsNameTagStageEnd : MonoBehaviour {
	CsInGamePlayerData csInGamePlayerData;
	// Use this for initialization
	void Start () 
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		StartCoroutine("StageClear");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public IEnumerator StageClear()
	{
		// Waiting one frame defers the first tweens until the frame after Start.
		yield return null;
		
		TweenAlpha.Begin (gameObject.transform.FindChild("NormalStage").gameObject, 0.5f, 1);
		TweenAlpha.Begin (gameObject.transform.FindChild("Clear").gameObject, 0.5f, 1);
		TweenAlpha.Begin (gameObject.transform.FindChild("Deco").gameObject, 0.5f, 1);
				
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(2.0f);
		
		TweenAlpha.Begin (gameObject.transform.FindChild("NormalStage").gameObject, 0.5f, 0);
		TweenAlpha.Begin (gameObject.transform.FindChild("Clear").gameObject, 0.5f, 0);
		TweenAlpha.Begin (gameObject.transform.FindChild("Deco").gameObject, 0.5f, 0);
		
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}

}
