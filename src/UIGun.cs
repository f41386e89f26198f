/*
 * Drives the gun button. Its label mirrors DOG.guncount_current every frame, and Update lifts the
 * cover only while the player can act and has shots left. ButtonClick starts the player's
 * AttackGun coroutine behind a one-second cooldown kept in cooltime.
 */
using UnityEngine;

/// <summary>
/// UI gun 불러오기
/// </summary>
public class UIGun : MonoBehaviour {
	CsInGamePlayerData csInGamePlayerData;
	CsPlayer csPlayer;
	CsLand csLand;
	public GameObject cover;
	UILabel gunLabel;
	float cooltime;
	public bool load;

	void Start () 
	{
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		csPlayer = GameObject.Find ("Player").GetComponent<CsPlayer>();
		csLand = GameObject.Find ("LandManager").GetComponent<CsLand> ();
		gunLabel = transform.gameObject.transform.FindChild ("GunLabel").gameObject.GetComponent<UILabel> ();
		cooltime = -1;
		load = false;
	}
	
	void Update () 
	{
		gunLabel.text = DOG.guncount_current.Value.ToString();

		// While paused or before the run starts, the cover keeps whatever state it last had.
		if(Time.timeScale != 0 && csPlayer.startRun)
		{
			if(Time.time - cooltime >= 1f)
			{
				if(csPlayer.startRun && csPlayer.startBackground > 0 && csInGamePlayerData.classPlayer.mode != 2 && !csLand.midMode && csPlayer.characterStatus != 7 && DOG.guncount_current.Value > 0)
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
	
	void ButtonClick()
	{
		if(Time.timeScale != 0)
		{
			if(Time.time - cooltime >= 1f && csPlayer.startRun && csPlayer.startBackground > 0 && csInGamePlayerData.classPlayer.mode != 2 && !csLand.midMode && csPlayer.characterStatus != 7 && !csPlayer.goBooster)
			{
				if(DOG.guncount_current.Value > 0)
				{
					csPlayer.StartCoroutine("AttackGun");
					
					cooltime = Time.time;
					cover.SetActive(true);
				}
				
				// With one shot or fewer left, the cover goes on even if no attack started. Update
				// can lift it again after the cooldown if the count is still above 0.
				if(DOG.guncount_current.Value <= 1)
				{
					cover.SetActive(true);
				}
				
			}
		}
	}
}
