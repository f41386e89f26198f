/*
 * Drives the EMP button. Init grants three charges when the boost item is 1 and otherwise hides
 * the button. Update shows the charge count and toggles a cover over the button, and ButtonClick
 * spends a charge to start the player's EMPShock coroutine. The cover and the clicks share the
 * one-second cooldown measured from cooltime.
 */
using UnityEngine;

/// <summary>
/// UI EMP 불러오기
/// </summary>
public class UIEMP : MonoBehaviour {
	CsPlayer csPlayer;
	CsInGamePlayerData csInGamePlayerData;
	CsLand csLand;
	public GameObject cover;
	UILabel empLabel;
	float cooltime;
	public bool load;

	void Start () 
	{
		csPlayer = GameObject.Find ("Player").GetComponent<CsPlayer> ();
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		csLand = GameObject.Find ("LandManager").GetComponent<CsLand> ();
		empLabel = transform.gameObject.transform.FindChild ("EMPLabel").gameObject.GetComponent<UILabel> ();
		Init ();
		// Starting at -1 makes Time.time - cooltime at least 1 from the first frame, so the first
		// use is not delayed.
		cooltime = -1;
		load = false;
	}
	
	void Update () 
	{
		if(DOG.empcount.Value <= 0)
		{
			transform.gameObject.SetActive(false);
			cover.SetActive(false);
			empLabel.text = string.Empty;
		}
		else
		{
			// Outside mode 0, in the middle mode or at status 7, the cover goes on at once without
			// waiting for the cooldown.
			if(csInGamePlayerData.classPlayer.mode != 0 || csLand.midMode || csPlayer.characterStatus == 7){
				cover.SetActive(true);
				
			}
			else if(Time.time - cooltime >= 1f)
			{
				if(csPlayer.startRun && csPlayer.startBackground > 0 && csInGamePlayerData.classPlayer.mode != 2 && !csLand.midMode && csPlayer.characterStatus != 7)
				{
					cover.SetActive(false);
				}
				else
				{
					cover.SetActive(true);
				}
			}
			empLabel.text = DOG.empcount.Value.ToString();
		}
	}

	void Init()
	{
		if(csInGamePlayerData.classPlayer.boostitem == 1)
		{
			DOG.empcount.Value = 3;
		}
		else
		{
			DOG.empcount.Value = 0;
			transform.gameObject.SetActive(false);
			empLabel.text = string.Empty;
		}
	}

	void ButtonClick()
	{
		if(Time.timeScale != 0)
		{
			if(Time.time - cooltime >= 1f && csPlayer.startRun && csPlayer.startBackground > 0 && csInGamePlayerData.classPlayer.mode == 0 && !csLand.midMode && csPlayer.characterStatus != 7)
			{
				csPlayer.StartCoroutine("EMPShock", true);

				cooltime = Time.time;
				cover.SetActive(true);
				// Once this reaches 0, Update hides the button and its cover on the next frame.
				DOG.empcount.Value--;
			}
			Debug.Log ("DOG.empcount.Value " + DOG.empcount.Value);
		}
	}
}
