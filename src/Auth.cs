/*
 * Logs the device in with the server and loads the local option settings. Awake caches components
 * and writes the client version into global data. Update waits for the UUID or name check to pass,
 * then starts Work once and creates any missing option files before reading them into the option
 * settings. Work posts an encrypted login request. Parser decrypts the reply and stores the
 * account key and user id that later requests build on, then either blocks play with a popup (bad
 * user, maintenance, outdated client) or completes login and sets load. When firstRun is set,
 * OnGUI offers a manual ID entry.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using SimpleJSON;

/// <summary>
/// This is the JSON request body. The os field stays null on platforms other than iPhone, Android
/// and the Windows editor.
/// </summary>
public class REQ_Auth
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;

	public string uuid;
	public string os;
	public string userName;
	public string version;
	public string pushKey;
}

public class Auth : MonoBehaviour 
{
    CsBlocknText csBlocknText;

    CsInGamePlayerData csInGamePlayerData;

    CsFileReadWrite csFileReadWrite;

    CsOptionSetting csOptionSetting;

    CsGlobalData csGlobalData;

    CheckUUID csChkID;

    CheckName csChkName;

    bool load;

    /// <summary>
    /// SetTimeOut sets this after 30 seconds. While it is true, a successful login leaves load
    /// false.
    /// </summary>
    private bool m_bTimeOut;

    [HideInInspector]
    public string stringID = string.Empty;
    
    /// <summary>
    /// When true, OnGUI draws the manual ID entry form.
    /// </summary>
    public bool firstRun;

    /// <summary>
    /// AuthInsert writes this into global data, and Parser splits it on '.' for the update check.
    /// </summary>
    string GameVersion = "1.1.4";

    /// <summary>
    /// Guards Update so the login start and the option setup run only once.
    /// </summary>
    bool oneTimeCheck;

    /// <summary>
    /// Stops repeated LOG IN clicks from starting more than one Work coroutine.
    /// </summary>
    bool oneClickCheck;

    string serverStatus;

    string serverRequestCode;

    int serverIsUpdate;

    string leagueNum;

    string text;

    void Awake () 
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();

        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

        csFileReadWrite = GameObject.Find("Option").GetComponent<CsFileReadWrite>();

        csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();

        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

        csChkName = GameObject.Find("Auth").GetComponent<CheckName>();

        csChkID = GameObject.Find("Auth").GetComponent<CheckUUID>();

        load = false;

        text = string.Empty;

        firstRun = false;

        // This runs in Awake, so the version is in global data before Work reads it.
        AuthInsert();

        oneTimeCheck = true;

        oneClickCheck = true;


	}

    public bool GetIsLoad()
    {
        return load;
    }

    void Update()
    {
        if (oneTimeCheck)
        {
            // Either check passing is enough to start login. The flag is cleared only after the
            // option files are handled, all within the same frame.
            if (csChkID.isCheck || csChkName.authCheck)
            {
                base.StartCoroutine("Work");

                // Each missing option file is created with its default: "On" for the switches and
                // "0" for league. The reads below therefore always find a file.
                bool isExist = csFileReadWrite.fileSubsist("bgm");
                if (isExist == false)
                {
                    csFileReadWrite.writeStringToFile("On", "bgm");
                }
                isExist = csFileReadWrite.fileSubsist("se");
                if (isExist == false)
                {
                    csFileReadWrite.writeStringToFile("On", "se");
                }
                isExist = csFileReadWrite.fileSubsist("vibe");
                if (isExist == false)
                {
                    csFileReadWrite.writeStringToFile("On", "vibe");
                }
                isExist = csFileReadWrite.fileSubsist("push");
                if (isExist == false)
                {
                    csFileReadWrite.writeStringToFile("On", "push");
                }
                isExist = csFileReadWrite.fileSubsist("earthquake");
                if (isExist == false)
                {
                    csFileReadWrite.writeStringToFile("On", "earthquake");
                }
                isExist = csFileReadWrite.fileSubsist("league");
                if (isExist == false)
                {
                    csFileReadWrite.writeStringToFile("0", "league");
                }

                csOptionSetting.option.bgmonoff = csFileReadWrite.readStringFromFile("bgm");

                csOptionSetting.option.seonoff = csFileReadWrite.readStringFromFile("se");

                csOptionSetting.option.vibrateonoff = csFileReadWrite.readStringFromFile("vibe");

                csOptionSetting.option.pushonoff = csFileReadWrite.readStringFromFile("push");

                csOptionSetting.option.earthquakeonoff = csFileReadWrite.readStringFromFile("earthquake");

                oneTimeCheck = false;
            }
        }
    }

	void AuthInsert () 
    {
        csGlobalData.globalData.version = GameVersion;
	}

    public IEnumerator Work()
    {
        Debug.Log("Auth");

        csBlocknText.BlocknText("Login");

        string uuid = csGlobalData.globalData.uuid;

        // The uuid is taken from index |15 - length|. A 36-character uuid gives its last 15
        // characters, and a 10-character one gives its last 5. The five-digit sequence is
        // appended, and the result is kept for Parser's reply key.
        csGlobalData.globalData.requestcode = uuid.Substring(Mathf.Abs(15 - uuid.Length)) + csGlobalData.globalData.seq.ToString("00000");

        REQ_Auth req = new REQ_Auth();

        req.clientStatus = "AAC2000";

        req.requestDate = DateTime.Now.ToString("yyyyMMddHHmmss");

        req.requestCode = uuid.Substring(Mathf.Abs(15 - uuid.Length)) + csGlobalData.globalData.seq.ToString("00000");

        req.uuid = uuid;

        req.userName = csGlobalData.globalData.userName;

        req.version = csGlobalData.globalData.version;

        // This default push key is replaced below by the GCM registration ID when that object
        // exists and holds a non-empty ID.
        req.pushKey = "<DEFAULT_PUSH_KEY>";

        // message collect regist ID
        GameObject obGCMReciver = GameObject.Find("GCMReciver");
        if (obGCMReciver != null)
        {
            CsGCMReciver dataReciver = obGCMReciver.GetComponent<CsGCMReciver>();
            string regID = dataReciver != null ? dataReciver.m_recRegID : null;
            req.pushKey = string.IsNullOrEmpty(regID) ? req.pushKey : regID;
        }

        // iPhone sends "i", while Android and the Windows editor both send "a".
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            req.os = "i";
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            req.os = "a";
        }
        else if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            req.os = "a";
        }

        StringBuilder output = new StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);

        write.Write(req);
        string message = write.TextWriter.ToString();
        Debug.Log("Auth message : " + message);
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        string sk = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm form = new WWWForm();
        form.AddField("data", sk);

		StringBuilder sb = new StringBuilder();
		sb.Append(DefineString.URL_SERVER);
		sb.Append("Account/Auth");
		string http = sb.ToString();
        WWW www = new WWW(http, form);

        // The yield waits for the transfer to finish, so the loop only repeats it if isDone is
        // still false.
        yield return www;

        while(!www.isDone)
        {
            yield return www;
        }

        if (www.isDone)
        {
            if (www.error == null)
            {
                string auth = www.data;
                Parser(auth);
            }

            else
            {
                csBlocknText.BlocknTextDelete();
                Debug.Log("ERROR Message: " + www.error);
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton");
            }
        }
    }

    public void Parser(string jsonString)
    {
        string temp = jsonString;

        // The reply key is built from the stored request code: its first six characters, the reply
        // salt, then its last six characters. The request code must have at least six characters.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);

        string dc = AESHelper.decrypt(temp, csGlobalData.globalData.sk);

        JSONNode node = SimpleJSON.JSON.Parse(dc);
        Debug.Log("serverStatus : " + dc);

		serverStatus = node["serverStatus"];
		serverRequestCode = node["requestCode"];
        // The account key replaces the uuid as the request-code prefix in later requests such as
        // BaseInfo. userId goes through long.Parse, so a missing or non-numeric value throws.
        csGlobalData.globalData.acountKey = node["accountKey"];
        csGlobalData.globalData.UserId = long.Parse(node["userId"]);
		csGlobalData.globalData.userName = node["userName"];
		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		int userStatus = node["userStatus"].AsInt;

        // A userStatus of 200 is treated as invalid player data: the saved LOGIN_ID is deleted and
        // only quitting is offered. This branch, the maintenance branch and the update return all
        // skip the sequence increment.
        if (userStatus == 200)
        {
			csBlocknText.BlocknTextDelete();
            csTextPopup.Popup("玩家信息错误。", "CsGameQuitButton");
			PlayerPrefs.DeleteKey("LOGIN_ID");
        }
        else
        {
            int isServerCheck = node["isServerCheck"].AsInt;
            // A positive isServerCheck shows the maintenance window from startTime and endTime and
            // offers only quitting.
            if (isServerCheck > 0)
            {
                csBlocknText.BlocknTextDelete();
                string startTime = node["startTime"];
                string endTime = node["endTime"];
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendFormat("正在维护服务器。\n请在维护完成后开始游戏。\n(维护时间：{0}~{1})\n\n!!详细内容请参考公告。\n点击确认键结束游戏。", startTime, endTime);
                csTextPopup.Popup(sb.ToString(), "CsGameQuitButton");
            }

            else
            {
                serverIsUpdate = node["updateStatus"].AsInt;

                // The version is compared only when updateStatus is 1. A newer server version
                // stops login with the update popup and returns before the status check.
                if (serverIsUpdate == 1)
                {
                    string[] split = GameVersion.Split('.');
                    string version = node["gameVersion"];
                    string[] seversplit = version.Split('.');
                    bool isChange = IsNewerVersion(seversplit, split);

                    if (isChange)
                    {
                        csBlocknText.BlocknTextDelete();
                        csTextPopup.Popup("不是最新版本。\n请在升级后继续进行。","CsUpdateOpen");

                        return;
                    }
                }

                if (serverStatus.Equals("AAS2000"))
                {
                    csGlobalData.globalData.UserId = long.Parse(node["userId"]);
                    Debug.Log("csGlobalData.globalData.UserId : " + csGlobalData.globalData.UserId);
                        // islogin is 0 when server data will be requested and 1 when cached player
                        // data is used.
                        csInGamePlayerData.classPlayer.islogin = csInGamePlayerData.IsReqServerData ? 0 : 1;

                    csInGamePlayerData.classPlayer.me = csGlobalData.globalData.userName;

                    PlayerPrefs.SetString("LOGIN_ID", csInGamePlayerData.classPlayer.me);

                    // If the cached PlayerInfo belongs to a different user name, the cache is
                    // deleted and fresh server data is requested instead.
                    if (csInGamePlayerData.IsReqServerData == false)
                    {
                        if (csInGamePlayerData.playerInfo.UserName.Equals(csInGamePlayerData.classPlayer.me) == false)
                        {
                            PlayerPrefs.DeleteKey("PlayerInfo");
                            csInGamePlayerData.IsReqServerData = true;
                        }
                    }
                    // With the tutorial flag set, the player starts the tutorial at menu step 0
                    // and league change is turned off. Otherwise menuTuto is -1.
                    if (csGlobalData.globalData.isTuto)
                    {
                        csInGamePlayerData.classPlayer.isTuto = true;
                        csInGamePlayerData.classPlayer.menuTuto = 0;

                        csGlobalData.globalData.leaguechange = false;
                    }
                    else
                    {
                        csInGamePlayerData.classPlayer.isTuto = false;
                        csInGamePlayerData.classPlayer.menuTuto = -1;
                    }

                    csInGamePlayerData.classPlayer.attendancecount = node["attendanceCount"].AsInt;
                    csGlobalData.globalData.todaylogin = node["isTodayLogin"].AsInt;
                    csGlobalData.globalData.attendancecount = node["attendanceCount"].AsInt;
                    csGlobalData.globalData.calendarcount = node["calendarCount"].AsInt;
					
                    // This uses up one sequence number and builds the next session key from the
                    // server's request code around globalData.temp, so that code must have at
                    // least six characters.
                    csGlobalData.globalData.seq++;

                    csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
                    // load signals that login is complete only if the 30-second timeout has not
                    // fired.
                    load = m_bTimeOut ? false : true;
                }

                else
                {
                    // Any other status shows the error popup but still advances the sequence and
                    // the session key.
                    csBlocknText.BlocknTextDelete();
                    csTextPopup.Popup("Auth 通信故障。请重启游戏。", "CsGameQuitButton");

                    csGlobalData.globalData.seq++;

                    csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
                }
            }
        }
    }

    /// <summary>
    /// Versions are compared segment by segment as integers, and a missing or unparsable segment
    /// counts as 0. Server 1.2.0 against client 1.1.4 stops at the second segment, where 2 &gt; 1,
    /// and returns true. 1.1 against 1.1.0 finds no difference and returns false.
    /// </summary>
    private bool IsNewerVersion(string[] server, string[] client)
    {
        int len = Mathf.Max(server.Length, client.Length);
        for (int i = 0; i < len; i++)
        {
            int s = 0;
            int c = 0;
            if (i < server.Length) int.TryParse(server[i], out s);
            if (i < client.Length) int.TryParse(client[i], out c);
            if (s != c) return s > c;
        }
        return false;
    }

    void OnGUI()
    {
        if (firstRun)
        {
            GUI.Label(new Rect((Screen.width * 0.5f) - 55, (Screen.height * 0.5f), 100, 30), "Enter ID");
            text = GUI.TextField(new Rect((Screen.width * 0.5f), (Screen.height * 0.5f), 300, 50), text);

            // An empty entry is ignored. A non-empty ID is saved as LOGIN_ID and starts Work at
            // most once, because oneClickCheck is cleared first.
            if (GUI.Button(new Rect((Screen.width * 0.5f), (Screen.height * 0.7f) + 30, 100, 50), "LOG IN"))
            {
                if (text != string.Empty)
                {
                    stringID = text;

                    if (oneClickCheck)
                    {
                        oneClickCheck = false;

                        PlayerPrefs.SetString("LOGIN_ID", stringID);

                        base.StartCoroutine("Work");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits 30 seconds, then marks the timeout and shows a popup that leads back to the splash
    /// scene. It finds the blocking text component again before using it.
    /// </summary>
    private IEnumerator SetTimeOut()
    {
        m_bTimeOut = false;

        yield return new WaitForSeconds(30.0f);

        m_bTimeOut = true;

        CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();

        if ((csTextPopup != null) && (csBlocknText != null))
        {
            csBlocknText.BlocknTextDelete();
            csTextPopup.Popup("连接服务器有误。\n请重新开始。", "CsLoadLevelSplash");
        }
        else
        {
            Debug.LogError("Popup is null!!");
        }
    }
}
