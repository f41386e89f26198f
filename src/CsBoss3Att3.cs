/*
 * Static boss hit zone tagged ENEMYATTACK at start. On touching a player who is not unbeatable, it
 * deals the boss's current att, or removes the shield instead.
 */
using UnityEngine;

public class CsBoss3Att3 : MonoBehaviour
{
	private Vector3 velocity = Vector3.zero;
	
	private Transform player = null;
	private CsBoss3 csboss3 = null;
	
	private CsInGamePlayerData csInGamePlayerData = null;

	void Start () 
	{
		player = GameObject.Find("Player").transform;
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		// Stages below 7 read the "10003(Clone)" boss, others "11003(Clone)".
		if (csInGamePlayerData.classPlayer.currentstage < 7) {
			csboss3 = GameObject.Find("10003(Clone)").GetComponent<CsBoss3>();
		}
		
		else if (csInGamePlayerData.classPlayer.currentstage >= 7) {
			csboss3 = GameObject.Find("11003(Clone)").GetComponent<CsBoss3>();
		}
		
		transform.tag = "ENEMYATTACK";
	}
	
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider coll)
	{
		switch (coll.tag)
		{
			case "PLAYER":
				if (player.GetComponent<CsPlayer>().unbeatable == false) {
					// Disabling the collider stops repeat hits until something re-enables it; with
					// callFriend set, no hp is lost.
					transform.collider.enabled = false;
					
					if (player.GetComponent<CsPlayer>().isShield == false) {
						if(player.GetComponent<CsPlayer>().callFriend == false)
                        {
                            csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= csboss3.att;
						}
						
						player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
					}
					
					else 
					{
						player.GetComponent<CsPlayer>().DeleteShieldEffect();
						player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
					}
				}
				break;
		}
	}
}
