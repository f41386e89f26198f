/*
 * Shows the player's play points as up to five cube icons plus a label. A coroutine started in
 * Start polls the shared player data and loops until Unity stops it. Below five points the label
 * is a minutes:seconds countdown, above five it shows the surplus, and at exactly five it is
 * blank.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class CsLabelCube : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	public GameObject cube1;
	public GameObject cube2;
	public GameObject cube3;
	public GameObject cube4;
	public GameObject cube5;
	UILabel text;
	StringBuilder builder = new StringBuilder();

	
	// Use this for initialization
	void Start () {
	
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		text = this.gameObject.GetComponent<UILabel>();
		StartCoroutine(CubeUpdate());
	}

	IEnumerator CubeUpdate()
	{
		bool loop = true;
		// Waits one frame before the first check.
		yield return null;
		while(loop)
		{
			// One cube is lit per point, up to five; a negative value matches no case and leaves
			// the cubes as they were.
			if(csInGamePlayerData.classPlayer.userplaypoint < 5)
			{
				switch(csInGamePlayerData.classPlayer.userplaypoint)
				{
				case 0:
					cube1.gameObject.SetActive(false);
					cube2.gameObject.SetActive(false);
					cube3.gameObject.SetActive(false);
					cube4.gameObject.SetActive(false);
					cube5.gameObject.SetActive(false);
					break;
					
				case 1:
					cube1.gameObject.SetActive(true);
					cube2.gameObject.SetActive(false);
					cube3.gameObject.SetActive(false);
					cube4.gameObject.SetActive(false);
					cube5.gameObject.SetActive(false);
					break;
					
				case 2:
					cube1.gameObject.SetActive(true);
					cube2.gameObject.SetActive(true);
					cube3.gameObject.SetActive(false);
					cube4.gameObject.SetActive(false);
					cube5.gameObject.SetActive(false);
					break;
					
				case 3:
					cube1.gameObject.SetActive(true);
					cube2.gameObject.SetActive(true);
					cube3.gameObject.SetActive(true);
					cube4.gameObject.SetActive(false);
					cube5.gameObject.SetActive(false);
					break;
					
				case 4:
					cube1.gameObject.SetActive(true);
					cube2.gameObject.SetActive(true);
					cube3.gameObject.SetActive(true);
					cube4.gameObject.SetActive(true);
					cube5.gameObject.SetActive(false);
					break;
				}
			}
			else if(csInGamePlayerData.classPlayer.userplaypoint >= 5)
			{
				cube1.gameObject.SetActive(true);
				cube2.gameObject.SetActive(true);
				cube3.gameObject.SetActive(true);
				cube4.gameObject.SetActive(true);
				cube5.gameObject.SetActive(true);
			}


			
			if(csInGamePlayerData.classPlayer.userplaypoint < 5)
			{
				builder.Remove(0,builder.Length);
				// With 754 whole seconds remaining, 754 % 3600 / 60 gives 12 and 754 % 60 gives
				// 34, shown as "12:34". Seconds are padded to two digits and minutes are not.
				builder.Append((csInGamePlayerData.classPlayer.cuberemaintime % 3600 / 60).ToString());
				builder.Append(":");
				builder.Append((csInGamePlayerData.classPlayer.cuberemaintime % 3600 % 60).ToString("00"));
				// At zero or less remaining time, the label keeps the last time written.
				if(csInGamePlayerData.classPlayer.cuberemaintime > 0)
				{
					text.text = builder.ToString();
				}
			}
			else if(csInGamePlayerData.classPlayer.userplaypoint > 5 && csInGamePlayerData.classPlayer.userplaypoint < 1000)
			{
				builder.Remove(0,builder.Length);
				builder.Append("+");
				// For example, 8 points show "+3".
				builder.Append(csInGamePlayerData.classPlayer.userplaypoint - 5);
				
				text.text = builder.ToString();
			}
			else if(csInGamePlayerData.classPlayer.userplaypoint >= 1000)
			{
				// 1000 points or more show the fixed "+999".
				text.text = "+999";
			}
			else if(csInGamePlayerData.classPlayer.userplaypoint == 5)
			{
				text.text = "";
			}
			
			// WaitForSeconds resumes on a frame, so this re-checks at most once per frame.
			yield return new WaitForSeconds(0.01f);
		}
	}
}
