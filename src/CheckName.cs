/*
 * Asks the player for a nickname and registers it with the server. CheckUUID's reply handler sets
 * oneTimeCheck and IsCheck. These make Update read any saved LOGIN_ID and show the login window;
 * LoginWindow then saves the typed name and starts the Work coroutine. Work serializes a
 * REQ_CheckName to JSON, encrypts it with the uk key and posts it to Account/CheckName, and Parser
 * decrypts the reply with a key derived from globalData.requestcode. All request state (uuid, seq,
 * requestcode, keys) lives in the shared CsGlobalData object, so Work must set requestcode before
 * Parser runs.
 */
using UnityEngine;
using System.Collections;

public class REQ_CheckName{

	public string clientStatus; //요청 구분 
	public string requestCode; //	요청 구분(거래 키) 
	public string requestDate; //요청 일시(년월일시분초) 
	public string uuid; //	uuid 
	public string userName; //유저명 
}

public class CheckName : MonoBehaviour {

	private CsBlocknText csBlocknText;
	private CsInGamePlayerData csInGamePlayerData;
	private CsFileReadWrite csFileReadWrite;
	private CsOptionSetting csOptionSetting;
	private CsGlobalData csGlobalData;
	private CheckUUID csChkID;

	private string serverStatus;
	private string serverRequestCode;
	private int serverUserName;
	private string text;
	/// <summary>
	/// Guards against sending twice; it is cleared on the first submit and set again only when the
	/// server reports a duplicate name.
	/// </summary>
	private bool oneClickCheck;

	[HideInInspector]
	private string stringName = string.Empty;

	public GameObject login_obj;
	public UILabel login_content;
	public UILabel login_ok;
	public UILabel login_name;
	[HideInInspector]
	public bool oneTimeCheck, authCheck, firstRun;

	private bool isCheck;

	/// <summary>
	/// Setting true shows login_obj; setting false leaves the window as it is, so Awake hides it
	/// separately.
	/// </summary>
	public bool IsCheck 
	{
		get { return this.isCheck; }
		set { isCheck = value;
			if(isCheck)
			{
				login_obj.SetActive(true);
			}
		}
	}


	void Awake () 
	{
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csFileReadWrite = GameObject.Find("Option").GetComponent<CsFileReadWrite>();
		csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

		IsCheck = false;
		authCheck = false;
		oneTimeCheck = false;
		oneClickCheck = true;
		login_obj.SetActive (false);

		if(login_content != null)
			login_content.text = "请输入昵称(2~6个汉字或者4~8个字母)";
	
		if(login_ok != null)
			login_ok.text = "确认";
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs once per trigger: CheckUUID's Parser sets the flag, and it is cleared here after
		// the saved name is read.
		if(oneTimeCheck)
		{
			string id = PlayerPrefs.GetString("LOGIN_ID");
			if(string.IsNullOrEmpty(id))
			{
				firstRun = true;
			}
			else
			{
				firstRun = false;
				stringName = id;
			}

			oneTimeCheck = false;
		}
	}

	public void LoginWindow()
	{
		if(login_name.text != string.Empty)
		{
			stringName = login_name.text;

			if(oneClickCheck)
			{
				oneClickCheck = false;
				// Saved before the request is sent; Parser does not change it, even on a duplicate
				// name.
				PlayerPrefs.SetString("LOGIN_ID", stringName);
				StartCoroutine("Work");
			}
		}
	}

	public IEnumerator Work()
	{
		Debug.Log("CheckName");
		string uuid = csGlobalData.globalData.uuid;
		csGlobalData.globalData.userName = stringName;
		// For a 36-character uuid and seq 42, Substring(21) keeps the last 15 characters and
		// "00042" is appended, giving a 20-character code. Parser cuts six characters from each
		// end of it.
		csGlobalData.globalData.requestcode = uuid.Substring(Mathf.Abs(15 - uuid.Length)) + csGlobalData.globalData.seq.ToString("00000");
        
        REQ_CheckName req = new REQ_CheckName
        {
            clientStatus = "AAC1000",
            requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss"),
            requestCode = uuid.Substring(Mathf.Abs(15 - uuid.Length)) + csGlobalData.globalData.seq.ToString("00000"),
            uuid = uuid,
            userName = stringName
        };

        System.Text.StringBuilder output = new System.Text.StringBuilder();
        JsonFx.JsonWriterSettings setting = new JsonFx.JsonWriterSettings();
        JsonFx.JsonWriter write = new JsonFx.JsonWriter(output, setting);
        write.Write(req);
        string message = write.TextWriter.ToString();
        
        csGlobalData.globalData.uk = DefineString.UK_KEY;

        string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
        WWWForm form = new WWWForm();
        form.AddField("data", data);

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append(DefineString.URL_SERVER);
		builder.Append("Account/CheckName");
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
					// On a transport error the blocking text is removed and a popup wired to the
					// quit button is shown.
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
        // The reply key is the first six characters of requestcode, then REPLY_SALT, then its last
        // six; with the example code that ends in the last uuid character plus "00042".
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        var ss = AESHelper.decrypt(tmp, csGlobalData.globalData.sk);
        var m = SimpleJSON.JSON.Parse(ss);
        serverStatus = (string)m["serverStatus"];
        serverRequestCode = (string)m["requestCode"];
		csGlobalData.globalData.isTuto = true;
        // isTuto and seq change for every reply that parses, whatever its status.
        csGlobalData.globalData.seq++;

        // Rebuilt the same way from the reply's requestCode and kept in globalData.sk; requestCode
        // must have at least six characters or Substring throws.
        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + DefineString.REPLY_SALT + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);

        if (serverStatus == "AAS1000" || serverStatus == "AAS1001")
        {
			authCheck = true;
			Debug.Log("사용자이름값없음");
        }
        else if (serverStatus == "AAS1002")
        {
			Debug.Log("사용자 이름 중복");
			// A duplicate name re-enables submission and clears the field so the player can enter
			// another.
			oneClickCheck = true;
			login_name.text = string.Empty;
        }
        else
        {
            Debug.Log("serverRequestCode : " + serverRequestCode + ", serverStatus : " + serverStatus + "");
        }
    }
}
