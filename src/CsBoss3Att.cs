/*
 * Moving boss projectile that travels left at 5 units per second in local space and is destroyed
 * once its screen x is more than 30 pixels past the left edge. On touching the player it deals the
 * boss's att, unless the player is unbeatable; a shield absorbs the hit instead.
 */
using UnityEngine;

public class CsBoss3Att : MonoBehaviour
{
	private Vector3 velocity = Vector3.zero;
	
	private Transform player = null;
	private CsBoss3 csboss3 = null;
	
	private CsInGamePlayerData csInGamePlayerData = null;

	void Start () 
	{
		player = GameObject.Find("Player").transform;
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

		// Stages below 7 read damage from the "10003(Clone)" boss, others from "11003(Clone)";
		// that object must exist when this spawns.
		if (csInGamePlayerData.classPlayer.currentstage < 7) {
			csboss3 = GameObject.Find("10003(Clone)").GetComponent<CsBoss3>();
		}

		else if (csInGamePlayerData.classPlayer.currentstage >= 7) {
			csboss3 = GameObject.Find("11003(Clone)").GetComponent<CsBoss3>();
		}
	}
	
	void Update () 
	{
		Vector3 view = Camera.main.WorldToScreenPoint(transform.position);
		velocity.x = -5f;
		
		transform.Translate(velocity * Time.smoothDeltaTime);

		if (view.x < -30) {
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider coll)
	{
		switch (coll.tag)
		{
			case "PLAYER":
				if (player.GetComponent<CsPlayer>().unbeatable == false) {
					// Disabling the collider makes the projectile hit at most once; with
					// callFriend set, the hit reaction plays without hp loss.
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
