/*
 * Stationary enemy hitbox that tags itself ENEMYATTACK and damages the player on contact, using
 * the att of the boss found by clone name (10004 below stage 7, 11004 from stage 7); Update does
 * nothing.
 */
using UnityEngine;

public class CsBoss4Att3 : MonoBehaviour
{
	Vector3 velocity = Vector3.zero;
    
	Transform player;
    CsBoss4 csboss4;
    CsInGamePlayerData csInGamePlayerData;
	
	void Start () {
		player = GameObject.Find ("Player").transform;
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        if (csInGamePlayerData.classPlayer.currentstage < 7)
        {
            csboss4 = GameObject.Find("10004(Clone)").GetComponent<CsBoss4>();
        }
        else if (csInGamePlayerData.classPlayer.currentstage >= 7)
        {
            csboss4 = GameObject.Find("11004(Clone)").GetComponent<CsBoss4>();
        }
		transform.tag = "ENEMYATTACK";
	}

	void Update () {
	}
	
	/// <summary>
	/// Disabling its own collider limits it to one hit while the collider stays off. With a shield
	/// up, only the shield is lost, and callFriend also skips the hp loss.
	/// </summary>
	void OnTriggerEnter(Collider coll){
        switch (coll.tag)
        {
		case "PLAYER":
			if(!player.GetComponent<CsPlayer>().unbeatable){
				transform.collider.enabled = false;
				if(!player.GetComponent<CsPlayer>().isShield){
                    if (!player.GetComponent<CsPlayer>().callFriend)
                    {
                        csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= csboss4.att;
                    }
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}else{
					player.GetComponent<CsPlayer>().DeleteShieldEffect();
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}
			}
			break;
		}
	}
}
