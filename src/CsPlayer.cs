/*
 * Drives the runner character in a side-scrolling stage: each unpaused frame, Update moves it
 * through a CharacterController, checks for leaving the screen or zero hp, ages the magnet and
 * damage-up buffs, ends a timed friend tag and resizes the attack and pickup colliders for the
 * active character. characterStatus is state shared by many methods; StatusChange writes it and
 * passes it to CsAnimation, and status 7 marks the booster run that SpeedJump starts and SpeedStop
 * ends. Per-character hp, codes and weapons live in csInGamePlayerData.classPlayer, indexed by
 * currentChar, playChar, relayChar and friendChar, while ammo and run counters live in DOG values.
 * CharacterChange swaps the spawned model and moves hp and ammo between these slots, and GameOver
 * chooses between a fall rescue, resurrection, relay and the CharacterDead coroutine that loads
 * the result scene. Start must run first, because Init caches child transforms and loads the
 * prefabs that later calls instantiate.
 */
using UnityEngine;
using System.Collections;

public class CsPlayer : MonoBehaviour
{
    /// <summary>
    /// Combo effect object for the "D0000" character. AttackEffect moves it, switches it off and on
    /// again to restart it and calls CsComboAtk.Init on it, where the other characters use a child
    /// found by comboweapon.
    /// </summary>
    public GameObject novaskill;
    CsInGamePlayerData csInGamePlayerData;
    CsLand csLand;
    CsFade csFade;
    CsAnimation csAnimation;
    UIManager uiManager;
    CsSound csSound;
    /// <summary>
    /// Object whose collider SpeedJump switches off for the booster run and BoosterEffectEnd
    /// switches back on when the run ends.
    /// </summary>
    public GameObject touchonoff;
    GameObject currentPlayer;
    /// <summary>
    /// Set by GameOver when the relay character takes over after a death. While it is true,
    /// FriendComeBack returns to relayChar instead of playChar, and CharacterChange refills the
    /// relay slot's hp and ammo whenever playChar equals relayChar.
    /// </summary>
    bool relayflag;
    /// <summary>
    /// True while a relay is available. GameOver sets it false when it switches to relayChar, and
    /// nothing in this class sets it true again.
    /// </summary>
    public bool relayItemCount;

    /// <summary>
    /// Children of this object found by Init. The colliders on jumpAttack, speedSkill, empSkill and
    /// defaultSkill are opened and closed to form hit windows, and shadow is shown only while the
    /// runner is grounded.
    /// </summary>
    Transform body;
    Transform jumpAttack;
    Transform speedSkill;
    Transform empSkill;
    Transform shadow;
    Transform defaultSkill;

    /// <summary>
    /// Prefabs loaded once by Init from Resources. The effect methods instantiate copies and
    /// usually parent them to this object, so the copies follow the runner.
    /// </summary>
    GameObject gunMistResource;
    GameObject gunBulletEliasResource;
    GameObject gunBulletLeiraResource;
    GameObject gunBulletVarnsResource;
    GameObject gunBulletNovaResource;
    GameObject gunLaserEliasResource;
    GameObject gunLaserLeiraResource;
    GameObject gunLaserVarnsResource;
    GameObject gunLaserNovaResource;
    GameObject comboResource;
    GameObject charExpResource;
    GameObject downAttackResource;
    GameObject jumpBoosterResource;
    GameObject downHillResource;
    GameObject attackedResource;
    GameObject empResource;
    GameObject getCoinResource;
    GameObject getItemResource;
    GameObject buff_DmgUpResource;
    GameObject buff_MagnetResource;
    GameObject buff_RepairResource;
    GameObject buff_ShieldResource;
    GameObject buff_ChoSpeedEndResource;

    /// <summary>
    /// Last spawned instance for each effect. Several methods destroy the instance held here before
    /// spawning a new one, so a stale flash is not left behind when effects fire in quick
    /// succession.
    /// </summary>
    GameObject gunMistEffect;
    GameObject gunBullet;
    GameObject attackEffect;
    GameObject combo;
    GameObject attackComboEffect;
    GameObject charExpEffect;
    GameObject downAttackEffect;
    GameObject jumpBoosterEffect;
    GameObject downHillEffect;
    GameObject attackedEffect;
    GameObject empEffect;

    /// <summary>
    /// Broken shows these on each hit that does not land on the friend. It hides them after one
    /// second only while hp is still above zero, so a fatal hit leaves them visible.
    /// </summary>
    public GameObject brokenEffect1;
    public GameObject brokenEffect2;
    public GameObject brokenEffect3;

    /// <summary>
    /// saname names the child of specialAbilityEffect that belongs to the ability chosen in Init.
    /// Before the effect root is shown, that child is set active to sanameObjOff, which Start sets
    /// to false.
    /// </summary>
    public GameObject specialAbilityEffect;
    public string saname;
    public bool sanameObjOff;

    GameObject getCoin;
    GameObject getItem;
    GameObject buff_DmgUp;
    GameObject buff_Magnet;
    GameObject buff_Repair;
    GameObject buff_Shield;
    GameObject buff_ChoSpeedEnd;

    /// <summary>
    /// DmgUpStart(true) sets isDmgUp and stamps dmgUpTime. Update then calls DmgUpStart(false) each
    /// frame, and that call ends the buff after 20 s, while a booster is in use, or on death.
    /// </summary>
    public bool isDmgUp;
    public float dmgUpTime;
    public bool isShield;
    /// <summary>
    /// Magnet mode read by MagnetDist. Mode 1 gives distance 8 and is set by SpeedJump. Mode 2
    /// gives 7 and times out 10 s after magnetTime. Mode 3 gives 5 and is chosen by MagnetEnd when
    /// the pet code is "ZZE00". Mode 0 leaves magnetdist unchanged.
    /// </summary>
    public int isMagnet;
    public float magnetTime;
    public float magnetdist;
    /// <summary>
    /// Copy of CharacterController.isGrounded, taken at the start of each MovePlayer.
    /// </summary>
    public bool isLand;
    public float characterdash;
    /// <summary>
    /// True for the 0.5 s that DashBooster runs. While it is set, MovePlayer zeroes both vertical
    /// velocity and gravity, so the dash stays level.
    /// </summary>
    public bool isdash;
    /// <summary>
    /// Catch-up term set by MovePlayer after the opening wait. It is 0.1 while the runner's screen
    /// x is left of startPosition, 0 within one pixel to its right, and -1 beyond that. Because the
    /// term is added to the Move multiplier, the runner speeds up when behind the mark and slows
    /// down past it.
    /// </summary>
    float characterPlusSpeed;
    public float scrollSpeed;
    /// <summary>
    /// State code that StatusChange hands to CsAnimation. In this class, 1 is set at the start and
    /// on landing, 2 while rising, 3 while falling, 4 for a melee attack, 5 when hit, 6 for the
    /// gun, 7 for the booster run and 9 for the dash. Many checks skip their work while the code is
    /// 4, 5 or 7.
    /// </summary>
    public int characterStatus;
    public bool isDead;
    /// <summary>
    /// Falling modifiers used by MovePlayer: leiraJump keeps gravity at 18, varnsJump drops it to 1
    /// and commonDownHill drops it to 2. All three clear on landing, and varnsJump and
    /// commonDownHill also clear 1 s after downHillTime and commonDownHillTime.
    /// </summary>
    public bool leiraJump;
    public bool varnsJump;
    public bool commonDownHill;
    float downHillTime;
    float commonDownHillTime;
    public float animationTime;
    /// <summary>
    /// MovePlayer clears unbeatable once more than 1 s has passed since unbeatableTime, but not
    /// while useBooster or afterbooster is set. Attacked stamps the current time, which gives about
    /// 1 s of protection. The return from a tag stamps now plus 2 s, which gives about 3 s.
    /// </summary>
    public bool unbeatable;
    public float unbeatableTime;
    CharacterController controller;
    /// <summary>
    /// Set to 0 on landing and by EndChoSpeedEffect, and set to 10 when either booster starts.
    /// </summary>
    public int twoJump;
    /// <summary>
    /// Time.time when Init ran. For the first 2 s, MovePlayer holds status 1 and records
    /// startPosition. After that, startRun turns on and GameOver starts its checks.
    /// </summary>
    float standBy;
    public bool startRun;
    float startPosition;
    bool defaultAttack;
    bool gunAttack;
    /// <summary>
    /// 0 until the runner's screen x first passes screenWidth, then 1. SpeedJump sets it to 2,
    /// SpeedStop sets it back to 1 and CharacterDead sets it to 0.
    /// </summary>
    public int startBackground;
    bool loop;
    bool oneTimeCheck;
    bool oneTimeDownEffectCheck;
    /// <summary>
    /// These two fields time the booster run. While status is 7, MovePlayer calls SpeedStop once
    /// Time.time - boosterTime exceeds boosterContinueTime.
    /// </summary>
    float boosterTime;
    float boosterContinueTime;
    /// <summary>
    /// True while the climb started by SpeedJumpStart is under way. MovePlayer hands over to
    /// SpeedJump when the runner reaches booster height, and SpeedJump clears this flag.
    /// </summary>
    public bool goBooster;
    /// <summary>
    /// True from the start of either booster until EndChoSpeedEffect runs. While set, it keeps
    /// unbeatable on, ends damage-up early and hides the friend aura.
    /// </summary>
    public bool useBooster;
    /// <summary>
    /// Chooses the effect pair in both BoosterEffect and BoosterEffectEnd: true uses BoosterEffect
    /// and BoosterEffect2, false uses BoosterItemEffect and BoosterItemEffect2. Both calls must
    /// receive the same value, otherwise the pair that was switched on is not the one switched off.
    /// </summary>
    public bool boosterType;
    bool startBooster;
    /// <summary>
    /// One-shot abilities. Init sets them from the sa3 and sa4 slots, and GameOver clears each one
    /// when it is used.
    /// </summary>
    bool playerFall;
    bool playerResurrection;
    string playername;
    /// <summary>
    /// Set to 1 when classPlayer.strFiendID is non-empty, otherwise 0. FriendComeBack and GameOver
    /// reset it to 0 when a tag ends.
    /// </summary>
    public int friendCount;
    GameObject tagResource;
    GameObject friendResource;
    GameObject tagEffect;
    GameObject friendEffect;
    /// <summary>
    /// callFriend is true while the friend character is playing. changeFriendTime records when the
    /// tag began, and changeTime (30, set by Init) is how many seconds pass before FriendComeBack
    /// switches back.
    /// </summary>
    public bool callFriend;
    public float changeFriendTime;
    public float changeTime;
    /// <summary>
    /// Set by Attacked when the friend takes a hit. FriendComeBack then ends the tag on its next
    /// pass instead of waiting for changeTime.
    /// </summary>
    bool attackedFriend;
    /// <summary>
    /// Makes the next attack a combo: Attack plays the combo sound, AttackSphere uses the larger
    /// capsule and AttackEffect shows the combo effect. Both AttackEffect and Combo clear it.
    /// </summary>
    public bool comboAttack;
    /// <summary>
    /// The Unbeatable coroutine holds this true for 3 s after SpeedStop. During that time
    /// unbeatable stays on while the runner drops from booster height.
    /// </summary>
    bool afterbooster;
    CsComboAtk cscomboatk;

    /// <summary>
    /// Movement tuning. characterJump is a base value for both axes. characterSpeed scales the Move
    /// call and is 4 during a dash, 2 otherwise. characterGravity is reassigned by the jump, fall
    /// and booster code, and characterGravityBack keeps the gravity value while the game is paused
    /// in the air.
    /// </summary>
    public float characterJump = 5;
    public float characterSpeed = 2;
    float characterGravity = 18;
    float characterGravityBack = 18;
    public Vector3 characterVelocity = Vector3.zero;
    Vector3 view = Vector3.zero;
    /// <summary>
    /// 16% of the screen width in pixels, read once when the component is created; a 1280 px screen
    /// gives 204.8. MovePlayer starts the stage when the runner's screen x passes this value.
    /// </summary>
    float screenWidth = Screen.width * 0.16f;

    string weapon = string.Empty;
    string comboweapon = string.Empty;

    Vector3 pos = Vector3.zero;
    Vector3 speedPos = Vector3.zero;
    Vector3 charExpEffectPos = Vector3.zero;
    Vector3 comboMessagePos = Vector3.zero;
    Vector3 attackComboEffectPos = Vector3.zero;
    Vector3 attackEffectPos = Vector3.zero;
    Vector3 downAttackEffectPos = Vector3.zero;
    Vector3 jumpBoosterEffectPos = Vector3.zero;
    Vector3 downHillEffectPos = Vector3.zero;
    Vector3 getCoinEffectPos = Vector3.zero;
    Vector3 getItemEffectPos = Vector3.zero;

