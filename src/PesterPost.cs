/*
 * Sends a request to the Post/PesterPost endpoint naming a receiving user number. A caller sets
 * receiveNum and arrayNum and then runs Work, which posts the AES-encrypted request; Parser
 * decrypts the reply with a key derived from the stored request code and reacts to the status.
 * Success calls MainManager.OnOffOnlyOne with arrayNum; two known refusal codes show a closable
 * popup, and anything else shows a popup with a quit button.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using JsonFx;
using System;
using System.Text;
using SimpleJSON;

public class REQ_PesterPost
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public int receiveUserNum;
}

public class PesterPost : MonoBehaviour
{
	private CsBlocknText			csBlocknText;
	private MainManager				mainManager;
	
	private CsInGamePlayerData		csInGamePlayerData;
	private CsGlobalData			csGlobalData;
	
	
	private bool load;
	private string serverStatus;
	private string serverRequestCode;
	
	/// <summary>
	/// Sent as receiveUserNum; must be set before Work starts, because the request is built at its
	/// beginning.
	/// </summary>
	public int receiveNum;
	/// <summary>
	/// Passed to MainManager.OnOffOnlyOne only when the server reports AKS1000.
	/// </summary>
	public int arrayNum;
	public string userid;

	// Use this for initialization
	void Start ()
	{
		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText> ();
		// Found by name once in Start, so the scene must contain LobbyMainManager when this
		// component starts.
		mainManager = GameObject.Find ("LobbyMainManager").GetComponent<MainManager> ();
		
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData> ();
		
		
		
		load = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public bool GetIsLoad ()
	{
		return load;
	}
	
	public IEnumerator Work ()
	{
		// Empty blocking text with both options off; every branch below, network errors included,
		// removes it.
		csBlocknText.BlocknText ("",false, false);
		
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + 
			csGlobalData.globalData.seq.ToString ("00000");

		REQ_PesterPost req = new REQ_PesterPost {
			clientStatus = "AKC1000",
			requestDate = System.DateTime.Now.ToString ("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString ("00000"),
			userId = csGlobalData.globalData.UserId,
			receiveUserNum = receiveNum
		};
		
		StringBuilder output = new StringBuilder ();
		var settings = new JsonWriterSettings { }; 
		var writer = new JsonWriter (output, settings);
		writer.Write (req);

		string message = writer.TextWriter.ToString ();
		csGlobalData.globalData.uk = DefineString.UK_KEY;

		string data = AESHelper.encrypt (message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm ();
		form.AddField ("data", data);
		
		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		builder.Append ("Post/PesterPost");
		string http = builder.ToString ();
		
		WWW www = new WWW (http, form);
		yield return www;
		
		while (!www.isDone) {
			yield return www;
		}
		
		if (www.isDone) {
			if (www.error == null) {
				string pesterPost = www.data;
				Parser (pesterPost);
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
		// Reply key: first six and last six characters of requestcode around the reply salt; with
		// requestcode AB00004 that is AB0000 + salt + B00004.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6,6);
		string decryptKey = AESHelper.decrypt (temp, csGlobalData.globalData.sk);

		JSONNode China = JSON.Parse (decryptKey);
		serverStatus = (string)China ["serverStatus"];
		serverRequestCode = (string)China ["requestCode"];

		if (serverStatus.Equals ("AKS1000")) {
			mainManager.OnOffOnlyOne(arrayNum);
			load = true;
			
			csBlocknText.BlocknTextDelete();
		} else if (serverStatus.Equals ("AKS1001")) {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("대상 유저 정보가 없습니다.", "CsPopupCloseButton", false);
		} else if (serverStatus.Equals ("AKS1002")) {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("아직 보낼 수 없습니다.", "CsPopupCloseButton", false);
		} else {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		// Advanced for every status, so the next request uses a new sequence number and an sk
		// rebuilt from the server's requestCode.
		csGlobalData.globalData.seq++;
		
		csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp
		+ serverRequestCode.Substring(serverRequestCode.Length-6,6);
	}
}
