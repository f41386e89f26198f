/*
 * Projectile spawned by the boss's first attack: it travels left at 5 units per second and removes
 * itself once it is 30 pixels past the left screen edge. On touching a player who is not
 * unbeatable, it disables its own collider so it hits only once. A shield absorbs the hit, and
 * otherwise the player loses the boss's att unless callFriend is set.
 */
using UnityEngine;

public class CsBoss2Att : MonoBehaviour
{
    Transform player;
    CsBoss2 csboss2;
    CsInGamePlayerData csInGamePlayerData;

    Vector3 velocity = Vector3.zero;

    void Start()
    {
        player = GameObject.Find("Player").transform;
        // The boss is found by its fixed scene name to read its stage-scaled att at hit time.
        csboss2 = GameObject.Find("10002(Clone)").GetComponent<CsBoss2>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
    }

    void Update()
    {
        Vector3 view = Camera.main.WorldToScreenPoint(transform.position);

        velocity.x = -5.0f;

        transform.Translate(velocity * Time.smoothDeltaTime);

        if (view.x < -30)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        switch (coll.tag)
        {
            case "PLAYER":
                if (!player.GetComponent<CsPlayer>().unbeatable)
                {
                    transform.collider.enabled = false;
                    if (!player.GetComponent<CsPlayer>().isShield)
                    {
                        if (!player.GetComponent<CsPlayer>().callFriend)
                        {
                            csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= csboss2.att;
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
