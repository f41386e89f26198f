/*
 * Toggles the player's mail-blocking flag and reports the new value to the server in an encrypted
 * request. Work flips classPlayer.postblock and stores a request code built from the account key
 * and sequence number. It then serializes the request to JSON, encrypts it with the fixed request
 * key and posts it, handing the reply to Parser. Parser derives the reply key from that stored
 * request code, so Work must set it first and no other request may replace it in between. Parser
 * then advances the shared sequence number and key, and load turns true once a known status
 * arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using JsonFx;
using SimpleJSON;

public class BlockPost : MonoBehaviour 
{
    private CsBlocknText csBlocknText;
    private CsInGamePlayerData csInGamePlayerData;
    private CsGlobalData csGlobalData;
    /// <summary>
    /// Becomes true after a reply with status ALS0000 or ALS0001; it stays false on network errors
    /// and on any other status.
    /// </summary>
    private bool load;
    private string serverStatus;
    private string serverRequestCode;
    /// <summary>
    /// Index passed to MainManager.OnOffOnlyOne on either known status; nothing in this class
    /// assigns it.
    /// </summary>
    public int arrayNum;
    // Use this for initialization
    void Start()
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

        load = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public bool GetIsLoad()
    {
        return load;
    }
    public IEnumerator Work()
    {
        csBlocknText.BlocknText("正在设置拒收邮件。", false, false);

        // The flag is flipped locally before sending, so isBlockPost carries the new value: 0
        // becomes 1 and any other value becomes 0.
        if (csInGamePlayerData.classPlayer.postblock == 0)
        {
            csInGamePlayerData.classPlayer.postblock = 1;
        }
        else
        {
            csInGamePlayerData.classPlayer.postblock = 0;
        }
        // Stored for Parser, which cuts the reply key out of it; with seq 7 the suffix is "00007",
        // the same string sent as requestCode below.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
        REQ_BlockPost _req = new REQ_BlockPost()
        {
            clientStatus = "ALC0000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = string.Concat(csGlobalData.globalData.acountKey, csGlobalData.globalData.seq.ToString("00000")),
            userId = csGlobalData.globalData.UserId,
            isBlockPost = csInGamePlayerData.classPlayer.postblock
        };

        // json string
        StringBuilder output = new StringBuilder();
        JsonWriterSettings _setting = new JsonWriterSettings();
        JsonWriter _write = new JsonWriter(output, _setting);
        _write.Write(_req);
        string message = _write.TextWriter.ToString();

        // uk is shared request-key state and is reset to the fixed key on every call before
        // encrypting.
        csGlobalData.globalData.uk = DefineString.UK_KEY;

        //暗号化하고
        string strMessage = AESHelper.encrypt(message, csGlobalData.globalData.uk);

        WWWForm _form = new WWWForm();
        _form.AddField("data", strMessage);

        StringBuilder _sbHTTP = new StringBuilder();
        _sbHTTP.Append(DefineString.URL_SERVER);
        _sbHTTP.Append("Post/BlockPost");
        string http = _sbHTTP.ToString();

        WWW www = new WWW(http, _form);

        // A yielded WWW resumes the coroutine when the transfer ends; the loop yields again only
        // if it has not finished.
        yield return www;
        while (!www.isDone)
        {
            yield return www;
        }

        if (www.isDone == true)
        {
            if (www.error == null)
            {
                string blockPost = www.data;

                Debug.Log("blockPost Loaded following JSON string" + blockPost);

                Parser(blockPost);
            }
            else
            {
                //ロックを解除
                csBlocknText.BlocknTextDelete();

                Debug.Log("ERROR: " + www.error);
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton",false);
            }
        }
    }

    public void Parser(string jsonString)
    {
        string temp = jsonString;

        // The reply key is the stored request code's first six and last six characters around the
        // salt, so that code must be at least six characters long.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);

        string temp3 = AESHelper.decrypt(temp, csGlobalData.globalData.sk);

        SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(temp3);

        serverStatus = (string)N["serverStatus"];
        serverRequestCode = (string)N["requestCode"];

        if (serverStatus.Equals("ALS0000"))
        {//블록성공.
            csBlocknText.BlocknTextDelete();

            this.gameObject.GetComponent<MainManager>().OnOffOnlyOne(arrayNum);
            load = true;

        }
        else if (serverStatus.Equals("ALS0001"))
        {//블록실패.
            csBlocknText.BlocknTextDelete();

            this.gameObject.GetComponent<MainManager>().OnOffOnlyOne(arrayNum);
            load = true;
        }
        else
        {
            //ロックを解除
            csBlocknText.BlocknTextDelete();

            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton",false);
        }

        // The sequence advances on every decoded reply, whatever its status, so the next request
        // code differs; the next key takes the server's code slices with globalData.temp in the
        // middle.
        csGlobalData.globalData.seq += 1;

        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
    }//--parser() end...
}
