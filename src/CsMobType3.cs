/*
 * Drives one enemy in a side-scrolling stage. It looks up its stats and item drops by name in a
 * monster table, walks toward negative x under its own gravity, and runs a per-frame state machine
 * on the int status. Skill triggers in OnTriggerEnter mostly just set status and spawn effects,
 * and Mob applies the damage, knockback and transitions on the next frame. MobAni sets status, the
 * Body collider and the wanted clip name together, and SetClip plays that clip only when the name
 * changes. Dying through status DEAD grants score and drops via MakeReword and the Item methods,
 * while touching the player destroys the mob without them.
 */
using UnityEngine;

public class CsMobType3 : MonoBehaviour
{
    float jump = 6f; //점프력
    /// <summary>
    /// Self-managed velocity fed to CharacterController.Move each frame: y takes knockback impulses
    /// and loses gravity while airborne, x is the walk speed or a knockback push.
    /// </summary>
    Vector3 velocity = Vector3.zero;
    float gravity = 45f; //중력값 
    int status; //0:대기, 1:이동, 2:공격, 3:피격, 4:다운피격, 5:특수피격

	Transform player;
    Transform tableData;
    Transform landManager;
    CsInGamePlayerData csInGamePlayerData;
    CsSound csSound;

    Transform attBox;
    Transform shadow;
    Transform _body;
    GameObject mobExpEffect;
    float dist;
    /// <summary>
    /// Row of this mob in the monster table; it stays 0 if no row matches mobname.
    /// </summary>
    int num;
    float deadTime;

    float att = 0;
    float hp = 0;

    bool isLand;
    bool isDead = false;
    /// <summary>
    /// Lets AttackAction fire only once per mob life; set true in Start.
    /// </summary>
    bool oneTimeCheck;
    bool deadTimeCheck;
    /// <summary>
    /// Set when the mob starts its attack. While it is set, DEFAULTSKILL hits deal no damage and
    /// only push the mob back; NORMAL_TRANS clears it.
    /// </summary>
    bool defenceMode;

    /// <summary>
    /// clip is the name SetClip last played and clipname is the wanted name; Mob calls SetClip
    /// whenever they differ.
    /// </summary>
    string clip = string.Empty;
    string clipname = string.Empty;
    string mobname = string.Empty;

    Vector3 view = Vector3.zero;
    Vector3 pos = Vector3.zero;
    Vector3 criticalPos = Vector3.zero;
    Vector3 mobDefenceEffectPos = Vector3.zero;
    Vector3 mobExpEffectPos = Vector3.zero;
    Vector3 mobAttackedEffectPos = Vector3.zero;
    Vector3 mobAttackedElecPos = Vector3.zero;

    /// <summary>
    /// Drop roll shared by Item1 to Item4, so every tier tests the same number.
    /// </summary>
    int val = 0;
    tk2dAnimatedSprite animatedSprite;
    CharacterController controller;

    void Start()
    {
        // Scene lookups by name and path; if any object is missing, Find returns null and reading
        // transform or calling GetComponent throws.
        player = GameObject.Find("Player").transform;
        tableData = GameObject.Find("TableData").transform;
        landManager = GameObject.Find("LandManager").transform;
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();

        // Child objects found by name; Att and Body are tagged below so other colliders can tell
        // the attack box from the body.
        attBox = transform.Find("Att");
        shadow = transform.Find("Shadow");
        _body = transform.Find("Body");

        if (attBox != null)
        {
            attBox.tag = "ENEMYATTACK";
        }

        if (_body != null)
        {
            _body.tag = "ENEMYBODY";
        }

        attBox.transform.collider.enabled = true;
        _body.transform.collider.enabled = true;

        // Drops the last seven characters of the object's name, such as the "(Clone)" Unity
        // appends to instantiated copies: a 12-character name like "Slime(Clone)" becomes "Slime",
        // the key used for table rows and clip names.
        mobname = gameObject.name.Substring(0, transform.name.Length - 7);
        oneTimeCheck = true;
        deadTimeCheck = true;

        val = 0;

        // Must run after mobname is set, because the table row is matched by that name.
        DetectTable();
    }

    void Update()
    {
        //게임 일시정지
        if (Time.timeScale != 0)
        {
            // Entering midMode or the boss dying removes this mob on its next unpaused frame.
            if (landManager.GetComponent<CsLand>().midMode || csInGamePlayerData.classPlayer.bossdead)
            {
                if (gameObject)
                    Destroy(gameObject);
            }

            //Z축 고정
            pos = transform.position;
            // A fixed depth keeps the mob on the sprite plane even if the controller's collision
            // response moves it in z.
            pos.z = -1.1001f;
            transform.position = pos;

            Mob();
        }
    }

