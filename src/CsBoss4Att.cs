/*
 * Enemy projectile that moves left at 5 units per second in local space and destroys itself once
 * it is 30 pixels past the left screen edge. It finds the boss by its clone name, 10004 below
 * stage 7 and 11004 from stage 7, to read the damage value.
 */
using UnityEngine;

public class CsBoss4Att : MonoBehaviour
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
        else if (csInGamePlayerData.classPlayer.currentstage >= 7) {
            csboss4 = GameObject.Find("11004(Clone)").GetComponent<CsBoss4>();
        }
	}

	void Update () {
		Vector3 view = Camera.main.WorldToScreenPoint(transform.position);
		velocity.x = -5;
		transform.Translate (velocity * Time.smoothDeltaTime);
		if(view.x < -30){
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// The collider is disabled on contact, so each projectile hits once. A shield absorbs the
	/// damage but is used up, and callFriend also skips the hp loss.
	/// </summary>
	void OnTriggerEnter(Collider coll){
		switch(coll.tag){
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
