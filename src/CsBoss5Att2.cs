/*
 * Sends a short-lived boss skill effect forward at a speed scaled by the player's own speed,
 * damaging the player on contact. Start finds the player, the global data and the boss that
 * supplies att. It also schedules removal, so the effect lives 0.2 seconds. OnTriggerEnter applies
 * at most one hit by disabling the collider.
 */
using UnityEngine;

//-----------------------------------------------------------------------------------------------
//파일 이름 : CsBoss5Att2.cs
//기능 : 소드마스터 스킬 이펙트 날라가기 기능
//-----------------------------------------------------------------------------------------------

public class CsBoss5Att2 : MonoBehaviour {

	private Transform player;
	private CsBoss5 csboss5;
	private CsInGamePlayerData csInGamePlayerData;
	Vector3 velocity = Vector3.zero;
	private static System.Collections.Generic.Dictionary<string, int> indexLookup;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").transform;
		csInGamePlayerData = (CsInGamePlayerData) GameObject.Find("GlobalData").GetComponent("CsInGamePlayerData");
		// The stage picks which boss clone supplies the damage: below 7 or from 7 on.
		if(csInGamePlayerData.classPlayer.currentstage < 7)
		{
			csboss5 = GameObject.Find("10005(Clone)").GetComponent<CsBoss5>();
		}
		else if(csInGamePlayerData.classPlayer.currentstage >= 7)
		{
			csboss5 = GameObject.Find("11005(Clone)").GetComponent<CsBoss5>();
		}
		// The timer starts in Start, so lifetime is fixed regardless of distance travelled.
		Destroy(gameObject,0.2f);
	}
	
	// Update is called once per frame
	void Update () {
		// characterSpeed enters twice, here and in the Translate below; with speed 10, velocity.x
		// is 4.5 and the step is 45 units per second along local x.
		velocity.x = 4.0f+player.gameObject.GetComponent<CsPlayer>().characterSpeed*0.05f;
		transform.Translate(player.gameObject.GetComponent<CsPlayer>().characterSpeed*velocity*Time.smoothDeltaTime);
	}

	void OnTriggerEnter(Collider coll){
		switch(coll.tag){
		case "PLAYER":
			if(player.GetComponent<CsPlayer>().unbeatable == false ) 
			{
				// The collider is off before any damage, so overlapping frames cannot hit twice.
				transform.collider.enabled = false;
				if(!player.GetComponent<CsPlayer>().isShield)
				{
					// With callFriend set, hp is untouched but the hit reaction still plays.
					if(!player.GetComponent<CsPlayer>().callFriend)
					{
						csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= csboss5.att;
					}
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}
				else
				{
					// A shield costs the shield effect instead of hp.
					player.GetComponent<CsPlayer>().DeleteShieldEffect();
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}
			}
			break;
		}
	}
}