    void DetectTable()
    {
        //적 정보창에 내가있다면?
		MobAni(mobname, (int)CsMob.ACTION_MOVE);

        //테이블에 있는 인덱스 개수만큼
        for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i++)
        {
            //스트링테이블에 저장해논 몬스터와 같다면
            if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == mobname)
            {
                num = i; //번호윗대로
                break;
            }
        }


        // Stages up to 7 use the table values as they are. Later stages add 50% per stage past 7:
        // at stage 10, value is 3, so att 10 becomes 10 + 10 × 0.5 × 3 = 25.
        if(csInGamePlayerData.classPlayer.currentstage <= 7)
        {
            att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
            hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
        }
        else if(csInGamePlayerData.classPlayer.currentstage > 7)
        {
            int value = csInGamePlayerData.classPlayer.currentstage - 7;
            att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5f * value);
            hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * 0.5f * value);
        }
    }


    void Mob()
    {
        //CharacterController 존재시 가져옴
        controller = GetComponent<CharacterController>();
        //몹 움직임
        controller.detectCollisions = false;
        //몹의 3d좌표 카메라 기준 2d좌표화
        view = Camera.main.WorldToScreenPoint(transform.position);
        //땅에 붙어있니?
        isLand = controller.isGrounded;
        //플레이어와 몬스터의 사방거리
        dist = Mathf.Abs(transform.position.x - player.position.x);


        if (isDead == false)
        {
            //거리가 8이하이면서, 공격가능하면
            if (dist <= 8)
            {
                // AttackAction acts only the first time, so later frames in range do nothing.
                AttackAction();
            }

            //isLand true면
            if (isLand)
            {
                //그림자 실행
                shadow.gameObject.active = true;


                // The Att box can hurt only while grounded in stay, move or attack; any hit or
                // death state disables it.
                if (status == 0 || status == 1 || status == 2)
                {
                    attBox.transform.collider.enabled = true;
                }
                else
                {
                    attBox.transform.collider.enabled = false;
                }
       
            
            }
            else if (isLand == false) //isLand false 면
            {
                //그림자 멈추기
                shadow.gameObject.active = false;
                //중력값 적용
                velocity.y = velocity.y - gravity * Time.deltaTime;

                attBox.transform.collider.enabled = false;
            }

            //대기니 움직인니?
            //if문에 || 은 또는을 의미함
            if (status == (int)CsMob.ACTION_STAY || status == (int)CsMob.ACTION_MOVE)
            {
                // While defending, a mob already showing its _Att clip keeps it; otherwise MobAni
                // reasserts the current state's clip and body collider every frame.
                if (clipname != mobname + "_Att" || defenceMode == false)
                {
                    MobAni(mobname, status);
                }

                //isLand가 true면
                if (isLand)
                {
                    //speed 적용
                    velocity.x = -tableData.GetComponent<CsLoadingTableMob>().monster.speed[num];
                }
            }
            else if (status == (int)CsMob.ACTION_ATK) //공격이면
            {
                // Stands still; ATK lasts until a hit changes status.
                velocity.x = 0;
            }
            else if (status == (int)CsMob.ACTION_DAMAGE_NORMAL) //그냥 공격에 맞으면
            {
                if (!defenceMode)
                {
                    // Random.Range with ints excludes 200, so critical c gives a (c+1)/200 chance:
                    // 20 gives 10.5%. A critical deals 1.5 × att.
                    if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200))
                    {
                        landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0f, 1.2f, -1f);

                        hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f));
                    }
                    else
                    {
                        hp = hp - csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
                    }


                    MobAni(mobname, status);


                    //땅에 붙어있는지 검사
                    if (isLand)
                    {
                        // With jump = 6 this is (9.6, 17.55) from the ground and (9, 15.45) in the
                        // air: a high pop-up toward +x, away from the walking direction.
                        velocity.x = jump + 3.6f;
                        velocity.y = jump + 11.55f;
                    }
                    else
                    {
                        velocity.x = jump + 3;
                        velocity.y = jump + 9.45f;
                    }
                }
                else
                {
                    // A defended hit deals no damage and gives a low, long push: (20.4, 6.55)
                    // grounded, (18, 6.45) airborne.
                    if (isLand)
                    {
                        velocity.x = jump + 14.4f;
                        velocity.y = jump + 0.55f;
                    }
                    else
                    {
                        velocity.x = jump + 12;
                        velocity.y = jump + 0.45f;
                    }
                }
                // Each hit branch ends here, so damage is applied once per hit and NORMAL_TRANS
                // then decides recovery or death.
                status = (int)CsMob.ACTION_NORMAL_TRANS;
            }
            else if (status == (int)CsMob.ACTION_DEAD) //몹사망상태
            {

                // Waits until the mob stops rising, so rewards and the death effect come at the
                // peak or on the way down. Status changes right after, so MakeReword runs once.
                if (velocity.y <= 0)
                {
                    MakeReword();

                    landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform, deadTimeCheck, 0.1f, -0.1f, -2f);


                    status = (int)CsMob.ACTION_DEAD_VELOCITY;
                }
            }
            else if (status == (int)CsMob.ACTION_DEAD_VELOCITY) //몹사망상태
            {
                if (isLand)
                {
                    velocity.x = 0;
                }
                // Destroy gets a 0.3 s delay, so the mob keeps passing through this branch until
                // it is removed.
                Destroy(gameObject, 0.3f);
            }
            else if (status == (int)CsMob.ACTION_DOWNATTACK_DAMAGE) //다운공격
            {
                // Unlike the other hits, a critical here deals 1 × att and a normal hit 0.5 × att,
                // and defenceMode is not checked.
                if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200))
                {
                    landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0f, 1.2f, -1f);

                    hp = hp - csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
                }
                else
                {
                    hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f);
                }

                MobAni(mobname, status);

                if (isLand)
                {
                    // Always the low push, the same numbers as a defended normal hit.
                    velocity.x = jump + 14.4f;
                    velocity.y = jump + 0.55f;
                }
                else
                {
                    velocity.x = jump + 12;
                    velocity.y = jump + 0.45f;
                }
                status = (int)CsMob.ACTION_NORMAL_TRANS;
            }
            else if (status == (int)CsMob.ACTION_ROCKETPUNCH) //특수공격
            {
                if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200))
                {
                    landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0f, 1.2f, -1f);

                    // Uses the character's gunattack instead of att, with the same 1.5× critical
                    // rule.
                    hp = hp - (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] * 0.5f));
                }
                else
                {
                    hp = hp - csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
                }

                MobAni(mobname, status);

                if (isLand)
                {
                    // The same high pop-up as an undefended normal hit.
                    velocity.x = jump + 3.6f;
                    velocity.y = jump + 11.55f;
                }
                else
                {
                    velocity.x = jump + 3;
                    velocity.y = jump + 9.45f;
                }
                status = (int)CsMob.ACTION_NORMAL_TRANS;
            }
            else if (status == (int)CsMob.ACTION_NORMAL_TRANS) //일반상태변환(스탠드상태 혹은 무브상태)
            {
                // The body stays unhittable until the mob returns to MOVE, when MobAni enables it
                // again.
                _body.transform.collider.enabled = false;
                defenceMode = false;
                //hp는 몬스터 고유hp
                if (hp > 0)
                {
                    if (velocity.y <= 0)
                    {
                        // _Drop is written straight into clipname without MobAni, so status stays
                        // NORMAL_TRANS while falling.
                        clipname = mobname + "_Drop";
                    }
                    if (isLand)
                    {
                        // Set directly; on the next frame the STAY/MOVE branch calls MobAni, which
                        // restores the move clip and the body collider.
                        status = (int)CsMob.ACTION_MOVE;
                    }
                }
                else if (hp <= 0 && velocity.y <= 0)
                {
                    deadTime = Time.time;
                    status = (int)CsMob.ACTION_DEAD;
                }
            }

            //중력, 몹변수
            controller.Move(velocity * Time.smoothDeltaTime);
        }

        //화면넘어감이 일어나면
        if (view.x < -50 || view.y < -50)
        {
            Destroy(gameObject);
        }
        
        // Only a change of name triggers SetClip, so a playing clip is not restarted every frame.
        if (clipname != clip)
        {
            SetClip(clipname);
        }
    }


    /// <summary>
    /// Sets status and the Body collider together: hittable in stay, move and attack, and not in
    /// any damage or death state. The dead states add no suffix, so clipname becomes the bare mob
    /// name.
    /// </summary>
    void MobAni(string mobname, int mobstatus)
    {
        string clipname = string.Empty;

        status = mobstatus;

        if (status == (int)CsMob.ACTION_STAY)
        {
            clipname = "_Stay";
            _body.transform.collider.enabled = true;
        }
        else if (status == (int)CsMob.ACTION_MOVE)
        {
            clipname = "_Move";
            _body.transform.collider.enabled = true;
        }
        else if (status == (int)CsMob.ACTION_ATK)
        {
            clipname = "_Att";
            _body.transform.collider.enabled = true;
        }
        else if (status == (int)CsMob.ACTION_DAMAGE_NORMAL)
        {
            clipname = "_Damage";
            _body.transform.collider.enabled = false;
        }
        else if (status == (int)CsMob.ACTION_DOWNATTACK_DAMAGE)
        {
            clipname = "_Damage";
            _body.transform.collider.enabled = false;
        }
        else if (status == (int)CsMob.ACTION_ROCKETPUNCH)
        {
            clipname = "_Damage";
            _body.transform.collider.enabled = false;
        }
        else if (status == (int)CsMob.ACTION_DEAD)
        {
            _body.transform.collider.enabled = false;
        }
        else if (status == (int)CsMob.ACTION_DEAD_VELOCITY)
        {
            _body.transform.collider.enabled = false;
        }

        // Writes the field; the local clipname holds only the suffix.
        this.clipname = mobname + clipname;
    }

    void AttackAction()
    {
        // The first time the player comes within 8 units, the mob attacks and starts defending;
        // defenceMode then stays on until the next NORMAL_TRANS.
        if (oneTimeCheck)
        {
            oneTimeCheck = false;
            defenceMode = true;
            MobAni(mobname, (int)CsMob.ACTION_ATK);
        }
    }

    void MakeReword()
    {//타임아웃을 눌러진상황에서는 적사망시 아이템 발동을 안보여주고 싶어요
        // Score, combo, fiverscore and the mission count change only in normal play mode outside
        // midMode; the sound and item drops happen in every mode.
        if (!landManager.GetComponent<CsLand>().midMode && csInGamePlayerData.classPlayer.mode == (int)CsGameData.PLAY_MODE.MODE_NORMAL)
        {
            //기본 점수
            DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];

            //콤보 증가
            DOG.combo.Value++;
            csInGamePlayerData.classPlayer.fiverscore += tableData.GetComponent<CsLoadingTableMob>().monster.fiver_point[num];
            player.gameObject.GetComponent<CsPlayer>().ComboMessage();
            ClassMissionContents.missionnormalmob.Value++;

            // Every tenth combo (10, 20, …) arms the player's comboAttack.
            if(DOG.combo.Value % 10 == 0)
            {
                player.gameObject.GetComponent<CsPlayer>().comboAttack = true;
            }
        }

        csSound.MobBoom();

        //확률
        val = Random.Range(1, 101);

        //아이템 확률
        Item1();
        Item2();
        Item3();
        Item4();
    }

    void Item1()
    {
        // Tier 1 drops when val ≤ probability1; a probability of 0 disables the tier.
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0
           && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val)
        {
            // Spawns amount1 items of type drop_item1 at the mob's position.
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
            }
        }
    }

    void Item2()
    {
        // Tier 2 fires for probability1 < val ≤ probability2, so the thresholds work as cumulative
        // bands: with 10 and 30, val 25 drops item2 and val 5 drops item1.
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0
            && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val
            && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val)
        {
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
            }
        }
    }

    void Item3()
    {
        // Tier 3 covers probability2 < val ≤ probability3; its condition excludes tier 2 for the
        // same roll.
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0
            && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val
            && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val)
        {
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
            }
        }
    }

    void Item4()
    {
        // Tier 4 covers probability3 < val ≤ probability4; its condition excludes tier 3 for the
        // same roll.
        if (tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0
            && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val
            && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] < val)
        {
            for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++)
            {
                landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
            }
        }
    }

    void SetClip(string clipname)
    {
        tk2dAnimatedSprite animatedSprite = GetComponent<tk2dAnimatedSprite>();

        //몬스터 모션 호출
        int index = animatedSprite.GetClipIdByName(clipname);
        // An unknown clip name leaves clip unchanged, so Mob retries it every frame.
        if (index != -1)
        {
            clip = clipname;

            animatedSprite.clipId = index;

            animatedSprite.Play();
        }
    }

    /// <summary>
    /// Reacts by the other collider's tag. Apart from PLAYER, the branches only set status and
    /// spawn effects, and Mob deals the damage on the next frame.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        //PLAYER일때,  
        if (coll.tag == "PLAYER")
        {
            //일단 플레이어 얻어와서 플레이어 무적상태가 아니고 몹 사망이 아니면 사망데미지 경험치, 몹 몸통에 닿았을 때 데미지
            //unbeatable가 false면
            if (player.GetComponent<CsPlayer>().unbeatable == false && status != (int)CsMob.ACTION_DEAD && status != (int)CsMob.ACTION_DEAD_VELOCITY)
            {
                if (player.GetComponent<CsPlayer>().isShield == false)
                {
                    if (hp > 0)
                    {
                        if (player.GetComponent<CsPlayer>().callFriend == false)
                        {
                            // callFriend keeps the hit reaction but skips the hp loss.
                            csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= att;
                        }
                        //Attacked실행시키는 거
                        player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
                    }
                }
                else
                {
                    // A shield absorbs the contact: it is removed and the player loses no hp.
                    player.GetComponent<CsPlayer>().DeleteShieldEffect();

                    player.GetComponent<CsPlayer>().StartCoroutine("Attacked");


                }

                csSound.MobBoom();
                landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform, deadTimeCheck, 0.1f, -0.1f, -2f);

                // The mob dies on any contact that passes the guard, skipping DEAD, so MakeReword
                // never runs and there is no score and no drops.
                status = (int)CsMob.ACTION_DEAD_VELOCITY;
                deadTime = Time.time;


            }


        }
        //SPEEDSKILL일때(스피드게이지가 1보다 클때 마우스 누르고 있는 동안 실행되는 효과)
        else if (coll.tag == "SPEEDSKILL")
        {
            // Kills at once through DEAD, so this path does reward via MakeReword.
            controller.detectCollisions = false;
            //status가 몬스터 사망이 아니고, 몹의 hp가 0보다 크다면
            if (status != (int)CsMob.ACTION_DEAD && status != (int)CsMob.ACTION_DEAD_VELOCITY && hp > 0)
            {
                status = (int)CsMob.ACTION_DEAD;
                deadTime = Time.time;
            }
        }
        //DEFAULTSKILL일때
        else if (coll.tag == "DEFAULTSKILL")
        {
            //몬스터사망이 아니고 몬스터의 hp가 0보다 크면
            if (status != (int)CsMob.ACTION_DEAD && status != (int)CsMob.ACTION_DEAD_VELOCITY && hp > 0)
            {
                status = (int)CsMob.ACTION_DAMAGE_NORMAL;
                // Here defenceMode only chooses the effects; the damage branch checks it again
                // next frame.
                if (!defenceMode)
                {
                    csSound.MobAttacked();
                    landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2f);

                    landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
                }
                else
                {
                    landManager.GetComponent<EffectManager>().MobDeffenceEffect(mobDefenceEffectPos, transform, 0.8f, 0, -2);
                }
            }
        }
        //JUMPATTACK일때
        else if (coll.tag == "JUMPATTACK")
        {
            //몬스터가 땅에 붙어있으면서 몬스터몸이 죽은상태가 아니거나 몬스터의 hp가 0이상이면
            if (isLand)
            {
                // Grounded mobs only, and not while a normal hit is still pending.
                if (status != (int)CsMob.ACTION_DEAD && status != (int)CsMob.ACTION_DEAD_VELOCITY && status != (int)CsMob.ACTION_DAMAGE_NORMAL)
                {
                    if (hp > 0)
                    {
                        status = (int)CsMob.ACTION_DOWNATTACK_DAMAGE;
                        csSound.MobAttacked();

                        player.gameObject.GetComponent<CsPlayer>().DownAttackEffect();

                        landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2f);

                        landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
                    }
                }
            }
        }
        //SPECIALSKILL일때
        else if (coll.tag == "SPECIALSKILL")
        {
            //몬스터사망이 아니고 몬스터의 hp가 0보다 크면
            if (status != (int)CsMob.ACTION_DEAD && status != (int)CsMob.ACTION_DEAD_VELOCITY && hp > 0)
            {
                // Handled in Mob with gunattack damage and the high pop-up.
                status = (int)CsMob.ACTION_ROCKETPUNCH;
                csSound.MobAttacked();
                landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2f);

                landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
            }
        }
        //SPECIALBOOM일때
        else if (coll.tag == "SPECIALBOOM")
        {
            //몬스터몸이 죽은상태가 아니고 hp가 0보다 크면
            if (status != (int)CsMob.ACTION_DEAD && status != (int)CsMob.ACTION_DEAD_VELOCITY && status != (int)CsMob.ACTION_DAMAGE_NORMAL)
            {
                if (hp > 0)
                {
                    status = (int)CsMob.ACTION_ROCKETPUNCH;
                    csSound.MobAttacked();
                    landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2f);

                    landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
                }
            }
        }
    }

}
