/*
 * Sends a gift request to another player and updates the lobby row when the server accepts it.
 * Work copies the public fields into a REQ_SendPost, encrypts it with UK_KEY and posts it. Parser
 * decrypts the reply with a key derived from the shared requestcode. On AKS2000 it passes arrayNum
 * to MainManager and shows no popup; other statuses show a popup. After every decoded reply, seq
 * advances and sk is rebuilt.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using JsonFx;
using System;
using System.Text;
using SimpleJSON;

/// <summary>
/// Unlike the purchase requests, this body has no purchaseKey.
/// </summary>
public class REQ_SendPost
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public long receiveUserId;
	public int sendType;
	public string itemType;
	public string itemCode;
	public int itemCount;
}

/// <summary>
/// Sends a gift post (a cube from a rank row) to another player, as PesterPost sends its request.
/// </summary>
public class SendPost : MonoBehaviour
{
	private CsBlocknText			csBlocknText;
	private MainManager				mainManager;
	
	private CsGlobalData			csGlobalData;
	
	
	private string serverStatus;
	private string serverRequestCode;
	
	/// <summary>
	/// The caller sets these before Work. userid is the receiver and is sent as receiveUserId;
	/// arrayNum is never sent and is only used in Parser.
	/// </summary>
	public int arrayNum;
	public int sendType;
	public int itemCount;
	public string itemType;
	public string itemCode;
	public long userid;

	// Use this for initialization
	void Start ()
	{
		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText> ();
		mainManager = GameObject.Find ("LobbyMainManager").GetComponent<MainManager> ();
		
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData> ();
	}
	
	/// <summary>
	/// Work must run after Start. A transport error shows a popup with the quit button and skips
	/// Parser, so seq does not advance.
	/// </summary>
	public IEnumerator Work ()
	{
		// The blocking text is shown with an empty message.
		csBlocknText.BlocknText ("",false, false);
		
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + 
			csGlobalData.globalData.seq.ToString ("00000");

		// requestCode repeats the shared requestcode computed just above; Parser needs both to
		// agree.
		REQ_SendPost req = new REQ_SendPost {
			clientStatus = "AKC2000",
			requestDate = System.DateTime.Now.ToString ("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString ("00000"),
			userId = csGlobalData.globalData.UserId,
			receiveUserId = userid,
			sendType = sendType,
			itemType = itemType,
			itemCode = itemCode,
			itemCount = itemCount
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
		builder.Append (DefineString.URL_SEND_POST);
		string http = builder.ToString ();
		
		WWW www = new WWW (http, form);
		yield return www;
		
		while (!www.isDone) {
			yield return www;
		}
		
		if (www.isDone) {
			if (www.error == null) {
				string sendPost = www.data;
				Parser (sendPost);
			} else {
				csBlocknText.BlocknTextDelete();
				Debug.Log ("ERROR: " + www.error);
				CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
				csTextPopup.Popup ("通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
		}
	}

	/// <summary>
	/// Parser decrypts with a key made from the first and last six characters of requestcode around
	/// REPLY_SALT, then branches on serverStatus.
	/// </summary>
	public void Parser (string jsonString)
	{
		string temp = jsonString;
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6,6);
		string decryptKey = AESHelper.decrypt (temp, csGlobalData.globalData.sk);

		JSONNode China = JSON.Parse (decryptKey);
		serverStatus = (string)China ["serverStatus"];
		serverRequestCode = (string)China ["requestCode"];

		// On success, the only change is OnOffOnlyOne(arrayNum) followed by removing the blocking
		// text.
		if (serverStatus.Equals ("AKS2000")) {
			mainManager.OnOffOnlyOne(arrayNum);
			csBlocknText.BlocknTextDelete();
		} else if (serverStatus.Equals ("AKS2001")) {
			// AKS2001 shows a popup with the close button and changes nothing else.
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("대상 유저 정보가 없습니다.", "CsPopupCloseButton", false);
		} else {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		// seq and sk are updated for every status. The new sk is the server requestCode's first
		// six characters, then temp, then its last six.
		csGlobalData.globalData.seq++;
		
		csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp
		+ serverRequestCode.Substring(serverRequestCode.Length-6,6);
	}
}
