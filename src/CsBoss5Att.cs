/*
 * Drives a boss skill effect that slides left across the screen and hurts the player on contact.
 * Start finds the player, the global player data and the boss whose att value sets the damage.
 * Update moves the effect and removes it off screen, and OnTriggerEnter applies a single hit.
 */
using UnityEngine;

//-----------------------------------------------------------------------------------------------
//파일 이름 : CsBoss5Att.cs
//기능 : 소드마스터 스킬 이펙트 날라가기 기능
//-----------------------------------------------------------------------------------------------

public class CsBoss5Att : MonoBehaviour {

	private Transform player;
	private CsBoss5 csboss5;
	private CsInGamePlayerData csInGamePlayerData;
	Vector3 velocity = Vector3.zero;
	private static System.Collections.Generic.Dictionary<string, int> indexLookup;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").transform;
		csInGamePlayerData = (CsInGamePlayerData) GameObject.Find("GlobalData").GetComponent("CsInGamePlayerData");
		// Stages below 7 read the boss named 10005(Clone), later stages the one named
		// 11005(Clone).
		if(csInGamePlayerData.classPlayer.currentstage < 7)
		{
			csboss5 = GameObject.Find("10005(Clone)").GetComponent<CsBoss5>();
		}
		else if(csInGamePlayerData.classPlayer.currentstage >= 7)
		{
			csboss5 = GameObject.Find("11005(Clone)").GetComponent<CsBoss5>();
		}

	}
	
	// Update is called once per frame
	void Update () {
		// The screen point is taken before this frame's move, so removal lags one frame once the
		// effect is 30 pixels past the left edge.
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		velocity.x = -6.0f;
		transform.Translate(velocity*Time.smoothDeltaTime);
		if(pos.x < -30) Destroy(gameObject);
	}

	void OnTriggerEnter(Collider coll){
		switch(coll.tag){
		case "PLAYER":
			if(player.GetComponent<CsPlayer>().unbeatable == false ) 
			{
				// Turning the collider off first limits each effect to one hit, shielded or not.
				transform.collider.enabled = false;
				if(!player.GetComponent<CsPlayer>().isShield)
				{
					if(!player.GetComponent<CsPlayer>().callFriend)
					{
						// Damage is read from the boss at the moment of impact.
						csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= csboss5.att;
					}
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}
				else
				{
					// A shield absorbs the hit: the shield effect goes and no hp is lost.
					player.GetComponent<CsPlayer>().DeleteShieldEffect();
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}
			}
			break;
		}
	}
}
