/*
 * Runs the stage flow of a side-scrolling run. It picks a weighted-random stage row and section,
 * lays land segments ahead of the player, spawns table-placed enemies from downloaded asset
 * bundles, and moves between normal play (mode 0), boss play (mode 1) and fever play (mode 2).
 * Start chooses the stage and section, switches on the matching backgrounds and begins the bundle
 * downloads. Update then calls StageCheck every frame, which starts the StageLoad coroutine once a
 * score threshold or a clear flag is met. StageLoad fades out, puts a temporary mid land in place
 * of the lands and switches the mode. StageChange, which is public and is not started inside this
 * class, builds the new mode's lands and re-arms oneTimeChangeCheck, so only one transition runs
 * at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

public class CsLand : MonoBehaviour
{
    /// <summary>
    /// Scene components cached once in Start by GameObject name. GameObject.Find returns null when
    /// no object has that name, and GetComponent called on that null throws.
    /// </summary>
    private CsInGamePlayerData csInGamePlayerData;
    private CsGlobalData csGlobalData;
    private CsBack csBack;
    private CsFade csFade;
    private UIManager uiManager;
    private CsPlayer csPlayer;
    
    private LabelMode labelMode;
    /// <summary>
    /// Table components that live on the TableData object. Stage-table columns are indexed by
    /// sectionSelect, section-table columns by sec, and mob-position columns by mobPosValue.
    /// </summary>
    private CsLoadingTableStage csLoadingTableStage;
    private CsLoadingTableMobPos csLoadingTableMobPos;
    private CsLoadingTableSection csLoadingTableSection;

    private GameObject[] lands;

    private GameObject myland;

    private GameObject fiver;

    private Transform Player, Loading, tableData;

    /// <summary>
    /// Row of the stage table in use. It is -1 until StageSetting picks a row in 0..25, and a
    /// currentstage below 1 matches no branch there and leaves it at -1. Every stage-table lookup
    /// in this class (start_land, boss_mon, fiver_time, bg1..bg3, goal_score) indexes by it, so
    /// StageSetting must run first.
    /// </summary>
    public int sectionSelect = -1;
    /// <summary>
    /// landNumber selects which pos_* column Mob reads: 0..9 map to pos_one..pos_ten and 10..19 map
    /// to the same ten again. This class only resets it to 0, in Start and in StageLoad.
    /// midLandCount is only reset, in Start.
    /// </summary>
    public int landNumber = 0, midLandCount = 0;
    private int gameObectArray = 20;
    /// <summary>
    /// Row of the mob-position table found by Mob. If no row matches, it keeps its previous value.
    /// </summary>
    private int mobPosValue;
    /// <summary>
    /// Row of the section table chosen by SectionSetting or BossSectionSetting. MakeLands and Mob
    /// index the section columns with it. It stays -1 only until the first SectionSetting call in
    /// Start finds a match.
    /// </summary>
    private int sec = -1;

    private string assetText = string.Empty;
    /// <summary>
    /// newLand parents the current land segments and oldLand holds the previous generation until
    /// DeleteOld destroys it. tmpLand is the last segment placed, and its position is where the
    /// next one is chained from. midLand parents the transition pieces. bossLand holds the fever
    /// object made by MakeFiver and is destroyed by both unload methods.
    /// </summary>
    private GameObject newLand, oldLand, tmpLand, midLand, midtmpLand, mobLand, bossLand;
    /// <summary>
    /// Bundles filled by the Load*Asset coroutines. LoadCreate and LoadBossCreate read prefabs from
    /// them by name, so a bundle must be loaded before anything that names its prefabs is spawned.
    /// </summary>
    public AssetBundle groupMob, groupAir, groupTrap, groupItemBox, groupBoss;

    private Vector3 landPos = Vector3.zero;
    private Vector3 mobPos = Vector3.zero;
    private Vector3 bossPos = Vector3.zero;
    private Vector3 fiverPos = Vector3.zero;
    private Vector3 midLandPos = Vector3.zero;
    private Vector3 midLandPos2 = Vector3.zero;
    private Vector3 defaultLandPos = Vector3.zero;

    private GameObject newBossLand, oldBossLand;
    private Vector3 defaultBossLandPos = Vector3.zero;

   
    /// <summary>
    /// Gates the start of FiverTime so it runs once per fever. StageInit sets it true, StageCheck
    /// clears it when it starts FiverTime, and FiverTime sets it true again when the fever score
    /// drains to zero.
    /// </summary>
    private bool oneSec = false;
    /// <summary>
    /// Keeps FiverTime's loop running. It is cleared only when the fever score reaches zero.
    /// </summary>
    private bool loop = false;
 
    /// <summary>
    /// Boss id string handed to the cut scene by StageLoad. It is "10001" in the tutorial and
    /// boss_mon of the current row otherwise.
    /// </summary>
    public string currentBoss;

    /// <summary>
    /// True from StageLoad until StageChange finishes. While it is true, FiverTime stops draining
    /// the fever score.
    /// </summary>
    public bool midMode=false;
    /// <summary>
    /// Set when a boss is cleared so that the next mode-0 StageChange shows the stage name tag
    /// once, then cleared again.
    /// </summary>
    private bool stagestart=false;
    /// <summary>
    /// Latch that lets StageCheck start only one transition. Each transition branch clears it, and
    /// only the end of StageChange sets it back to true.
    /// </summary>
    private bool oneTimeChangeCheck = true;
    /// <summary>
    /// Passed to StageSetting by StageLoad in mode 0. BossStageClearLoad sets it true, so a new
    /// stage row is rolled. FeverStageClearLoad sets it false, so StageSetting returns at once and
    /// the current row is kept.
    /// </summary>
    private bool bossorfiver = false;
    /// <summary>
    /// Start sets these to 0, 1 and 2. BackSetting then sets them from the row's three background
    /// names, giving 3(N-1), 3(N-1)+1 and 3(N-1)+2 for background set N. Set 4, for example, gives
    /// 9, 10 and 11.
    /// </summary>
    public int a, b, c;

    /// <summary>
    /// Set true one second after StageInit by RunStart. Nothing else in this class reads or changes
    /// it.
    /// </summary>
    public bool load = false;

    /// <summary>
    /// Bundle URLs. StageInit only appends to the five mob builders and never clears them, so they
    /// are built once, on the single Start call. builderboss is cleared and rebuilt on every
    /// BossLoad.
    /// </summary>
    System.Text.StringBuilder buildermob1 = new StringBuilder();
    System.Text.StringBuilder buildermob2 = new StringBuilder();
    System.Text.StringBuilder buildermobair = new StringBuilder();
    System.Text.StringBuilder buildermobtrap = new StringBuilder();
    System.Text.StringBuilder buildermobitembox = new StringBuilder();
    System.Text.StringBuilder builderboss = new StringBuilder();



    // Use this for initialization
    void Start()
    {
        #region Component
        // GlobalData, BackManager, Fade, TableData and Player must all exist in the scene when
        // Start runs.
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        csBack = GameObject.Find("BackManager").GetComponent<CsBack>();
        csFade = GameObject.Find("Fade").GetComponent<CsFade>();
        csLoadingTableStage = GameObject.Find("TableData").GetComponent<CsLoadingTableStage>();
        csLoadingTableMobPos = GameObject.Find("TableData").GetComponent<CsLoadingTableMobPos>();
        csLoadingTableSection = GameObject.Find("TableData").GetComponent<CsLoadingTableSection>();
        uiManager = gameObject.GetComponent<UIManager>();
        csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
        #endregion

        #region Transform
        Player = GameObject.Find("Player").transform;
        tableData = GameObject.Find("TableData").transform;
        #endregion

        #region GameObject
        // Sized by gameObectArray, which is 20.
        lands = new GameObject[gameObectArray];

        // Land01_00 and Land_Old must already be in the scene. tmpLand starts as the scene's
        // starting land, so the first MakeLands chains its offset from that object's local
        // position.
        newLand = GameObject.Find("Land01_00");
        oldLand = GameObject.Find("Land_Old");
        tmpLand = newLand;
        #endregion

        // Resets the public fields that the inspector could have changed before the run begins.
        sectionSelect = -1;
        landNumber = 0;
        midLandCount = 0;
        a = 0;
        b = 1;
        c = 2;

        // Order matters here. StageSetting picks sectionSelect, SectionSetting reads that row's
        // section range, and StageInit uses the row for backgrounds and the mob bundle. Passing
        // true forces a fresh random roll.
        StageSetting(true);
        SectionSetting();

        StageInit();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame. The oneTimeChangeCheck latch stops repeated transitions while one is
        // already in progress.
        StageCheck();
    }

    private void StageInit()
    {
        GameObject back1=null;
        GameObject back2 = null;
        GameObject back3 = null;
        GameObject land = null;
        // The three background roots and the starting land. Their children named Back1..Back6 and
        // Land1..Land6 are switched on below according to the stage row.
        back1 = GameObject.Find("Back0");
        back2 = GameObject.Find("Back1");
        back3 = GameObject.Find("Back2");
        land = GameObject.Find("Land01_00");

        Transform b1 =null;
        Transform b2 = null;
        Transform b3 = null;
        Transform l = null;

       

        buildermob1.Append("jar:file://");
        buildermob2.Append("jar:file://");
        buildermobair.Append("jar:file://");
        buildermobtrap.Append("jar:file://");
        buildermobitembox.Append("jar:file://");

        buildermob1.Append(Application.dataPath);
        buildermob2.Append(Application.dataPath);
        buildermobair.Append(Application.dataPath);
        buildermobtrap.Append(Application.dataPath);
        buildermobitembox.Append(Application.dataPath);

        
        buildermob1.Append("!/assets/MobGroup1.unity3d");
        buildermob2.Append("!/assets/MobGroup2.unity3d");
        buildermobair.Append("!/assets/MobGroupAir.unity3d");
        buildermobtrap.Append("!/assets/MobGroupTrap.unity3d");
        buildermobitembox.Append("!/assets/MobGroupItemBox.unity3d");

        Debug.Log("buildermob1"+buildermob1.ToString());
        Debug.Log("buildermob2" + buildermob2.ToString());
        Debug.Log("buildermobair" + buildermobair.ToString());
        Debug.Log("buildermobtrap" + buildermobtrap.ToString());
        Debug.Log("buildermobitembox" + buildermobitembox.ToString());

        // The air, trap and item-box bundles load in parallel regardless of the row. Each
        // coroutine first waits for Caching.ready.
        StartCoroutine(LoadAirAsset(buildermobair.ToString(), csGlobalData.globalData.assetversion));
        StartCoroutine(LoadTrapAsset(buildermobtrap.ToString(), csGlobalData.globalData.assetversion));
        StartCoroutine(LoadItemBoxAsset(buildermobitembox.ToString(), csGlobalData.globalData.assetversion));

        // The tutorial always uses background and land set 1 and mob bundle 1.
        if (csInGamePlayerData.classPlayer.isTuto)
        {
            #region 지형설정 -튜토리얼 
           b1 = back1.transform.FindChild("Back_Old0/Back1");
           b2 = back2.transform.FindChild("Back_Old1/Back1");
           b3 = back3.transform.FindChild("Back_Old2/Back1");
           l =land.transform.FindChild("Land1");

           StartCoroutine(LoadMobAsset(buildermob1.ToString(), csGlobalData.globalData.assetversion));
            #endregion

        }
        else
        {

            #region 지형설정

            // Groups stage rows into the six background and land sets. Row 7, for example, falls
            // in the third group and switches on Back3 and Land3. A row outside 0..25 matches no
            // group and leaves b1, b2, b3 and l null.
            if (sectionSelect == 0 || sectionSelect == 2 || sectionSelect == 5 || sectionSelect == 20)
            {
                b1 = back1.transform.FindChild("Back_Old0/Back1");
                b2 = back2.transform.FindChild("Back_Old1/Back1");
                b3 = back3.transform.FindChild("Back_Old2/Back1");
                l = land.transform.FindChild("Land1");
            }
            else if (sectionSelect == 1 || sectionSelect == 3 || sectionSelect == 6 || sectionSelect == 9 || sectionSelect == 21)
            {
                b1 = back1.transform.FindChild("Back_Old0/Back2");
                b2 = back2.transform.FindChild("Back_Old1/Back2");
                b3 = back3.transform.FindChild("Back_Old2/Back2");
                l = land.transform.FindChild("Land2");
            }
            else if(sectionSelect == 4 || sectionSelect == 7 || sectionSelect == 10 || sectionSelect == 13 || sectionSelect == 22)
            {
                b1 = back1.transform.FindChild("Back_Old0/Back3");
                b2 = back2.transform.FindChild("Back_Old1/Back3");
                b3 = back3.transform.FindChild("Back_Old2/Back3");
                l = land.transform.FindChild("Land3");
            }
            else if(sectionSelect == 8 || sectionSelect == 11 || sectionSelect == 14 || sectionSelect == 17 || sectionSelect == 23)
            {
                b1 = back1.transform.FindChild("Back_Old0/Back4");
                b2 = back2.transform.FindChild("Back_Old1/Back4");
                b3 = back3.transform.FindChild("Back_Old2/Back4");
                l = land.transform.FindChild("Land4");
            }
            else if(sectionSelect == 12 || sectionSelect == 15 || sectionSelect == 18 || sectionSelect == 24)
            {
                b1 = back1.transform.FindChild("Back_Old0/Back5");
                b2 = back2.transform.FindChild("Back_Old1/Back5");
                b3 = back3.transform.FindChild("Back_Old2/Back5");
                l = land.transform.FindChild("Land5");
            }
            else if(sectionSelect == 16 || sectionSelect == 19 || sectionSelect == 25)
            {
                b1 = back1.transform.FindChild("Back_Old0/Back6");
                b2 = back2.transform.FindChild("Back_Old1/Back6");
                b3 = back3.transform.FindChild("Back_Old2/Back6");
                l = land.transform.FindChild("Land6");
            }

            // Land01, Land03 and Land05 start lands use MobGroup1, and Land02, Land04 and Land06
            // use MobGroup2. Any other start_land name starts no mob bundle load.
            switch (csLoadingTableStage.stage.start_land[sectionSelect])
            {
                case "Land01_00":
                    StartCoroutine(LoadMobAsset(buildermob1.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land02_00":
                    StartCoroutine(LoadMobAsset(buildermob2.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land03_00":
                    StartCoroutine(LoadMobAsset(buildermob1.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land04_00":
                    StartCoroutine(LoadMobAsset(buildermob2.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land05_00":
                    StartCoroutine(LoadMobAsset(buildermob1.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land06_00":
                    StartCoroutine(LoadMobAsset(buildermob2.ToString(), csGlobalData.globalData.assetversion));
                    break;
            }
            #endregion
        }

        //세션에 따른 배경 활성화
        b1.gameObject.SetActive(true);b2.gameObject.SetActive(true); b3.gameObject.SetActive(true);l.gameObject.SetActive(true);

        back1 = null; back2 = null; back3 = null; b1 = null; b2 = null; b3 = null; land = null;

        // Arms oneSec so that the first time mode 2 is reached, StageCheck starts FiverTime.
        oneSec = true;
        StartCoroutine(RunStart());
    }

    private IEnumerator RunStart()
    {
        // After one second the load flag goes true. Nothing waits on the bundle downloads before
        // this.
        yield return new WaitForSeconds(1.0f);
        load = true;
    }

    /// <summary>
    /// Stage 변화 및 로딩
    /// </summary>
    private void StageCheck()
    {
        // Mode 0 is normal play. Here the fever meter and the stage-clear score are the two ways
        // to leave it.
        if (csInGamePlayerData.classPlayer.mode == 0)
        {

            // Caps the fever meter at 100.
            if (csInGamePlayerData.classPlayer.fiverscore >= 100f)
            {
                csInGamePlayerData.classPlayer.fiverscore = 100f;
            }


            // The fever check comes before the clear-score check. A full meter therefore starts
            // fever (StageLoad 2) even when the score has already passed the clear score. No
            // transition starts while characterStatus is 7 or a booster is active.
            if (csInGamePlayerData.classPlayer.fiverscore >= 100f && oneTimeChangeCheck)
            {
                if (Player.GetComponent<CsPlayer>().characterStatus != 7&&!Player.GetComponent<CsPlayer>().useBooster)
                {
                    // Clears the latch before starting the coroutine so later frames cannot start
                    // a second StageLoad before StageChange re-arms it.
                    oneTimeChangeCheck = false;
                    StartCoroutine("StageLoad", 2);
                }
            }
            else
            {
                // Reached only when the meter is below 100 or the latch is already closed. The
                // boss load (StageLoad 1) starts once the score reaches the goal that StageSetting
                // stored in DOG.stageclearscore.
                if (DOG.stageclearscore.Value <= DOG.score.Value && oneTimeChangeCheck)
                {
                    if (Player.GetComponent<CsPlayer>().characterStatus != 7 && !Player.GetComponent<CsPlayer>().useBooster)
                    {
                        oneTimeChangeCheck = false;
                        StartCoroutine("StageLoad", 1);
                    }
                }
            }

        }
        else if (csInGamePlayerData.classPlayer.mode == 1)
        {
            if (csInGamePlayerData.classPlayer.bossclear && oneTimeChangeCheck)
            {
                oneTimeChangeCheck = false;

                // Marks that the next mode-0 StageChange should show the stage name tag.
                stagestart = true;
                BossUnload();

                // In the tutorial no clear coroutine starts after a boss. The latch stays closed,
                // so StageCheck starts no further transition from this point.
                if (!csInGamePlayerData.classPlayer.isTuto)
                {
                    StartCoroutine("BossStageClearLoad", "BOSS STAGE CLEAR!!");
                }
            }
        }
        else if (csInGamePlayerData.classPlayer.mode == 2)
        {
             // Starts the fever drain once per fever entry. oneSec stays false until FiverTime
             // drains the meter to zero.
             if(oneSec)
             {
                 oneSec = false;
                 StartCoroutine("FiverTime");
             }

             // When fever is cleared, the meter is zeroed, the fever object is destroyed and
             // normal play resumes after FeverStageClearLoad's delay.
             if (csInGamePlayerData.classPlayer.fiverclear && oneTimeChangeCheck)
             {
                 oneTimeChangeCheck = false;
                 csInGamePlayerData.classPlayer.fiverscore = 0;

                 FiverUnload();

                 StartCoroutine("FeverStageClearLoad", "FEVER MODE END!!");
             }
             else if (!csInGamePlayerData.classPlayer.fiverclear && oneTimeChangeCheck)
             {
             }
        }
    }

    private IEnumerator FiverTime()
    {
        // loop stays true until the meter drains to zero. This class has no other way to stop the
        // coroutine.
        loop = true;
        yield return null;
        while (loop)
        {
            // The drain pauses during a transition, while midMode is true, and outside mode 2.
            if (!midMode)
            {
                if (csInGamePlayerData.classPlayer.mode == 2)
                {
                    if(csInGamePlayerData.classPlayer.fiverscore >0)
                    {
                        // Each 0.1 s tick subtracts fiver_time * 0.1. With fiver_time 5 that is
                        // 0.5 per tick, so a full meter of 100 drains in about 20 seconds,
                        // slightly longer because waits end on frame boundaries.
                        csInGamePlayerData.classPlayer.fiverscore = csInGamePlayerData.classPlayer.fiverscore - (csLoadingTableStage.stage.fiver_time[sectionSelect] * 0.1f);
                    }
                    else if(csInGamePlayerData.classPlayer.fiverscore <=0)
                    {
                        // Clamps the meter at zero, ends the loop and re-arms oneSec so the next
                        // fever can start FiverTime again.
                        csInGamePlayerData.classPlayer.fiverscore = 0;
                        loop = false;
                        oneSec = true;
                    }
               
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    private IEnumerator FeverStageClearLoad(string con)
    {
         // False means StageSetting will return early, so normal play resumes on the same stage
         // row and with the same clear score.
         bossorfiver = false;

        // Waits two seconds, then returns to normal play through StageLoad(0).
        yield return new WaitForSeconds(2.0f);
        StartCoroutine("StageLoad", 0);
    }

    private IEnumerator BossStageClearLoad(string con)
    {
		// True means StageLoad's StageSetting call rolls a new stage row for the next stage.
		bossorfiver = true;

        Debug.Log("clear");

        // Shows the clear tag on the UIManager of this object.
        gameObject.GetComponent<UIManager>().StageNameTagClear();

            yield return new WaitForSeconds(2.0f);
            StartCoroutine("StageLoad", 0);

            // StartCoroutine runs StageLoad synchronously only up to its first yield, a 0.1 s
            // wait. This increment therefore happens before StageLoad reaches StageSetting, which
            // reads the new stage number.
            csInGamePlayerData.classPlayer.currentstage++;
    }

    private IEnumerator LoadMobAsset(string path, int version)
    {
        // Unity's cache must be ready before LoadFromCacheOrDownload can be called. The coroutine
        // polls it once per frame.
        while (!Caching.ready)
        {
            yield return null;
        }

        Debug.Log("Asset path === : " + path);

        // With a version number, a cached copy of the bundle is reused while assetversion stays
        // the same. The using block disposes the WWW once the bundle has been taken from it.
        using (WWW asset = WWW.LoadFromCacheOrDownload(path, version))
        {
            yield return asset;
            // On a failed download the bundle field is not set and the error is only logged.
            if (asset.error == null)
            {
                // After the bundle is stored, one enemy from it is placed five units behind the
                // player. The prefab name follows the same odd and even start-land split as the
                // bundle choice.
                groupMob = asset.assetBundle;

                switch (csLoadingTableStage.stage.start_land[sectionSelect])
                {
                    case "Land01_00":
                        DummyEnemy("1001");
                        break;
                    case "Land02_00":
                        DummyEnemy("2001");
                        break;
                    case "Land03_00":
                        DummyEnemy("1001");
                        break;
                    case "Land04_00":
                        DummyEnemy("2001");
                        break;
                    case "Land05_00":
                        DummyEnemy("1001");
                        break;
                    case "Land06_00":
                        DummyEnemy("2001");
                        break;
                }
            }
            else
            {
                Debug.Log("ERROR: " + asset.error);
            }
        }
    }

    private IEnumerator LoadAirAsset(string path, int version)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        using (WWW asset = WWW.LoadFromCacheOrDownload(path, version))
        {
            yield return asset;
            if (asset.error == null)
            {
                groupAir = asset.assetBundle;
                // The dummy instance is placed only while csPlayer.startRun is false.
                if (!csPlayer.startRun)
                {
                    DummyEnemy("3001");
                }
            }
            else
            {
                Debug.Log("ERROR: " + asset.error);
            }
        }
    }

    private IEnumerator LoadTrapAsset(string path, int version)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        using (WWW asset = WWW.LoadFromCacheOrDownload(path, version))
        {
            yield return asset;
            if (asset.error == null)
            {
                // Same pattern as the air bundle. The "4001" name starts with 4, which LoadCreate
                // routes to groupTrap.
                groupTrap = asset.assetBundle;

                if (!csPlayer.startRun)
                {
                    DummyEnemy("4001");
                }
            }
            else
            {
                Debug.Log("ERROR: " + asset.error);
            }
        }
    }


    private IEnumerator LoadItemBoxAsset(string path, int version)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        using (WWW asset = WWW.LoadFromCacheOrDownload(path, version))
        {
            yield return asset;
            if (asset.error == null)
            {
                // Same pattern again. The "5001" name starts with 5, which LoadCreate routes to
                // groupItemBox.
                groupItemBox = asset.assetBundle;

                if (!csPlayer.startRun)
                {
                    DummyEnemy("5001");
                }
            }
            else
            {
                Debug.Log("ERROR: " + asset.error);
            }
        }
    }

    private IEnumerator LoadBossAsset(string path, int version)
    {
        while (!Caching.ready)
        {
            yield return null;
        }

        Debug.Log("Boss Path : " + path);

        using (WWW asset = WWW.LoadFromCacheOrDownload(path, version))
        {
            yield return asset;
            if (asset.error == null)
            {
                groupBoss = asset.assetBundle;

                // Once the boss bundle is in, DummyBoss places a boss instance that destroys
                // itself after half a second.
                DummyBoss(builderboss.ToString());
            }
            else
            {
                Debug.Log("ERROR: " + asset.error);
            }
        }
    }


    private void LoadCreate(string name, GameObject obj, Vector3 pos)
    {
        // The first character of the name selects the bundle: "3" for air, "4" for trap, "5" for
        // item box, and anything else for the mob bundle. "4001", for example, loads from
        // groupTrap. The chosen bundle must already be loaded.
        if (name.Substring(0,1)=="3")
        {
            obj = Instantiate(groupAir.Load(name), pos, Quaternion.identity) as GameObject;
        }
        else if (name.Substring(0, 1) == "4")
        {
            obj = Instantiate(groupTrap.Load(name), pos, Quaternion.identity) as GameObject;
        }
        else if (name.Substring(0, 1) == "5")
        {
            obj = Instantiate(groupItemBox.Load(name), pos, Quaternion.identity) as GameObject;
        }
        else
        {

            // Every name not starting with 3, 4 or 5 lands here, including the "1001" and "2001"
            // prefixes used for mob groups 1 and 2.
            obj = Instantiate(groupMob.Load(name), pos, Quaternion.identity) as GameObject;
        }
    }

    private void LoadBossCreate(string name, GameObject obj, Vector3 pos, bool flag)
    {
        // Loads the named prefab from the boss bundle at the given position with no rotation.
        obj = Instantiate(groupBoss.Load(name), pos, Quaternion.identity) as GameObject;

        // When flag is true, the instance is scheduled for destruction 0.5 s later. DummyBoss uses
        // this; MakeBoss passes false.
        if (flag)
        {
            Destroy(obj, 0.5f);
        }
    }



    /// <summary>
    /// Null bundles are skipped. With flag false, Unload frees the bundle but leaves objects
    /// already instantiated from it in place.
    /// </summary>
    public void UnloadAsset(AssetBundle asset, bool flag = false)
    {
        if (asset != null)
        {
            asset.Unload(flag);
        }
    }

  

    private void BossLoad()
    {

        // Clears the previous boss URL so the path is rebuilt from scratch. Row boss id 10003, for
        // example, gives …!/assets/10003.unity3d.
        builderboss.Remove(0, builderboss.Length);

        builderboss.Append("jar:file://");
        builderboss.Append(Application.dataPath);
        builderboss.Append("!/assets/");
        builderboss.Append(csLoadingTableStage.stage.boss_mon[sectionSelect].ToString());
        builderboss.Append(".unity3d");

        Debug.Log("STAGE BOSS : " + builderboss.ToString());
        // Loading runs asynchronously. MakeBoss in StageChange then reads groupBoss, so the bundle
        // needs to have arrived by then.
        StartCoroutine(LoadBossAsset(builderboss.ToString(), csGlobalData.globalData.assetversion));

    }

    private void BossUnload()
    {
        // Destroys whatever is held in bossLand, then frees the boss bundle.
        if (bossLand != null)
        {
            Destroy(bossLand);
        }
        UnloadAsset(groupBoss);
    }

    private void MakeBoss()
    {
        float y = 0f;

        // Sets the spawn height per boss id, for example 1.8 for 10003 and 11003. An id not listed
        // keeps y at 0.
        switch (csLoadingTableStage.stage.boss_mon[sectionSelect])
        {
            case 10001:
                y = 0.8f;
                break;
            case 10002:
                y = 0.8f;
                break;
            case 10003:
                y = 1.8f;
                break;
            case 10004:
                y = 0.8f;
                break;
            case 10005:
                y = 1f;
                break;
            case 10006:
                y = 1f;
                break;
            case 11001:
                y = 0.8f;
                break;
            case 11002:
                y = 0.8f;
                break;
            case 11003:
                y = 1.8f;
                break;
            case 11004:
                y = 0.8f;
                break;
            case 11005:
                y = 1f;
                break;
            case 11006:
                y = 1f;
                break;
        }

        // The boss appears 20 units ahead of the player.
        bossPos.x = Player.transform.position.x + 20.0f;
        bossPos.y = y;
        bossPos.z = -1.1f;

        LoadBossCreate(csLoadingTableStage.stage.boss_mon[sectionSelect].ToString(), bossLand, bossPos,false);
    }
    private void FiverLoad()
    {
        // The fever object comes from Resources, not from a bundle, under the row's fiver_mon
        // name. If no prefab has that name, fiver is null.
        fiver = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.fiver_mon[sectionSelect]) as GameObject;
    }

    private void FiverUnload()
    {
        // The fever object is kept in bossLand, so destroying bossLand removes it. Clearing fiver
        // drops the loaded prefab reference.
        if (bossLand != null)
        {
            Destroy(bossLand);
        }
        fiver = null;

    }

    private void MakeFiver()
    {
        // FiverLoad must run first so that fiver holds the prefab. The instance goes 15 units
        // ahead, at height 2, and is stored in bossLand.
        fiverPos.x = Player.transform.position.x + 15.0f;
        fiverPos.y = 2.0f;
        fiverPos.z = -1.2f;

        bossLand = Instantiate(fiver, fiverPos, Quaternion.identity) as GameObject;
    }

    #region LandMake

    public void MakeDefaultLands()
    {
        // Places the row's start land 8 units ahead of the player under newLand. It becomes
        // tmpLand, so later MakeLands calls chain from it.
        myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.start_land[sectionSelect]) as GameObject;

        defaultLandPos.x = Player.position.x + 8.0f;
        defaultLandPos.y = 0.0f;
        defaultLandPos.z = 0.0f;

        tmpLand = Instantiate(myland, defaultLandPos, Quaternion.identity) as GameObject;
        tmpLand.transform.parent = newLand.transform;
    }
    
   
    public void MakeLand(int num)
    {
        // DeleteOld destroys the previous generation and opens a fresh newLand, so at most two
        // generations of segments exist. tmpLand still points at the last segment, which has just
        // moved under oldLand, so chaining continues from it.
        DeleteOld();
        // 37.5 is the distance between the origins of consecutive segments.
        MakeLands(num, 37.5f);
    }

    private void MakeLands(int num, float width)
    {
        // Cleared so that a branch choosing no prefab leaves myland null rather than reusing the
        // last one.
        myland = null;
        //튜토리얼 


        if (csInGamePlayerData.classPlayer.isTuto)
        {
            // In the tutorial, a tutoCount of 6 gives Land01_09. Otherwise mode 0 gives Land01_01
            // and mode 1 gives Land01_21. A tutorial in mode 2 selects nothing.
            if (uiManager.tutoCount == 6)
            {
                myland = Resources.Load("Prefabs/MainGame/Land01_09") as GameObject;
            }
            else
            {
                if (csInGamePlayerData.classPlayer.mode == 0)
                {
                    myland = Resources.Load("Prefabs/MainGame/Land01_01") as GameObject;
                                }
                else if (csInGamePlayerData.classPlayer.mode == 1)
                {
                    myland = Resources.Load("Prefabs/MainGame/Land01_21") as GameObject;
                }
            }
        }

        //fiver
        else if (csInGamePlayerData.classPlayer.mode == 2)
        {
            // Fever uses the row's fever land for every segment and ignores num.
            string tmp = csLoadingTableStage.stage.fiver_start_land[sectionSelect];
            myland = Resources.Load("Prefabs/MainGame/" + tmp) as GameObject;
        }
        else
        {
            // num 0..9 picks section column one..ten at row sec. Any other num leaves myland null.
            switch (num)
            {
                case 0:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.one[sec]) as GameObject;
                    break;
                case 1:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.two[sec]) as GameObject;
                    break;
                case 2:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.three[sec]) as GameObject;
                    break;
                case 3:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.four[sec]) as GameObject;
                    break;
                case 4:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.five[sec]) as GameObject;
                    break;
                case 5:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.six[sec]) as GameObject;
                    break;
                case 6:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.seven[sec]) as GameObject;
                    break;
                case 7:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.eight[sec]) as GameObject;
                    break;
                case 8:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.nine[sec]) as GameObject;
                    break;
                case 9:
                    myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableSection.section.ten[sec]) as GameObject;
                    break;
            }
        }
       



       
        Vector3 tmpLandBefore = Vector3.zero, tmpLandAfter = Vector3.zero;

        // The new segment's x is the previous segment's local x plus width. A previous x of 100
        // gives 137.5.
        tmpLandBefore = tmpLand.transform.localPosition;

        landPos.x = tmpLandBefore.x + width;
        landPos.y = 0.0f;
        landPos.z = 0.0f;

        tmpLand = Instantiate(myland, landPos, Quaternion.identity) as GameObject;
        tmpLand.transform.parent = newLand.transform;

        // Mob receives the previous segment's position, so enemy offsets are measured from the old
        // segment and not from the new one.
        Mob(tmpLandBefore, width);
    }

    #region MobMake

    private void Mob(Vector3 local, float width)
    {
        // No table enemies are placed in the tutorial or in fever.
        if (csInGamePlayerData.classPlayer.isTuto)
        {
            return;
        }
        if(csInGamePlayerData.classPlayer.mode==2)
        {
            return;
        }

        // Searches the mob-position rows for the first whose index equals the section's pos_*
        // value for this landNumber. A landNumber outside 0..19, or a search with no match, leaves
        // mobPosValue unchanged.
        switch (landNumber)
        {
            case 0:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_one[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 1:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_two[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_three[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_four[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_five[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 5:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_six[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 6:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_seven[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 7:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_eight[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 8:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_nine[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 9:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_ten[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 10:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_one[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 11:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_two[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 12:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_three[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 13:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_four[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 14:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_five[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 15:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_six[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 16:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_seven[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 17:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_eight[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 18:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_nine[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
            case 19:
                for (int i = 0; i < csLoadingTableMobPos.mobpos.count; i++)
                {
                    if (csLoadingTableMobPos.mobpos.index[i] == csLoadingTableSection.section.pos_ten[sec])
                    {
                        mobPosValue = i;
                        break;
                    }
                }
                break;
        }

        // Places 25 slots, each with a main column and an "a" column that share one height. The
        // slots step by 1.5 from width-14 to width+22. With the previous segment at x 100 and
        // width 37.5, the first slot is at 123.5 and the last at 159.5.
        MakeMob(csLoadingTableMobPos.mobpos.one[mobPosValue], local, width - 14.0f, csLoadingTableMobPos.mobpos.y_one[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.onea[mobPosValue], local, width - 14.0f, csLoadingTableMobPos.mobpos.y_one[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.two[mobPosValue], local, width - 12.5f, csLoadingTableMobPos.mobpos.y_two[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twoa[mobPosValue], local, width - 12.5f, csLoadingTableMobPos.mobpos.y_two[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.three[mobPosValue], local, width - 11.0f, csLoadingTableMobPos.mobpos.y_three[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.threea[mobPosValue], local, width - 11.0f, csLoadingTableMobPos.mobpos.y_three[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.four[mobPosValue], local, width - 9.5f, csLoadingTableMobPos.mobpos.y_four[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.foura[mobPosValue], local, width - 9.5f, csLoadingTableMobPos.mobpos.y_four[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.five[mobPosValue], local, width - 8.0f, csLoadingTableMobPos.mobpos.y_five[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.fivea[mobPosValue], local, width - 8.0f, csLoadingTableMobPos.mobpos.y_five[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.six[mobPosValue], local, width - 6.5f, csLoadingTableMobPos.mobpos.y_six[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.sixa[mobPosValue], local, width - 6.5f, csLoadingTableMobPos.mobpos.y_six[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.seven[mobPosValue], local, width - 5.0f, csLoadingTableMobPos.mobpos.y_seven[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.sevena[mobPosValue], local, width - 5.0f, csLoadingTableMobPos.mobpos.y_seven[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.eight[mobPosValue], local, width - 3.5f, csLoadingTableMobPos.mobpos.y_eight[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.eighta[mobPosValue], local, width - 3.5f, csLoadingTableMobPos.mobpos.y_eight[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.nine[mobPosValue], local, width - 2.0f, csLoadingTableMobPos.mobpos.y_nine[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.ninea[mobPosValue], local, width - 2.0f, csLoadingTableMobPos.mobpos.y_nine[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.ten[mobPosValue], local, width - 0.5f, csLoadingTableMobPos.mobpos.y_ten[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.tena[mobPosValue], local, width - 0.5f, csLoadingTableMobPos.mobpos.y_ten[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.eleven[mobPosValue], local, width + 1.0f, csLoadingTableMobPos.mobpos.y_eleven[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.elevena[mobPosValue], local, width + 1.0f, csLoadingTableMobPos.mobpos.y_eleven[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twelve[mobPosValue], local, width + 2.5f, csLoadingTableMobPos.mobpos.y_twelve[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twelvea[mobPosValue], local, width + 2.5f, csLoadingTableMobPos.mobpos.y_twelve[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.thirteen[mobPosValue], local, width + 4.0f, csLoadingTableMobPos.mobpos.y_thirteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.thirteena[mobPosValue], local, width + 4.0f, csLoadingTableMobPos.mobpos.y_thirteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.fourteen[mobPosValue], local, width + 5.5f, csLoadingTableMobPos.mobpos.y_fourteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.fourteena[mobPosValue], local, width + 5.5f, csLoadingTableMobPos.mobpos.y_fourteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.fifteen[mobPosValue], local, width + 7.0f, csLoadingTableMobPos.mobpos.y_fifteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.fifteena[mobPosValue], local, width + 7.0f, csLoadingTableMobPos.mobpos.y_fifteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.sixteen[mobPosValue], local, width + 8.5f, csLoadingTableMobPos.mobpos.y_sixteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.sixteena[mobPosValue], local, width + 8.5f, csLoadingTableMobPos.mobpos.y_sixteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.seventeen[mobPosValue], local, width + 10.0f, csLoadingTableMobPos.mobpos.y_seventeen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.seventeena[mobPosValue], local, width + 10.0f, csLoadingTableMobPos.mobpos.y_seventeen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.eighteen[mobPosValue], local, width + 11.5f, csLoadingTableMobPos.mobpos.y_eighteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.eighteena[mobPosValue], local, width + 11.5f, csLoadingTableMobPos.mobpos.y_eighteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.nineteen[mobPosValue], local, width + 13.0f, csLoadingTableMobPos.mobpos.y_nineteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.nineteena[mobPosValue], local, width + 13.0f, csLoadingTableMobPos.mobpos.y_nineteen[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twenty[mobPosValue], local, width + 14.5f, csLoadingTableMobPos.mobpos.y_twenty[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentya[mobPosValue], local, width + 14.5f, csLoadingTableMobPos.mobpos.y_twenty[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentyone[mobPosValue], local, width + 16.0f, csLoadingTableMobPos.mobpos.y_twentyone[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentyonea[mobPosValue], local, width + 16.0f, csLoadingTableMobPos.mobpos.y_twentyone[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentytwo[mobPosValue], local, width + 17.5f, csLoadingTableMobPos.mobpos.y_twentytwo[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentytwoa[mobPosValue], local, width + 17.5f, csLoadingTableMobPos.mobpos.y_twentytwo[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentythree[mobPosValue], local, width + 19.0f, csLoadingTableMobPos.mobpos.y_twentythree[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentythreea[mobPosValue], local, width + 19.0f, csLoadingTableMobPos.mobpos.y_twentythree[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentyfour[mobPosValue], local, width + 20.5f, csLoadingTableMobPos.mobpos.y_twentyfour[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentyfoura[mobPosValue], local, width + 20.5f, csLoadingTableMobPos.mobpos.y_twentyfour[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentyfive[mobPosValue], local, width + 22.0f, csLoadingTableMobPos.mobpos.y_twentyfive[mobPosValue]);
        MakeMob(csLoadingTableMobPos.mobpos.twentyfivea[mobPosValue], local, width + 22.0f, csLoadingTableMobPos.mobpos.y_twentyfive[mobPosValue]);
    }

    private void MakeMob(int pos, Vector3 local, float width, float y)
    {
        // An id of zero or less means an empty slot, so nothing is placed.
        if (pos <= 0)
        {
            return;
        }

        // All enemies sit at z -1.1001 and use the height from the table.
        mobPos.x = local.x + width;
        mobPos.y = y;
        mobPos.z = -1.1001f;

        // Only Android, iPhone players and the Windows editor spawn enemies here. On any other
        // platform this method places nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            LoadCreate(pos.ToString(), mobLand, mobPos);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LoadCreate(pos.ToString(), mobLand, mobPos);
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {

            LoadCreate(pos.ToString(), mobLand, mobPos);
        }
    }

    public void TutoEnemy(string mobName)
    {
        // Public entry that places a named enemy 18 units ahead of the player at height 2. The
        // first character of the name decides its bundle, as in LoadCreate.
        mobPos.x = Player.position.x + 18.0f;
        mobPos.y = 2.0f;
        mobPos.z = -1.1001f;

        LoadCreate(mobName, mobLand, mobPos);
    }

    private void DummyEnemy(string mobName)
    {
        // Places the named enemy five units behind the player at height 2.
        mobPos.x = Player.position.x - 5.0f;
        mobPos.y = 2.0f;
        mobPos.z = -1.1001f;

        LoadCreate(mobName, mobLand, mobPos);
    }


    private void DummyBoss(string bossName)
    {
        GameObject boss=null;
        Vector3 bPos=Vector3.zero;
        // The boss instance goes seven units behind the player and is destroyed after 0.5 s. Its
        // name is taken from the stage row's boss_mon.
        bPos.x = Player.position.x-7;
        bPos.y = 2;
        bPos.z = -1.1001f;

        LoadBossCreate(csLoadingTableStage.stage.boss_mon[sectionSelect].ToString(), boss, bPos, true);

    }
    #endregion

    private void InitLoadMap()
    {
        // Creates the empty parent that MakeMidLands fills. DeleteLoadMap destroys it together
        // with its children.
        midLand = new GameObject("MidLand");
    }

    private void DeleteOld()
    {
        // Shifts generations: the oldest segments are destroyed, the current parent becomes old,
        // and a new empty parent at the world origin receives the next segments.
        Destroy(oldLand);
        oldLand = newLand;
        newLand = new GameObject("Land");
    }

    private void DeleteLoadMap()
    {
        Destroy(midLand);
    }

    public void DeleteAll()
    {
        // Removes both generations at once during a transition, then recreates an empty newLand
        // for the next default land.
        Destroy(oldLand);
        Destroy(newLand);

        newLand = new GameObject("Land");
    }

    private void MakeMidLands()
    {
        // Two MidLand pieces, 37.5 apart, starting 8 units ahead of the player. They cover the
        // ground while the real lands are deleted and rebuilt.
        myland = Resources.Load("Prefabs/MainGame/MidLand") as GameObject;

        midLandPos.x = Player.position.x+8.0f;
        midLandPos.y = 0.0f;
        midLandPos.z = 0.0f;

        midLandPos2.x = Player.position.x+8.0f+37.5f;
        midLandPos2.y = 0.0f;
        midLandPos2.z = 0.0f;

        midtmpLand = Instantiate(myland, midLandPos, Quaternion.identity) as GameObject;
        midtmpLand.transform.parent = midLand.transform;

        midtmpLand = Instantiate(myland, midLandPos2, Quaternion.identity) as GameObject;
        midtmpLand.transform.parent = midLand.transform;
    }

    #endregion

    #region StageLoad

    public void StageSetting(bool flag)
    {
        // With flag false the method returns before touching sectionSelect, the clear score or the
        // background values.
        if (!flag)
        {
            return;
        }

        // Integer Random.Range excludes the upper bound, so rand is 0..99 and is compared against
        // cumulative percentages.
        int rand = UnityEngine.Random.Range(0, 100);

        // Each stage owns a block of rows: stage 1 has 0–1, 2 has 2–4, 3 has 5–8, 4 has 9–12, 5
        // has 13–16 and 6 has 17–19. The last row of each block takes whatever remains, so its own
        // probability is not read.
        switch (csInGamePlayerData.classPlayer.currentstage)
        {
            case 1:
                if (rand < csLoadingTableStage.stage.stage_probability[0])
                {
                    sectionSelect = 0;
                }
                else
                {
                    sectionSelect = 1;
                }
                break;
            case 2:
                // Cumulative thresholds. With probabilities 30 and 50 for rows 2 and 3, rand 0–29
                // picks row 2, 30–79 picks row 3, and 80–99 picks row 4.
                if (rand < csLoadingTableStage.stage.stage_probability[2])
                {
                    sectionSelect = 2;
                }
                else if (rand >= csLoadingTableStage.stage.stage_probability[2] && rand < csLoadingTableStage.stage.stage_probability[2] + csLoadingTableStage.stage.stage_probability[3])
                {
                    sectionSelect = 3;
                }
                else
                {
                    sectionSelect = 4;
                }

                break;
            case 3:
                if (rand < csLoadingTableStage.stage.stage_probability[5])
                {
                    sectionSelect = 5;
                }
                else if (rand >= csLoadingTableStage.stage.stage_probability[5] && rand < csLoadingTableStage.stage.stage_probability[5] + csLoadingTableStage.stage.stage_probability[6])
                {
                    sectionSelect = 6;
                }
                else if (rand >= csLoadingTableStage.stage.stage_probability[5] + csLoadingTableStage.stage.stage_probability[6] && rand < csLoadingTableStage.stage.stage_probability[5] + csLoadingTableStage.stage.stage_probability[6] + csLoadingTableStage.stage.stage_probability[7])
                {
                    sectionSelect = 7;
                }
                else
                {
                    sectionSelect = 8;
                }
                break;
            case 4:
                if (rand < csLoadingTableStage.stage.stage_probability[9])
                {
                    sectionSelect = 9;
                }
                else if (rand >= csLoadingTableStage.stage.stage_probability[9] && rand < csLoadingTableStage.stage.stage_probability[9] + csLoadingTableStage.stage.stage_probability[10])
                {
                    sectionSelect = 10;
                }
                else if (rand >= csLoadingTableStage.stage.stage_probability[9] + csLoadingTableStage.stage.stage_probability[10] && rand < csLoadingTableStage.stage.stage_probability[9] + csLoadingTableStage.stage.stage_probability[10] + csLoadingTableStage.stage.stage_probability[11])
                {
                    sectionSelect = 11;
                }
                else
                {
                    sectionSelect = 12;
                }

                break;
            case 5:
                if (rand < csLoadingTableStage.stage.stage_probability[13])
                {
                    sectionSelect = 13;
                }
                else if (rand >= csLoadingTableStage.stage.stage_probability[13] && rand < csLoadingTableStage.stage.stage_probability[13] + csLoadingTableStage.stage.stage_probability[14])
                {
                    sectionSelect = 14;
                }
                else if (rand >= csLoadingTableStage.stage.stage_probability[13] + csLoadingTableStage.stage.stage_probability[14] && rand < csLoadingTableStage.stage.stage_probability[13] + csLoadingTableStage.stage.stage_probability[14] + csLoadingTableStage.stage.stage_probability[15])
                {
                    sectionSelect = 15;
                }
                else
                {
                    sectionSelect = 16;
                }
                break;
            case 6:
                if (rand < csLoadingTableStage.stage.stage_probability[17])
                {
                    sectionSelect = 17;
                }
                else if (rand >= csLoadingTableStage.stage.stage_probability[17] && rand < csLoadingTableStage.stage.stage_probability[17] + csLoadingTableStage.stage.stage_probability[18])
                {
                    sectionSelect = 18;
                }
                else
                {
                    sectionSelect = 19;
                }
                break;
        }
        // Every stage from 7 upward rolls among rows 20–25, and row 25 takes the remainder.
        if (csInGamePlayerData.classPlayer.currentstage >= 7)
        {
            if (rand < csLoadingTableStage.stage.stage_probability[20])
            {
                sectionSelect = 20;
            }
            else if (rand >= csLoadingTableStage.stage.stage_probability[20] && rand < csLoadingTableStage.stage.stage_probability[20] + csLoadingTableStage.stage.stage_probability[21])
            {
                sectionSelect = 21;
            }
            else if (rand >= csLoadingTableStage.stage.stage_probability[20] + csLoadingTableStage.stage.stage_probability[21] && rand < csLoadingTableStage.stage.stage_probability[20] + csLoadingTableStage.stage.stage_probability[21] + csLoadingTableStage.stage.stage_probability[22])
            {
                sectionSelect = 22;
            }
            else if (rand >= csLoadingTableStage.stage.stage_probability[20] + csLoadingTableStage.stage.stage_probability[21] + csLoadingTableStage.stage.stage_probability[22] && rand < csLoadingTableStage.stage.stage_probability[20] + csLoadingTableStage.stage.stage_probability[21] + csLoadingTableStage.stage.stage_probability[22] + csLoadingTableStage.stage.stage_probability[23])
            {
                sectionSelect = 23;
            }
            else if (rand >= csLoadingTableStage.stage.stage_probability[20] + csLoadingTableStage.stage.stage_probability[21] + csLoadingTableStage.stage.stage_probability[22] + csLoadingTableStage.stage.stage_probability[23] && rand < csLoadingTableStage.stage.stage_probability[20] + csLoadingTableStage.stage.stage_probability[21] + csLoadingTableStage.stage.stage_probability[22] + csLoadingTableStage.stage.stage_probability[23] + csLoadingTableStage.stage.stage_probability[24])
            {
                sectionSelect = 24;
            }
            else
            {
                sectionSelect = 25;
            }

        }


        // Up to stage 7 the goal comes from the row. Beyond that it is 800000 + 1000000 × (stage −
        // 7), so stage 8 needs 1,800,000 and stage 10 needs 3,800,000.
        if (csInGamePlayerData.classPlayer.currentstage <= 7)
        {
            DOG.stageclearscore.Value = csLoadingTableStage.stage.goal_score[sectionSelect];
        }
        else
        {
            DOG.stageclearscore.Value = 800000 + (1000000 * (csInGamePlayerData.classPlayer.currentstage - 7));
        }

        // Updates the background values for the row that was just chosen.
        BackSetting(sectionSelect);
    }


    public void SectionSetting()
    {
        // Adding 1 makes section_end inclusive. A range of 101 to 105, for example, can return
        // 101, 102, 103, 104 or 105.
        int tmp = UnityEngine.Random.Range(csLoadingTableStage.stage.section_start[sectionSelect], csLoadingTableStage.stage.section_end[sectionSelect] + 1);

        // Linear search for the section row whose index equals the pick. With no match, sec keeps
        // its previous row.
        for (int i = 0; i < csLoadingTableSection.section.count; i++)
        {
            if (csLoadingTableSection.section.index[i] == tmp)
            {
                sec = i;
                break;
            }
        }

    }

    public void BossSectionSetting()
    {
        // Same pick as SectionSetting but over the boss range. StageLoad also uses it for fever.
        int tmp = UnityEngine.Random.Range(csLoadingTableStage.stage.boss_section_start[sectionSelect], csLoadingTableStage.stage.boss_section_end[sectionSelect] + 1);

        for (int i = 0; i < csLoadingTableSection.section.count; i++)
        {
            if (csLoadingTableSection.section.index[i] == tmp)
            {
                sec = i;
                break;
            }
        }

    }

    public void MakeDefaultBossLands()
    {
        // The tutorial always uses Land01_21. Otherwise the row's boss start land is used, for
        // both boss and fever mode.
        if (csInGamePlayerData.classPlayer.isTuto)
        {
            myland = Resources.Load("Prefabs/MainGame/Land01_21") as GameObject;
        }
        else
        {
            myland = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.boss_start_land[sectionSelect]) as GameObject;
        }
            Vector3 tmpLandBefore = Vector3.zero, tmpLandAfter = Vector3.zero;

            defaultBossLandPos.x = Player.position.x + 8.0f;
            defaultBossLandPos.y = 0.0f;
            defaultBossLandPos.z = 0.0f;

            // Placed 8 units ahead of the player under newLand. As tmpLand it is the starting
            // point for later MakeLands calls.
            tmpLand = Instantiate(myland, defaultBossLandPos, Quaternion.identity) as GameObject;
            tmpLand.transform.parent = newLand.transform;

    }



    private void BackSetting(int sectionSelect)
    {
        // The parameter hides the field of the same name. A background name not listed leaves the
        // matching value unchanged.
        switch (csLoadingTableStage.stage.bg1[sectionSelect])
        {
            case "back01_01":
                a = 0;
                break;
            case "back02_01":
                a = 3;
                break;
            case "back03_01":
                a = 6;
                break;
            case "back04_01":
                a = 9;
                break;
            case "back05_01":
                a = 12;
                break;
            case "back06_01":
                a = 15;
                break;
        }

        switch (csLoadingTableStage.stage.bg2[sectionSelect])
        {
            case "back01_02":
                b = 1;
                break;
            case "back02_02":
                b = 4;
                break;
            case "back03_02":
                b = 7;
                break;
            case "back04_02":
                b = 10;
                break;
            case "back05_02":
                b = 13;
                break;
            case "back06_02":
                b = 16;
                break;
        }

        switch (csLoadingTableStage.stage.bg3[sectionSelect])
        {
            case "back01_03":
                c = 2;
                break;
            case "back02_03":
                c = 5;
                break;
            case "back03_03":
                c = 8;
                break;
            case "back04_03":
                c = 11;
                break;
            case "back05_03":
                c = 14;
                break;
            case "back06_03":
                c = 17;
                break;
        }
    }

    public System.Collections.IEnumerator StageLoad(int mode)
    {
        // Stops player actions and starts the fade before the swap, so the land rebuild happens
        // behind the fade.
        csPlayer.m_bAction = false;
        csFade.StartCoroutine("FadeIn", false);
        yield return new WaitForSeconds(0.1f);

        // Replaces any earlier mid land with a fresh pair of pieces before the real lands are
        // removed.
        DeleteLoadMap();
        InitLoadMap();
        MakeMidLands();

        yield return new WaitForSeconds(0.2f);

        // All segments are removed and the segment counter restarts. midMode stays true until
        // StageChange, which also pauses the fever drain.
        DeleteAll();
        landNumber = 0;
        midMode = true;

        if (mode == 1)
        {
            csInGamePlayerData.classPlayer.mode = 1;

            // In the tutorial the boss is always "10001". The boss bundle download starts right
            // away, and the cut scene starts a second later.
            if(csInGamePlayerData.classPlayer.isTuto)
            {
                currentBoss = "10001";
            }
            else
            {
                currentBoss = csLoadingTableStage.stage.boss_mon[sectionSelect].ToString();
            }
            BossLoad();

            yield return new WaitForSeconds(1.0f);

            gameObject.GetComponent<CsCutScene>().InitCutScene(currentBoss);
        }
        else if (mode == 0)
        {
            csInGamePlayerData.classPlayer.mode = 0;
            // Clears the boss and fever flags so the StageCheck conditions for the next
            // transitions start out false.
            csInGamePlayerData.classPlayer.bossdead = false;
            csInGamePlayerData.classPlayer.bossclear = false;
            csInGamePlayerData.classPlayer.fiverclear = false;
        }
		else if(mode == 2)
		{
			csInGamePlayerData.classPlayer.mode = 2;
            gameObject.GetComponent<UIManager>().FeverNameTagStart();
		}

        // Empties all three background layers and resets their counters before new prefabs are
        // assigned.
        csBack.DeleteAll(0);
        csBack.DeleteAll(1);
        csBack.DeleteAll(2);

        csBack.map1Count = 0;
        csBack.map2Count = 0;
        csBack.map2Count = 0;

        // Reads the mode set above to choose how the next section is picked.
        if (csInGamePlayerData.classPlayer.mode == 1)
        {
            BossSectionSetting();
        }
        else if (csInGamePlayerData.classPlayer.mode == 0)
        {
            // After a boss clear, this rolls a new row for the increased stage number. After fever
            // it keeps the current row and its clear score.
            StageSetting(bossorfiver);
            SectionSetting();
            // Background prefabs for the three layers are loaded by the row's names, for use when
            // StageChange rebuilds the backgrounds.
            csBack.tBack[0] = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.bg1[sectionSelect]) as GameObject;
            csBack.tBack[1] = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.bg2[sectionSelect]) as GameObject;
            csBack.tBack[2] = Resources.Load("Prefabs/MainGame/" + csLoadingTableStage.stage.bg3[sectionSelect]) as GameObject;


            // Drops the previous mob bundle, then loads the one matching the new start land, split
            // the same way as in StageInit.
            UnloadAsset(groupMob);

            switch (csLoadingTableStage.stage.start_land[sectionSelect])
            {
                case "Land01_00":
                    StartCoroutine(LoadMobAsset(buildermob1.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land02_00":
                    StartCoroutine(LoadMobAsset(buildermob2.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land03_00":
                    StartCoroutine(LoadMobAsset(buildermob1.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land04_00":
                    StartCoroutine(LoadMobAsset(buildermob2.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land05_00":
                    StartCoroutine(LoadMobAsset(buildermob1.ToString(), csGlobalData.globalData.assetversion));
                    break;
                case "Land06_00":
                    StartCoroutine(LoadMobAsset(buildermob2.ToString(), csGlobalData.globalData.assetversion));
                    break;
            }


            yield return new WaitForSeconds(1.0f);

            // After a one-second wait, the booster type is cleared and a speed jump starts with a
            // value of 2.
            Player.GetComponent<CsPlayer>().boosterType = false;
            Player.GetComponent<CsPlayer>().SpeedJumpStart(2.0f, Player.GetComponent<CsPlayer>().boosterType);

        }
        else if (csInGamePlayerData.classPlayer.mode == 2)
        {
            // Fever takes sec from the boss section range. Its lands come from fiver_start_land,
            // and Mob places no enemies in mode 2.
            BossSectionSetting();
        }
    }

    public System.Collections.IEnumerator StageChange()
    {
        // Removes the mid-land pieces before the real lands of the new mode are built.
        DeleteLoadMap();

        switch (csInGamePlayerData.classPlayer.mode)
        {
            case 1:
                // Boss mode builds default backgrounds and the boss start land, then removes the
                // cut scene.
                csBack.MakeDefaultBacks(0, csInGamePlayerData.classPlayer.mode);
                csBack.MakeDefaultBacks(1, csInGamePlayerData.classPlayer.mode);
                csBack.MakeDefaultBacks(2, csInGamePlayerData.classPlayer.mode);

                MakeDefaultBossLands();

                gameObject.GetComponent<CsCutScene>().DeleteCutScene();


                break;
            case 0:
                // Normal mode builds default backgrounds and the row's start land.
                csBack.MakeDefaultBacks(0, csInGamePlayerData.classPlayer.mode);
                csBack.MakeDefaultBacks(1, csInGamePlayerData.classPlayer.mode);
                csBack.MakeDefaultBacks(2, csInGamePlayerData.classPlayer.mode);

                MakeDefaultLands();



                break;
            case 2:
                // Fever builds the same default land as a boss stage.
                csBack.MakeDefaultBacks(0, csInGamePlayerData.classPlayer.mode);
                csBack.MakeDefaultBacks(1, csInGamePlayerData.classPlayer.mode);
                csBack.MakeDefaultBacks(2, csInGamePlayerData.classPlayer.mode);

                MakeDefaultBossLands();
                break;
        }
        // The half-second wait before fading back in, with midMode still true.
        yield return new WaitForSeconds(0.5f);

        // Turning midMode off resumes the fever drain. The fade back in runs and player actions
        // are allowed again.
        midMode = false;
        csFade.StartCoroutine("FadeIn", true);

        csPlayer.m_bAction = true;

        if (csInGamePlayerData.classPlayer.mode == 0)
        {
            // The stage name tag is shown only after a boss clear, when stagestart was set. It is
            // then cleared so the tag appears once.
            if(stagestart)
            {
                gameObject.GetComponent<UIManager>().StageNameTagStart();
                stagestart = false;
            }
        }
        else if (csInGamePlayerData.classPlayer.mode == 1)
        {
            // Places the boss 20 units ahead of the player. groupBoss must have finished loading
            // from the download StageLoad started.
            MakeBoss();
        }
        else if (csInGamePlayerData.classPlayer.mode == 2)
        {
            // FiverLoad has to come before MakeFiver so the prefab is set before it is
            // instantiated.
            FiverLoad();

            MakeFiver();
        }

        // Reopening the latch here is the only point where StageCheck may begin another
        // transition.
        oneTimeChangeCheck = true;
    }
    #endregion
}