    Vector3 buff_DmgUpPos = Vector3.zero;
    Vector3 buff_MagnetPos = Vector3.zero;
    Vector3 buff_RepairPos = Vector3.zero;
    Vector3 buff_ShieldPos = Vector3.zero;

    Vector3 friendEffectPos = Vector3.zero;
    Vector3 tagEffectPos = Vector3.zero;

    Vector3 gunMistEffectPos = Vector3.zero;
    Vector3 gunBulletPos = Vector3.zero;
    Vector3 attackedEffectPos = Vector3.zero;

    Vector3 boosterEPos = Vector3.zero;
    Vector3 boosterE2Pos = Vector3.zero;
    Vector3 boosterE3Pos = Vector3.zero;

    Vector3 empEffectPos = Vector3.zero;

    Vector3 itemSpherePos = Vector3.zero;
    Vector3 itemSphereSize = Vector3.zero;

    Vector3 attackSpherePos = Vector3.zero;

    Vector3 buff_ChoSpeedEndPos = Vector3.zero;

    /// <summary>
    /// Combo effect animation speed set by AttackEffect: 0.4 for the first three character codes
    /// and 5 for "D0000".
    /// </summary>
    float ani_speed = 0.4f;

    public bool m_bAction = true;

    /// <summary>
    /// Looks up the shared managers by scene path, so GlobalData, LandManager, Fade and Main
    /// Camera/SoundManager must exist when the player starts. Init depends on csInGamePlayerData
    /// and uiManager being found here.
    /// </summary>
    void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
        csFade = GameObject.Find("Fade").GetComponent<CsFade>();
        uiManager = GameObject.Find("LandManager").GetComponent<UIManager>();
        csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();

        Debug.Log("playcharacter : " + csInGamePlayerData.classPlayer.playChar + "  relaycharacter :" + csInGamePlayerData.classPlayer.relayChar + "currentcharacter :" + csInGamePlayerData.classPlayer.currentChar);
     
        sanameObjOff = false;

        Init();

