/*
 * Downloads the friend league ranking and decides whether a league reward must be claimed. Work
 * posts an encrypted REQ_FriendLeagueInfo. Parser decrypts the reply, rebuilds classFriendLeague
 * from the "friends" array and checks whether the player's own entry ranks third or better. If it
 * does, Parser starts FriendLeagueGift.Work on the same GameObject and leaves the blocking overlay
 * for that request to remove; otherwise it opens the weekend ranking and removes the overlay
 * itself. seq and sk advance only on a successful reply.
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
public class REQ_FriendLeagueInfo
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;
    public long userId;
}

public class FriendLeagueInfo : MonoBehaviour
{
    private CsBlocknText csBlocknText;
    private CsInGamePlayerData csInGamePlayerData;
    private CsGlobalData csGlobalData;
    private MainManager mainManager;
    private bool load;
    private string serverStatus;
    private string serverRequestCode;
	// Use this for initialization
	void Start () 
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        // MainManager and FriendLeagueGift are both expected on this same GameObject.
        mainManager = gameObject.GetComponent<MainManager>();
        load = false;
	}
    public bool GetIsLoad()
    {
        return load;
    }
    public IEnumerator Work()
    {
        // Stored for Parser, which cuts the reply key from it; the same value is also placed in
        // the request body below.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        REQ_FriendLeagueInfo req = new REQ_FriendLeagueInfo
        {
            clientStatus = "BLC0000",
            requestDate = DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
            userId = csGlobalData.globalData.UserId
        };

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
        sb.Append("Friend/FriendLeagueInfo");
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
                string friendLeagueInfo = www.data;
                Parser(friendLeagueInfo);
            }
            else
            {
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
        // The reply key is the first six and last six characters of the stored request code around
        // REPLY_SALT.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        string dencReq = AESHelper.decrypt(outputData, csGlobalData.globalData.sk);

        JSONNode jsonParser = JSON.Parse(dencReq);

        // Set only when the player's own row has ranking 1, 2 or 3.
        bool serch = false;
        serverStatus = jsonParser["serverStatus"];// receive serverStatus
        serverRequestCode = jsonParser["requestCode"];// receive serverRequestCode
        if (serverStatus.Equals("BLS0000"))
        {
            // The list is cleared before filling, so a repeated load never keeps stale or
            // duplicate rows.
            csInGamePlayerData.classFriendLeague.Clear();
            for (int i = 0; i < jsonParser["friends"].Count; i++)
            {
                ClassFriendLeague rgage = new ClassFriendLeague();
                rgage.rank = jsonParser["friends"][i]["ranking"].AsInt;
                rgage.usernum = jsonParser["friends"][i]["userNum"].AsInt;
                // userId arrives as a string and is parsed with long.Parse, which throws on a
                // non-numeric value.
                rgage.userid = long.Parse(jsonParser["friends"][i]["userId"]);
                rgage.score = jsonParser["friends"][i]["currentScore"].AsInt;
                rgage.friendcount = jsonParser["friends"][i]["friendCount"].AsInt;
                // The player's own row is found by comparing classPlayer.me with the entry's
                // userId. Its rank is read from the JSON again rather than from rgage.
                if (csInGamePlayerData.classPlayer.me.Equals(jsonParser["friends"][i]["userId"]))
                {
                    if (jsonParser["friends"][i]["ranking"].AsInt <= 3)
                    {
                        serch = true;
                    }
                }
                csInGamePlayerData.classFriendLeague.Add(rgage);
            }

            // load, seq and sk change only inside the success branch, so a failed status leaves
            // all three as they were.
            load = true;
            csGlobalData.globalData.seq++;

            // change key value SK
            csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
            csGlobalData.globalData.leaguestring = "OK";

            if (serch)
            {
                // Starting the coroutine by name requires the method to stay named "Work".
                // FriendLeagueGift then overwrites requestcode using the seq just advanced above,
                // and removes the overlay when its own reply is parsed.
                GetComponent<FriendLeagueGift>().StartCoroutine("Work");
            }
            else
            {
                if (!csGlobalData.globalData.missonpopup)
                {
                    mainManager.WeekendRank();
                }
                csBlocknText.BlocknTextDelete();
            }
        }
        else
        {
            // On the error path the overlay is removed and a quit popup is shown; seq and sk are
            // not advanced.
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
        }
    }
}
