/*
 * Buys one in-game item, the one currently selected in GameStartManager. Work builds a
 * REQ_PurchaseGameItem, resets uk to DefineString.UK_KEY, encrypts the JSON and posts it to
 * Shop/PurchaseGameItem, then passes the reply to Parser. Parser decrypts the reply with a key
 * derived from the stored requestcode. On success it updates gold and active point values, adds
 * the item to the inventory, and applies booster or EMP settings for the two item codes it checks.
 * Every branch ends by advancing seq and rebuilding sk from the server's request code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx;
using System.Text;
using SimpleJSON;

// 인게임 아이템
public class REQ_PurchaseGameItem
{
	/// <summary>
	/// JsonFx writes these public fields as the JSON request body, and the field names become the
	/// keys.
	/// </summary>
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string itemCode;
	public string purchaseKey;
}

public class PurchaseGameItem : MonoBehaviour {
	private CsBlocknText		csBlocknText;
	private GameStartManager	gameStartManager;
	private CsInGamePlayerData	csInGamePlayerData;
	private CsGlobalData		csGlobalData;
	private CsMenuSoundSE		csMenuSoundSE;

	/// <summary>
	/// Set to true only in the ATS0000 branch of Parser.
	/// </summary>
	private bool	load;
	private string	serverStatus;
	private string	serverRequestCode;

	void Start () 
	{
		csBlocknText		= GameObject			.Find("Crayg")				.GetComponent<CsBlocknText>();
		gameStartManager	= GameObject			.Find("GameStartManager")	.GetComponent<GameStartManager>();
		csInGamePlayerData	= GameObject			.Find("GlobalData")			.GetComponent<CsInGamePlayerData>();
		csGlobalData		= GameObject			.Find("GlobalData")			.GetComponent<CsGlobalData>();
		csMenuSoundSE		= GameObject			.Find("CCS/SoundManagerSE")	.GetComponent<CsMenuSoundSE>();
		load				= false;
	}

	void Update ()
	{
	
	}

	public bool GetIsLoad( ) {
		return load;
	}

	/// <summary>
	/// Reads gameStartManager.selectItem as the item code, so the selection must be made before
	/// this coroutine starts.
	/// </summary>
	public IEnumerator Work() {	
		csBlocknText.BlocknText ("正在购买道具", true);

		// Parser reads this value back to build the reply key, with the same shape as acountKey
		// plus the five-digit seq.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		
		REQ_PurchaseGameItem 
			req				= new REQ_PurchaseGameItem();
		req.clientStatus	= "ATC0000";
		req.requestDate		= DateTime.Now.ToString("yyyyMMddHHmmss");
		req.requestCode		= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		req.userId			= csGlobalData.globalData.UserId;
		req.itemCode		= gameStartManager.selectItem;
		req.purchaseKey		= req.requestCode + req.itemCode;

		StringBuilder output 	= new StringBuilder ();
		JsonWriterSettings setting = new JsonWriterSettings ();
		JsonWriter write 		= new JsonWriter (output, setting);
		write.Write(req);
		
		string message 			= write.TextWriter.ToString ();

		// Overwrites whatever uk held with the fixed key before encrypting each request.
		csGlobalData.globalData.uk	= DefineString.UK_KEY;
		string data				= AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		WWWForm form 			= new WWWForm ();
		form.AddField ("data", data);
		
		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		builder.Append("Shop/PurchaseGameItem");
		string http				= builder.ToString ();
		WWW www					= new WWW (http, form);
		
		yield return www;
		
		while(!www.isDone)
		{
			yield return www;
		}
		
		// A null error sends the body to Parser; otherwise the blocking text is cleared and a quit
		// popup is shown.
		if (www.isDone) {
			if (www.error == null) {
				string purchaseGameItem = www.data;
				
				Parser (purchaseGameItem);
			} else {
				csBlocknText.BlocknTextDelete ();
				Debug.Log ("ERROR: " + www.error);
				CsTextPopup csTextPopup	= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
				csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton");
			}
		}
	}
	
	public void Parser (string jsonString) {
		// The reply key is the first six characters of requestcode, then REPLY_SALT, then the last
		// six characters, so it only matches the request sent by Work.
		csGlobalData.globalData.sk		= csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6, 6);
		string decData			= AESHelper.decrypt (jsonString, csGlobalData.globalData.sk);
		JSONNode responseDataN			= JSON.Parse (decData);
		serverStatus			= responseDataN["serverStatus"]; 
		serverRequestCode		= responseDataN["requestCode"];
		
		Debug.Log ("PurchaseGameItem Parser : " + decData);
		
		if (serverStatus.Equals ("ATS0000")) {
			csMenuSoundSE.Success ();

			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();		
			csTextPopup.ActivePointNotification_Popup(responseDataN["activePointType"], responseDataN["activePointCount"]);
			
			csInGamePlayerData.classPlayer.usergold			= responseDataN["userGold"].AsInt;
			csInGamePlayerData.classPlayer.useractivepoint	= responseDataN["userActivePoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivecount	= responseDataN["userActiveCount"].AsInt;
			load				= true;
			// selectItem is replaced by the itemCode in the reply, and that value drives the
			// inventory lookup and the booster choice below.
			gameStartManager.selectItem	= responseDataN["itemCode"];
			
			bool isExistItem = false;
			// Linear search by itemcode. An existing entry always gains exactly one, whatever the
			// reply's itemCount says. A new entry takes its count from itemCount.
			for(int i = 0; i < csInGamePlayerData.classPlayerItem.Count; i++)
			{
				if(csInGamePlayerData.classPlayerItem[i].itemcode == gameStartManager.selectItem)
				{
					csInGamePlayerData.classPlayerItem[i].itemcount++;
					isExistItem = true;
					break;
				}
			}
			if(!isExistItem)
			{
				ClassPlayerItem playerItem	= new ClassPlayerItem();
				playerItem.itemcode				= responseDataN["itemCode"];
				playerItem.itemcount			= responseDataN["itemCount"].AsInt;
				csInGamePlayerData.classPlayerItem.Add(playerItem);
			}
			// DA000 sets boostitem to 0 and calls SettingBooster, and DB000 sets it to 1 and calls
			// SettingEMP. Any other code leaves boostitem unchanged.
			if(gameStartManager.selectItem == "DA000")
			{
				csInGamePlayerData.classPlayer.boostitem		= 0;
				gameStartManager.SettingBooster();
			}
			else if(gameStartManager.selectItem == "DB000")
			{
				csInGamePlayerData.classPlayer.boostitem		= 1;
				gameStartManager.SettingEMP();
			}

			csBlocknText.BlocknTextDelete ();
		} else if (serverStatus.Equals ("ATS0001")) {
			csMenuSoundSE.Fail ();

			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			
			csBlocknText.BlocknTextDelete ();

			csTextPopup.Popup("金币不足。充值金币吗？", "CsGoldPurchasePopupOpen", true);
		} else {
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			
			csBlocknText.BlocknTextDelete ();

			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton");
		}
		csGlobalData.globalData.seq++;
		// Rebuilds sk from the first six characters of the server's requestCode, then temp, then
		// its last six characters. A requestCode that is null or shorter than six characters makes
		// this throw.
		csGlobalData.globalData.sk 	= serverRequestCode.Substring (0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring (serverRequestCode.Length - 6, 6);
	}
}
