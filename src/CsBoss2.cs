/*
 * Drives the second boss: it scrolls in, sits at a fixed offset from the running player, and on a
 * timed loop attacks, dashes toward the player and backs off until its health runs out. Start
 * caches scene objects and reads attack and health from the monster table using the object's name.
 * Each frame Update runs the state machine in Move, keyed on bossStatus, while the Pattern
 * coroutine and animation-complete callbacks change that status and the wanted clip. Player skill
 * triggers lower hp; at zero the boss rolls item drops, plays a death sequence and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class CsBoss2 : MonoBehaviour
{
    Transform player;
    Transform tableData;
    Transform landManager;
    UIManager uiManager;
    CsInGamePlayerData csInGamePlayerData;
    CsBossExpEffect csBossExpEffect;
    CsSound csSound;
    tk2dAnimatedSprite animatedSprite;
    tk2dSprite sprite;

    GameObject bossskilleffect1;
    GameObject bossskilleffect2;
    Transform _body;

    GameObject bosssExpResource;
    GameObject bosssExpEffect;

    /// <summary>
    /// Screen-space position of the boss, refreshed each frame in Boss and compared against
    /// fractions of Screen.width to decide when entry, dash and retreat end.
    /// </summary>
    Vector3 view = Vector3.zero;
    Vector3 moveVelocity = Vector3.zero;

    string bossName = string.Empty;
    string bossClip = string.Empty;

    /// <summary>
    /// Clip the boss should be playing; Update compares it with bossClip and restarts the animation
    /// only when the two differ.
    /// </summary>
    string clipname = "Boss2_Stay";

    float moveSpeed;
    float plusSpeed;
    float moveJump;

    /// <summary>
    /// State code: 9 entering, 0 idle, 1 dashing in, 2 backing off, 3 and 4 attacking, 8 damage
    /// reaction, 10 dead. AttackComplete also accepts 5 to 7, which nothing here sets.
    /// </summary>
    public int bossStatus;
    Vector3 pos = Vector3.zero;

    Vector3 bossskilleffect1Pos = Vector3.zero;
    Vector3 bossskilleffect2Pos = Vector3.zero;

    Vector3 attackedEffectPos = Vector3.zero;
    Vector3 moneyEffectPos = Vector3.zero;
    Vector3 missEffectPos = Vector3.zero;
    Vector3 criticalPos = Vector3.zero;
    Vector3 bossExpPos = Vector3.zero;

    public float att;
    float hp;
    float maxhp;
    int num;
    /// <summary>
    /// 0 while the boss stands at its far spot, 1 after it has dashed within 4 units of the player.
    /// </summary>
    int position;
    bool moving;
    float dist;

    float moveTime;
    float attackTime;

    bool oneTimeCheck;
    int val;

    void Start()
    {
        player = GameObject.Find("Player").transform;
        tableData = GameObject.Find("TableData").transform;
        landManager = GameObject.Find("LandManager").transform;
        uiManager = GameObject.Find("LandManager").GetComponent<UIManager>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csBossExpEffect = gameObject.GetComponent<CsBossExpEffect>();
        csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();

        _body = transform.Find("Body");
        if (_body != null)
        {
            _body.tag = "ENEMYBODY";
        }

        animatedSprite = GetComponent<tk2dAnimatedSprite>();
        sprite = GetComponent<tk2dSprite>();

        // Boss velocity is later scaled by the player's speed, so the boss keeps pace with the
        // running player instead of moving in absolute units.
        moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
        moveJump = player.GetComponent<CsPlayer>().characterJump;

        bossStatus = 9;

        string tmp = gameObject.transform.gameObject.name;
        // Drops the last 7 characters, the "(Clone)" Unity appends to instantiated objects, so
        // "10002(Clone)" gives "10002". This key finds the table row and the Att1/Att2 prefab
        // names.
        bossName = tmp.Substring(0, tmp.Length - 7);

        DetectTable();

        bosssExpResource = Resources.Load("Prefabs/MainGame/BossExpEffect") as GameObject;
        bosssExpEffect = null;

        oneTimeCheck = true;
        val = 0;
    }

    void Update()
    {
        Boss();

        if (bossskilleffect1 != null && bossStatus == 10)
        {
            Destroy(bossskilleffect1);
        }

        if (bossskilleffect2 != null && bossStatus == 10)
        {
            Destroy(bossskilleffect2);
        }

        // No health bar exists until entry ends in Move, so updates are skipped while status is 9.
        if (bossStatus != 9)
        {
            uiManager.UpdateBossHP(hp, maxhp);
        }

        if (clipname != bossClip)
        {
            SetClip(clipname);
        }

        // Forces a fixed depth every frame so translations never move the boss out of its draw
        // layer.
        pos = transform.position;
        pos.z = -1.2f;
        transform.position = pos;
    }

    void DetectTable()
    {
        // Linear search of the table by name. If nothing matches, num stays 0 and the first row's
        // stats are used.
        for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i++)
        {
            if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == bossName)
            {
                num = i;
                break;
            }
        }

        if (csInGamePlayerData.classPlayer.currentstage <= 7)
        {
            att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
            hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
            maxhp = hp;
        }
        else if (csInGamePlayerData.classPlayer.currentstage > 7)
        {
            // Each stage past 7 adds 50% of the base value. For example, stage 9 with base att 100
            // gives num2 2 and att 100 + 100 * 0.5 * 2 = 200.
            int num2 = csInGamePlayerData.classPlayer.currentstage - 7;

            att = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5 * num2));
            hp = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * 0.5 * num2));
            maxhp = hp;
        }
    }

    void Boss()
    {
        view = Camera.main.WorldToScreenPoint(transform.position);

        if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] <= 0)
        {
            moving = false;
        }

        // While the player is dead, Move is not called, so the boss stops translating entirely.
        if (!player.GetComponent<CsPlayer>().isDead)
        {
            Move();
        }
    }

    void Move()
    {
        dist = transform.position.x - player.position.x;

        // Backing off: the dash moves right until the boss is at 70% of screen width. Then
        // position is reset, and the next frame drops back to idle.
        if (bossStatus == 2)
        {
            if (position == 0)
            {
                moveTime = Time.time;
                bossStatus = 0;
                clipname = "Boss2_Stay";
            }
            else if (position == 1)
            {
                if (view.x < Screen.width * 0.7f)
                {
                    moving = true;
                    moveVelocity.x = 14.0f + (moveSpeed * 0.05f);
                }
                else if (view.x >= Screen.width * 0.7f)
                {
                    moving = false;
                    position = 0;
                }
            }
        }
        else if (bossStatus == 1)
        {
            if (position == 1)
            {
                moveTime = Time.time;
                bossStatus = 0;
                clipname = "Boss2_Stay";
            }
            else if (position == 0)
            {
                if (dist >4.0f)
                {
                    moving = true;
                    moveVelocity.x = -6.0f + (moveSpeed * 0.05f);
                }
                else if (dist<= 4.0f)
                {
                    moving = false;
                    position = 1;
                }
            }
        }
        else if (bossStatus == 9)
        {
            if (view.x < Screen.width * 0.8f)
            {
                moveTime = Time.time;
                attackTime = Time.time;
                uiManager.LoadBossHP();
                moving = false;
                position = 0;
                StartCoroutine("Pattern");
                bossStatus = 0;
                clipname = "Boss2_Stay";
            }
            else if (view.x >= Screen.width * 0.8f)
            {
                moveVelocity.x = -3.0f + (moveSpeed * 0.05f);
            }
        }
        else if (bossStatus == 3)
        {
            BossMoveSpeed();

            animatedSprite.animationCompleteDelegate = AttackComplete;

            // AttackComplete normally resets status and clip itself. This branch also restores
            // attackTime once the clip is back to stay.
            if (clipname == "Boss2_Stay")
            {
                attackTime = Time.time;
                bossStatus = 0;
            }
        }
        else if (bossStatus == 4)
        {
            BossMoveSpeed();

            animatedSprite.animationCompleteDelegate = AttackComplete;

            if (clipname == "Boss2_Stay")
            {
                attackTime = Time.time;
                bossStatus = 0;
            }
        }
        else if (bossStatus == 0)
        {
            BossMoveSpeed();

            // When close to the player, plusSpeed raises the forward velocity so the boss drifts
            // away until the gap exceeds 3.9.
            if (position == 1)
            {
                if (dist <= 3.9)
                {
                    plusSpeed = 2.5f;
                }
                else if (dist > 3.9f)
                {
                    plusSpeed = 0f;
                }
            }
            else
            {
                plusSpeed = 0f;
            }
        }
        else if (bossStatus == 8)
        {
            BossMoveSpeed();

            animatedSprite.animationCompleteDelegate = AttackComplete;

            if (clipname == "Boss2_Stay")
            {
                bossStatus = 0;
            }
        }
        else if (bossStatus == 10)
        {
            BossMoveSpeed();
        }

        // Movement is skipped whenever time is scaled, so the boss freezes during pauses or slow
        // motion.
        if (Time.timeScale == 1)
        {
            transform.Translate((moveSpeed * moveVelocity) * Time.smoothDeltaTime);
        }
    }

    /// <summary>
    /// One loop lasts 15 seconds: attack at 2.5 s, attack at 6.4 s, dash at 7.8 s, attack at 9.2 s,
    /// attack at 13.1 s, retreat at 15.0 s. It is stopped by name from OnTriggerEnter when the boss
    /// dies.
    /// </summary>
    IEnumerator Pattern()
    {
        int rand = -1;

        yield return new WaitForSeconds(1.0f);

        while (!csInGamePlayerData.classPlayer.bossdead)
        {
            if (hp > 0)
            {
                yield return new WaitForSeconds(2.5f);

                RandAtt(rand);

                yield return new WaitForSeconds(3.9f);

                RandAtt(rand);

                yield return new WaitForSeconds(1.4f);

                csSound.BossMove();

                bossStatus = 1;
                clipname = "Boss2_Dash";

                yield return new WaitForSeconds(1.4f);

                RandAtt(rand);

                yield return new WaitForSeconds(3.9f);

                RandAtt(rand);

                yield return new WaitForSeconds(1.9f);

                csSound.BossMove();

                bossStatus = 2;
                clipname = "Boss2_Back";
            }
        }

        yield return null;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so rand is 0 or 1 with equal odds.
    /// The incoming value is overwritten.
    /// </summary>
    void RandAtt(int rand)
    {
        rand = UnityEngine.Random.Range(0, 2);

        if (rand == 0)
        {
            csSound.BossAAtt1();

            bossStatus = 3;
            clipname = "Boss2_Att1";
            StartCoroutine("Attack1");
        }
        else if (rand == 1)
        {
            csSound.BossGAtt2();

            bossStatus = 4;
            clipname = "Boss2_Att2";
            StartCoroutine("Attack2");
        }
    }

    /// <summary>
    /// Sets velocity from the player's current speed and jump values. For example, moveJump 1,
    /// speed 20 and plusSpeed 0 give 0 + 1 = 1. With characterStatus 7 the same numbers give 6 + 1
    /// = 7.
    /// </summary>
    void BossMoveSpeed()
    {
        moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;

        if (player.GetComponent<CsPlayer>().characterStatus != 7)
        {
            moveVelocity.x = ((moveJump - 1.0f) + ((moveSpeed + plusSpeed) * 0.05f));
        }
        else if (player.GetComponent<CsPlayer>().characterStatus == 7)
        {
            moveVelocity.x = ((moveJump + 5.0f) + ((moveSpeed + plusSpeed) * 0.05f));
        }
    }

    IEnumerator Attack1()
    {
        // The skill effect appears 0.6 s into the attack clip. It is spawned only if the boss has
        // not left this attack or started moving in the meantime.
        yield return new WaitForSeconds(0.6f);

        if (bossStatus == 3 && clipname == "Boss2_Att1" && !moving)
        {
            attackTime = Time.time;

            bossskilleffect1Pos.x = transform.position.x;
            bossskilleffect1Pos.y = 1.4f;
            bossskilleffect1Pos.z = -1.81f;

            // Kept in bossskilleffect1 so Update can destroy it once the boss dies.
            bossskilleffect1 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att1"), bossskilleffect1Pos, Quaternion.identity) as GameObject;
        }
    }

    IEnumerator Attack2()
    {
        yield return new WaitForSeconds(0.6f);

        if (bossStatus == 4 && clipname == "Boss2_Att2" && !moving)
        {
            attackTime = Time.time;

            bossskilleffect2Pos.x = transform.position.x;
            bossskilleffect2Pos.y = -1.2f;
            bossskilleffect2Pos.z = -1.81f;

            bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// Fired by tk2d when a clip finishes. It returns the boss from attack or damage states to
    /// idle.
    /// </summary>
    void AttackComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        if (bossStatus == 3 || bossStatus == 4 || bossStatus == 5 || bossStatus == 6 || bossStatus == 7)
        {
            bossStatus = 0;
            clipname = "Boss2_Stay";
        }
        else if (bossStatus == 8)
        {
            bossStatus = 0;
            clipname = "Boss2_Stay";
        }
    }

    /// <summary>
    /// Reverts the damage clip to stay after 0.2 s, unless the clip has already been changed.
    /// </summary>
    IEnumerator ChangeStatus()
    {
        yield return new WaitForSeconds(0.2f);

        if (clipname == "Boss2_Dmg")
        {
            clipname = "Boss2_Stay";
        }
    }

    IEnumerator BossDead()
    {
        // OnTriggerEnter can start this more than once, so the flag keeps the death sequence to a
        // single run.
        if (oneTimeCheck)
        {
            oneTimeCheck = false;

            gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);

            csSound.BossBoom();

            landManager.GetComponent<EffectManager>().MoneyEffect(criticalPos, transform, true, 8.0f, 2.0f, -1.1f);

            bossExpPos.x = transform.position.x;
            bossExpPos.y = transform.position.y;
            bossExpPos.z = transform.position.z - 0.1f;

            bosssExpEffect = Instantiate(bosssExpResource, bossExpPos, Quaternion.identity) as GameObject;
            // Parented to the boss so the explosion is destroyed together with it.
            bosssExpEffect.transform.parent = gameObject.transform;

            yield return new WaitForSeconds(0.5f);
            StartCoroutine("DeadFade");

            // The boss is removed 2.5 s after death. bossclear is set only then, after the fade
            // has started.
            yield return new WaitForSeconds(2.0f);
            csInGamePlayerData.classPlayer.bossclear = true;
            uiManager.DeleteBossHP();
            Destroy(gameObject);
        }
    }

    IEnumerator DeadFade()
    {
        Color color = sprite.color;
        float alpha = 1.0f;

        // Alpha falls 0.02 per physics step from 1 and passes below zero after about 50 steps. The
        // loop continues down to -1, around 100 steps in all.
        while (alpha >= -1.0f)
        {
            color.a = alpha;
            sprite.color = color;
            yield return new WaitForFixedUpdate();
            alpha -= 0.02f;
        }
    }

    void MakeReword()
    {
        DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];

        ClassMissionContents.missionbossmob.Value++;

        // One roll from 1 to 100, since the upper bound is exclusive, is shared by all four item
        // checks.
        val = Random.Range(1, 101);
        Item1();
        Item2();
        Item3();
        Item4();
    }

    /// <summary>
    /// Drops item 1 when the roll is at or below probability1.
    /// </summary>
    void Item1()
    {
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val)
        {
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6.0f, 0.0f, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
            }
        }
    }

    void Item2()
    {
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val)
        {
            // Item 2 drops only when the roll lies above probability1 and at or below
            // probability2. For example, probability1 30, probability2 60 and roll 45 give item 2
            // and not item 1.
            if (tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val)
            {
                for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++)
                {
                    landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6.0f, 0.0f, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
                }
            }
        }
    }

    void Item3()
    {
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val)
        {
            // Item 3 uses the band above probability2 and up to probability3.
            if (tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val)
            {
                for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++)
                {
                    landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6.0f, 0.0f, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
                }
            }
        }
    }

    /// <summary>
    /// Checked on its own, not banded. Its coins spawn just below the boss instead of 6 units
    /// ahead.
    /// </summary>
    void Item4()
    {
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val)
        {
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoin(new Vector3(transform.position.x, transform.position.y - 1.8f, -1.1001f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
            }
        }
    }

    /// <summary>
    /// bossClip is recorded only when the clip exists. An unknown name leaves the two different, so
    /// Update retries it every frame.
    /// </summary>
    void SetClip(string clipname)
    {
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
                break;

            case "DEFAULTSKILL":
                // Hits are ignored while the boss is still entering or already dead.
                if (bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead)
                {
                    csSound.BossAttacked();

                    landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 2.0f, 1.0f, -2.0f);

                    // The int roll is 0 to 199 and counts as critical when it is at most the
                    // critical stat. A stat of 19 therefore gives 20 of 200 outcomes, or 10%.
                    if (Random.Range(0, 200) <= csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar])
                    {
                        landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1.0f);
                        // A critical hit does 1.5 times attack, plus bossbonusattack; for
                        // example, att 100 with bonus 10 gives 160.
                        hp = hp - ((csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f)) + csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar]);
                    }
                    else
                    {
                        hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar]);
                    }

                    if (hp > 0)
                    {
                        // Only the bare status 0 check matters here. A damage reaction starts only
                        // from idle while not moving, so attacks, dashes and entry are never
                        // interrupted.
                        if (bossStatus != 3 && bossStatus != 4
                            && bossStatus != 5 && bossStatus != 6
                            && bossStatus != 7 && !moving
                            && bossStatus == 0)
                        {
                            bossStatus = 8;
                            clipname = "Boss2_Dmg";
                        }
                    }
                    else
                    {
                        // Death order: flag the boss dead, stop the attack loop, start the death
                        // sequence, pay rewards, then set status 10. The next Update destroys the
                        // skill effects.
                        csInGamePlayerData.classPlayer.bossdead = true;
                        clipname = "Boss2_Stop";
                        StopCoroutine("Pattern");
                        StartCoroutine("BossDead");
                        MakeReword();
                        bossStatus = 10;
                    }
                }
                break;

            case "SPECIALSKILL":
                if (bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead)
                {
                    csSound.BossAttacked();

                    landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 1.5f, 0f, -2.0f);

                    // Special skills use gunattack without the boss bonus. A critical deals 1.5
                    // times, so gunattack 100 gives 150.
                    if (Random.Range(0, 200) <= csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar])
                    {
                        landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1.0f);
                        hp = hp - (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] * 0.5f));
                    }
                    else
                    {
                        hp = hp - csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
                    }

                    if (hp > 0)
                    {
                        if (bossStatus != 3 && bossStatus != 4
                            && bossStatus != 5 && bossStatus != 6
                            && bossStatus != 7 && !moving
                            && bossStatus == 0)
                        {
                            bossStatus = 8;
                            clipname = "Boss2_Dmg";
                        }
                    }
                    else
                    {
                        csInGamePlayerData.classPlayer.bossdead = true;
                        clipname = "Boss2_Stop";
                        StopCoroutine("Pattern");
                        StartCoroutine("BossDead");
                        MakeReword();
                        bossStatus = 10;
                    }
                }
                break;
        }
    }
}
