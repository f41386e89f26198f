/*
 * Gives a stationary boss skill effect its hit logic. Start finds the player, the global data and
 * the boss whose att is the damage, then retags the object as ENEMYATTACK. Without movement or a
 * lifetime here, the effect only acts through OnTriggerEnter.
 */
using UnityEngine;

//-----------------------------------------------------------------------------------------------
//파일 이름 : CsBoss5Att3.cs
//기능 : 소드마스터 스킬 이펙트 충돌 기능
//-----------------------------------------------------------------------------------------------

public class CsBoss5Att3 : MonoBehaviour {

	private Transform player;
	private CsBoss5 csboss5;
	private CsInGamePlayerData csInGamePlayerData;
	Vector3 velocity = Vector3.zero;
	private static System.Collections.Generic.Dictionary<string, int> indexLookup;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").transform;
		csInGamePlayerData = (CsInGamePlayerData) GameObject.Find("GlobalData").GetComponent("CsInGamePlayerData");
		// Below stage 7 the damage comes from the boss named 10005(Clone), otherwise from
		// 11005(Clone).
		if(csInGamePlayerData.classPlayer.currentstage < 7)
		{
			csboss5 = GameObject.Find("10005(Clone)").GetComponent<CsBoss5>();
		}
		else if(csInGamePlayerData.classPlayer.currentstage >= 7)
		{
			csboss5 = GameObject.Find("11005(Clone)").GetComponent<CsBoss5>();
		}
		// The tag is set at runtime, overriding whatever the object was tagged with.
		transform.tag = "ENEMYATTACK";
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider coll){
		switch(coll.tag){
		case "PLAYER":
			// Hits during the player's unbeatable state are ignored and leave the collider on, so
			// a later contact can still land.
			if(player.GetComponent<CsPlayer>().unbeatable == false ) 
			{
				// Disabling the collider makes this a single hit per effect.
				transform.collider.enabled = false;
				if(!player.GetComponent<CsPlayer>().isShield)
				{
					if(!player.GetComponent<CsPlayer>().callFriend)
					{
						// hp is indexed by the active character, so only that character loses att.
						csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= csboss5.att;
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
