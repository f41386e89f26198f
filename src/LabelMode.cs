/*
 * Shows a caption on this object's label and fades it out. Fever acts only in mode 2 and Boss only
 * in mode 1, and either call is skipped while CsLand.midMode is on. In any other mode the call
 * clears the label instead.
 */
using UnityEngine;
using System.Collections;

public class LabelMode : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData;
	CsLand csLand;
	
	UILabel text;
	TweenAlpha tr;
	
	// Use this for initialization
	void Start () 
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();	
		csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
		text = gameObject.GetComponent<UILabel>();
		tr = gameObject.GetComponent<TweenAlpha>();
	}
		
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Fever(string con)
	{
		if(csInGamePlayerData.classPlayer.mode == 2)
		{ 
			if(!csLand.midMode)
			{
				text.text = con;
				StartCoroutine("LabelFadeIn");
			}
		}
		else
		{
			text.text = string.Empty;
		}
	}
	
	public void Boss(string con)
	{		
		if(csInGamePlayerData.classPlayer.mode == 1)
		{ 
			if(!csLand.midMode)
			{
				text.text = con;
				StartCoroutine("LabelFadeIn");
			}
		}
		else
		{
			text.text = string.Empty;
		}
	}	
	
	/// <summary>
	/// Holds full alpha for one second, then lowers it by 0.04 per fixed step. Alpha reaches 0
	/// after 25 steps, and the loop keeps going down to -1 before it ends.
	/// </summary>
	IEnumerator LabelFadeIn()
	{						
		tr.alpha = 1.0f;
		
		yield return new WaitForSeconds(1.0f);
		
		float t = 1.0f;
		
		while (t >= -1.0f) 
		{
			tr.alpha = t;
			
			yield return new WaitForFixedUpdate();
			 
			t -= 0.04f;
		}		
	}
}
