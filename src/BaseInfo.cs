/*
 * Fetches the player's base account values from the server when the player data asks for them. On
 * the first Update, Work runs only if the request flag is set; otherwise load is set at once. Work
 * sends an encrypted request keyed by the account key and the sequence number. Parser decrypts the
 * reply and copies currencies, grade, post count and the play-point timer into player and global
 * data. It then clears the request flag so later loads skip the call.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System;
using SimpleJSON;

public class REQ_BaseInfo
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;

    public long userId;
}

public class BaseInfo : MonoBehaviour 
{
	CsBlocknText csBlocknText;
    
    CsInGamePlayerData csInGamePlayerData;

    CsGlobalData csGlobalData;

    bool load;

    string serverStatus;

    string serverRequestCode;

	/// <summary>
	/// Lets Update act on the first frame only.
	/// </summary>
	bool oneTimeCheck;

	// Use this for initialization
	void Start () 
    {
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

        load = false;

		oneTimeCheck = true;
	}
	
	void Update()
	{
		if(oneTimeCheck)
		{
			oneTimeCheck = false;

			if(csInGamePlayerData.m_bReqBaseInfo)
			{
				// The request path sets load only when Parser gets a success status.
				StartCoroutine("Work");
			}
			else
			{
				load = true;
			}
		}
	}


	public bool GetIsLoad()
	{
		return load;
	}

	public IEnumerator Work()
	{
		csBlocknText.BlocknText("湲곕낯 ?뺣낫 濡쒕뱶 以묒엯?덈떎", true, false);

        // The request code is the account key from Auth plus the five-digit sequence. Parser needs
        // it stored globally to build the reply key.
        csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

		REQ_BaseInfo req = new REQ_BaseInfo();

        req.clientStatus = "ADC0000";

        req.requestDate = DateTime.Now.ToString("yyyyMMddHHmmss");

        req.requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        req.userId = csGlobalData.globalData.UserId;

		StringBuilder output = new StringBuilder();
		JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
		JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);
		
		write.Write(req);
		string message = write.TextWriter.ToString();
        csGlobalData.globalData.uk = DefineString.UK_KEY;
        string sk = AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm();
		form.AddField("data", sk);

        StringBuilder sb = new StringBuilder();
        sb.Append(DefineString.URL_SERVER);
        sb.Append("User/BaseInfo");
        string http = sb.ToString();

		WWW www = new WWW(http, form);

		// The yield waits for the transfer to finish, so the loop only repeats it if isDone is
		// still false.
		yield return www;

		while(!www.isDone)
		{
			yield return www;
		}

		if(www.isDone)
		{
			if(www.error == null)
			{
				string baseInfo = www.data;

				Parser(baseInfo);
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

        // The reply key is the request code's first six and last six characters around the reply
        // salt, so the code must have at least six characters.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);

        string dc = AESHelper.decrypt(temp, csGlobalData.globalData.sk);

        JSONNode node = SimpleJSON.JSON.Parse(dc);

		serverStatus = node["serverStatus"];
		serverRequestCode = node["requestCode"];

        if (serverStatus.Equals("ADS0000"))
		{
            csInGamePlayerData.classPlayer.usermoneypoint = node["userMoneyPoint"].AsInt;
            csInGamePlayerData.classPlayer.usergold = node["userGold"].AsInt;
            csInGamePlayerData.classPlayer.userplaypoint = node["userPlayPoint"].AsInt;
            csInGamePlayerData.classPlayer.useractivepoint = node["userActivePoint"].AsInt;
            csInGamePlayerData.classPlayer.useractivecount = node["userActiveCount"].AsInt;

            csGlobalData.globalData.usergrade = node["userGrade"].AsInt;

            csInGamePlayerData.classPlayer.postcount = node["postCount"].AsInt;

            csGlobalData.globalData.buygarnetcount = node["buyMoneyPointCount"].AsInt;

            csInGamePlayerData.classPlayer.cuberemaintime = node["remainPlayPointTime"].AsInt;

            // Clearing the flag makes the next BaseInfo Update set load without sending a request.
            csInGamePlayerData.m_bReqBaseInfo = false;

            load = true;

			csBlocknText.BlocknTextDelete();
		}

		else
		{
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton");
		}

        // This runs for every status, so each reply uses up one sequence number. The next key is
        // built from the server's request code around globalData.temp.
        csGlobalData.globalData.seq++;

        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
	}
}
