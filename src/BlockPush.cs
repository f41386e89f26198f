/*
 * Sends one request to the User/BlockPush endpoint on the first frame after Start, showing the
 * blocking text while it waits. Parser reads serverStatus and requestCode from the reply as plain
 * JSON, without the decryption step the other calls use, and leaves the shared sequence number and
 * key unchanged.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using JsonFx;
using SimpleJSON;

/// <summary>
/// Request body for the push-block call; its field names start with capitals, unlike the other
/// request classes.
/// </summary>
public class REQ_BlockPush
{
    public string ClientStatus;
    public string RequestDate;
    public string RequestCode;
    public long userId;
    public int IsBlockPush;
}

public class BlockPush : MonoBehaviour 
{
    private CsBlocknText csBlocknText;
    private CsInGamePlayerData csInGamePlayerData;
    private CsGlobalData csGlobalData;
    private bool load;
    private string serverStatus;
    private string serverRequestCode;

    /// <summary>
    /// Makes Update start Work only once; Start sets it to true.
    /// </summary>
    private bool oneTimeCheck;
    // Use this for initialization
    void Start()
    {
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

        load = false;
        oneTimeCheck = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (oneTimeCheck)
        {
            oneTimeCheck = false;
            // Started by name, so it can also be stopped with StopCoroutine("Work").
            StartCoroutine("Work");
        }
    }
    public bool GetIsLoad()
    {
        return load;
    }
    public IEnumerator Work()
    {
        // Shows the blocking text with an empty message; the network-error path below removes it.
        csBlocknText.BlocknText("", true, true);
        REQ_BlockPush _req = new REQ_BlockPush()
        {
            ClientStatus = "BNC0000",
            RequestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            RequestCode = string.Concat(csGlobalData.globalData.acountKey, csGlobalData.globalData.seq.ToString("00000")),//20150000000
            userId = csGlobalData.globalData.UserId,

        };

        WWWForm _form = new WWWForm();
        StringBuilder _sbHTTP = new StringBuilder();
        _sbHTTP.Append(DefineString.URL_SERVER);
        _sbHTTP.Append("User/BlockPush");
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
                string baseInfo = www.data;

                Parser(baseInfo);
            }
            else
            {
                //ロックを解除
                csBlocknText.BlocknTextDelete();
                //TEXTPOPUP

                Debug.Log("ERROR: " + www.error);
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton",false);
            }
        }
    }//--IEnumerator Work() END...

    public void Parser(string jsonString)
    {
        // The reply is parsed directly as JSON, and the two values are kept in fields.
        SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(jsonString);

        serverStatus = (string)N["serverStatus"];
        serverRequestCode = (string)N["requestCode"];//서버사이드리퀘스트코드
    }//--parser() end...
}
