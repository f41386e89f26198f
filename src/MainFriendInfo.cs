/*
 * Fetches the global ranking list once the BaseInfo component on the same object reports it has
 * loaded. Update starts Work a single time, Work sends an AES-encrypted request for ranks 1 to
 * 100, and Parser decrypts the reply with a key derived from the stored request code. On success
 * the list in CsInGamePlayerData is rebuilt, seq and sk are advanced for the next request and
 * MainManager is told to load the ranks.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using JsonFx;
using System;
using System.Text;
using SimpleJSON;

public class REQ_MainFriendInfo
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public int startRank;
	public int endRank;
}

public class MainFriendInfo : MonoBehaviour
{
	private CsBlocknText			csBlocknText;
	private CsInGamePlayerData		csInGamePlayerData;
	private CsGlobalData			csGlobalData;
	private MainManager				mainManager;

	private bool load;
	private string serverStatus;
	private string serverRequestCode;
	/// <summary>
	/// Starts true and is cleared when Work is launched, so Update starts the request once; setting
	/// it true again from outside repeats the request.
	/// </summary>
	public bool oneTimeCheck;
	private bool m_bSendAppFriend;

	// Use this for initialization
	void Start ()
	{
		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText> ();
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData> ();
		mainManager = this.gameObject.GetComponent<MainManager> ();
		
		oneTimeCheck = true;
		
		load = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (this.gameObject.GetComponent<BaseInfo> ().GetIsLoad () && oneTimeCheck) {
			oneTimeCheck = false;
			StartCoroutine ("Work",true);
		}
	}

	public bool GetIsLoad ()
	{
		return load;
	}
	
	public IEnumerator Work (bool flag)
	{
		
		// Stored so Parser can derive the reply key; it must match the requestCode sent below.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + 
			csGlobalData.globalData.seq.ToString ("00000");

		REQ_MainFriendInfo req = new REQ_MainFriendInfo {
			clientStatus = "AEC0000",
			requestDate = System.DateTime.Now.ToString ("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString ("00000"),
			userId = csGlobalData.globalData.UserId,
			startRank = 1,
			endRank = 100
		};
		
		StringBuilder output = new StringBuilder ();
		var settings = new JsonWriterSettings { }; 
		var writer = new JsonWriter (output, settings);
		writer.Write (req);

		string message = writer.TextWriter.ToString ();
		csGlobalData.globalData.uk = DefineString.UK_KEY;
		string datamessage = AESHelper.encrypt (message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm ();
		form.AddField ("data", datamessage);
		
		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		builder.Append ("User/GlobalRankingList");
		string http = builder.ToString ();
		
		WWW www = new WWW (http, form);
		yield return www;
		
		while (!www.isDone) {
			yield return www;
		}
		
		if (www.isDone) {
			if (www.error == null) {
				string mainFriendInfo = www.data;
				Parser (mainFriendInfo);
				// Set after Parser returns, whatever status the server gave; only a network error
				// leaves it unchanged.
				m_bSendAppFriend = true;
			} else {
				csBlocknText.BlocknTextDelete();
				Debug.Log ("ERROR: " + www.error);
				CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
				csTextPopup.Popup ("通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
		}
	}

	public void Parser (string jsonString)
	{
		string temp = jsonString;
		// Same derivation as elsewhere: first six characters of requestcode, the reply salt, then
		// its last six; a request code shorter than six characters makes Substring throw.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6, 6);
		string decryptKey = AESHelper.decrypt (temp, csGlobalData.globalData.sk);

		JSONNode China = JSON.Parse (decryptKey);
		serverStatus = (string)China ["serverStatus"];
		serverRequestCode = (string)China ["requestCode"];
		int n = China ["ranks"].Count;
		if (serverStatus.Equals ("AES0000")) {
			// Cleared before refilling, so the list holds only this reply's entries, in the
			// server's order.
			csInGamePlayerData.listGlobalRank.Clear();
			for(int i = 0; i<n; i++)
			{
				GlobalRanking	buf	=	new GlobalRanking();
				
				buf.rankType	=	(string)China ["ranks"][i]["rankType"];
				buf.rank		=	(int)China ["ranks"][i]["ranking"].AsInt;
				buf.chaCode		=	(string)China ["ranks"][i]["chaCode"];
				// userId arrives as a string; long.Parse throws FormatException if it is not a
				// whole number.
				buf.userid		=	(long)long.Parse((string)China ["ranks"][i]["userId"]);
				buf.userName	=	(string)China ["ranks"][i]["userName"];
				buf.score		=	(int)China ["ranks"][i]["gameScore"].AsInt;

				csInGamePlayerData.listGlobalRank.Add(buf);
			}

			load = true;
			// Only the success branch advances seq and rebuilds sk; after a failure sk keeps the
			// reply key set at the top of this method.
			csGlobalData.globalData.seq++;
			csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp
				+ serverRequestCode.Substring(serverRequestCode.Length-6,6);
			mainManager.RankLoad();
		} else {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
	}
}
