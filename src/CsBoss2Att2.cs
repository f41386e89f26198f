/*
 * Effect spawned by the boss's second attack: it plays Att2_1 until the player comes within 3
 * units, then switches to Att2_2 and destroys itself when that clip finishes. It is also destroyed
 * once its screen x drops below -30. Player contact follows the same rules as the first attack's
 * projectile: single hit via collider disable, shield absorbs, callFriend skips hp loss but still
 * plays the hurt reaction.
 */
using UnityEngine;

public class CsBoss2Att2 : MonoBehaviour
{
    Transform player;
    CsBoss2 csboss2;
    CsInGamePlayerData csInGamePlayerData;
    tk2dAnimatedSprite animatedSprite;

    string bossClip = string.Empty;

    string clipname = "Boss2_Att2_1";

    Vector3 velocity = Vector3.zero;

    float dist;

    void Start()
    {
        player = GameObject.Find("Player").transform;
        csboss2 = GameObject.Find("10002(Clone)").GetComponent<CsBoss2>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

        animatedSprite = GetComponent<tk2dAnimatedSprite>();
    }

    void Update()
    {
        Vector3 view = Camera.main.WorldToScreenPoint(transform.position);

        dist = Vector3.Distance(transform.position, player.position);

        // Once the player has come close, this stays true every frame, so the callback is
        // reassigned and the second clip is kept.
        if (dist < 3)
        {
            clipname = "Boss2_Att2_2";
            animatedSprite.animationCompleteDelegate = AttackComplete;
        }

        if (view.x < -30)
        {
            Destroy(gameObject);
        }

        if (clipname != bossClip)
        {
            SetClip(clipname);
        }
    }

    void AttackComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        // Registered only for the second clip, so the effect ends when that clip completes.
        Destroy(gameObject);
    }

    void SetClip(string clipname)
    {
        // Update compares clipname with bossClip and calls this only on a change. An unknown clip
        // name leaves bossClip unchanged, so it is retried each frame.
        var clipID = animatedSprite.GetClipIdByName(clipname);
        if (clipID != -1)
        {
            bossClip = clipname;
            animatedSprite.clipId = clipID;
            animatedSprite.Play();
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
