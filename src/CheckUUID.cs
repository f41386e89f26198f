/*
 * Sends the device uuid to the server to learn whether an account exists. Start asks
 * globalData.anyi for the uuid, onJavaCallback stores it and sets oneTimeCheck, and the next
 * Update starts Work once. Work posts an encrypted REQ_CheckUUID to Account/CheckUUID and passes
 * the reply to Parser. Parser stores the returned userName and then either marks the user as found
 * or hands control to CheckName by setting its oneTimeCheck and IsCheck.
 */
using UnityEngine;
using System.Collections;

public class REQ_CheckUUID{

	public string clientStatus; //요청 구분 
	public string requestCode; //	요청 구분(거래 키) 
	public string requestDate; //요청 일시(년월일시분초) 
	public string uuid; //	uuid 
}

public class CheckUUID : MonoBehaviour
{
	private CsBlocknText csBlocknText;
	private CsInGamePlayerData csInGamePlayerData;
	private CsFileReadWrite csFileReadWrite;
	private CsOptionSetting csOptionSetting;
	private CsGlobalData csGlobalData;
	private CheckName csChkName;

	/// <summary>
	/// isCheck is true only after an AAS0000 reply; oneTimeCheck is the one-frame trigger for Work.
	/// </summary>
	public bool isCheck, oneTimeCheck;

	private string serverStatus;
	private string serverRequestCode;
	private int serverUserName;

	void Awake()
	{
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csFileReadWrite = GameObject.Find("Option").GetComponent<CsFileReadWrite>();
		csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		// CheckName must sit on an object named "Auth"; Parser drives it directly.
		csChkName = GameObject.Find("Auth").GetComponent<CheckName>();

		oneTimeCheck = false;
		isCheck = false;
	}

	void Start () 
	{
		// Without anyi no uuid request is made, so nothing in this method leads to Work.
		if(csGlobalData.globalData.anyi != null)
		{
			csGlobalData.globalData.anyi.getUUID();
		}
	}

	private void onJavaCallback(string _uuid)
	{
		csGlobalData.globalData.uuid = _uuid;
		Debug.Log("onJavaCallback : " + csGlobalData.globalData.uuid);

		// Work starts in the next Update rather than inside this callback.
		oneTimeCheck = true;
	}

	void Update()
	{
		if(oneTimeCheck)
		{
			StartCoroutine("Work");
			oneTimeCheck = false;
		}
	}

	public IEnumerator Work()
	{
        Debug.Log("CheckUUID");
		string uuid = csGlobalData.globalData.uuid;
		// Same scheme as CheckName: the last 15 uuid characters plus seq as five digits; Parser
		// rebuilds the reply key from this value.
		csGlobalData.globalData.requestcode = uuid.Substring(Mathf.Abs(15 - uuid.Length)) + csGlobalData.globalData.seq.ToString("00000");
		
        csGlobalData.globalData.uuid = uuid;

        REQ_CheckUUID req = new REQ_CheckUUID
        {
            clientStatus = "AAC0000",
			requestCode = csGlobalData.globalData.requestcode,
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            uuid = uuid
        };

        System.Text.StringBuilder output = new System.Text.StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);
        write.Write(req);
        string message = write.TextWriter.ToString();
        Debug.Log("message : " + message);

        csGlobalData.globalData.uk = DefineString.UK_KEY;

        string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
        WWWForm form = new WWWForm();
        form.AddField("data", data);

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append(DefineString.URL_SERVER);
		builder.Append("Account/CheckUUID");
		string http = builder.ToString();
		WWW www = new WWW(http, form);

		yield return www;
		while(!www.isDone) 
		{
		    yield return www;
		}
		if(www.isDone)
		{
		    if(www.error == null)
		    {
		        string check_uuid = www.data;
		        
				Parser(check_uuid);
		    }
		    else
		    {
				csBlocknText.BlocknTextDelete();
		        Debug.Log("ERROR: " + www.error);
				CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
				csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
		    }
		}
	}

	public void Parser(string jsonString)
    {
		var tmp = jsonString;
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        var ss = AESHelper.decrypt(tmp, csGlobalData.globalData.sk);
        var m = SimpleJSON.JSON.Parse(ss);
        serverStatus = (string)m["serverStatus"];
        serverRequestCode = (string)m["requestCode"];
		// Stored before the status is checked, so it is overwritten even when no user exists.
		csGlobalData.globalData.userName = (string)m["userName"];
		Debug.Log("csGlobalData.globalData.userName : " + csGlobalData.globalData.userName);
        csGlobalData.globalData.seq++;

        // The new key puts globalData.temp in the middle, not the REPLY_SALT used by the
        // decryption key above.
        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);

        if (serverStatus == "AAS0000") 
        {
			isCheck = true;

			Debug.Log("사용자존재");
        }
        else
        {
			isCheck = false;
			// CheckName reads the saved LOGIN_ID in its next Update, while setting IsCheck shows
			// its login window at once.
			csChkName.oneTimeCheck = true;
			csChkName.IsCheck = true;
            Debug.Log("사용자없음");
        }
    }
}
