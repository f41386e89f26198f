/*
 * Loads the player's record statistics and shows them in a popup. Nothing in this class starts
 * Work, so a caller must run it as a coroutine after Start has cached the components. Work shows
 * blocking text, stores the request code and posts the AES-encrypted request; Parser decrypts the
 * reply with a key derived from that code, copies the values into classPlayerRecord and opens the
 * record popup.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using JsonFx;
using System;
using System.Text;
using SimpleJSON;

public class REQ_MyRecord
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
}

public class MyRecord : MonoBehaviour
{
	private CsBlocknText			csBlocknText;
	private CsInGamePlayerData		csInGamePlayerData;
	private CsGlobalData			csGlobalData;

	private bool load;
	private string serverStatus;
	private string serverRequestCode;

	// Use this for initialization
	void Start ()
	{
		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText> ();
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData> ();
		
		load = false;
	}

	public bool GetIsLoad ()
	{
		return load;
	}
	
	public IEnumerator Work ()
	{
		// Shown before the request; every branch below, network error included, removes it with
		// BlocknTextDelete.
		csBlocknText.BlocknText ("내 기록 로드 중입니다", true, false);
		// Parser derives the reply key from this, so it must equal the requestCode sent below.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + 
			csGlobalData.globalData.seq.ToString ("00000");

		REQ_MyRecord req = new REQ_MyRecord {
			clientStatus = "ANC0000",
			requestDate = System.DateTime.Now.ToString ("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString ("00000"),
			userId = csGlobalData.globalData.UserId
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
		// Appended with no separator, so URL_SERVER has to end with the path separator.
		builder.Append ("User/MyRecord");
		string http = builder.ToString ();
		
		WWW www = new WWW (http, form);
		// Yielding the WWW suspends the coroutine until the transfer ends; the loop below yields
		// again only while isDone is false.
		yield return www;
		
		while (!www.isDone) {
			yield return www;
		}
		
		if (www.isDone) {
			if (www.error == null) {
				string myRecord = www.data;
				Parser (myRecord);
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
		// Reply key: first six and last six characters of requestcode around the reply salt;
		// requestcode must have at least six characters or Substring throws.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6,6);
		string decryptKey = AESHelper.decrypt (temp, csGlobalData.globalData.sk);

		JSONNode China = JSON.Parse (decryptKey);
		serverStatus = (string)China ["serverStatus"];
		serverRequestCode = (string)China ["requestCode"];

		if (serverStatus.Equals ("ANS0000")) {
			// Each field is mapped by hand from the reply's key to classPlayerRecord;
			// bestMoveDistance feeds bestmoveinstance and the three ranking keys feed rank1 to
			// rank3.
			csInGamePlayerData.classPlayerRecord.bestscore = China ["bestScore"].AsInt;
			csInGamePlayerData.classPlayerRecord.bestnormalscore = China ["bestNormalScore"].AsInt;
			csInGamePlayerData.classPlayerRecord.bestmoveinstance = China ["bestMoveDistance"].AsInt;
			csInGamePlayerData.classPlayerRecord.bestcombo = China ["bestCombo"].AsInt;
			csInGamePlayerData.classPlayerRecord.bestgetgold = China ["bestTakeGold"].AsInt;
			csInGamePlayerData.classPlayerRecord.bestgetexp = China ["bestTakeExp"].AsInt;
			csInGamePlayerData.classPlayerRecord.gameplaycount = China ["gamePlayCount"].AsInt;
			csInGamePlayerData.classPlayerRecord.totalgetgold = China ["totalTakeGold"].AsInt;
			csInGamePlayerData.classPlayerRecord.rank1 = China ["ranking01"].AsInt;
			csInGamePlayerData.classPlayerRecord.rank2 = China ["ranking02"].AsInt;
			csInGamePlayerData.classPlayerRecord.rank3 = China ["ranking03"].AsInt;
			csInGamePlayerData.classPlayerRecord.savestage = China ["saveStage"].AsInt;
			

			load = true;
			
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			// The record popup is opened only after every field above is filled, with a close
			// button rather than the quit button used for errors.
			csTextPopup.RecordPopup ("CsPopupCloseButton", false);

		} else {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		// Runs for both statuses, so seq advances and sk is rebuilt from the server's requestCode
		// even after the error popup.
		csGlobalData.globalData.seq++;
		csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp
		+ serverRequestCode.Substring(serverRequestCode.Length-6,6);
	}
}
