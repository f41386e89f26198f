/*
 * Requests the league reward for the previous league and records the outcome. Work serializes a
 * REQ_FriendLeagueGift, encrypts it with UK_KEY and posts it. Parser decrypts the reply with a key
 * cut from the stored request code, updates the post count and league flags, and may open the
 * weekend ranking through the MainManager on the same GameObject. FriendLeagueInfo starts this
 * Work by name when the player ranks in the top three and leaves its blocking overlay up, so
 * Parser clears it here. Parser always ends by advancing seq and rotating sk.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using JsonFx.Json;
using SimpleJSON;
using System;
using System.IO;

/// <summary>
/// Request body; JsonFx writes each public field as a JSON key of the same name.
/// </summary>
public class REQ_FriendLeagueGift
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;
    public long userId;
    public int leagueNum;
}

public class FriendLeagueGift : MonoBehaviour
{
    private CsBlocknText csBlocknText;
    private CsInGamePlayerData csInGamePlayerData;
    private CsGlobalData csGlobalData;
    private MainManager mainManager;
    private bool load;
    private string serverStatus;
    private string serverRequestCode;
    // Use this for initialization
    void Start()
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        // MainManager must be on the same GameObject, because Parser calls WeekendRank through it.
        mainManager = gameObject.GetComponent<MainManager>();
        load = false;
    }
    public bool GetIsLoad()
    {
        return load;
    }
    public IEnumerator Work()
    {
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        REQ_FriendLeagueGift req = new REQ_FriendLeagueGift
        {
            clientStatus = "BMC0000",
            requestDate = DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId,
        };
        // leagueNum is one below the stored league number; for example, leaguenum 3 sends 2. When
        // leaguenum is 0 or less, the field keeps its default of 0.
        if (csGlobalData.globalData.leaguenum > 0)
        {
            req.leagueNum = csGlobalData.globalData.leaguenum - 1;
        }

        StringBuilder output = new StringBuilder();
        JsonWriterSettings setting = new JsonWriterSettings();
        JsonWriter write = new JsonWriter(output, setting);

        // write class member variable to write as Json
        write.Write(req);
        string inputData = write.TextWriter.ToString();

        csGlobalData.globalData.uk = DefineString.UK_KEY;
        // encryption
        string data = AESHelper.encrypt(inputData, csGlobalData.globalData.uk);

        // send request
        WWWForm form = new WWWForm();
        form.AddField("data", data);

        StringBuilder sb = new StringBuilder();
        sb.Append(DefineString.URL_SERVER);
        sb.Append("Post/FriendLeagueGift");
        string http = sb.ToString();

        WWW www = new WWW(http, form);

        // delay request until process
        yield return www;

        while (!www.isDone)
        {
            yield return www;
        }

        // if process is complete
        if (www.isDone)
        {
            if (www.error == null)
            {
                string friendLeagueGift = www.data;
                Parser(friendLeagueGift);
            }
            else
            {
                // Network failures skip Parser, so seq and sk stay unchanged and load stays false.
                csBlocknText.BlocknTextDelete();
                Debug.Log("ERROR: " + www.error);

                //appear pop-up for notice request error
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
            }
        }
    }
    // parsing receive message
    public void Parser(string jsonString)
    {
        string outputData = jsonString;
        // Uses the same reply-key scheme as the other requests: the first six and last six
        // characters of the stored request code around REPLY_SALT.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        string dencReq = AESHelper.decrypt(outputData, csGlobalData.globalData.sk);

        JSONNode jsonParser = JSON.Parse(dencReq);

        serverStatus = jsonParser["serverStatus"];// receive serverStatus
        serverRequestCode = jsonParser["requestCode"];// receive serverRequestCode
        // postCount is applied before the status check, so it is overwritten for every reply
        // status, including errors.
        csInGamePlayerData.classPlayer.postcount = jsonParser["postCount"].AsInt;
        
        // BMS0000 and BMS0003 are handled alike: the league result is marked "OK" and the weekend
        // ranking opens unless a mission popup is showing. BMS0001 and BMS0002 only clear
        // leaguechange.
        if (serverStatus.Equals("BMS0000"))
        {
            csGlobalData.globalData.leaguestring = "OK";
            if( !csGlobalData.globalData.missonpopup )
            {
                mainManager.WeekendRank();
            }
        }
        else if (serverStatus.Equals("BMS0001"))
        {
            csGlobalData.globalData.leaguechange = false;
        }
        else if (serverStatus.Equals("BMS0002"))
        {
            csGlobalData.globalData.leaguechange = false;
        }
        else if (serverStatus.Equals("BMS0003"))
        {
            csGlobalData.globalData.leaguestring = "OK";
            if (!csGlobalData.globalData.missonpopup)
            {
                mainManager.WeekendRank();
            }
        }
        else
        {
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csBlocknText.BlocknTextDelete();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
        }

        // load is set here for every status, whereas FriendLeagueInfo sets it only on success.
        load = true;
        csGlobalData.globalData.seq++;

        // change key value SK
        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
        // The overlay is removed last, after the key rotation, on every status path; the error
        // branch has already removed it once.
        csBlocknText.BlocknTextDelete();
    }
}
