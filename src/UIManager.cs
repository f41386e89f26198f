/*
 * Drives the in-game HUD and the scripted tutorial for one run. On start it finds the shared
 * player data, the player and the land component, binds HUD widgets from the UI hierarchy, applies
 * item and skill bonuses to the gun counts and spawns the pet. Each frame it copies fever, HP,
 * stage, score, distance and coin values into sliders and labels. Other scripts call the public
 * methods for the boss bar, friend tag bar, name tags and touch hints, and run Operator as a
 * coroutine that steps through the tutorial using the shared fields tutoCount, tutoStop and
 * bossAttack.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour
{
    private CsInGamePlayerData csInGamePlayerData;
    private CsPlayer csPlayer;
    private CsLand csLand;

    /// <summary>
    /// Reused spawn position for the pet; LoadPet overwrites all three components before each use.
    /// </summary>
    private Vector3 petPos = Vector3.zero;

    private GameObject pet;

    /// <summary>
    /// Outside the tutorial, LoadPet sets this even when no pet is configured, which stops Update
    /// from retrying. Clearing it from outside lets Update spawn the pet again, 3.5 units behind
    /// the player.
    /// </summary>
    public bool petLoad = false;

    public GameObject UI;

    private UISlider fiverFrame; // 진행 게이지바
    private UISlider hpFrame; // HP 게이지바

    private UILabel stage;
    private UILabel currentScore; // 점수 레이블
    private UILabel goalScore;
    private UILabel currentDistance; // 이동 거리
    private UILabel getGold;

    /// <summary>
    /// Scratch scales for the fever and HP bars. UpdateUI copies y and z from the live foreground
    /// each frame, so only x, the bar width, changes.
    /// </summary>
    private Vector3 fiverFramePos = Vector3.zero;
    private Vector3 hpFramePos = Vector3.zero;

    private GameObject bossMode;
    private GameObject fiverMode;

    /// <summary>
    /// Width per point for both the fever bar and the HP bar; Init sets it to 2.
    /// </summary>
    private float minFrameWidth; // 최소값

    /// <summary>
    /// Set by ItemUI when the matching item is held. useritem2 is public, so other code can clear
    /// it before DeleteBarrior hides the barrier icon.
    /// </summary>
    private bool useritem1 = false;
    public bool useritem2 = false;
    private bool useritem3 = false;

    public GameObject bossHP;
    private UISlider bossHPFrame; // Boss HP 게이지바
    private Vector3 bossHPFramePos = Vector3.zero;
    /// <summary>
    /// Width per HP percent for the boss bar. LoadBossHP sets it to 4.82, and UpdateBossHP zeroes
    /// it once boss HP reaches zero.
    /// </summary>
    private float minExpFrameWidth; // 최소값

    public GameObject fevertagResource;
    public GameObject stagetagStartResource;
    public GameObject stagetagEndResource;
    private GameObject fevertag;
    private GameObject stagetag;
    /// <summary>
    /// Never assigned in this class, so every name tag spawns at the world origin.
    /// </summary>
    private Vector3 tagEffectPos = Vector3.zero;

    public GameObject touchjumpeffect;
    public GameObject touchatteffect;
    public GameObject touchboostereffect;
    public GameObject touchguneffect;
    public GameObject touchtageffect;

    public GameObject operatortag;
    private UILabel operatorTalk;
    private Vector3 operatorPos = Vector3.zero;
    /// <summary>
    /// Shared with other scripts. While tutoStop is true, Operator stays on the current step
    /// instead of advancing. bossAttack gates the boss attack distance checks in steps 17 and 20,
    /// and tutoCount is the current tutorial step.
    /// </summary>
    public bool tutoStop = false;
    public bool bossAttack = false;
    public int tutoCount;

    /// <summary>
    /// The gun count as it was before ItemUI added any item or skill bonus.
    /// </summary>
    public int resurrectionGunCountBack = 0;

    public GameObject friendTag;
    private UISlider friendTagFrame;
    /// <summary>
    /// Width per percent of the friend tag bar: 0.6 after a Tag load, 0 after DeleteTag.
    /// </summary>
    private float friendTagFrameWidth;

    public GameObject tagSprite;
    public GameObject relaySprite;

    // Use this for initialization
    private void Start()
    {
        // The GlobalData and Player objects must exist at start. Init must also run before the
        // first Update, which reads the widgets it binds.
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
        csLand = gameObject.GetComponent<CsLand>();

        Init();
        ItemUI();

        LoadPet(2f);
    }

    // Update is called once per frame
    private void Update()
    {
        UpdateUI();

        // Retries the pet spawn, 3.5 units behind the player, on every frame where petLoad is
        // false, characterStatus is not 7 and the player is alive.
        if (csPlayer.characterStatus != 7 && petLoad == false && !csPlayer.isDead)
        {
            LoadPet(3.5f);
        }
    }

    /// <summary>
    /// Binds the HUD widgets by fixed child paths under UI and shows both sliders. Every path must
    /// exist, because each lookup result is dereferenced at once.
    /// </summary>
    private void Init()
    {
        minFrameWidth = 2f;

        fiverFrame = UI.transform.FindChild("Anchor_BottomCenter/FiverSlider").gameObject.GetComponent<UISlider>();
        fiverFrame.gameObject.SetActive(true);
        hpFrame = UI.transform.FindChild("Anchor_TopCenter/HPSlider").gameObject.GetComponent<UISlider>();
        hpFrame.gameObject.SetActive(true);

        stage = UI.transform.FindChild("Anchor_TopCenter/StageLabel").gameObject.GetComponent<UILabel>();
        currentScore = UI.transform.FindChild("Anchor_TopLeft/CurrentScoreLabel").gameObject.GetComponent<UILabel>();
        goalScore = UI.transform.FindChild("Anchor_TopLeft/GoalScoreLabel").gameObject.GetComponent<UILabel>();
        currentDistance = UI.transform.FindChild("Anchor_TopRight/CurrentDistanceLabel").gameObject.GetComponent<UILabel>();
        getGold = UI.transform.FindChild("Anchor_TopRight/GetGoldLabel").gameObject.GetComponent<UILabel>();

        bossMode = UI.transform.FindChild("Anchor_TopLeft/BossClearTextLabel").gameObject;
        fiverMode = UI.transform.FindChild("Anchor_TopLeft/FiverClearTextLabel").gameObject;
    }

    private void UpdateUI()
    {
        //fiver 게이지바
        fiverFramePos.y = fiverFrame.foreground.localScale.y;
        fiverFramePos.z = fiverFrame.foreground.localScale.z;

        // The tutorial forces the fever score to zero every frame, so the fever bar stays empty.
        if (csInGamePlayerData.classPlayer.isTuto)
        {
            csInGamePlayerData.classPlayer.fiverscore = 0;
        }

        // The fever width is 2 per point, so a score of 25 gives an x scale of 50; zero or a
        // negative score gives 0.
        if (csInGamePlayerData.classPlayer.fiverscore > 0)
        {
            fiverFramePos.x = minFrameWidth * (csInGamePlayerData.classPlayer.fiverscore);
        }
        else
        {
            fiverFramePos.x = 0;
        }

        fiverFrame.foreground.localScale = fiverFramePos;

        //HP 게이지바
        hpFramePos.y = hpFrame.foreground.localScale.y;
        hpFramePos.z = hpFrame.foreground.localScale.z;

        // The HP width is 2 × the percent of max HP for the current character, so full HP gives an
        // x scale of 200; HP at or below zero empties the bar.
        if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] > 0)
        {
            float maxHP = csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar];
            float currentHP = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar];

            hpFramePos.x = minFrameWidth * (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar]
                / csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar]) * 100;
        }
        else
        {
            hpFramePos.x = 0;
        }

        hpFrame.foreground.localScale = hpFramePos;

        // Labels are refreshed every frame from the player data and the DOG values.
        stage.text = csInGamePlayerData.classPlayer.currentstage.ToString();
        currentScore.text = DOG.score.Value.ToString();
        goalScore.text = DOG.stageclearscore.Value.ToString();
        currentDistance.text = DOG.rundistance.Value.ToString();
        getGold.text = DOG.getcoin.Value.ToString();

        // Mode 0 shows the goal score, mode 1 the boss clear text and mode 2 the fever clear text;
        // any other mode leaves all three as they were.
        if (csInGamePlayerData.classPlayer.mode == 0)
        {
            goalScore.transform.gameObject.SetActive(true);
            bossMode.transform.gameObject.SetActive(false);
            fiverMode.transform.gameObject.SetActive(false);
        }
        else if (csInGamePlayerData.classPlayer.mode == 1)
        {
            goalScore.transform.gameObject.SetActive(false);
            bossMode.transform.gameObject.SetActive(true);
            fiverMode.transform.gameObject.SetActive(false);
        }
        else if (csInGamePlayerData.classPlayer.mode == 2)
        {
            goalScore.transform.gameObject.SetActive(false);
            bossMode.transform.gameObject.SetActive(false);
            fiverMode.transform.gameObject.SetActive(true);
        }
    }

    private void ItemUI()
    {
        // Both copies are taken before any bonus is added, so they hold the base gun count.
        resurrectionGunCountBack = DOG.guncount_current.Value;
        DOG.guncount_basic.Value = DOG.guncount_current.Value;

        // Every entry with a count above 0 is checked against all five codes, so a code listed
        // twice adds its bonus twice. Example: a base of 20 with DG000 and DG100 held gives 35
        // before the skill check.
        for (int i = 0; i < csInGamePlayerData.classPlayerItem.Count; i++ )
        {
            if (csInGamePlayerData.classPlayerItem[i].itemcode == "DC000" && csInGamePlayerData.classPlayerItem[i].itemcount > 0)
            {
                csPlayer.relayItemCount = true;

                useritem1 = true;

                UI.transform.FindChild("Anchor_TopCenter/Item/RelayItemUI").gameObject.SetActive(true);
            }

            if (csInGamePlayerData.classPlayerItem[i].itemcode == "DD000" && csInGamePlayerData.classPlayerItem[i].itemcount > 0)
            {
                useritem2 = true;

                UI.transform.FindChild("Anchor_TopCenter/Item/BarriorItemUI").gameObject.SetActive(true);
            }

            if (csInGamePlayerData.classPlayerItem[i].itemcode == "DE000" && csInGamePlayerData.classPlayerItem[i].itemcount > 0)
            {
                useritem3 = true;

                UI.transform.FindChild("Anchor_TopCenter/Item/ExpUpItemUI").gameObject.SetActive(true);
            }

            // 라이플
            if (csInGamePlayerData.classPlayerItem[i].itemcode == "DG000" && csInGamePlayerData.classPlayerItem[i].itemcount > 0)
            {
                DOG.guncount_current.Value += 5;
            }

            // 님포초
            if (csInGamePlayerData.classPlayerItem[i].itemcode == "DG100" && csInGamePlayerData.classPlayerItem[i].itemcount > 0)
            {
                DOG.guncount_current.Value += 10;
            }
        }

        // 들개형 Sa3, Sa4 + 5
        if (csInGamePlayerData.classPlayer.sa3[csInGamePlayerData.classPlayer.currentChar] == 21
            || csInGamePlayerData.classPlayer.sa4[csInGamePlayerData.classPlayer.currentChar] == 21)
        {
            // The +5 is applied once, even when both sa3 and sa4 are 21. Continuing the example,
            // 35 becomes 40, and the relay count also gains 5.
            DOG.guncount_current.Value += 5;
            DOG.guncount_relay.Value += 5;
        }

        // Tuto 체크 7발 고정
        if (csInGamePlayerData.classPlayer.isTuto)
        {
            // The tutorial discards every bonus above and fixes both the current and friend counts
            // at 7.
            DOG.guncount_current.Value = 7;
            DOG.guncount_friend.Value = 7;
        }
        else
        {
            // Outside the tutorial, the play count takes the bonused total, which is 40 in the
            // example.
            DOG.guncount_play.Value = DOG.guncount_current.Value;
        }
    }

    /// <summary>
    /// Hides the barrier icon only while useritem2 is false, so a held barrier keeps the icon shown
    /// until other code clears that flag.
    /// </summary>
    public void DeleteBarrior()
    {
        if (useritem2 == false)
        {
            UI.transform.FindChild("Anchor_TopCenter/Item/BarriorItemUI").gameObject.SetActive(false);
        }
    }

    public void DeleteRelay()
    {
        UI.transform.FindChild("Anchor_TopCenter/Item/RelayItemUI").gameObject.SetActive(false);
    }

    /// <summary>
    /// dist is how far behind the player, along x, the pet appears; it also spawns 3 units above
    /// the player. The tutorial returns before petLoad is set.
    /// </summary>
    private void LoadPet(float dist)
    {
        if (csInGamePlayerData.classPlayer.isTuto)
        {
            return;
        }

        // Marked as loaded before the pet check, so a player without a pet also stops Update's
        // retries.
        petLoad = true;

        if (!string.IsNullOrEmpty(csInGamePlayerData.classPlayer.pet))
        {
            petPos.x = csPlayer.transform.position.x - dist;
            petPos.y = csPlayer.transform.position.y + 3f;
            petPos.z = csPlayer.transform.position.z;

            // Loads the prefab named by the player's pet field from Prefabs/MainGame under
            // Resources.
            pet = Instantiate(Resources.Load("Prefabs/MainGame/" + csInGamePlayerData.classPlayer.pet), petPos, Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// Must run before UpdateBossHP, which uses the slider and width bound here. Calling it again
    /// restores the width after a boss has reached zero HP.
    /// </summary>
    public void LoadBossHP()
    {
        bossHPFrame = bossHP.transform.FindChild("Slider").GetComponent<UISlider>();

        bossHP.SetActive(true);
        minExpFrameWidth = 4.82f;
    }

    public void DeleteBossHP()
    {
        bossHP.SetActive(false);
    }

    public void UpdateBossHP(float hp, float maxhp)
    {
        // The x scale is negative: hp 50 of 100 gives -(4.82 × 50) = -241, and full HP gives -482.
        bossHPFramePos.x = -(minExpFrameWidth * ((hp / maxhp) * 100));
        bossHPFramePos.y = bossHPFrame.foreground.localScale.y;
        bossHPFramePos.z = bossHPFrame.foreground.localScale.z;

        bossHPFrame.foreground.localScale = bossHPFramePos;

        // Zeroing the width makes later updates draw an empty bar until LoadBossHP runs again; the
        // current call still uses the old width.
        if (hp <= 0)
        {
            minExpFrameWidth = 0;
        }
    }

    /// <summary>
    /// Each call spawns a new effect, and the stored reference only points to the latest one.
    /// </summary>
    public void FeverNameTagStart()
    {
        fevertag = Instantiate(fevertagResource, tagEffectPos, Quaternion.identity) as GameObject;
    }

    public void StageNameTagStart()
    {
        stagetag = Instantiate(stagetagStartResource, tagEffectPos, Quaternion.identity) as GameObject;
    }

    public void StageNameTagClear()
    {
        stagetag = Instantiate(stagetagEndResource, tagEffectPos, Quaternion.identity) as GameObject;
    }

    public void LoadTag(string type)
    {
        // Tag also sets up the slider that UpdateTag uses, so UpdateTag must only run after a
        // "Tag" load. The tag sprite is hidden after 4 seconds, while the relay sprite is destroyed
        // after 4 seconds, so a second relay load uses a destroyed object.
        switch (type)
        {
            case "Tag":
                friendTag.SetActive(true);
                friendTagFrame = friendTag.GetComponent<UISlider>();
                friendTagFrameWidth = 0.6f;
                tagSprite.SetActive(true);

                // Stopping the running HideTagSprite first restarts the hide timer on every Tag
                // load.
                StopCoroutine("HideTagSprite");
                StartCoroutine("HideTagSprite");
                break;

            case "Relay":
                relaySprite.SetActive(true);

                Destroy(relaySprite, 4);
                break;
        }
    }

    private IEnumerator HideTagSprite()
    {
        yield return new WaitForSeconds(4f);
        tagSprite.SetActive(false);
    }

    public void UpdateTag(float currentTime, float friendTime, float changeTime)
    {
        // During the tutorial the bar stays at the full 0.6 × 100 = 60.
        if (csInGamePlayerData.classPlayer.isTuto)
        {
            friendTagFrame.foreground.localScale = new Vector3(friendTagFrameWidth * 100, friendTagFrame.foreground.localScale.y, friendTagFrame.foreground.localScale.z);
        }
        else
        {
            // The bar shows the share of changeTime left since friendTime. Example: changeTime 10,
            // friendTime 10 and currentTime 14 give (10 − 4) / 10 = 0.6, so x = 0.6 × 60 = 36.
            friendTagFrame.foreground.localScale = new Vector3(friendTagFrameWidth * (((changeTime - (currentTime - friendTime)) / changeTime) * 100), friendTagFrame.foreground.localScale.y, friendTagFrame.foreground.localScale.z);
        }
    }

    public void DeleteTag()
    {
        friendTag.SetActive(false);
        // Also resets the player's friend count. With the width at 0, any later UpdateTag draws an
        // empty bar.
        csPlayer.friendCount = 0;
        friendTagFrameWidth = 0;
    }

    /// <summary>
    /// Runs the tutorial as a loop over tutoCount. While tutoStop is false, each pass adds one to
    /// tutoCount and waits 2.4 seconds before showing that step, so steps 2 and 3 follow each other
    /// on a timer. A step that sets tutoStop holds there, rechecked every 0.01 seconds, until it
    /// changes tutoCount itself or other code clears tutoStop or changes tutoCount.
    /// </summary>
    public IEnumerator Operator()
    {
        operatortag.SetActive(true);
        // Starts at 1, so the first pass moves to step 2 after 2.4 seconds.
        tutoCount = 1;
        operatorTalk = operatortag.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        operatorTalk.text = "连接模拟战斗成功了！";

        bool loop = true;
        float dist = 0;
        tutoStop = false;
        bossAttack = false;

        yield return null;

        while (loop)
        {
            if (!tutoStop)
            {
                tutoCount += 1;
                yield return new WaitForSeconds(2.4f);
            }

            switch (tutoCount)
            {
                case 2:
                    operatorTalk.text = "现在开始要跟实战一样 \n与外界机器人展开激烈的战斗。";
                    break;

                case 3:
                    operatorTalk.text = "初次也不用担心。 \n有我在呢。^^";
                    break;

                case 4:
                    operatorTalk.text = "准备完毕， \n现在开始好吗？";

                    // The enemy spawns only on the first pass, while tutoStop is still false;
                    // later passes only track its distance.
                    if (!tutoStop)
                    {
                        csLand.TutoEnemy("4001");
                    }

                    tutoStop = true;

                    // Finds the spawned copy by its clone name. Once it is within 3.5 units ahead
                    // on x, the game pauses, the jump hint shows, and the next pass takes step 5
                    // without the timed wait, because tutoStop stays true.
                    dist = GameObject.Find("4001(Clone)").transform.position.x - csPlayer.transform.position.x;

                    if (dist <= 3.5f)
                    {
                        csPlayer.PausenResume();
                        TouchEffect("Jump");
                        tutoCount = 5;
                    }
                    break;

                // Steps 5, 8, 10, 13, 15, 18 and 21 only show text and hold until other code
                // clears tutoStop or changes tutoCount.
                case 5:
                    operatorTalk.text = "这是敌人的陷阱啊。 \n在这种陷阱使用 [跳跃]。";
                    tutoStop = true;
                    break;

                case 6:
                    operatorTalk.text = "很好！使用陷阱破坏武器 \n也可以破坏陷阱！";
                    tutoStop = true;

                    // Waits for the player to fall below y −2.8, then after 0.7 seconds pauses the
                    // game and shows the jump hint for step 7.
                    if (csPlayer.transform.position.y < -2.8f)
                    {
                        yield return new WaitForSeconds(0.7f);
                        csPlayer.PausenResume();
                        TouchEffect("Jump");
                        tutoCount = 7;
                    }
                    break;

                case 7:
                    operatorTalk.text = "很高的地形啊。\n 首先像刚才使用 [跳跃]。";
                    tutoStop = true;

                    // Fires once the player is at or above y −0.2, after a 0.2 second delay, then
                    // moves to step 8.
                    if (csPlayer.transform.position.y >= -0.2f)
                    {
                        yield return new WaitForSeconds(0.2f);
                        csPlayer.PausenResume();
                        TouchEffect("Jump");
                        tutoCount = 8;
                    }
                    break;

                case 8:
                    operatorTalk.text = "现在吗！  \n再次[跳跃]！";
                    tutoStop = true;
                    break;

                case 9:
                    operatorTalk.text = "这就是2段助推式跳跃。 \n在高地形也OK！";

                    if (!tutoStop)
                    {
                        csLand.TutoEnemy("1001");
                    }

                    tutoStop = true;

                    // Same trigger as step 4, but for enemy 1001 and with the attack hint.
                    dist = GameObject.Find("1001(Clone)").transform.position.x - csPlayer.transform.position.x;

                    if (dist <= 3.5f)
                    {
                        csPlayer.PausenResume();
                        TouchEffect("Att");
                        tutoCount = 10;
                    }
                    break;

                case 10:
                    operatorTalk.text = "呀！我们的敌人，外界机器人 \n用 [剑] 击溃外界机器人。";
                    tutoStop = true;
                    break;

                case 11:
                    operatorTalk.text = "非常好！就这样连续击溃敌人 \n会积攒combo。";
                    break;

                case 12:
                    operatorTalk.text = "每10个combo可使用1次特殊攻击！ \n实战中非常有用。";

                    if (!tutoStop)
                    {
                        csLand.TutoEnemy("1002");
                    }

                    tutoStop = true;

                    dist = GameObject.Find("1002(Clone)").transform.position.x - csPlayer.transform.position.x;

                    // The gun step triggers at 10 units instead of 3.5.
                    if (dist <= 10.0f)
                    {
                        csPlayer.PausenResume();
                        TouchEffect("Gun");
                        tutoCount = 13;
                    }
                    break;

                case 13:
                    operatorTalk.text = "这次的敌人看起来更强大。 \n用攻击力更高的 [枪]！";
                    tutoStop = true;
                    break;

                case 14:
                    operatorTalk.text = "非常好！ \n用枪攻击时要注意装弹手。";

                    // On the first pass, four enemies spawn 0.4 seconds apart. The booster hint
                    // fires when the first one, 1001, comes within 5 units.
                    if (!tutoStop)
                    {
                        csLand.TutoEnemy("1001");
                        yield return new WaitForSeconds(0.4f);
                        csLand.TutoEnemy("1002");
                        yield return new WaitForSeconds(0.4f);
                        csLand.TutoEnemy("1003");
                        yield return new WaitForSeconds(0.4f);
                        csLand.TutoEnemy("1004");
                        yield return new WaitForSeconds(0.4f);
                    }

                    tutoStop = true;

                    dist = GameObject.Find("1001(Clone)").transform.position.x - csPlayer.transform.position.x;

                    if (dist <= 5.0f)
                    {
                        csPlayer.PausenResume();
                        TouchEffect("Booster");
                        tutoCount = 15;
                    }
                    break;

                case 15:
                    operatorTalk.text = "呵！敌人太多了。 \n这时用 [超音速突破] !!!";
                    tutoStop = true;
                    break;

                case 16:
                    operatorTalk.text = "类似刚才助推器要在[开始游戏]时 \n提前购买，装备后方可使用。";
                    break;

                case 17:
                    // On the first pass it waits 1 second, hides the operator and starts the
                    // land's StageLoad coroutine with the argument 1.
                    if (!tutoStop)
                    {
                        yield return new WaitForSeconds(1f);
                        operatortag.SetActive(false);
                        csLand.StartCoroutine("StageLoad", 1);
                        tutoStop = true;
                    }

                    // In boss mode outside midMode, the boss warning is shown at (0, 1.3), and it
                    // is set again on every pass.
                    if (csInGamePlayerData.classPlayer.mode == 1 && !csLand.midMode)
                    {
                        operatorTalk.text = "警告！警告！警告！ \n外界机器人的boss出现了。";
                        operatorPos = operatortag.transform.position;
                        operatorPos.x = 0;
                        operatorPos.y = 1.3f;
                        operatortag.transform.position = operatorPos;
                        operatortag.SetActive(true);
                    }

                    // Once bossAttack is set, the attack object coming within 3.5 units triggers
                    // the jump hint and step 18.
                    if (bossAttack)
                    {
                        dist = GameObject.Find("10001Att2(Clone)").transform.position.x - csPlayer.transform.position.x;

                        if (dist <= 3.5f)
                        {
                            csPlayer.PausenResume();
                            TouchEffect("Jump");
                            tutoCount = 18;
                        }
                    }
                    break;

                case 18:
                    operatorTalk.text = "危险！ \nboss攻击时用[跳跃]躲避！";
                    tutoStop = true;
                    break;

                case 19:
                    // The boss object must exist whenever steps 19 and 20 run.
                    CsBoss1 csBoss1 = GameObject.Find("10001(Clone)").GetComponent<CsBoss1>();

                    if (!tutoStop)
                    {
                        operatorTalk.text = "现在用[枪] \n攻击远处的boss！";
                        csPlayer.PausenResume();
                        TouchEffect("Gun");
                        tutoStop = true;
                    }

                    // After the land reports load, the boss switches from Pattern to
                    // TutoPatternDash. tutoStop is then cleared, so the loop advances to step 20
                    // after the usual 2.4 seconds.
                    if (csLand.load)
                    {
                        yield return new WaitForSeconds(0.5f);
                        csBoss1.StopCoroutine("Pattern");
                        csBoss1.StartCoroutine("TutoPatternDash");
                        yield return new WaitForSeconds(1f);

                        tutoStop = false;
                        operatortag.SetActive(false);
                    }
                    break;

                case 20:
                    operatorPos = operatortag.transform.position;
                    operatorPos.x = 1.12f;
                    operatorPos.y = 0.8f;
                    operatortag.transform.position = operatorPos;
                    operatortag.SetActive(true);

                    csBoss1 = GameObject.Find("10001(Clone)").GetComponent<CsBoss1>();

                    operatorTalk.text = "boss靠近了！ \n随时有可能攻击请小心。";

                    // The boss switches to TutoPatternAtt only once; the text and operator
                    // position are set again on every pass.
                    if (!tutoStop)
                    {
                        csBoss1.StopCoroutine("TutoPatternDash");
                        csBoss1.StartCoroutine("TutoPatternAtt");
                        tutoStop = true;
                    }

                    if (bossAttack)
                    {
                        dist = GameObject.Find("10001Att2(Clone)").transform.position.x - csPlayer.transform.position.x;

                        // dist ≤ −1.5 means the attack has passed at least 1.5 units behind the
                        // player on x; this triggers the tag hint and step 21.
                        if (dist <= -1.5f)
                        {
                            csPlayer.PausenResume();
                            TouchEffect("Tag");
                            tutoCount = 21;
                        }
                    }
                    break;

                case 21:
                    operatorTalk.text = "这样下去会使机器人破坏！ \n召唤朋友脱离危机吧！";
                    tutoStop = true;
                    break;

                case 22:
                    // Each pass shows the attack hint with both its collider and the operator's
                    // collider disabled.
                    TouchEffect("Att");
                    touchatteffect.collider.enabled = false;
                    operatortag.collider.enabled = false;
                    operatorTalk.text = "召唤了最高级机器人。 \n到现在的经历都记得吧？ \n动员所有手段击溃boss。";
                    tutoStop = true;

                    // When the boss is cleared, an empty type hides every hint, and clearing
                    // tutoStop lets steps 23 and 24 follow on the timer.
                    if (csInGamePlayerData.classPlayer.bossclear)
                    {
                        TouchEffect("");
                        tutoStop = false;
                    }
                    break;

                case 23:
                    operatorTalk.text = "非常好！！！连boss也一次通过。 \n看起来不像新要员啊。。。";
                    break;

                case 24:
                    operatorTalk.text = "刚才训练成绩已统计。 \n啊？TOP3？不可思议！！";
                    break;

                case 25:
                    operatorTalk.text = "那不用继续训练啦！ \n直接进入实战！GO GO！ \n祝你好运!!";
                    tutoStop = true;
                    yield return new WaitForSeconds(3f);
                    // Ending the loop after the 3 second wait makes this the last pass.
                    loop = false;

                    // TutoEnd overwrites currentChar again when islogin is above 0, so
                    // selectingChar is kept only when islogin is 0 or below.
                    csInGamePlayerData.classPlayer.currentChar = csInGamePlayerData.classPlayer.selectingChar;
                    csLand.UnloadAsset(csLand.groupMob, false);
                    csLand.UnloadAsset(csLand.groupAir, false);
                    csLand.UnloadAsset(csLand.groupTrap, false);
                    csLand.UnloadAsset(csLand.groupItemBox, false);

                    TutoEnd();
                    break;
            }

            yield return new WaitForSeconds(0.01f);
        }

        yield return null;
    }

    // 튜토리얼 완료 후 캐릭터 상태를 튜토리얼 시작 전의 초기 상태로 되돌림.
    public void TutoEnd()
    {
        // The saved tuto_ values are written into tuto_character's slot only when islogin is above
        // 0.
        if (csInGamePlayerData.classPlayer.islogin > 0)
        {
            csInGamePlayerData.classPlayer.currentChar = csInGamePlayerData.classPlayer.tuto_character;
            csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_chacode;
            csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_att;
            csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_gunattack;
            DOG.guncount_current.Value = csInGamePlayerData.classPlayer.tuto_guncount;
            csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_hp;
            csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_maxhp;
            csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_critical;
            csInGamePlayerData.classPlayer.weapon[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_weapon;
            csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_gun;
            csInGamePlayerData.classPlayer.head[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_head;
            csInGamePlayerData.classPlayer.body[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_body;
            csInGamePlayerData.classPlayer.arms[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_arms;
            csInGamePlayerData.classPlayer.legs[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_legs;
            csInGamePlayerData.classPlayer.att_speed[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_att_speed;
            csInGamePlayerData.classPlayer.att_delay[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.tuto_att_delay;
            csInGamePlayerData.classPlayer.card = csInGamePlayerData.classPlayer.tuto_card;
        }

        // These resets run in every case, before the lobby scene is loaded.
        csInGamePlayerData.classPlayer.friendnum = 0;
        csInGamePlayerData.classPlayer.isTuto = false;
        csInGamePlayerData.classPlayer.info_main = true;
        csInGamePlayerData.classPlayer.info_shop = true;
        csInGamePlayerData.classPlayer.info_garage = true;
        csInGamePlayerData.classPlayer.info_partsetting = true;
        csInGamePlayerData.classPlayer.info_gamestart = true;

        Application.LoadLevel("Lobby(Main)");
    }

    /// <summary>
    /// Destroys the operator and all five hint objects. TouchEffect and Operator both use them, so
    /// this belongs after the tutorial no longer needs them.
    /// </summary>
    public void DeleteOperator()
    {
        Destroy(operatortag);
        Destroy(touchjumpeffect);
        Destroy(touchatteffect);
        Destroy(touchboostereffect);
        Destroy(touchguneffect);
        Destroy(touchtageffect);
    }

    /// <summary>
    /// Hides all five hints, then shows the one named by type. Any other value, such as the empty
    /// string in step 22, leaves them all hidden.
    /// </summary>
    private void TouchEffect(string type)
    {
        touchjumpeffect.SetActive(false);
        touchatteffect.SetActive(false);
        touchboostereffect.SetActive(false);
        touchguneffect.SetActive(false);
        touchtageffect.SetActive(false);

        switch (type)
        {
            case "Jump":
                touchjumpeffect.SetActive(true);
                break;

            case "Att":
                touchatteffect.SetActive(true);
                break;

            case "Booster":
                touchboostereffect.SetActive(true);
                break;

            case "Gun":
                touchguneffect.SetActive(true);
                break;

            case "Tag":
                touchtageffect.SetActive(true);
                break;
        }
    }
}