        // RunMeter counts distance until isDead is set.
        StartCoroutine("RunMeter");
    }

    void Update()
    {
        // All per-frame work is skipped while Time.timeScale is 0. MovePlayer must run before
        // GameOver, because it refreshes the view and isLand values that GameOver reads.
        if (Time.timeScale != 0)
        {
            MovePlayer();

            GameOver();

            if (isMagnet == 2)
            {
                MagnetTime();
            }

            if (isDmgUp)
            {
                DmgUpStart(false);
            }

            MagnetDist();

            FriendComeBack();

            DeleteEffect();

            AttackSphere(csInGamePlayerData.classPlayer.currentChar);

            GetItemSphere(csInGamePlayerData.classPlayer.currentChar);

            FriendEffectHide();

            // Pins z to -1.8 after movement, so the runner stays in one depth plane. pos also
            // keeps this position for GameOver, which reuses it to lift the runner after a fall.
            pos = transform.position;
            pos.z = -1.8f;
            transform.position = pos;

            // Forces a full garbage collection every 30th frame.
            if (Time.frameCount % 30 == 0)
                System.GC.Collect();
        }
    }

    void Init()
    {
        // These lookups must run before CharacterInit, because AttackSphere writes to the collider
        // on defaultSkill.
        body = transform.Find("Body");
        jumpAttack = transform.Find("JumpAttack");
        speedSkill = transform.Find("ChoBody");
        empSkill = transform.Find("EMPRange");
        shadow = transform.Find("Shadow");
        defaultSkill = transform.Find("DefaultAttack");

        // Fixes the current character's attack speed at 1.2. AttackEffect divides by this value
        // and passes it on to the weapon effect.
        csInGamePlayerData.classPlayer.att_speed[csInGamePlayerData.classPlayer.currentChar] = 1.2f;

        // The three ability checks run in order, and each flag is set independently. saname,
        // however, is overwritten each time, so if several codes are present it names the last
        // match; if none is present, saname keeps its previous value.
        if (csInGamePlayerData.classPlayer.sa3[csInGamePlayerData.classPlayer.currentChar] == 22 || csInGamePlayerData.classPlayer.sa4[csInGamePlayerData.classPlayer.currentChar] == 22)
        {
            startBooster = true;
            saname = "StartBooster";
        }
        else
        {
            startBooster = false;
        }

        if (csInGamePlayerData.classPlayer.sa3[csInGamePlayerData.classPlayer.currentChar] == 23 || csInGamePlayerData.classPlayer.sa4[csInGamePlayerData.classPlayer.currentChar] == 23)
        {
            playerFall = true;
            saname = "PlayerFall";
        }
        else
        {
            playerFall = false;
        }

        if (csInGamePlayerData.classPlayer.sa3[csInGamePlayerData.classPlayer.currentChar] == 24 || csInGamePlayerData.classPlayer.sa4[csInGamePlayerData.classPlayer.currentChar] == 24)
        {
            playerResurrection = true;
            // Copies currentChar's hp into playChar's slot before the first model is spawned.
            csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.playChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar];
            saname = "PlayerResurrection";
        }
        else
        {
            playerResurrection = false;
        }

        // Must come before the StatusChange(1) below, because StatusChange calls the csAnimation
        // that CharacterInit assigns.
        CharacterInit(csInGamePlayerData.classPlayer.currentChar, false);

        gunMistResource = Resources.Load("Prefabs/MainGame/GunMistEffect") as GameObject;
        gunBulletEliasResource = Resources.Load("Prefabs/MainGame/RifleBullet") as GameObject;
        gunBulletLeiraResource = Resources.Load("Prefabs/MainGame/PistolBullet") as GameObject;
        gunBulletVarnsResource = Resources.Load("Prefabs/MainGame/BazukaBullet") as GameObject;
        gunBulletNovaResource = Resources.Load("Prefabs/MainGame/PlasmaBullet") as GameObject;
        gunLaserEliasResource = Resources.Load("Prefabs/MainGame/RifleLazor") as GameObject;
        gunLaserLeiraResource = Resources.Load("Prefabs/MainGame/PistolLazor") as GameObject;
        gunLaserVarnsResource = Resources.Load("Prefabs/MainGame/BazukaLazor") as GameObject;
        gunLaserNovaResource = Resources.Load("Prefabs/MainGame/BlasterLazor") as GameObject;
        comboResource = Resources.Load("Prefabs/MainGame/Combo") as GameObject;
        charExpResource = Resources.Load("Prefabs/MainGame/CharacterExpEffect") as GameObject;
        downAttackResource = Resources.Load("Prefabs/MainGame/DownAttackEffect") as GameObject;
        jumpBoosterResource = Resources.Load("Prefabs/MainGame/JumpBoosterEffect") as GameObject;
        downHillResource = Resources.Load("Prefabs/MainGame/DownHillBoosterEffect") as GameObject;
        attackedResource = Resources.Load("Prefabs/MainGame/DmgEffect") as GameObject;
        empResource = Resources.Load("Prefabs/MainGame/EMPEffect") as GameObject;
        getCoinResource = Resources.Load("Prefabs/MainGame/GetCoin") as GameObject;
        getItemResource = Resources.Load("Prefabs/MainGame/GetItem") as GameObject;

        buff_DmgUpResource = Resources.Load("Prefabs/MainGame/Buff_DmgUp") as GameObject;
        buff_MagnetResource = Resources.Load("Prefabs/MainGame/Buff_Magnet") as GameObject;
        buff_RepairResource = Resources.Load("Prefabs/MainGame/Buff_Repair") as GameObject;
        buff_ShieldResource = Resources.Load("Prefabs/MainGame/Buff_Shield") as GameObject;
        buff_ChoSpeedEndResource = Resources.Load("Prefabs/MainGame/EndChoSpeed") as GameObject;

        tagResource = Resources.Load("Prefabs/MainGame/TagEffect") as GameObject;
        friendResource = Resources.Load("Prefabs/MainGame/TagEffect2") as GameObject;

        StatusChange(1);

        isDead = false;
        standBy = Time.time;

        goBooster = false;
        speedSkill.transform.collider.enabled = false;
        unbeatable = false;
        useBooster = false;
        isLand = false;
        startBackground = 0;
        isDmgUp = false;
        dmgUpTime = 0;
        // The shield state comes from uiManager.useritem2, and the shield visual is spawned only
        // when that flag is set.
        isShield = uiManager.useritem2;
        if (isShield == true) {
            ShieldEffect();
        }
        isMagnet = 0;
        magnetTime = 0;
        oneTimeCheck = true;
        oneTimeDownEffectCheck = true;

        if (!string.IsNullOrEmpty(csInGamePlayerData.classPlayer.strFiendID))
            friendCount = 1;
        else
            friendCount = 0;

        relayflag = false;
        callFriend = false;
        attackedFriend = false;
        // A friend tag lasts 30 s of Time.time before FriendComeBack switches back.
        changeTime = 30;
        comboAttack = false;
    }

    /// <summary>
    /// Spawns the model for character slot num and makes it current. The chacode switch picks the
    /// prefab name; a code not listed in the switch leaves playername as it was, so the previous
    /// prefab name is loaded again.
    /// </summary>
    void CharacterInit(int num, bool flag)
    {
        csInGamePlayerData.classPlayer.currentChar = num;

        switch (csInGamePlayerData.classPlayer.chacode[num])
        {
            case "A0000":
                playername = "elias";
                break;
            case "B0000":
                playername = "leira";
                break;
            case "C0000":
                playername = "varns";
                break;
            case "D0000":
                playername = "nova";
                break;
        }

        // Loads the model from Resources at this object's position and turns it 90 degrees about
        // y. It is named after the prefab so CharacterDead can find it with transform.Find, and
        // parented here so it moves with the controller.
        currentPlayer = Instantiate(
            Resources.Load("Prefabs/MainGame/" + playername),
            gameObject.transform.position
            , Quaternion.identity) as GameObject;
        currentPlayer.transform.Rotate(new Vector3(0, 90, 0));
        currentPlayer.name = playername;
        currentPlayer.transform.parent = gameObject.transform;

        csAnimation = currentPlayer.GetComponent<CsAnimation>();
        csAnimation.Init();

        // Sizes the hit capsule and pickup box for the new character right away, instead of
        // waiting for the next Update.
        AttackSphere(num);
        GetItemSphere(num);

        // flag true means the switch follows a death: the new character starts an item booster of
        // 1 s with boosterType false. Otherwise it simply starts running.
        if (flag)
        {
            boosterType = false;
            SpeedJump(1.0f, boosterType);
        }
        else {
            StatusChange(1);
        }
    }

    /// <summary>
    /// Sets the defaultSkill capsule for slot num. A0000 and B0000 use center x 1.2, while C0000
    /// and D0000 use 1.4. comboAttack doubles the radius from 1.4 to 2.8 and grows the height from
    /// 4.6 to 12 or from 5 to 14. Update calls this every frame, so a change to comboAttack takes
    /// effect on the next frame.
    /// </summary>
    void AttackSphere(int num)
    {
        switch (csInGamePlayerData.classPlayer.chacode[num])
        {
            case "A0000":
                attackSpherePos.x = 1.2f;
                attackSpherePos.y = 0.3f;
                attackSpherePos.z = 0;

                defaultSkill.GetComponent<CapsuleCollider>().center = attackSpherePos;

                if (comboAttack == false)
                {
                    defaultSkill.GetComponent<CapsuleCollider>().radius = 1.4f;
                    defaultSkill.GetComponent<CapsuleCollider>().height = 4.6f;
                }
                else if (comboAttack == true)
                {
                    defaultSkill.GetComponent<CapsuleCollider>().radius = 2.8f;
                    defaultSkill.GetComponent<CapsuleCollider>().height = 12f;
                }

                break;
            case "B0000":
                attackSpherePos.x = 1.2f;
                attackSpherePos.y = 0.3f;
                attackSpherePos.z = 0;

                defaultSkill.GetComponent<CapsuleCollider>().center = attackSpherePos;

                if (comboAttack == false)
                {
                    defaultSkill.GetComponent<CapsuleCollider>().radius = 1.4f;
                    defaultSkill.GetComponent<CapsuleCollider>().height = 4.6f;
                }
                else if (comboAttack == true)
                {
                    defaultSkill.GetComponent<CapsuleCollider>().radius = 2.8f;
                    defaultSkill.GetComponent<CapsuleCollider>().height = 12f;
                }

                break;
            case "C0000":
                attackSpherePos.x = 1.4f;
                attackSpherePos.y = 0.3f;
                attackSpherePos.z = 0;

                defaultSkill.GetComponent<CapsuleCollider>().center = attackSpherePos;

                if (comboAttack == false)
                {
                    defaultSkill.GetComponent<CapsuleCollider>().radius = 1.4f;
                    defaultSkill.GetComponent<CapsuleCollider>().height = 5f;
                }
                else if (comboAttack == true)
                {
                    defaultSkill.GetComponent<CapsuleCollider>().radius = 2.8f;
                    defaultSkill.GetComponent<CapsuleCollider>().height = 14f;
                }

                break;
            case "D0000":
                attackSpherePos.x = 1.4f;
                attackSpherePos.y = 0.3f;
                attackSpherePos.z = 0;

                defaultSkill.GetComponent<CapsuleCollider>().center = attackSpherePos;

                if (comboAttack == false)
                {
                    defaultSkill.GetComponent<CapsuleCollider>().radius = 1.4f;
                    defaultSkill.GetComponent<CapsuleCollider>().height = 5f;
                }
                else if (comboAttack == true)
                {
                    defaultSkill.GetComponent<CapsuleCollider>().radius = 2.8f;
                    defaultSkill.GetComponent<CapsuleCollider>().height = 14f;
                }

                break;
        }

        // Direction 0 lays the capsule along the local X axis, so its height stretches forward and
        // back rather than up.
        defaultSkill.GetComponent<CapsuleCollider>().direction = 0;
    }

    /// <summary>
    /// Moves and sizes the Magnet child's box collider in world space for slot num. During status 7
    /// the box is 4 by 1.5, placed 0.8 ahead and 0 to 1 above the origin. Otherwise it is 2 by 2,
    /// placed 1.5 to 1.7 above; for example, A0000 at y 2 puts the box centre at y 3.5. The depth
    /// is set to 2 on every call, and z follows the runner.
    /// </summary>
    void GetItemSphere(int num)
    {
        itemSpherePos.z = gameObject.transform.position.z;
        itemSphereSize.z = 2;
        switch (csInGamePlayerData.classPlayer.chacode[num])
        {   
            case "A0000":
                if (characterStatus == 7)
                {
                    itemSpherePos.x = gameObject.transform.position.x + 0.8f;
                    itemSpherePos.y = gameObject.transform.position.y + 1f;
                    gameObject.transform.FindChild("Magnet").position = itemSpherePos;

                    itemSphereSize.x = 4;
                    itemSphereSize.y = 1.5f;
                    gameObject.transform.FindChild("Magnet").GetComponent<BoxCollider>().size = itemSphereSize;
                }
                else
                {
                    itemSpherePos.x = gameObject.transform.position.x + 0.2f;
                    itemSpherePos.y = gameObject.transform.position.y + 1.5f;
                    gameObject.transform.FindChild("Magnet").position = itemSpherePos;

                    itemSphereSize.x = 2;
                    itemSphereSize.y = 2;
                    gameObject.transform.FindChild("Magnet").GetComponent<BoxCollider>().size = itemSphereSize;
                }
                break;

            case "B0000":
                if (characterStatus == 7)
                {
                    itemSpherePos.x = gameObject.transform.position.x + 0.8f;
                    itemSpherePos.y = gameObject.transform.position.y + 0.2f;
                    gameObject.transform.FindChild("Magnet").position = itemSpherePos;

                    itemSphereSize.x = 4;
                    itemSphereSize.y = 1.5f;
                    gameObject.transform.FindChild("Magnet").GetComponent<BoxCollider>().size = itemSphereSize;
                }
                else
                {
                    itemSpherePos.x = gameObject.transform.position.x + 0.2f;
                    itemSpherePos.y = gameObject.transform.position.y + 1.7f;
                    gameObject.transform.FindChild("Magnet").position = itemSpherePos;
                    
                    itemSphereSize.x = 2;
                    itemSphereSize.y = 2;
                    gameObject.transform.FindChild("Magnet").GetComponent<BoxCollider>().size = itemSphereSize;
                }
                break;

            case "C0000":
                if (characterStatus == 7)
                {
                    itemSpherePos.x = gameObject.transform.position.x + 0.8f;
                    itemSpherePos.y = gameObject.transform.position.y;
                    gameObject.transform.FindChild("Magnet").position = itemSpherePos;

                    itemSphereSize.x = 4;
                    itemSphereSize.y = 1.5f;
                    gameObject.transform.FindChild("Magnet").GetComponent<BoxCollider>().size = itemSphereSize;
                }
                else
                {
                    itemSpherePos.x = gameObject.transform.position.x + 0.2f;
                    itemSpherePos.y = gameObject.transform.position.y + 1.5f;
                    gameObject.transform.FindChild("Magnet").position = itemSpherePos;

                    itemSphereSize.x = 2;
                    itemSphereSize.y = 2;
                    gameObject.transform.FindChild("Magnet").GetComponent<BoxCollider>().size = itemSphereSize;
                }
                break;
            case "D0000":
                if (characterStatus == 7)
                {
                    itemSpherePos.x = gameObject.transform.position.x + 0.8f;
                    itemSpherePos.y = gameObject.transform.position.y;
                    gameObject.transform.FindChild("Magnet").position = itemSpherePos;

                    itemSphereSize.x = 4;
                    itemSphereSize.y = 1.5f;
                    gameObject.transform.FindChild("Magnet").GetComponent<BoxCollider>().size = itemSphereSize;
                }
                else
                {
                    itemSpherePos.x = gameObject.transform.position.x + 0.2f;
                    itemSpherePos.y = gameObject.transform.position.y + 1.5f;
                    gameObject.transform.FindChild("Magnet").position = itemSpherePos;

                    itemSphereSize.x = 2;
                    itemSphereSize.y = 2;
                    gameObject.transform.FindChild("Magnet").GetComponent<BoxCollider>().size = itemSphereSize;
                }
                break;
        }
    }

    /// <summary>
    /// Swaps the active character to slot num. It destroys the current model, moves hp and ammo
    /// between slots depending on which slot num is, applies the relay and resurrection refills,
    /// then spawns the new model through CharacterInit. flag is passed on to CharacterInit, and
    /// resurrection refills playChar.
    /// </summary>
    public void CharacterChange(int num, bool flag, bool resurrection)
    {
        Destroy(currentPlayer);


        // Switching to the friend. This starts the tag timer, hides the shield and refills the
        // friend's hp. It then saves the outgoing character's ammo into that character's own DOG
        // slot and loads the friend's ammo into guncount_current. unbeatable is set with
        // unbeatableTime 2 s ahead, and EndChoSpeedEffect clears it after 2.8 s.
        if (num == csInGamePlayerData.classPlayer.friendChar)
        {
            Debug.Log("playcharacter : " + csInGamePlayerData.classPlayer.playChar + "  relaycharacter :" + csInGamePlayerData.classPlayer.relayChar);

                callFriend = true;
                changeFriendTime = Time.time;
                HideShieldEffect(true);
                csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.friendChar];
               

                //playchar == currentchar 상황
                if (csInGamePlayerData.classPlayer.currentChar == csInGamePlayerData.classPlayer.playChar)
                {   //play 캐릭터 현재 캐릭터 hp 동일화
                    csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.playChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar];

                    //play 캐릭터 현재 캐릭터 탄약수 동일화
                    DOG.guncount_play.Value = DOG.guncount_current.Value;

                }
                //relay == currnet 상황
                else if (csInGamePlayerData.classPlayer.currentChar == csInGamePlayerData.classPlayer.relayChar)
                {   //relay 캐릭터 현재 캐릭터 hp 동일화
                    csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar];

                    //relay 캐릭터 현재 캐릭터 탄약수 동일화
                    DOG.guncount_relay.Value = DOG.guncount_current.Value;
                }

                //친구캐릭터 탄약수 현재 캐릭터 탄약수에 동일화
                DOG.guncount_current.Value = DOG.guncount_friend.Value;

                //우와 태그 끝 효과
                StartCoroutine(EndChoSpeedEffect());

                unbeatable = true;
                unbeatableTime = Time.time + 2f;
                buff_ChoSpeedEndPos.x = transform.position.x + 0.3f;
                buff_ChoSpeedEndPos.y = transform.position.y + 1.5f;
                buff_ChoSpeedEndPos.z = transform.position.z - 1.2f;
                buff_ChoSpeedEnd = Instantiate(buff_ChoSpeedEndResource, buff_ChoSpeedEndPos, Quaternion.identity) as GameObject;
                buff_ChoSpeedEnd.transform.parent = gameObject.transform;
                Destroy(buff_ChoSpeedEnd, 2.9f);

        }  else if (num == csInGamePlayerData.classPlayer.playChar)
        {
            // Loads playChar's saved ammo into guncount_current.
            DOG.guncount_current.Value = DOG.guncount_play.Value;
        }
        else if (num == csInGamePlayerData.classPlayer.relayChar)
        {
            // Switching to relayChar first copies guncount_current into guncount_play, then loads
            // the relay's ammo.
            DOG.guncount_play.Value = DOG.guncount_current.Value;
            DOG.guncount_current.Value = DOG.guncount_relay.Value;
        }

        //relay 캐릭터 체력과 탄약수 복구
        if (relayflag == true && csInGamePlayerData.classPlayer.playChar == csInGamePlayerData.classPlayer.relayChar)
        {
            // Runs on every switch while relayflag is set and playChar equals relayChar. It
            // restores the relay slot to full hp and sets its ammo to
            // uiManager.resurrectionGunCountBack.
            csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.relayChar] = csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.relayChar];

            //탄약수 복구
            DOG.guncount_relay.Value = uiManager.resurrectionGunCountBack;
        }

        //playcharacter로 부활
        if (resurrection == true)
        {
            csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.playChar] = csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.playChar];

            //탄약수 복구
            DOG.guncount_play.Value = uiManager.resurrectionGunCountBack;
        }

        // Moves both buff start times 10 s into the past. MagnetTime's 10 s limit is then exceeded
        // on the next frame, which ends a mode-2 magnet. Damage-up needs more than 20 s to expire,
        // so a running damage-up buff is left with 10 s.
        dmgUpTime = Time.time - 10;
        magnetTime = Time.time - 10;

        // Runs last, after the slot data has been updated, so the new model and colliders use the
        // final currentChar.
        CharacterInit(num, flag);
    }

    /// <summary>
    /// Ends a friend tag, either after changeTime seconds or as soon as the friend is hit. It does
    /// nothing during status 7, so if the time has already run out, the switch happens on the first
    /// frame after the booster. Both exits return to relayChar when relayflag is set, otherwise to
    /// playChar. Each exit restores the shield, closes the aura and grants about 3 s of unbeatable.
    /// </summary>
    void FriendComeBack()
    {
        if (characterStatus == 7)
            return;

        if (callFriend)
        {
            // Updates the tag timer that uiManager shows, every frame the tag is active.
            uiManager.UpdateTag(Time.time, changeFriendTime, changeTime);

            if (Time.time - changeFriendTime > changeTime)
            {
                // In the tutorial the timeout is ignored, so the tag lasts until the friend is
                // hit.
                if (csInGamePlayerData.classPlayer.isTuto == false)
                {
                    callFriend = false;
                    uiManager.DeleteTag();
                    friendCount = 0;

                    if (!relayflag)
                        CharacterChange(csInGamePlayerData.classPlayer.playChar, false, false);
                    else
                        CharacterChange(csInGamePlayerData.classPlayer.relayChar, false, false);

                    HideShieldEffect(false);
                    TagEffect(false);
                    unbeatable = true;
                    unbeatableTime = Time.time + 2f;
                    buff_ChoSpeedEndPos.x = transform.position.x + 0.3f;
                    buff_ChoSpeedEndPos.y = transform.position.y + 1.5f;
                    buff_ChoSpeedEndPos.z = transform.position.z - 1.2f;
                    buff_ChoSpeedEnd = Instantiate(buff_ChoSpeedEndResource, buff_ChoSpeedEndPos, Quaternion.identity) as GameObject;
                    buff_ChoSpeedEnd.transform.parent = gameObject.transform;
                    Destroy(buff_ChoSpeedEnd, 2.9f);
                }
            }
            else if (attackedFriend)
            {
                callFriend = false;
                attackedFriend = false;
                uiManager.DeleteTag();
                friendCount = 0;
                Debug.Log("playChar : " + csInGamePlayerData.classPlayer.playChar + ", relayChar : " + csInGamePlayerData.classPlayer.relayChar );

                if (!relayflag)
                    CharacterChange(csInGamePlayerData.classPlayer.playChar, false, false);
                else
                    CharacterChange(csInGamePlayerData.classPlayer.relayChar, false, false);
               

                HideShieldEffect(false);
                TagEffect(false);
                unbeatable = true;
                unbeatableTime = Time.time + 2f;
                buff_ChoSpeedEndPos.x = transform.position.x + 0.3f;
                buff_ChoSpeedEndPos.y = transform.position.y + 1.5f;
                buff_ChoSpeedEndPos.z = transform.position.z - 1.2f;
                buff_ChoSpeedEnd = Instantiate(buff_ChoSpeedEndResource, buff_ChoSpeedEndPos, Quaternion.identity) as GameObject;
                buff_ChoSpeedEnd.transform.parent = gameObject.transform;
                Destroy(buff_ChoSpeedEnd, 2.9f);

            }
        }
    }

    /// <summary>
    /// Moves the runner by one frame. First it reads the ground state and screen position. Next it
    /// handles the opening wait and the catch-up speed. Then it sets status and gravity depending
    /// on whether the runner is grounded, rising, falling or climbing for a booster. Finally it
    /// sets horizontal velocity and calls Move, but only while csLand.load is true.
    /// </summary>
    void MovePlayer()
    {
        controller = GetComponent<CharacterController>();
        controller.detectCollisions = false;
        isLand = controller.isGrounded;

        view = Camera.main.WorldToScreenPoint(transform.position);

        // Starts the stage once, when the runner's screen x first passes screenWidth. Outside the
        // tutorial this shows the stage name and removes the operator; inside it, uiManager's
        // Operator coroutine starts.
        if (!isDead && view.x > screenWidth && startBackground == 0) {
            if (csInGamePlayerData.classPlayer.isTuto == false) {
                uiManager.StageNameTagStart();
                uiManager.DeleteOperator();
            }
            else {
                uiManager.StartCoroutine("Operator");
            }
                
            startBackground = 1;
        }

        // During the first 2 s after Init, the runner is held in status 1 and startPosition tracks
        // its screen x. The catch-up term later aims at where the runner stood when the wait
        // ended.
        if (Time.time - standBy <= 2)
        {             
            startPosition = view.x;
            StatusChange(1);
        }
        else if (Time.time - standBy > 2)
        {
            startRun = true;

            // Example with startPosition 200: screen x 199.5 gives +0.1, 200.5 gives 0 and 201
            // gives -1.
            if (view.x < startPosition)
                characterPlusSpeed = 0.1f;
            if (view.x >= startPosition && view.x < startPosition + 1)
                characterPlusSpeed = 0;
            if (view.x >= startPosition + 1)
                characterPlusSpeed = -1;
            // The start booster fires once, on the first frame after the wait. Its ability child
            // is shown and a 4.9 s booster climb begins.
            if (startBooster)
            {
                startBooster = false;
                specialAbilityEffect.transform.FindChild(saname).gameObject.SetActive(sanameObjOff);
                specialAbilityEffect.SetActive(true);
                boosterType = true;
                SpeedJumpStart(4.9f, boosterType);
            }
        }

        // Landing resets the jump count, the glide flags, the jump-attack collider and the down
        // effects. It also returns to status 1 unless the runner is attacking, hit or boosting.
        if (isLand)
        {
            twoJump = 0;
            leiraJump = false;
            varnsJump = false;
            commonDownHill = false;
            shadow.gameObject.active = true;
            jumpAttack.transform.collider.enabled = false;
            DeleteDownAttackEffect();
            DeleteDownHillEffect();

            if (!isDead && startRun && characterStatus != 4 && characterStatus != 5 && characterStatus != 7)
                StatusChange(1);

        } else if (!isLand)
        {
            shadow.gameObject.active = false;

            if (!isDead)
            {
                if (!goBooster)
                {              
                    // While rising, the jump animation plays unless the runner is attacking, hit
                    // or boosting, and the jump-attack collider stays off. Gravity keeps the value
                    // the jump set, for example 30 after Jump.
                    if (characterVelocity.y > 0)
                    {
                        if (characterStatus != 4 && characterStatus != 5 && characterStatus != 7)
                            StatusChange(2);

                        jumpAttack.transform.collider.enabled = false;
                    }
                    else
                    {
                        if (characterStatus != 7)
                        {
                            // Falling gravity, where the first match wins: dash 0, leiraJump 18,
                            // varnsJump 1, commonDownHill 2, otherwise 18. Status 7 uses 0.
                            if (isdash)
                            {
                                characterGravity = 0;
                            }
                            else if (leiraJump)
                            {
                                characterGravity = 18;
                            }
                            else if (varnsJump)
                            {
                                characterGravity = 1;
                            }
                            else if (commonDownHill)
                            {
                                characterGravity = 2;
                            }
                            else if (!leiraJump && !varnsJump && !commonDownHill)
                            {
                                characterGravity = 18;
                            }
                        }

                        else if (characterStatus == 7)
                        {
                            characterGravity = 0;
                        }

                        // The jump-attack collider opens while falling, except during a glide.
                        // During a melee attack it keeps whatever state it had.
                        if (characterStatus != 4)
                        {
                            if (!varnsJump && !commonDownHill)
                            {
                                jumpAttack.transform.collider.enabled = true;
                            }
                            else
                            {
                                jumpAttack.transform.collider.enabled = false;
                            }
                        }

                        // Plays the falling animation unless the runner is attacking, hit,
                        // boosting or dashing.
                        if (characterStatus != 4 && characterStatus != 5 && characterStatus != 7 && characterStatus != 9)
                            StatusChange(3);

                        if (!varnsJump && !commonDownHill)
                        {
                            DeleteDownHillEffect();
                        }
                    }

                }
                else
                {
                    // Booster climb from SpeedJumpStart. Below booster height, the runner rises in
                    // status 2 and hands over to SpeedJump at y 5 or above. If the climb started
                    // above that height (status 3), the runner falls and hands over at y 6 or
                    // below. The normal falling branch is skipped here, so the gravity that
                    // SpeedJumpStart set stays in effect.
                    if (characterStatus != 3)
                    {
                        StatusChange(2);

                        if (transform.position.y >= 5)
                            SpeedJump(boosterContinueTime, boosterType);
                    }
                    else
                    {
                        if (transform.position.y <= 6)
                            SpeedJump(boosterContinueTime, boosterType);
                    }
                }

                if (isdash)
                {
                    characterVelocity.y = 0;
                }
                // Integrates gravity: with gravity 18 and a 0.02 s frame, vertical velocity drops
                // by 0.36 per frame. Status 7 holds vertical velocity at 0.
                if (characterStatus != 7)
                {
                    characterVelocity.y -= characterGravity * Time.deltaTime;
                }
                else if (characterStatus == 7)
                {
                    characterVelocity.y = 0;
                }
            }
        }
        
        if (!isDead)
        {
            // unbeatable expires 1 s after unbeatableTime, but is held while a booster or
            // afterbooster is active.
            if (unbeatable == true && Time.time - unbeatableTime > 1f && !useBooster && !afterbooster)
            {
                Debug.Log("disable unbeatable");
                unbeatable = false;
            }

            if (characterStatus == 7)
            {
                characterVelocity.y = 0;


                // Ends the booster run once its duration has passed, and keeps the runner
                // unbeatable for 3 more seconds through afterbooster.
                if (Time.time - boosterTime > boosterContinueTime)
                {
                    SpeedStop(boosterType);
                    afterbooster = true;
                    StartCoroutine("Unbeatable");
                }
            }

            // Horizontal velocity is recomputed every frame, so x values set elsewhere last only
            // until this point. With characterJump 5, characterSpeed 2 and no catch-up, it is 5 -
            // 1 + 2 * 0.05 = 4.1 normally and 5 + 5 + 0.1 = 10.1 in status 7.
            if (characterStatus != 7)
            {
                characterVelocity.x = characterJump - 1f + (characterSpeed + characterPlusSpeed) * 0.05f;
            }
            else if (characterStatus == 7)
            {
                characterVelocity.x = characterJump + 5f + (characterSpeed + characterPlusSpeed) * 0.05f;
            }

            // The glide flags expire after 1 s even if the runner is still airborne, and gravity
            // then returns to 18.
            if (Time.time - downHillTime > 1f)
            {
                varnsJump = false;
            }

            if (Time.time - commonDownHillTime > 1f)
            {
                commonDownHill = false;
            }

            if (csLand.load)
            {
                // The whole velocity is scaled by the speed sum, so catch-up and scrollSpeed
                // change vertical motion as well. For example, a sum of 2, an x velocity of 4.1
                // and a 0.02 s smoothed frame move the runner 0.164 units forward.
                controller.Move((characterSpeed + characterPlusSpeed + scrollSpeed) * characterVelocity * Time.smoothDeltaTime);

            }
        }
    }


    /// <summary>
    /// Keeps afterbooster set for 3 s after SpeedStop, so MovePlayer does not clear unbeatable
    /// during that time.
    /// </summary>
    IEnumerator Unbeatable()
    {
        yield return new WaitForSeconds(3);
        Debug.Log("Coroutine unbeatable : " + afterbooster);
        afterbooster = false;
    }

    /// <summary>
    /// Counts run distance into DOG.rundistance. It adds one step every 0.1 s, or every 0.05 s
    /// during status 7, but only in mode 0 outside midMode and while the land is loaded. When the
    /// mode check fails, meter keeps its last value, which is 0 before the first step. The loop
    /// ends at the first check after isDead is set.
    /// </summary>
    IEnumerator RunMeter()
    {
        loop = true;
        float meter = 0;
        yield return null;

        while (loop)
        {
            if (csInGamePlayerData.classPlayer.mode == 0 && csLand.midMode == false)
            {
                if (characterStatus != 7)
                {
                    meter = 0.1f;
                }
                else if (characterStatus == 7) {
                    meter = 0.05f;
                }

                if (csLand.load == true) {
                    DOG.rundistance.Value++;
                }
                
            }

            yield return new WaitForSeconds(meter);

            if (isDead)
                loop = false;
        }

        yield return null;
    }

    /// <summary>
    /// Spawns the combo label 1 unit ahead and 3 above the runner. This method does not destroy the
    /// instance.
    /// </summary>
    public void ComboMessage()
    {
        comboMessagePos.x = transform.position.x + 1;
        comboMessagePos.y = transform.position.y + 3;
        comboMessagePos.z = transform.position.z - 1;

        // 슬라이드시 콤보이펙트 비활성화 줄
        if (characterStatus != 7)
        {
            combo = Instantiate(comboResource, comboMessagePos, Quaternion.identity) as GameObject;
        }
    }

    /// <summary>
    /// A normal jump gives an upward velocity of 5 + 2 * 2.5 = 10 with gravity 30, so the rise
    /// lasts about 10 / 30 = 0.33 s before MovePlayer's falling gravity takes over. During status 7
    /// velocity is left alone, but the sound still plays and the stomp effect is re-armed.
    /// </summary>
    public void Jump()
    {
        csSound.Jump();

        varnsJump = false;
        commonDownHill = false;

        if (characterStatus != 7)
        {
            characterGravity = 30;
            if (characterStatus != 4 && characterStatus != 7)
                StatusChange(2);

            characterVelocity.y = characterJump + characterSpeed * 2.5f;
            JumpBoosterEffect();
        }

        oneTimeDownEffectCheck = true;
    }

    /// <summary>
    /// Starts DashBooster, which runs up to its first wait immediately. characterSpeed is therefore
    /// already 4 when the x velocity here is set to 5 + 4 * 2.5 = 15. MovePlayer recomputes x on
    /// the next frame, so the lasting effect is 0.5 s of doubled characterSpeed in level flight.
    /// </summary>
    public void Dash()
    {
        csSound.SJump();
        StartCoroutine("DashBooster", 2f);
        
        
        if (characterStatus != 4 && characterStatus != 7)
            StatusChange(9);

        characterVelocity.x = characterJump + characterSpeed * 2.5f;
        JumpBoosterEffect();
    }

    /// <summary>
    /// Uses the same launch as Jump with the second jump sound; leiraJump makes the later fall use
    /// gravity 18. The velocity is set even in status 7, where MovePlayer zeroes it again.
    /// </summary>
    public void TrippleJump()
    {
        csSound.SJump();

        leiraJump = true;
        characterGravity = 30;

        if (characterStatus != 4 && characterStatus != 7)
            StatusChange(2);

        characterVelocity.y = characterJump + characterSpeed * 2.5f;
        JumpBoosterEffect();
    }

    /// <summary>
    /// Glide: gives a small upward push of 1 and sets varnsJump. The fall then uses gravity 1 with
    /// the jump-attack collider closed, until landing or until 1 s passes.
    /// </summary>
    public void DownHill()
    {
        if (characterStatus != 4 && characterStatus != 7)
        {
            csSound.SJump();

            downHillTime = Time.time;
            characterVelocity.y = 1f;
            varnsJump = true;

            StatusChange(3);
            StartCoroutine(DownHillEffect());
        }
    }

    /// <summary>
    /// Dash timing: characterSpeed is 4 and isdash is set for 0.5 s, then characterSpeed goes back
    /// to 2.
    /// </summary>
    IEnumerator DashBooster(float _speed)
    {
        characterSpeed = 4; 
        isdash = true;
        characterVelocity.x = characterJump + 5f + (characterSpeed + characterPlusSpeed) * 0.05f;
        yield return new WaitForSeconds(0.5f);
        isdash = false;
        characterSpeed = 2;
    }

    /// <summary>
    /// Glide used after a booster or a rescued fall, giving gravity 2 for up to 1 s. It is skipped
    /// while the runner is rising, attacking or boosting.
    /// </summary>
    void CommonDownHill()
    {
        if (characterStatus != 4 && characterStatus != 2 && characterStatus != 7)
        {
            commonDownHillTime = Time.time;
            commonDownHill = true;

            StatusChange(3);
            StartCoroutine(DownHillEffect());
        }
    }

    /// <summary>
    /// Central status setter that also drives the animation. Code that assigns characterStatus = 1
    /// directly changes the state without calling CsAnimation.
    /// </summary>
    void StatusChange(int status)
    {
        characterStatus = status;
        csAnimation.CharAnimation(characterStatus);
    }

    /// <summary>
    /// Runs each frame after the opening wait. First, leaving the screen (x below -70 or y below
    /// -160 pixels) breaks the combo and tries the fall rescue; without the rescue, it ends any
    /// friend tag and then resurrects, relays or dies. Second, hp at or below zero makes the same
    /// choice without the rescue. With no relay and no resurrection, zero hp does not kill while a
    /// friend is called.
    /// </summary>
    void GameOver()
    {
        if (startRun)
        {
            if (view.x < -70f || view.y < -160f)
            {
                Combo();

                // Either exit uses up the fall rescue, but only a drop below the screen lifts the
                // runner. pos still holds last frame's position with z -1.8, and moving it to y
                // 6.5 with a glide brings the runner back. A left exit with the rescue available
                // only uses it up, and the next frame takes the normal path.
                if (playerFall)
                {
                    playerFall = false;
                    

                    if (view.y < -160)
                    {
                        characterVelocity.y = 1f;
                        
                        specialAbilityEffect.transform.FindChild(saname).gameObject.SetActive(sanameObjOff);
                        specialAbilityEffect.SetActive(true);
                        pos.y = 6.5f;
                        transform.position = pos;
                        CommonDownHill();
                        StartCoroutine(EndChoSpeedEffect());
                    }
                }
                else
                {
                    if (callFriend)
                    {
                        callFriend = false;
                        uiManager.DeleteTag();
                        friendCount = 0;
                        HideShieldEffect(false);
                        TagEffect(false);
                        
                    }

                    //릴레이 동료가 있다면 릴레이 동료로 교체
                    if (relayItemCount == true)
                    {
                        // Resurrection takes priority over the relay, and the relay is kept when
                        // resurrection is used. CharacterChange with flag true also starts a 1 s
                        // booster that puts the runner back at y 5.5.
                        if (playerResurrection == true)
                        {
                            
                            specialAbilityEffect.transform.FindChild(saname).gameObject.SetActive(sanameObjOff);
                            specialAbilityEffect.SetActive(true);
                            CharacterChange(csInGamePlayerData.classPlayer.playChar, true, true);
                            playerResurrection = false;

                        }
                        else
                        {
                            relayflag = true;
                            CharacterChange(csInGamePlayerData.classPlayer.relayChar, true, false);
                            relayItemCount = false;

                            //relay 텍스트 비활성화, 태그텍스트 Relay 출력
                            uiManager.DeleteRelay();
                            uiManager.LoadTag("Relay");
                        }
                    }
                    else
                    {
                        if (playerResurrection == true)
                        {
                            
                            specialAbilityEffect.transform.FindChild(saname).gameObject.SetActive(sanameObjOff);
                            specialAbilityEffect.SetActive(true);
                            CharacterChange(csInGamePlayerData.classPlayer.playChar, true, true);
                            playerResurrection = false;
                        }
                        else
                        {
                            // Zeroing hp makes the hp check below pass as well, so CharacterDead
                            // can be started twice in this frame. Its oneTimeCheck lets only the
                            // first start do anything.
                            csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = 0;
                            StartCoroutine("CharacterDead");
                        }
                    }
                }


            }



            // While hp stays at zero with no relay, resurrection or friend, CharacterDead is
            // started again every frame; only the first start passes oneTimeCheck.
            if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] <= 0)
            {
                //릴레이 동료가 있다면 릴레이 동료로 교체/
                if (relayItemCount ==true)
                {
                    if (playerResurrection == true)
                    {
                        Combo();
                        specialAbilityEffect.transform.FindChild(saname).gameObject.SetActive(sanameObjOff);
                        specialAbilityEffect.SetActive(true);
                        CharacterChange(csInGamePlayerData.classPlayer.playChar, true, true);
                        playerResurrection = false;
                    }
                    else
                    {
                        Combo();
                        relayflag = true;
                        CharacterChange(csInGamePlayerData.classPlayer.relayChar, true, false);
                        relayItemCount = false;
                        //relay 텍스트 비활성화, 태그텍스트 Relay 출력
                        uiManager.DeleteRelay();
                        uiManager.LoadTag("Relay");
                    }
                }
                else
                {
                    if (playerResurrection == true)
                    {
                        Combo();
                        specialAbilityEffect.transform.FindChild(saname).gameObject.SetActive(sanameObjOff);
                        specialAbilityEffect.SetActive(true);
                        CharacterChange(csInGamePlayerData.classPlayer.playChar, true, true);
                        playerResurrection = false;
                    }
                    else if (!callFriend)
                    {
                        StartCoroutine("CharacterDead");
                    }
                }
            
            }
        }
    }

    /// <summary>
    /// Death sequence, guarded by oneTimeCheck. It plays the drop sound when the runner is below
    /// -150 screen pixels, otherwise the explosion, and spawns the explosion effect. It then hides
    /// the model after 0.2 s, unloads the stage groups after 0.8 s more and loads the GameResult
    /// scene. The PlayGame preference is written only if it is still empty.
    /// </summary>
    IEnumerator CharacterDead()
    {   
        if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] <= 0 && oneTimeCheck == true)
        {
            oneTimeCheck = false;

            if (view.y < -150f)
                csSound.Drop();
            else
                csSound.Boom();

            // isDead stops movement in MovePlayer, ends the RunMeter loop and expires the magnet
            // and damage-up buffs.
            isDead = true;
            startBackground = 0;

            charExpEffectPos.x = transform.position.x;
            charExpEffectPos.y = transform.position.y + 1.5f;
            charExpEffectPos.z = -3.81f;
            charExpEffect = Instantiate(charExpResource, charExpEffectPos, Quaternion.identity) as GameObject;
            charExpEffect.transform.parent = gameObject.transform;

            yield return new WaitForSeconds(0.2f);

            gameObject.transform.Find(playername).gameObject.SetActive(false);

            yield return new WaitForSeconds(0.8f);

            csLand.UnloadAsset(csLand.groupMob, false);
            csLand.UnloadAsset(csLand.groupAir, false);
            csLand.UnloadAsset(csLand.groupTrap, false);
            csLand.UnloadAsset(csLand.groupItemBox, false);
            csLand.UnloadAsset(csLand.groupBoss, false);

            Application.LoadLevel("GameResult");

            if (string.IsNullOrEmpty(PlayerPrefs.GetString("PlayGame")))
            {
                PlayerPrefs.SetString("PlayGame", "PlayGame");
            }

            System.GC.Collect();
        }
    }

    /// <summary>
    /// Melee attack coroutine, ignored while one is already running. With att_delay d, the hit
    /// collider opens at 0.1 d, or at once if the runner is already falling. It closes at 0.6 d,
    /// and a new attack is accepted at d; for d = 0.5 these are 0.05 s, 0.3 s and 0.5 s. Callers
    /// must run it with StartCoroutine.
    /// </summary>
    public IEnumerator Attack()
    {
        if (!defaultAttack)
        {
            defaultAttack = true;
            varnsJump = false;
            commonDownHill = false;

            switch (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
            {
                case "A0000":
                    if (comboAttack)
                        csSound.ComboAttack();
                    else
                        csSound.SwordAttack();
                    break;
                case "B0000":
                    if (comboAttack)
                        csSound.ComboAttack();
                    else
                        csSound.DaggerAttack();
                    break;
                case "C0000":
                    if (comboAttack)
                        csSound.ComboAttack();
                    else
                        csSound.FistAttack();
                    break;
                case "D0000":
                    if (comboAttack)
                        csSound.ComboAttack();
                    else
                        csSound.FistAttack();
                    break;
            }

            StatusChange(4);

            StartCoroutine("AttackEffect");

            if (!isLand && characterVelocity.y < 0 && characterStatus != 5)
            {
                defaultSkill.transform.collider.enabled = true;
            }

            yield return new WaitForSeconds(csInGamePlayerData.classPlayer.att_delay[csInGamePlayerData.classPlayer.currentChar] * 0.1f);

            // If a hit arrives during the wait (status 5), the collider is not opened here.
            if (characterStatus != 5)
            {
                defaultSkill.transform.collider.enabled = true;
            }

            yield return new WaitForSeconds(csInGamePlayerData.classPlayer.att_delay[csInGamePlayerData.classPlayer.currentChar] * 0.5f);

            defaultSkill.transform.collider.enabled = false;

            yield return new WaitForSeconds(csInGamePlayerData.classPlayer.att_delay[csInGamePlayerData.classPlayer.currentChar] * 0.4f);

            defaultAttack = false;

            // Returns to status 1 without an animation call, unless a booster started in the
            // meantime.
            if (characterStatus != 7)
            {
                characterStatus = 1;
            }
        }
    }

    /// <summary>
    /// Gun attack, ignored while one is in progress. It spends one DOG.guncount_current and plays
    /// the laser sound when the third character of the gun code is "C". It then shows the muzzle
    /// mist at a per-character offset and fires GunBullet 0.2 s later. The gun code must be at
    /// least three characters long for Substring(2, 1).
    /// </summary>
    public IEnumerator AttackGun()
    {
        if (!gunAttack)
        {
            gunAttack = true;

            DOG.guncount_current.Value--;

            switch (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
            {
                case "A0000":
                    if (csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar].Substring(2, 1).Equals("C"))
                        csSound.RifleLaser();
                    else
                        csSound.RifleAttack();
                    GunEffect(1.8f, 2);
                    break;
                case "B0000":
                    if (csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar].Substring(2, 1).Equals("C"))
                        csSound.PistolLaser();
                    else
                        csSound.PistolAttack();
                    GunEffect(1.4f, 2);
                    break;
                case "C0000":
                    if (csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar].Substring(2, 1).Equals("C"))
                        csSound.BazukaLaser();
                    else
                        csSound.BazukaAttack();
                    GunEffect(2.2f, 2);
                    break;
                case "D0000":
                    if (csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar].Substring(2, 1).Equals("C"))
                        csSound.BazukaLaser();
                    else
                        csSound.BazukaAttack();
                    GunEffect(1.2f, 1.8f);
                    break;
            }

            StatusChange(6);

            yield return new WaitForSeconds(0.2f);

            StartCoroutine("GunBullet");

            gunAttack = false;

            if (characterStatus != 7)
            {
                characterStatus = 1;
            }
        }
    }

    /// <summary>
    /// Shows the melee effect after a delay of time * animationTime / att_speed / 15. For A0000
    /// with animationTime 0.6 and att_speed 1.2, that is 4 * 0.6 / 1.2 / 15 = 0.133 s. A pending
    /// combo also shows the combo effect and uses up comboAttack. Effects are restarted by
    /// switching them off and on again.
    /// </summary>
    IEnumerator AttackEffect()
    {
        float time = 0;
        float x = 0;
        float y = 0;

        float combo_x = 0;
        float combo_y = 0;

        switch (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
        {
            case "A0000":
                time = 4;
                x = 1.4f;
                y = 2.3f;

                combo_x = 6f;
                combo_y = 3;

                ani_speed = 0.4f;

                weapon = "SwordEffect";
                comboweapon = "SwordComboEffect";
                break;

            case "B0000":
                time = 6;
                x = 1.8f;
                y = 2;

                combo_x = 6f;
                combo_y = 2.3f;

                ani_speed = 0.4f;

                weapon = "DaggerEffect";
                comboweapon = "DaggerComboEffect";
                break;

            case "C0000":
                time = 2;
                x = 1.4f;
                y = 2.3f;

                combo_x = 6f;  //6
                combo_y = 2.2f;

                ani_speed = 0.4f;

                weapon = "FistEffect";
                comboweapon = "FistComboEffect";
                break;

            case "D0000":
                time = 2;
                x = 1.4f;
                y = 2.3f;

                combo_x = 3.5f;
                combo_y = 1.6f;
                ani_speed = 5f;

                weapon = "ClawEffect";
                comboweapon = "ClawComboEffect";
                break;
        }

        yield return new WaitForSeconds(time *
                                       (animationTime / csInGamePlayerData.classPlayer.att_speed[csInGamePlayerData.classPlayer.currentChar] * 0.06666667f));

        if (comboAttack == true)
        {
            attackComboEffectPos.x = transform.position.x + combo_x;
            attackComboEffectPos.y = transform.position.y + combo_y;
            attackComboEffectPos.z = transform.position.z;

            // D0000 uses the novaskill object instead of a child named by comboweapon.
            if (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar] != "D0000")
            {
                gameObject.transform.FindChild(comboweapon).position = attackComboEffectPos;

                gameObject.transform.FindChild(comboweapon).gameObject.SetActive(false);
                gameObject.transform.FindChild(comboweapon).gameObject.SetActive(true);
                gameObject.transform.FindChild(comboweapon).GetComponent<CsAttackEffect>().oneTimeCheck = true;

                gameObject.transform.FindChild(comboweapon).GetComponent<CsAttackEffect>().AnimationSpeed(ani_speed);
            }
            else
            {
                novaskill.transform.position = attackComboEffectPos;

                novaskill.gameObject.SetActive(false);
                novaskill.gameObject.SetActive(true);

                cscomboatk = novaskill.GetComponent<CsComboAtk>();
                cscomboatk.Init();

                novaskill.GetComponent<CsAttackEffect>().AnimationSpeed(ani_speed);
            }

            comboAttack = false;
        }

        attackEffectPos.x = transform.position.x + x;
        attackEffectPos.y = transform.position.y + y;
        attackEffectPos.z = transform.position.z;

        gameObject.transform.FindChild(weapon).position = attackEffectPos;

        gameObject.transform.FindChild(weapon).gameObject.SetActive(false);
        gameObject.transform.FindChild(weapon).gameObject.SetActive(true);

        gameObject.transform.FindChild(weapon).GetComponent<CsAttackEffect>().AnimationSpeed(csInGamePlayerData.classPlayer.att_speed[csInGamePlayerData.classPlayer.currentChar]);
    }

    /// <summary>
    /// Runs every frame. It refreshes the weapon effect names for the current character and,
    /// outside status 7, hides BoosterEffect, BoosterEffect2 and BoosterEffect3.
    /// </summary>
    void DeleteEffect()
    {
        switch (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
        {
            case "A0000":
                weapon = "SwordEffect";
                comboweapon = "SwordComboEffect";
                break;

            case "B0000":
                weapon = "DaggerEffect";
                comboweapon = "DaggerComboEffect";
                break;

            case "C0000":
                weapon = "FistEffect";
                comboweapon = "FistComboEffect";
                break;

            case "D0000":
                weapon = "ClawEffect";
                comboweapon = "ClawComboEffect";
                break;
        }

        if (characterStatus != 7)
        {
            gameObject.transform.FindChild("BoosterEffect").gameObject.SetActive(false);
            gameObject.transform.FindChild("BoosterEffect2").gameObject.SetActive(false);
            gameObject.transform.FindChild("BoosterEffect3").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stomp feedback, shown once per time in the air; oneTimeDownEffectCheck is re-armed by
    /// landing and by Jump. Each accepted call adds one to ClassMissionContents.missionjumpattack.
    /// </summary>
    public void DownAttackEffect()
    {
        if (oneTimeDownEffectCheck == true)
        {
            csSound.StepOn();
            oneTimeDownEffectCheck = false;

            if (downAttackEffect != null) {
                Destroy(downAttackEffect); 
            }

            downAttackEffectPos.x = transform.position.x;
            downAttackEffectPos.y = transform.position.y + 1;
            downAttackEffectPos.z = transform.position.z - 1;
            downAttackEffect = Instantiate(downAttackResource, downAttackEffectPos, Quaternion.identity) as GameObject;
            downAttackEffect.transform.parent = gameObject.transform;

            Destroy(downAttackEffect, 0.4f);

            ClassMissionContents.missionjumpattack.Value++;
        }
    }

    /// <summary>
    /// Re-arms the stomp effect on landing and removes a stomp flash that is still alive.
    /// </summary>
    void DeleteDownAttackEffect()
    {
        if (oneTimeDownEffectCheck == false)
        {
            oneTimeDownEffectCheck = true;

            if (downAttackEffect != null) { 
             Destroy(downAttackEffect); 
            }
        }
    }

    /// <summary>
    /// Spawns the 0.2 s jump flame behind the runner. It is skipped when isLand is true unless a
    /// booster climb is starting, so a jump from the ground shows no flame while a jump in the air
    /// does. B0000 has its own offset and a 350 degree tilt about z.
    /// </summary>
    void JumpBoosterEffect()
    {
        if (isLand == true && goBooster == false)
        {
            return;
        }

        if (jumpBoosterEffect != null) {
            Destroy(jumpBoosterEffect); 
        }

        if (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar].Equals("B0000"))
        {
            jumpBoosterEffectPos.x = transform.position.x - 0.77f;
            jumpBoosterEffectPos.y = transform.position.y + 1.6f;
            jumpBoosterEffectPos.z = transform.position.z;
            jumpBoosterEffect = Instantiate(jumpBoosterResource, jumpBoosterEffectPos, Quaternion.identity) as GameObject;
            jumpBoosterEffect.transform.eulerAngles = new Vector3(0, 0, 350);
        }
        else
        {
            jumpBoosterEffectPos.x = transform.position.x - 0.9f;
            jumpBoosterEffectPos.y = transform.position.y + 1.1f;
            jumpBoosterEffectPos.z = transform.position.z;
            jumpBoosterEffect = Instantiate(jumpBoosterResource, jumpBoosterEffectPos, Quaternion.identity) as GameObject;
        }

        jumpBoosterEffect.transform.parent = gameObject.transform;

        Destroy(jumpBoosterEffect, 0.2f);
    }

    /// <summary>
    /// Replaces the glide flame after 0.2 s. The flame stays until landing, or until a fall without
    /// a glide flag destroys it.
    /// </summary>
    IEnumerator DownHillEffect()
    {
        if (downHillEffect != null) {
            Destroy(downHillEffect); 
        }

        yield return new WaitForSeconds(0.2f);

        downHillEffectPos.x = transform.position.x - 0.9f;
        downHillEffectPos.y = transform.position.y + 1.1f;
        downHillEffectPos.z = transform.position.z;
        downHillEffect = Instantiate(downHillResource, downHillEffectPos, Quaternion.identity) as GameObject;
        downHillEffect.transform.parent = gameObject.transform;
    }

    //습득 이펙트
    public void GetCoinEffect()
    {
        // Coin pickup flash lasting 0.2 s, skipped during status 7. With the "ZZE00" pet in magnet
        // mode 3, it appears at the scene object named ZZE00(Clone), which must exist; otherwise
        // it appears above the runner. A previous flash that is still alive is destroyed first.
        if (getCoin != null) {
            Destroy(getCoin); 
        }

        if (characterStatus != 7)
        {
            if (csInGamePlayerData.classPlayer.pet == "ZZE00" && isMagnet == 3)
            {
                getCoinEffectPos.x = GameObject.Find("ZZE00(Clone)").transform.position.x;
                getCoinEffectPos.y = GameObject.Find("ZZE00(Clone)").transform.position.y + 0.64f;
                getCoinEffectPos.z = GameObject.Find("ZZE00(Clone)").transform.position.z - 1f;
                getCoin = Instantiate(getCoinResource, getCoinEffectPos, Quaternion.identity) as GameObject;
                getCoin.transform.parent = GameObject.Find("ZZE00(Clone)").transform;
            }
            else
            {
                getCoinEffectPos.x = transform.position.x + 0.12f;
                getCoinEffectPos.y = transform.position.y + 1.4f;
                getCoinEffectPos.z = transform.position.z - 1;
                getCoin = Instantiate(getCoinResource, getCoinEffectPos, Quaternion.identity) as GameObject;
                getCoin.transform.parent = gameObject.transform;
            }

            Destroy(getCoin, 0.2f);
        }
    }
    /// <summary>
    /// Same flash, but the caller chooses the pet position with _bPet instead of relying on magnet
    /// mode 3.
    /// </summary>
    public void GetCoinEffect(bool _bPet)
    {
        if (getCoin != null) {
            Destroy(getCoin);
        }

        if (characterStatus != 7)
        {
            if (csInGamePlayerData.classPlayer.pet == "ZZE00" && _bPet)
            {
                Debug.Log("GetCoinEffect pet" + _bPet);
                getCoinEffectPos.x = GameObject.Find("ZZE00(Clone)").transform.position.x;
                getCoinEffectPos.y = GameObject.Find("ZZE00(Clone)").transform.position.y + 0.64f;
                getCoinEffectPos.z = GameObject.Find("ZZE00(Clone)").transform.position.z - 1f;
                getCoin = Instantiate(getCoinResource, getCoinEffectPos, Quaternion.identity) as GameObject;
                getCoin.transform.parent = GameObject.Find("ZZE00(Clone)").transform;
            }
            else
            {
                getCoinEffectPos.x = transform.position.x + 0.12f;
                getCoinEffectPos.y = transform.position.y + 1.4f;
                getCoinEffectPos.z = transform.position.z - 1;
                getCoin = Instantiate(getCoinResource, getCoinEffectPos, Quaternion.identity) as GameObject;
                getCoin.transform.parent = gameObject.transform;
            }

            Destroy(getCoin, 0.2f);
        }
    }

    /// <summary>
    /// Item pickup flash lasting 0.21 s, following the same pet and status 7 rules as the first
    /// GetCoinEffect.
    /// </summary>
    public void GetItemEffect()
    {
        if (getItem != null) {
            Destroy(getItem); 
        }

        if (characterStatus != 7)
        {
            if (csInGamePlayerData.classPlayer.pet == "ZZE00" && isMagnet == 3)
            {
                getItemEffectPos.x = GameObject.Find("ZZE00(Clone)").transform.position.x;
                getItemEffectPos.y = GameObject.Find("ZZE00(Clone)").transform.position.y;
                getItemEffectPos.z = GameObject.Find("ZZE00(Clone)").transform.position.z - 1f;
                getItem = Instantiate(getItemResource, getItemEffectPos, Quaternion.identity) as GameObject;
                getItem.transform.parent = GameObject.Find("ZZE00(Clone)").transform;
            }
            else
            {
                getCoinEffectPos.x = transform.position.x + 0.4f;
                getCoinEffectPos.y = transform.position.y + 1.4f;
                getCoinEffectPos.z = transform.position.z - 3;
                getItem = Instantiate(getItemResource, getCoinEffectPos, Quaternion.identity) as GameObject;
                getItem.transform.parent = gameObject.transform;
            }

            Destroy(getItem, 0.21f);
        }
    }

    /// <summary>
    /// Damage-up aura. It stays until DmgUpStart ends the buff or SpeedJump removes it.
    /// </summary>
    public void DmgUpEffect()
    {
        if (buff_DmgUp != null) { 
            Destroy(buff_DmgUp); 
        }

        buff_DmgUpPos.x = transform.position.x;
        buff_DmgUpPos.y = transform.position.y + 0.4f;
        buff_DmgUpPos.z = transform.position.z + 0.3f;
        buff_DmgUp = Instantiate(buff_DmgUpResource, buff_DmgUpPos, Quaternion.identity) as GameObject;
        buff_DmgUp.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// Magnet aura. It stays until MagnetTime ends mode 2 or SpeedJump removes it.
    /// </summary>
    public void MagnetEffect()
    {
        if (buff_Magnet != null) {
            Destroy(buff_Magnet); 
        }

        buff_MagnetPos.x = transform.position.x;
        buff_MagnetPos.y = transform.position.y + 1.5f;
        buff_MagnetPos.z = transform.position.z - 1.1f;
        buff_Magnet = Instantiate(buff_MagnetResource, buff_MagnetPos, Quaternion.identity) as GameObject;
        buff_Magnet.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// Repair flash lasting 0.3 s.
    /// </summary>
    public void RepairEffect()
    {
        if (buff_Repair != null) {
            Destroy(buff_Repair); 
        }

        buff_RepairPos.x = transform.position.x;
        buff_RepairPos.y = transform.position.y + 1.5f;
        buff_RepairPos.z = transform.position.z - 1.1f;
        buff_Repair = Instantiate(buff_RepairResource, buff_RepairPos, Quaternion.identity) as GameObject;
        buff_Repair.transform.parent = gameObject.transform;

        Destroy(buff_Repair, 0.3f);
    }

    /// <summary>
    /// Shield aura, which replaces any older one. It stays until DeleteShieldEffect,
    /// HideShieldEffect(true) or SpeedJump destroys it.
    /// </summary>
    public void ShieldEffect()
    {
        if (buff_Shield != null) {
            Destroy(buff_Shield);
        }

        buff_ShieldPos.x = transform.position.x + 0.3f;
        buff_ShieldPos.y = transform.position.y + 1.5f;
        buff_ShieldPos.z = transform.position.z - 1.1f;
        buff_Shield = Instantiate(buff_ShieldResource, buff_ShieldPos, Quaternion.identity) as GameObject;
        buff_Shield.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// Spends the shield for good by clearing it here and in uiManager.useritem2, so
    /// HideShieldEffect can no longer bring it back.
    /// </summary>
    public void DeleteShieldEffect()
    {
        isShield = false;
        uiManager.useritem2 = false;
        uiManager.DeleteBarrior();
        
        Destroy(buff_Shield);
    }

    /// <summary>
    /// End-of-booster and end-of-tag shine. Protection lasts about 2.8 s, then the shield visual
    /// returns if the shield is still held and no friend is called.
    /// </summary>
    public IEnumerator EndChoSpeedEffect()
    {
        unbeatable = true;

        if (buff_ChoSpeedEnd != null)
            Destroy(buff_ChoSpeedEnd);

        twoJump = 0;
        // The shine is spawned one frame later, at the position the runner reaches after that
        // frame's movement.
        yield return null;

        buff_ChoSpeedEndPos.x = transform.position.x + 0.3f;
        buff_ChoSpeedEndPos.y = transform.position.y + 1.5f;
        buff_ChoSpeedEndPos.z = transform.position.z - 1.2f;
        buff_ChoSpeedEnd = Instantiate(buff_ChoSpeedEndResource, buff_ChoSpeedEndPos, Quaternion.identity) as GameObject;
        buff_ChoSpeedEnd.transform.parent = gameObject.transform;

        useBooster = false;

        yield return new WaitForSeconds(2.8f);

        unbeatable = false;
        if (!callFriend)
            HideShieldEffect(false);

        Destroy(buff_ChoSpeedEnd);
    }

    /// <summary>
    /// Acts only while uiManager.useritem2 is set. true hides the shield, as the friend switch and
    /// SpeedJump do; false restores it and rebuilds the aura.
    /// </summary>
    void HideShieldEffect(bool flag)
    {
        if (uiManager.useritem2)
        {
            
            if (flag == true)
            {
                isShield = false;               
                Destroy(buff_Shield);
            }
            else
            {
                isShield = true;
                ShieldEffect();
            }
        }
    }

    void DeleteDownHillEffect()
    {
        Destroy(downHillEffect);
    }

    /// <summary>
    /// Tag visuals. flag true adds the persistent friend aura and the Tag label, and flag false
    /// destroys the aura after 0.3 s. Both add a 0.3 s flash.
    /// </summary>
    public void TagEffect(bool flag)
    {
        csSound.Tag();

        if (flag)
        {
            friendEffectPos.x = transform.position.x;
            friendEffectPos.y = transform.position.y + 0.3f;
            friendEffectPos.z = transform.position.z;
            uiManager.LoadTag("Tag");
            friendEffect = Instantiate(friendResource, friendEffectPos, Quaternion.identity) as GameObject;
            friendEffect.transform.parent = gameObject.transform;
        }
        else
        {
            if (friendEffect != null)
            {
                Destroy(friendEffect, 0.3f);
            }
        }

        tagEffectPos.x = transform.position.x;
        tagEffectPos.y = transform.position.y + 1.3f;
        tagEffectPos.z = transform.position.z - 2.0f;
        tagEffect = Instantiate(tagResource, tagEffectPos, Quaternion.identity) as GameObject;
        tagEffect.transform.parent = gameObject.transform;

        Destroy(tagEffect, 0.3f);
    }

    /// <summary>
    /// Hides the friend aura while a booster is in use. friendEffect must have been created by
    /// TagEffect(true) before callFriend is set.
    /// </summary>
    void FriendEffectHide()
    {
        if (callFriend)
        {
            if (useBooster)
                friendEffect.SetActive(false);
            else
                friendEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Muzzle mist placed at offset (x, y) from the runner and removed after 0.5 s.
    /// </summary>
    void GunEffect(float x, float y)
    {
        gunMistEffectPos.x = transform.position.x + x;
        gunMistEffectPos.y = transform.position.y + y;
        gunMistEffectPos.z = transform.position.z;
        gunMistEffect = Instantiate(gunMistResource, gunMistEffectPos, Quaternion.identity) as GameObject;
        gunMistEffect.transform.parent = gameObject.transform;

        Destroy(gunMistEffect, 0.5f);
    }

    /// <summary>
    /// Picks the shot by the third character of the gun code. "C" spawns the character's laser 5 to
    /// 9 units ahead; any other value spawns a bullet 2 to 2.8 units ahead. The shots are not
    /// parented to the runner.
    /// </summary>
    IEnumerator GunBullet()
    {
        if (!csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar].Substring(2, 1).Equals("C"))
        {
            switch (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
            {
                case "A0000":
                    gunBulletPos.x = transform.position.x + 2.4f;
                    gunBulletPos.y = transform.position.y + 2f;
                    gunBulletPos.z = transform.position.z;
                    gunBullet = Instantiate(gunBulletEliasResource, gunBulletPos, Quaternion.identity) as GameObject;
                    break;

                case "B0000":
                    gunBulletPos.x = transform.position.x + 2f;
                    gunBulletPos.y = transform.position.y + 2f;
                    gunBulletPos.z = transform.position.z;
                    gunBullet = Instantiate(gunBulletLeiraResource, gunBulletPos, Quaternion.identity) as GameObject;
                    break;

                case "C0000":
                    gunBulletPos.x = transform.position.x + 2.8f;
                    gunBulletPos.y = transform.position.y + 2f;
                    gunBulletPos.z = transform.position.z;
                    gunBullet = Instantiate(gunBulletVarnsResource, gunBulletPos, Quaternion.identity) as GameObject;
                    break;

                case "D0000":
                    gunBulletPos.x = transform.position.x + 2.8f;
                    gunBulletPos.y = transform.position.y + 2f;
                    gunBulletPos.z = transform.position.z;
                    gunBullet = Instantiate(gunBulletNovaResource, gunBulletPos, Quaternion.identity) as GameObject;
                    break;
            }
        }
        else
        {
            if (csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar].Substring(2, 1).Equals("C"))
            {
                switch (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
                {
                    case "A0000":
                        gunBulletPos.x = transform.position.x + 6f;
                        gunBulletPos.y = transform.position.y + 2f;
                        gunBulletPos.z = transform.position.z;
                        gunBullet = Instantiate(gunLaserEliasResource, gunBulletPos, Quaternion.identity) as GameObject;
                        break;

                    case "B0000":
                        gunBulletPos.x = transform.position.x + 5f;
                        gunBulletPos.y = transform.position.y + 2f;
                        gunBulletPos.z = transform.position.z;
                        gunBullet = Instantiate(gunLaserLeiraResource, gunBulletPos, Quaternion.identity) as GameObject;
                        break;

                    case "C0000":
                        gunBulletPos.x = transform.position.x + 9f;
                        gunBulletPos.y = transform.position.y + 2f;
                        gunBulletPos.z = transform.position.z;
                        gunBullet = Instantiate(gunLaserVarnsResource, gunBulletPos, Quaternion.identity) as GameObject;
                        break;

                    case "D0000":
                        gunBulletPos.x = transform.position.x + 9f;
                        gunBulletPos.y = transform.position.y + 2f;
                        gunBulletPos.z = transform.position.z;
                        gunBullet = Instantiate(gunLaserNovaResource, gunBulletPos, Quaternion.identity) as GameObject;
                        break;
                }
            }
        }

        // A gun code whose third character is "B" takes the bullet branch above and fires a second
        // bullet 0.1 s later.
        if (csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar].Substring(2, 1).Equals("B"))
        {
            yield return new WaitForSeconds(0.1f);

            switch (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
            {
                case "A0000":
                    gunBulletPos.x = transform.position.x + 2.4f;
                    gunBulletPos.y = transform.position.y + 2f;
                    gunBulletPos.z = transform.position.z;
                    gunBullet = Instantiate(gunBulletEliasResource, gunBulletPos, Quaternion.identity) as GameObject;
                    break;

                case "B0000":
                    gunBulletPos.x = transform.position.x + 2f;
                    gunBulletPos.y = transform.position.y + 2f;
                    gunBulletPos.z = transform.position.z;
                    gunBullet = Instantiate(gunBulletLeiraResource, gunBulletPos, Quaternion.identity) as GameObject;
                    break;

                case "C0000":
                    gunBulletPos.x = transform.position.x + 2.8f;
                    gunBulletPos.y = transform.position.y + 2f;
                    gunBulletPos.z = transform.position.z;
                    gunBullet = Instantiate(gunBulletVarnsResource, gunBulletPos, Quaternion.identity) as GameObject;
                    break;

                case "D0000":
                    gunBulletPos.x = transform.position.x + 2.8f;
                    gunBulletPos.y = transform.position.y + 2f;
                    gunBulletPos.z = transform.position.z;
                    gunBullet = Instantiate(gunBulletVarnsResource, gunBulletPos, Quaternion.identity) as GameObject; 
                    break;
            }
        }
    }

    /// <summary>
    /// Reaction to a hit. It plays the sound if the runner is alive, gives about 1 s of unbeatable
    /// and resets the combo. A hit on the friend only sets attackedFriend so that FriendComeBack
    /// ends the tag; any other hit shows the crack and damage effects. hp is not changed here.
    /// After animationTime, the status returns to 1 unless the runner is boosting.
    /// </summary>
    public IEnumerator Attacked()
    {
        if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] > 0)
        {
            csSound.Attacked();
        }

        unbeatable = true;
        unbeatableTime = Time.time;
        Combo();

        if (csInGamePlayerData.classPlayer.currentChar == csInGamePlayerData.classPlayer.friendChar)
        {
            attackedFriend = true;
        }
        else
        {
            StartCoroutine(Broken());

            if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] > 0)
            {
                attackedEffectPos.x = transform.position.x + 0.3f;
                attackedEffectPos.y = transform.position.y + 1.5f;
                attackedEffectPos.z = transform.position.z - 2.1f;
                attackedEffect = Instantiate(attackedResource, attackedEffectPos, Quaternion.identity) as GameObject;
                attackedEffect.transform.parent = gameObject.transform;
                Destroy(attackedEffect, 1.0f);
            }
        }

        if (characterStatus != 4 && characterStatus != 6)
            StatusChange(5);

        yield return new WaitForSeconds(animationTime);

        if (characterStatus != 7)
        {
            characterStatus = 1;
        }
    }

    IEnumerator Broken()
    {
        brokenEffect1.SetActive(true);
        brokenEffect2.SetActive(true);
        brokenEffect3.SetActive(true);

        yield return new WaitForSeconds(1f);

        if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] > 0)
        {
            brokenEffect1.SetActive(false);
            brokenEffect2.SetActive(false);
            brokenEffect3.SetActive(false);
        }
    }


    /// <summary>
    /// Breaks the combo. It keeps the higher of maxcombo and combo, so maxcombo 12 and combo 20
    /// become 20 and 0, then clears comboAttack. enableCombo is off only while this runs.
    /// </summary>
    void Combo()
    {
        csInGamePlayerData.classPlayer.enableCombo = false;
        if (DOG.maxcombo.Value < DOG.combo.Value)
        {
            DOG.maxcombo.Value = DOG.combo.Value;
        }
        DOG.combo.Value = 0;
        comboAttack = false;
        csInGamePlayerData.classPlayer.enableCombo = true;
    }

    /// <summary>
    /// Called each frame in mode 2. After 10 s, or on death, the mode falls back through MagnetEnd
    /// and the aura is removed.
    /// </summary>
    void MagnetTime()
    {
        if (Time.time - magnetTime > 10 || isDead)
        {
            MagnetEnd();
            Destroy(buff_Magnet);
        }
    }

    /// <summary>
    /// Sets the mode and its distance. Only mode 2 starts the 10 s timer and shows the aura.
    /// </summary>
    public void MagnetStart(int mode)
    {
        isMagnet = mode;

        if (isMagnet == 1)
        {
            magnetdist = 8;
        }
        else if (isMagnet == 2)
        {
            magnetTime = Time.time;
            magnetdist = 7;
            MagnetEffect();
        }
        else if (isMagnet == 3)
        {
            magnetdist = 5;
        }
    }

    /// <summary>
    /// Called every frame from Update, so magnetdist always matches the current mode.
    /// </summary>
    public void MagnetDist()
    {
        if (isMagnet == 1)
        {
            magnetdist = 8;
        }
        else if (isMagnet == 2)
        {
            magnetdist = 7;
        }
        else if (isMagnet == 3)
        {
            magnetdist = 5;
        }
    }

    /// <summary>
    /// Chooses the mode to fall back to when a magnet ends: 1 while still boosting, 3 when a pet is
    /// loaded and its code is ZZE00, otherwise 0.
    /// </summary>
    public void MagnetEnd()
    {
        if (characterStatus == 7)
            isMagnet = 1;
        else if (!uiManager.petLoad)
            isMagnet = 0;
        else if (csInGamePlayerData.classPlayer.pet == "ZZE00")
            isMagnet = 3;
        else
            isMagnet = 0;
    }

    /// <summary>
    /// true starts or restarts the 20 s damage-up. false checks for expiry each frame; when the
    /// buff expires, it restores att from att_back and removes the aura.
    /// </summary>
    public void DmgUpStart(bool flag)
    {
        if (flag)
        {
            isDmgUp = true;
            dmgUpTime = Time.time;
            DmgUpEffect();
        }
        else if (!flag)
        {
            if (Time.time - dmgUpTime > 20 || useBooster || isDead)
            {
                isDmgUp = false;
                csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] =
                    csInGamePlayerData.classPlayer.att_back[csInGamePlayerData.classPlayer.currentChar];

                Destroy(buff_DmgUp);
            }
        }
    }

    /// <summary>
    /// EMP burst that opens the EMP range collider for 0.1 s. flag true also runs csFade's
    /// SkillFadeIn.
    /// </summary>
    public IEnumerator EMPShock(bool flag)
    {
        csSound.BoosterEMP();
        EMPEffect();

        if (flag == true)
            csFade.StartCoroutine("SkillFadeIn", true);
        
        empSkill.transform.collider.enabled = true;

        yield return new WaitForSeconds(0.1f);

        empSkill.transform.collider.enabled = false;
    }

    /// <summary>
    /// Booster climb: stores the duration and type first. From y 5 or below, it launches with
    /// velocity 5 + 2 * |y - 5.5| and gravity 30; y 1 gives 14. Above y 5, the runner falls with
    /// gravity 25. MovePlayer then calls SpeedJump at booster height. useBooster and unbeatable are
    /// set from the start.
    /// </summary>
    public void SpeedJumpStart(float time, bool type)
    {
        twoJump = 10;
        boosterContinueTime = time;
        boosterType = type;
        goBooster = true;

        if (buff_ChoSpeedEnd != null)
            Destroy(buff_ChoSpeedEnd);

        if (transform.position.y <= 5)
        {
            StatusChange(2);
            characterGravity = 30;
            characterVelocity.y = characterJump + characterSpeed * Mathf.Abs(transform.position.y - 5.5f);
            JumpBoosterEffect();
        }
        else if (transform.position.y > 5)
        {
            StatusChange(3);
            characterGravity = 25;
        }

        useBooster = true;
        unbeatable = true;
        boosterTime = Time.time;
    }

    /// <summary>
    /// Starts the booster run: magnet mode 1, touch collider off, shield hidden, and status 7 with
    /// the speed collider on. The runner is placed at y 5.5, and 4 units ahead if its screen x is
    /// under 5. The buff auras are removed. MovePlayer keeps vertical velocity at 0 until
    /// SpeedStop.
    /// </summary>
    public void SpeedJump(float time, bool type)
    {
        twoJump = 10;
        MagnetStart(1);
        csSound.BoosterCho();


        if (buff_ChoSpeedEnd != null)
            Destroy(buff_ChoSpeedEnd);

        touchonoff.transform.collider.enabled = false;
        useBooster = true;
        unbeatable = true;
        goBooster = false;
        HideShieldEffect(true);
        boosterTime = Time.time;
        boosterContinueTime = time;

        BoosterEffect(type);

        StatusChange(7);
        speedSkill.transform.collider.enabled = true;
        startBackground = 2;

        if (view.x < 5)
        {
            speedPos.x = transform.position.x + 4f;
        }
        else
        {
            speedPos.x = transform.position.x;
        }

        speedPos.y = 5.5f;
        speedPos.z = transform.position.z;
        transform.position = speedPos;

        if (buff_DmgUp != null)
            Destroy(buff_DmgUp);

        if (buff_Magnet != null)
            Destroy(buff_Magnet);

        if (buff_Repair != null)
            Destroy(buff_Repair);

        if (buff_Shield != null)
            Destroy(buff_Shield);
    }

    /// <summary>
    /// Ends the booster run. It sets status 3, falls back to the previous magnet mode, switches the
    /// effects off, sets x velocity to 4.1 with the usual tuning and starts a gravity-2 glide down.
    /// EndChoSpeedEffect then clears useBooster and, later, unbeatable.
    /// </summary>
    void SpeedStop(bool type)
    {
        StatusChange(3);
        MagnetEnd();
        BoosterEffectEnd(type);
        characterVelocity.x = characterJump - 1f + characterSpeed * 0.05f;
        startBackground = 1;
        speedSkill.transform.collider.enabled = false;
        CommonDownHill();
        StartCoroutine(EndChoSpeedEffect());
    }

    /// <summary>
    /// Places the booster effects per character; A0000's first two sit higher, at y + 1.2 instead
    /// of y + 0.4. type chooses which pair is shown, and the third effect is shown unless
    /// csLand.midMode is set.
    /// </summary>
    void BoosterEffect(bool type)
    {
        switch (csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
        {
            case "A0000":
                boosterEPos.x = transform.position.x - 1;
                boosterEPos.y = transform.position.y + 1.2f;
                boosterEPos.z = transform.position.z + 0.4f;

                boosterE2Pos.x = transform.position.x - 0.8f;
                boosterE2Pos.y = transform.position.y + 1.2f;
                boosterE2Pos.z = transform.position.z - 2.4f;

                boosterE3Pos.x = transform.position.x + 1.4f;
                boosterE3Pos.y = transform.position.y - 0.6f;
                boosterE3Pos.z = transform.position.z - 2.4f;
                break;

            case "B0000":
                boosterEPos.x = transform.position.x - 1;
                boosterEPos.y = transform.position.y + 0.4f;
                boosterEPos.z = transform.position.z + 0.4f;

                boosterE2Pos.x = transform.position.x - 0.8f;
                boosterE2Pos.y = transform.position.y + 0.4f;
                boosterE2Pos.z = transform.position.z - 2.4f;

                boosterE3Pos.x = transform.position.x + 1.4f;
                boosterE3Pos.y = transform.position.y - 0.6f;
                boosterE3Pos.z = transform.position.z - 2.4f;
                break;

            case "C0000":
                boosterEPos.x = transform.position.x - 1;
                boosterEPos.y = transform.position.y + 0.4f;
                boosterEPos.z = transform.position.z + 0.4f;

                boosterE2Pos.x = transform.position.x - 0.8f;
                boosterE2Pos.y = transform.position.y + 0.4f;
                boosterE2Pos.z = transform.position.z - 2.4f;

                boosterE3Pos.x = transform.position.x + 1.4f;
                boosterE3Pos.y = transform.position.y - 0.6f;
                boosterE3Pos.z = transform.position.z - 2.4f;
                break;

            case "D0000":
                boosterEPos.x = transform.position.x - 1;
                boosterEPos.y = transform.position.y + 0.4f;
                boosterEPos.z = transform.position.z + 0.4f;

                boosterE2Pos.x = transform.position.x - 0.8f;
                boosterE2Pos.y = transform.position.y + 0.4f;
                boosterE2Pos.z = transform.position.z - 2.4f;

                boosterE3Pos.x = transform.position.x + 1.4f;
                boosterE3Pos.y = transform.position.y - 0.6f;
                boosterE3Pos.z = transform.position.z - 2.4f;
                break;
        }

        gameObject.transform.FindChild("BoosterEffect3").position = boosterE3Pos;

        if (type)
        {
            gameObject.transform.FindChild("BoosterEffect").position = boosterEPos;
            gameObject.transform.FindChild("BoosterEffect2").position = boosterE2Pos;
            gameObject.transform.FindChild("BoosterEffect").gameObject.SetActive(true);
            gameObject.transform.FindChild("BoosterEffect2").gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.FindChild("BoosterItemEffect").position = boosterEPos;
            gameObject.transform.FindChild("BoosterItemEffect2").position = boosterE2Pos;
            gameObject.transform.FindChild("BoosterItemEffect").gameObject.SetActive(true);
            gameObject.transform.FindChild("BoosterItemEffect2").gameObject.SetActive(true);
        }

        if (csLand.midMode == false)
        {
            gameObject.transform.FindChild("BoosterEffect3").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Undoes BoosterEffect for the same type and switches the touch collider back on.
    /// </summary>
    void BoosterEffectEnd(bool type)
    {
        touchonoff.transform.collider.enabled = true;
        if (type)
        {
            gameObject.transform.FindChild("BoosterEffect").gameObject.SetActive(false);
            gameObject.transform.FindChild("BoosterEffect2").gameObject.SetActive(false);
        }
        else
        {
            gameObject.transform.FindChild("BoosterItemEffect").gameObject.SetActive(false);
            gameObject.transform.FindChild("BoosterItemEffect2").gameObject.SetActive(false);
        }
        gameObject.transform.FindChild("BoosterEffect3").gameObject.SetActive(false);
    }

    /// <summary>
    /// EMP flash above the runner, lasting 0.2 s.
    /// </summary>
    void EMPEffect()
    {
        empEffectPos.x = transform.position.x;
        empEffectPos.y = transform.position.y + 1.4f;
        empEffectPos.z = transform.position.z - 2.4f;
        empEffect = Instantiate(empResource, empEffectPos, Quaternion.identity) as GameObject;
        empEffect.transform.parent = gameObject.transform;
        Destroy(empEffect, 0.2f);
    }

    /// <summary>
    /// Toggles csLand.load, which gates Move in MovePlayer and the distance count in RunMeter. When
    /// paused in the air, gravity is saved and zeroed, then restored on resume. Pausing on the
    /// ground saves nothing, so the gravity value present at resume is kept.
    /// </summary>
    public void PausenResume()
    {
        if (csLand.load == true)
        { //pause
            csAnimation.CharAnimationPause();
            if (!isLand)
            {
                characterGravityBack = characterGravity;
                characterGravity = 0;
            }
            csLand.load = false;
        }
        else
        { //resume
            csAnimation.CharAnimationResume();
            if (!isLand)
                characterGravity = characterGravityBack;
            csLand.load = true;
        }
    }

}
