/*
 * Drives a boss that walks in from the right, then loops long-range attacks, a dash toward the
 * player, short-range attacks and a retreat, until player skills bring its hp to zero. The Pattern
 * coroutine and the attack coroutines only assign bossStatus and clipname. Update reads them each
 * frame, moving the boss through Boss and Move and switching animation through SetClip. Attack and
 * stagger clips return the boss to idle through the AttackComplete callback. Stats and drops come
 * from the CsLoadingTableMob row matched by name; on death the boss grants score and items, plays
 * effects, fades out and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class CsBoss4 : MonoBehaviour
{
	/// <summary>
	/// Screen-space position of the boss, refreshed in Boss each frame; Move compares its x with
	/// fractions of Screen.width to end the entry and the retreat.
	/// </summary>
	Vector3 view = Vector3.zero;
	/// <summary>
	/// Only x is ever set; Move scales it by moveSpeed and the frame time before translating, so it
	/// works as a speed factor, not as units per second.
	/// </summary>
	Vector3 moveVelocity = Vector3.zero;
    
	Transform player;
	Transform tableData;
	Transform landManager;
	
	UIManager uiManager;

    CsInGamePlayerData csInGamePlayerData;
    CsBossExpEffect csBossExpEffect;

	/// <summary>
	/// Object name without its last 7 characters, used as the table key in DetectTable and as the
	/// prefix of the attack prefab paths.
	/// </summary>
	string bossName = string.Empty;
	/// <summary>
	/// Clip last started by SetClip; Update calls SetClip whenever clipname differs from it, so the
	/// rest of the class changes animation only by assigning clipname.
	/// </summary>
	string bossClip = string.Empty;
    string clipname = "Boss4_Stay";
    Vector3 pos = Vector3.zero;
    Vector3 bossskilleffect1Pos = Vector3.zero;
    Vector3 bossskilleffect2Pos = Vector3.zero;
    Vector3 downAttackEffectPos = Vector3.zero;
    Vector3 attackedEffectPos = Vector3.zero;
    Vector3 moneyEffectPos = Vector3.zero;
    Vector3 missEffectPos = Vector3.zero;
    Vector3 criticalPos = Vector3.zero;
    Vector3 bossExpPos = Vector3.zero;

    CsSound csSound;

	tk2dAnimatedSprite animatedSprite;
    tk2dSprite sprite;
    
    GameObject bossskilleffect1;
    GameObject bossskilleffect2;
    GameObject bosssExpResource;
    GameObject bosssExpEffect;

    Transform _body;

    float moveSpeed;
    float plusSpeed;
	float moveJump;
	/// <summary>
	/// State code read by Move: 9 first entry, 0 idle, 1 dash toward the player, 2 move back, 3 to
	/// 6 the four attacks, 8 stagger, 10 dead.
	/// </summary>
	public int bossStatus;
    /// <summary>
    /// Damage per hit, set in DetectTable and read by the attack scripts when they touch the
    /// player.
    /// </summary>
    public float att;
	float hp;
	float maxhp;
	/// <summary>
	/// Row index into the CsLoadingTableMob monster arrays, shared by the stat and drop lookups.
	/// </summary>
	int num;
	/// <summary>
	/// 0 while the boss holds its far spot at 70% of screen width, 1 once a dash has brought it
	/// within 4 units of the player.
	/// </summary>
	int position;
    /// <summary>
    /// True during the dash and retreat moves; the attack coroutines skip their hit while it is
    /// set.
    /// </summary>
    bool moving;
    float dist;
    float moveTime;
    float attackTime;

    /// <summary>
    /// Lets BossDead run its effects and Destroy only once, even if it is started again.
    /// </summary>
    bool oneTimeCheck = false;

    /// <summary>
    /// Roll from 1 to 100 made in MakeReword and compared by every Item method, so all drop checks
    /// share one roll.
    /// </summary>
    int val = 0;
	
	void Start(){
        // Order matters: player must be found before its speed and jump are read, and bossName
        // must be set before DetectTable searches for it.
        oneTimeCheck = true;
        val = 0;
        player = GameObject.Find("Player").transform;
		tableData = GameObject.Find ("TableData").transform;
		landManager = GameObject.Find ("LandManager").transform;

		uiManager = GameObject.Find ("LandManager").GetComponent<UIManager> ();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csBossExpEffect = gameObject.GetComponent<CsBossExpEffect>();
        csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
        animatedSprite = GetComponent<tk2dAnimatedSprite> ();
        sprite = GetComponent<tk2dSprite>();
        moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
        moveJump = player.GetComponent<CsPlayer>().characterJump;
		bossStatus = 9;
        string _name = name;
		// For an instance named "10004(Clone)", removing the 7 characters of "(Clone)" leaves
		// "10004".
		bossName = _name.Substring (0, (_name.Length - 7));
        _body = transform.Find("Body");
        if (_body != null)
        {
            _body.tag = "ENEMYBODY";
        }

		DetectTable();

        // Loaded once here and instantiated only in BossDead.
        bosssExpResource = Resources.Load("Prefabs/MainGame/BossExpEffect") as GameObject;
        bosssExpEffect = null;
	}
	
    void Update()
    {
		Boss ();
        // After death (status 10), any long-attack effect object still referenced is destroyed.
        if (bossskilleffect1 != null && bossStatus == 10)
        {
            Destroy(bossskilleffect1);
        }
        if (bossskilleffect2 != null && bossStatus == 10)
        {
            Destroy(bossskilleffect2);
        }
		// The HP bar is created by LoadBossHP only when the first entry ends, so it is not updated
		// during status 9.
		if (bossStatus != 9) {
			uiManager.UpdateBossHP(hp, maxhp);
		}
        if (clipname != bossClip)
        {
            SetClip(clipname);
        }
        // Depth is reset to -1.2 after each frame's movement, keeping the boss on a fixed layer.
        pos = Vector3.zero;
        pos = transform.position;
        pos.z = -1.2f;
        transform.position = pos;
	}
	
	/// <summary>
	/// Linear search of the monster table for bossName; if no row matches, num keeps its previous
	/// value, 0 on first use. Beyond stage 7, att and hp each grow by half the base value per
	/// stage: base hp 1000 at stage 9 gives 1000 + 1000 * 0.5 * 2 = 2000.
	/// </summary>
	void DetectTable(){
		for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.count; i++){
			if(tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == bossName){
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
            int attbonus = csInGamePlayerData.classPlayer.currentstage - 7;
            att = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5 * attbonus));
            hp = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * 0.5 * attbonus));
            maxhp = hp;
        }
	}

    void Boss()
    {
        view = Camera.main.WorldToScreenPoint(transform.position);
        // With the current character's hp at zero, the boss stops counting as moving; once the
        // player is dead, Move is skipped and the boss no longer moves.
        if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] <= 0)
        {
            moving = false;
        }

        if (!player.GetComponent<CsPlayer>().isDead) {
            Move();
        }
    }

    void Move()
    {
        // Positive while the boss is to the right of the player; the dash and idle checks use it
        // as the gap.
        dist = transform.position.x - player.position.x;
        
        // 등장
        if (bossStatus == 2)
        {
            // 설정한 거리 이동 후 퇴장
            if (position == 0)
            {
                // Retreat finished on an earlier frame, so the boss returns to idle.
                moveTime = Time.time;
                bossStatus = 0;
                clipname = "Boss4_Stay";
            }
            // 설정한 거리 이동
            else if (position == 1)
            {
                // Moves with x velocity 14 plus the speed bonus until the boss reaches 70% of the
                // screen width, then marks the far spot.
                if (view.x < Screen.width * 0.7f)
                {
                    moving = true;
                    moveVelocity.x = 14f + (moveSpeed * 0.05f);
                }
                else if (view.x >= Screen.width * 0.7f)
                {
                    moving = false;
                    position = 0;
                }
            }
        }
        // 퇴장
        else if (bossStatus == 1)
        {
            // 설정한 거리 이동 후 등장
            if (position == 1)
            {
                moveTime = Time.time;
                bossStatus = 0;
                clipname = "Boss4_Stay";
            }
            // 자리로 이동
            else if (position == 0)
            {
                // The dash closes in with a negative x velocity until the gap is 4 units or less:
                // dist 6 keeps moving, while dist 3.8 stops and sets position 1.
                if (dist > 4f)
                {
                    moving = true;
                    moveVelocity.x = -6f + (moveSpeed * 0.05f);
                }
                else if (dist <= 4f)
                {
                    moving = false;
                    position = 1;
                }
            }
        }
        // 첫 등장
        else if (bossStatus == 9)
        {
            // Walks in until its screen x drops below 80% of the width, then starts the fight: HP
            // bar, Pattern started by name so that StopCoroutine("Pattern") can stop it, and the
            // idle state.
            if (view.x < Screen.width * 0.8f)
            {
                moveTime = Time.time;
                attackTime = Time.time;
				uiManager.LoadBossHP();
                moving = false;
                position = 0;
                StartCoroutine("Pattern");
                bossStatus = 0;
                clipname = "Boss4_Stay";
            }
            else if (view.x >= Screen.width * 0.8f)
            {
                moveVelocity.x = -3f + (moveSpeed * 0.05f);
            }
        }
        // 긴공격 1 대기
        else if (bossStatus == 3) {
            BossMoveSpeed();
            // Re-registering each frame keeps AttackComplete as the clip-end callback; the Stay
            // check also leaves the attack if the clip was already reset to Stay.
            animatedSprite.animationCompleteDelegate = (tk2dAnimatedSprite.AnimationCompleteDelegate)AttackComplete;
            if (clipname == "Boss4_Stay")
            {
                attackTime = Time.time;
                bossStatus = 0;
            }
        }
        // 긴공격 2 대기
        else if (bossStatus == 4) {
            BossMoveSpeed();
            animatedSprite.animationCompleteDelegate = (tk2dAnimatedSprite.AnimationCompleteDelegate)AttackComplete;
            if (clipname == "Boss4_Stay")
            {
                attackTime = Time.time;
                bossStatus = 0;
            }
        }
        // 짧공격 1 대기
        else if (bossStatus == 5) {
            BossMoveSpeed();
            animatedSprite.animationCompleteDelegate = (tk2dAnimatedSprite.AnimationCompleteDelegate)AttackComplete;
            if (clipname == "Boss4_Stay")
            {
                attackTime = Time.time;
                bossStatus = 0;
            }
        }
        // 짧공격 2 대기
        else if (bossStatus == 6) {
            BossMoveSpeed();
            animatedSprite.animationCompleteDelegate = (tk2dAnimatedSprite.AnimationCompleteDelegate)AttackComplete;
            if (clipname == "Boss4_Stay")
            {
                attackTime = Time.time;
                bossStatus = 0;
            }
        }
        // 평소
        else if (bossStatus == 0) {
            // Idle keeps matching the player's speed; standing close at a gap of 3.9 or less adds
            // 2.5 to the speed term, which is 0.125 more x velocity.
            BossMoveSpeed();
            if (position == 1)
            {
                // 근접했을 때
                if (dist <= 3.9)
                {
                    plusSpeed = 2.5f;
                }
                else if (dist > 3.9)
                {
                    plusSpeed = 0;
                }
            }
            else {
                plusSpeed = 0;
            }
        }
        // 팅김
        else if (bossStatus == 8) {
            BossMoveSpeed();
            // Stagger ends through AttackComplete when the Dmg clip finishes; unlike the attacks,
            // it leaves attackTime unchanged.
            animatedSprite.animationCompleteDelegate = (tk2dAnimatedSprite.AnimationCompleteDelegate)AttackComplete;
            if (clipname == "Boss4_Stay")
            {
                bossStatus = 0;
            }
        } else if (bossStatus == 10) {
            // Dead: the boss only keeps matching the player's speed while BossDead runs.
            BossMoveSpeed();
            
        }
        // Movement is applied only at normal time scale, so a paused or slowed game freezes the
        // boss.
        if (Time.timeScale == 1f)
        {
            transform.Translate(moveVelocity * moveSpeed * Time.smoothDeltaTime);
        }
    }

    /// <summary>
    /// Runs one full cycle per pass, chosen by the first 5 characters of the name; 11004 uses three
    /// attacks per phase with shorter gaps. Each Rand call overwrites bossStatus and clipname, so a
    /// gap shorter than an attack clip cuts that attack short. The loop ends once bossdead is set,
    /// and the killing hit also stops it by name.
    /// </summary>
    IEnumerator Pattern()
    {
        int rand = -1;
        yield return new WaitForSeconds(1f);
        while (!csInGamePlayerData.classPlayer.bossdead)
        {
            if (hp > 0) {
                switch (name.Substring(0, 5))
                {
                     case "10004":
                         yield return new WaitForSeconds(2.5f);
                         RandLongAtt(rand);
                         yield return new WaitForSeconds(3.5f);
                         RandLongAtt(rand);
                         yield return new WaitForSeconds(1.5f);
                         csSound.BossMove();
                         bossStatus = 1;
                         clipname = "Boss4_Dash";

                         yield return new WaitForSeconds(2.1f);
                         RandShortAtt(rand);
                         yield return new WaitForSeconds(3.1f);
                         RandShortAtt(rand);
                         yield return new WaitForSeconds(1.1f);
                         csSound.BossMove();
                         bossStatus = 2;
                         clipname = "Boss4_Back";
                         break;
                     case "11004":
                         yield return new WaitForSeconds(1f);
                         RandLongAtt(rand);
                         yield return new WaitForSeconds(2f);
                         RandLongAtt(rand);
                         yield return new WaitForSeconds(2f);
                         RandLongAtt(rand);
                         yield return new WaitForSeconds(1.5f);
                         csSound.BossMove();
                         bossStatus = 1;
                         clipname = "Boss4_Dash";

                         yield return new WaitForSeconds(1f);
                         RandShortAtt(rand);
                         yield return new WaitForSeconds(1.8f);
                         RandShortAtt(rand);
                         yield return new WaitForSeconds(1.8f);
                         RandShortAtt(rand);
                         yield return new WaitForSeconds(1.3f);
                         csSound.BossMove();
                         bossStatus = 2;
                         clipname = "Boss4_Back";
                         break;
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Picks one of two close attacks with equal chance, since Random.Range(0, 2) returns 0 or 1:
    /// Att3 as status 5 or Att4 as status 6, each with its sound and hit coroutine.
    /// </summary>
    void RandShortAtt(int rand)
    {
        rand = Random.Range(0, 2);
        if (rand == 0)
        {
            csSound.BossDAtt1();
            bossStatus = 5;
            clipname = "Boss4_Att3";
            StartCoroutine(Attack3());
        }

        else if (rand == 1)
        {
            csSound.BossGAtt4();
            bossStatus = 6;
            clipname = "Boss4_Att4";
            StartCoroutine(Attack4());

        }
    }

    /// <summary>
    /// Same choice for the long attacks: Att1 as status 3 or Att2 as status 4, each spawning its
    /// effect later through Attack1 or Attack2.
    /// </summary>
    void RandLongAtt(int rand)
    {
        rand = Random.Range(0, 2);
        if (rand == 0)
        {
            csSound.BossAAtt1();
            bossStatus = 3;
            clipname = "Boss4_Att1";
            StartCoroutine(Attack1());
        }

        else if (rand == 1)
        {

            csSound.BossGAtt1();
            bossStatus = 4;
            clipname = "Boss4_Att2";
            StartCoroutine(Attack2());
        }
    }

    /// <summary>
    /// Re-reads the player's speed and sets x velocity from it, with 6 more when the player's
    /// characterStatus is 7. With moveJump 2, moveSpeed 100 and plusSpeed 0, this gives 2 - 1 + 5 =
    /// 6, or 2 + 5 + 5 = 12 at status 7.
    /// </summary>
    void BossMoveSpeed()
    {
        moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
        if (player.GetComponent<CsPlayer>().characterStatus != 7)
        {
            moveVelocity.x = moveJump - 1 + ((moveSpeed + plusSpeed) * 0.05f);
        }
        else if (player.GetComponent<CsPlayer>().characterStatus == 7)
        {
            moveVelocity.x = moveJump + 5 + ((moveSpeed + plusSpeed) * 0.05f);
        }
    }

    /// <summary>
    /// After a 0.6 s wind-up, the effect spawns only if this attack is still current and the boss
    /// is not moving, so an interrupted attack spawns nothing. The prefab path is built from
    /// bossName, such as Prefabs/MainGame/10004Att1, and the effect is placed 3 units left of the
    /// boss at a fixed height.
    /// </summary>
    IEnumerator Attack1()
    {
        yield return new WaitForSeconds(0.6f);
        if (bossStatus == 3 && clipname == "Boss4_Att1" && !moving)
        {
            attackTime = Time.time;
            bossskilleffect1Pos.x = transform.position.x - 3;
            bossskilleffect1Pos.y = 2.03f;
            bossskilleffect1Pos.z = -1.81f;
            bossskilleffect1 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att1"), bossskilleffect1Pos, Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// Same checks after 0.4 s; the Att2 effect spawns at the boss's x on a fixed lower line.
    /// </summary>
    IEnumerator Attack2()
    {
        yield return new WaitForSeconds(0.4f);
        if (bossStatus == 4 && clipname == "Boss4_Att2" && !moving)
        {
            attackTime = Time.time;
            bossskilleffect2Pos.x = transform.position.x;
            bossskilleffect2Pos.y = -1.2f;
            bossskilleffect2Pos.z = -1.81f;
            bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// After a 0.7 s wind-up, enables the Att3 child collider for a 0.2 s hit window, under the
    /// same still-current checks.
    /// </summary>
    IEnumerator Attack3()
    {
        yield return new WaitForSeconds(0.7f);
        if (bossStatus == 5 && clipname == "Boss4_Att3" && !moving)
        {
            attackTime = Time.time;
            gameObject.transform.FindChild("Att3").collider.enabled = true;
            yield return new WaitForSeconds(0.2f);
            gameObject.transform.FindChild("Att3").collider.enabled = false;
            yield return new WaitForSeconds(0.5f);
            
        }
    }

    /// <summary>
    /// Same hit window with the Att4 child, plus a ground effect 2.6 units below the boss.
    /// </summary>
    IEnumerator Attack4()
    {
        yield return new WaitForSeconds(0.7f);
        if (bossStatus == 6 && clipname == "Boss4_Att4" && !moving)
        {
            attackTime = Time.time;
            gameObject.transform.FindChild("Att4").collider.enabled = true;
            downAttackEffectPos.x = transform.position.x - 0.005f;
            downAttackEffectPos.y = transform.position.y - 2.6f;
            downAttackEffectPos.z = transform.position.z - 0.1f;
            DownAttackEffect(downAttackEffectPos);
            yield return new WaitForSeconds(0.2f);
            gameObject.transform.FindChild("Att4").collider.enabled = false;
            yield return new WaitForSeconds(0.5f);

        }
    }

    void DownAttackEffect(Vector3 pos)
    {
        GameObject _downAttEffect = null;
        _downAttEffect = Instantiate(Resources.Load("Prefabs/MainGame/Att"), pos, Quaternion.identity) as GameObject;
        // Parenting makes the effect follow the boss during its 0.3 s life.
        _downAttEffect.transform.parent = gameObject.transform;
        Destroy(_downAttEffect, 0.3f);
    }

    /// <summary>
    /// Clip-end callback from tk2d: only attack states 3 to 7 and stagger 8 go back to idle, so
    /// clips ending during entry, dash, retreat or death leave the state as it is.
    /// </summary>
    void AttackComplete(tk2dAnimatedSprite sprite, int clipId) {
        if (bossStatus == 3 || bossStatus == 4 || bossStatus == 5 || bossStatus == 6 || bossStatus == 7)
        {
            bossStatus = 0;
            clipname = "Boss4_Stay";
        }
        else if (bossStatus == 8)
        { 
            bossStatus = 0;
            clipname = "Boss4_Stay";
        }
    }

    /// <summary>
    /// Returns from the Dmg clip to Stay after 0.3 s, unless another clip was set in the meantime.
    /// </summary>
    IEnumerator ChangeStatus() {
        yield return new WaitForSeconds(0.3f);
        if (clipname == "Boss4_Dmg")
        {
            clipname = "Boss4_Stay";
        }
    }

    /// <summary>
    /// Death sequence: hide the shadow, play the explosion and money effects, start the fade after
    /// 0.5 s, then 2 s later mark bossclear, remove the HP bar and destroy the boss, which also
    /// ends its coroutines.
    /// </summary>
    IEnumerator BossDead() {
        if (oneTimeCheck) {
            oneTimeCheck = false;
            gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
            csSound.BossBoom();
            landManager.GetComponent<EffectManager>().MoneyEffect(criticalPos, transform, true, 8.0f, 2.0f, -1.1f);
            bossExpPos.x = transform.position.x;
            bossExpPos.y = transform.position.y;
            bossExpPos.z = transform.position.z - 0.1f;
            bosssExpEffect = Instantiate(bosssExpResource, bossExpPos, Quaternion.identity) as GameObject;
            bosssExpEffect.transform.parent = gameObject.transform;
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("DeadFade");
            yield return new WaitForSeconds(2.0f);
            csInGamePlayerData.classPlayer.bossclear = true;
            uiManager.DeleteBossHP();
            Destroy(gameObject);
        }
    }

    IEnumerator DeadFade() {
        Color color = sprite.color;
        float _fade = 1;
        // Lowers sprite alpha by 0.02 per physics step, reaching 0 after about 50 steps; the loop
        // runs on toward -1, about 100 steps, unless Destroy ends it first.
        while (_fade >= -1) {
            color.a = _fade;
            sprite.color = color;
            yield return new WaitForFixedUpdate();
            _fade -= 0.02f;
        }
    }

    void MakeReword() {
        // Adds the score and the mission count, then makes one roll shared by all four drop
        // checks.
        DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
        ClassMissionContents.missionbossmob.Value++;
        val = Random.Range(1, 101);
        Item1();
        Item2();
        Item3();
        Item4();
    }

    void Item1() {
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val)
        {
            // Spawns amount1 packs 6 units ahead of the boss; an amount of 0 spawns none.
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6.0f, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
            }
        }
    }

    void Item2() {
        // With cumulative thresholds, the first three drops form bands. With probability1 20,
        // probability2 50, probability3 100 and a roll of 35, Item1 fails, Item2 passes, and Item3
        // fails because 50 is not below 35. A zero probability never drops.
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val
            && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val)
        {
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6.0f, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
            }

        }
    }

    void Item3() {
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val
            && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val)
        {
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6.0f, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
            }
        }
    }

    void Item4() {
        // Checked against the same roll without the band condition, so it can drop together with
        // one of the first three; its coins spawn below the boss instead of ahead of it.
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val)
        {
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoin(new Vector3(transform.position.x, transform.position.y - 1.8f, -1.1001f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
            }
        }
    }

    void SetClip(string clipname)
    {
        // An unknown clip name returns -1 and leaves bossClip unchanged, so Update retries it
        // every frame.
        int clip = animatedSprite.GetClipIdByName(clipname);
        if (clip != -1) {
            bossClip = clipname;
            animatedSprite.clipId = clip;
            animatedSprite.Play();
        }
    }
	
	void OnTriggerEnter(Collider coll){
		// Only player skill tags matter; hits are ignored during the entry (9), after death (10)
		// or once bossdead is set.
		switch(coll.tag){
		case "PLAYER":
			break;
		case "DEFAULTSKILL":
			if(bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead){
				csSound.BossAttacked();
				landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 2.0f, 1.0f, -2.0f);
				// Random.Range(0, 200) gives 0 to 199, so a critical value of 20 succeeds on 21 of
				// 200 rolls; a critical hit deals 1.5 times att plus bossbonusattack.
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)){
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1f);
                    hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f) + (csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar]);
				}else{
                    hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar]);
				}
				 
				if(hp > 0){
                    // A surviving boss staggers only from plain idle while not moving, so attacks,
                    // dash and retreat are never interrupted.
                    if (bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 && !moving && bossStatus == 0)
                    {
                        bossStatus = 8;
                        clipname = "Boss4_Dmg";
					}
				}else{
                    // bossdead is set first so that later hits and the Pattern loop stop; Pattern
                    // and BossDead use string names so StopCoroutine matches. Status 10 then makes
                    // Update clear the attack effects.
                    csInGamePlayerData.classPlayer.bossdead = true;
                    clipname = "Boss4_Stop";
                    StopCoroutine("Pattern");
                    StartCoroutine("BossDead");
					MakeReword();
                    bossStatus = 10;
				}
			}
			break;
		case "SPECIALSKILL":
            // Same flow for special skills, using gunattack with no boss bonus and its own effect
            // offsets.
            if (bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead)
            {
                csSound.BossAttacked();
                landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 1.5f, 0, -2.0f);
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)){
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1f);
                    hp -= csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] * 0.5f);
				}else{
					hp -= csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
				}
				
				if(hp > 0){
                    if (bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 && !moving && bossStatus == 0)
                    {
                        bossStatus = 8;
                        clipname = "Boss4_Dmg";
					}
				}else{
                    csInGamePlayerData.classPlayer.bossdead = true;
                    clipname = "Boss4_Stop";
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
