/*
 * Posts a request to the Character/MainChaInfo endpoint for the current UserId. Work records the
 * request code in the shared global data, serializes the request to JSON, AES-encrypts it with
 * UK_KEY and posts it; Parser then rebuilds the reply key from that stored request code and
 * decrypts the answer. Only a status other than ACS0000 changes what the user sees: the blocking
 * text is removed and a popup with a quit button is shown.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using JsonFx;
using System;
using System.Text;
using SimpleJSON;

public class REQ_MainChaInfo
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
}

public class MainChaInfo : MonoBehaviour
{
	private CsBlocknText			csBlocknText;
	private CsInGamePlayerData		csInGamePlayerData;
	private CsGlobalData			csGlobalData;
	private Auth					auth;


	private bool load;
	private string serverStatus;
	private string serverRequestCode;
	
	private bool oneTimeCheck;

	// Use this for initialization
	void Start ()
	{
		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText> ();
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData> ();
		auth = GameObject.Find ("Auth").GetComponent<Auth> ();
		
		load = false;
		oneTimeCheck = false;
	}

	public bool GetIsLoad ()
	{
		return load;
	}
	
	public IEnumerator Work ()
	{
		// Parser reads this value to build the reply key, so it must be set before the request is
		// sent; seq 12 with account key AB gives AB00012.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + 
			csGlobalData.globalData.seq.ToString ("00000");

		REQ_MainChaInfo req = new REQ_MainChaInfo {
			clientStatus = "ACC0000",
			requestDate = System.DateTime.Now.ToString ("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString ("00000"),
			userId = csGlobalData.globalData.UserId
		};
		
		StringBuilder output = new StringBuilder ();
		var settings = new JsonWriterSettings { }; 
		var writer = new JsonWriter (output, settings);
		writer.Write (req);
		// Parser overwrites sk before decrypting the reply.
		csGlobalData.globalData.sk = req.requestCode.Substring (2, 2) + csGlobalData.globalData.temp + csGlobalData.globalData.seq.ToString ("000");

		string message = writer.TextWriter.ToString ();
		Debug.Log("MainChaInfo Message : " + message);
		csGlobalData.globalData.uk = DefineString.UK_KEY;
		
		string data = AESHelper.encrypt (message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm ();
		form.AddField ("data", data);
		
		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		// Appended with no separator, so URL_SERVER must end with the path separator itself.
		builder.Append ("Character/MainChaInfo");
		string http = builder.ToString ();
		
		WWW www = new WWW (http, form);
		// Yielding the WWW suspends the coroutine until the transfer ends; the loop below yields
		// again only while isDone is still false.
		yield return www;
		
		while (!www.isDone) {
			yield return www;
		}
		
		if (www.isDone) {
			if (www.error == null) {
				string mainCharInfo = www.data;
				Parser (mainCharInfo);
			} else {
				csBlocknText.BlocknTextDelete ();
				Debug.Log ("ERROR: " + www.error);
				CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
				csTextPopup.Popup ("통신故障。请重启游戏。", "CsGameQuitButton", false);
			}
		}
		
	}

	public void Parser (string jsonString)
	{
		string temp = jsonString;
		// Reply key: the first six characters of requestcode, the reply salt, then its last six;
		// with requestcode AB00012 this is AB0001 + salt + B00012.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6, 6);
		string decryptKey = AESHelper.decrypt (temp, csGlobalData.globalData.sk);

		JSONNode China = JSON.Parse (decryptKey);
		serverStatus = (string)China ["serverStatus"];
		serverRequestCode = (string)China ["requestCode"];

		// Success needs no handling here; this method never sets load, so GetIsLoad stays false.
		if (serverStatus.Equals ("ACS0000")) {
		} else {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup (serverStatus + "\nMainCha 通信故障。请重启游戏。", "CsGameQuitButton", false);
		}
		
		Debug.Log ("MainChaInfo csGlobalData.globalData.sk updated");
	}
}
