/*
 * Sends an encrypted request for an activity-point prize draw and applies the reply. Work builds a
 * request code from the account key and sequence number, serializes and AES-encrypts the request
 * with the fixed request key, posts it, then hands the reply body to Parser. Parser derives the
 * reply key from the same stored request code, decrypts the reply, updates the player's points,
 * and either plays the prize animation or shows a popup. It then advances the sequence number and
 * the next session key. GetIsLoad reports true only after a successful draw.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System;
using SimpleJSON;

/// <summary>
/// JsonFx serializes this as the request body, and its public fields become the JSON keys.
/// </summary>
public class REQ_ActivePointChange
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;

    public long userId;
}

public class ActivePointChange : MonoBehaviour 
{
    CsBlocknText csBlocknText;

    CsInGamePlayerData csInGamePlayerData;

    CsGlobalData csGlobalData;

	CsMenuSoundSE csMenuSoundSE;

    /// <summary>
    /// Start resets this to false, and only the success branch of Parser sets it to true.
    /// </summary>
    bool load;

    string serverStatus;

    string serverRequestCode;

    // Use this for initialization
    void Start() 
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();

        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

		csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();

        load = false;
    }

    public bool GetIsLoad()
    {
        return load;
    }

    public IEnumerator Work()
    {
        csBlocknText.BlocknText("正在进行礼品抽奖", false);

        // The code is stored globally because Parser rebuilds the reply key from it. With seq 42
        // the suffix is "00042", and the same value goes into the request body below.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        REQ_ActivePointChange req = new REQ_ActivePointChange();

        req.clientStatus = "AGC0000";

        req.requestDate = DateTime.Now.ToString("yyyyMMddHHmmss");

        req.requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        req.userId = csGlobalData.globalData.UserId;

        StringBuilder output = new StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);

        write.Write(req);
        string message = write.TextWriter.ToString();
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        // The serialized JSON is encrypted with the fixed request key and sent as the single form
        // field "data".
        string sk = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm form = new WWWForm();
        form.AddField("data", sk);

		StringBuilder sb = new StringBuilder();
		sb.Append(DefineString.URL_SERVER);
		sb.Append("Active/ActiveChange");
		string http = sb.ToString();
        WWW www = new WWW(http, form);

        // Yielding the WWW suspends the coroutine until the transfer finishes, so the loop below
        // only repeats the wait while isDone is still false.
        yield return www;

        while (!www.isDone)
        {
            yield return www;
            Debug.Log(www.progress);
        }

        if (www.isDone)
        {
            // A null error means the transfer succeeded. Any error clears the blocking text and
            // offers only a quit button.
            if (www.error == null)
            {
                string activePointChange = www.data;
                Parser(activePointChange);
            }
            else
            {
                csBlocknText.BlocknTextDelete();
                Debug.Log("ERROR: " + www.error);
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton");
            }
        }
    }

    public void Parser(string jsonString)
    {  
        string temp = jsonString;

        // The reply key is the first six and the last six characters of the request code around
        // the reply salt, so the code must have at least six characters. For "AB12CD00042", the
        // head is "AB12CD" and the tail is "D00042".
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);

        string dc = AESHelper.decrypt(temp, csGlobalData.globalData.sk);

        JSONNode node = SimpleJSON.JSON.Parse(dc);
        Debug.Log("ActivePoint : " + dc);

        serverStatus = node["serverStatus"];
        serverRequestCode = node["requestCode"];

        // AGS0000 is the only status that updates player data, plays the success sound and sets
        // load.
        if (serverStatus.Equals("AGS0000"))
        {
			csMenuSoundSE.Success();

			csInGamePlayerData.classPlayer.useractivepoint = node["userActivePoint"].AsInt;
            csInGamePlayerData.classPlayer.useractivecount = node["userActiveCount"].AsInt;
            
            int money = 0;
            int gold = 0;
            int play = 0;
            
            money = node["userMoneyPoint"].AsInt;
            gold  = node["userGold"].AsInt;
            play  = node["userPlayPoint"].AsInt;
            
            string itemCode = node["itemCode"];
            int itemCount = node["itemCount"].AsInt;
            
            csInGamePlayerData.classPlayer.usermoneypoint = node["userMoneyPoint"].AsInt;
            csInGamePlayerData.classPlayer.usergold = node["userGold"].AsInt;
            csInGamePlayerData.classPlayer.userplaypoint = node["userPlayPoint"].AsInt;
			
            load = true;
            csBlocknText.BlocknTextDelete();

            GameObject obActivePointPopup = GameObject.Find("ActivePointPopup(Clone)");

            if (obActivePointPopup != null)
            {
                CsUIFXManager fxMgr = obActivePointPopup.GetComponent<CsUIFXManager>();

                // A positive itemCount counts as a won item and passes an empty message. Zero or
                // less passes the fixed message with a failed flag to the animation.
                string msg = itemCount > 0 ? string.Empty : "苑??낅땲??";
                bool isSuccessed = itemCount > 0 ? true : false;

                fxMgr.PlayActivePointGachaAnimation(itemCode, itemCount.ToString(), msg, isSuccessed);
            }
            else
            {
                Debug.LogError("obActivePointPopup is null");
            }
        }

        else if (serverStatus.Equals("AGS0001"))
        {
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csBlocknText.BlocknTextDelete();
            csTextPopup.Popup("礼品抽奖所需的活跃度不足。", "CsPopupCloseButton");
        }

        else
        {
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csBlocknText.BlocknTextDelete();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton");
        }

        // These two steps run for every status, so each reply uses up one sequence number. The
        // next key is built from the server's request code around globalData.temp, so that code
        // also needs at least six characters.
        csGlobalData.globalData.seq++;

        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
    }
}
