/*
 * Buys gold for the item code placed on the public itemCode field. Work builds a REQ_PurchaseGold,
 * resets uk to DefineString.UK_KEY, encrypts the JSON and posts it to Shop/PurchaseGold. Parser
 * decrypts the reply with a key derived from the stored requestcode. On success it replaces gold,
 * money point and active point values from the reply and shows completion popups. Other statuses
 * show their own popups or a quit popup, and every branch ends by advancing seq and rebuilding sk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx;
using System.Text;
using SimpleJSON;

/// <summary>
/// Work writes this to JSON with JsonFx, and the field names become the keys.
/// </summary>
public class REQ_PurchaseGold
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string itemCode;
	public string purchaseKey;
}

public class PurchaseGold : MonoBehaviour {
	private CsBlocknText		csBlocknText;
	private CsInGamePlayerData	csInGamePlayerData;
	private CsGlobalData		csGlobalData;
	private CsMenuSoundSE		csMenuSoundSE;
	
	/// <summary>
	/// Set to true only in the AIS0000 branch of Parser.
	/// </summary>
	private bool	load;
	private string	serverStatus;
	private string	serverRequestCode;


	private string	requestCode;
	private string	purchaseKey;
	/// <summary>
	/// The caller must set this before starting Work; it is copied into both the request and its
	/// purchase key.
	/// </summary>
	public	string	itemCode;
		
	void Start () 
	{
		csBlocknText		= GameObject		.Find("Crayg")				.GetComponent<CsBlocknText>();
		csInGamePlayerData	= GameObject		.Find("GlobalData")			.GetComponent<CsInGamePlayerData>();
		csGlobalData		= GameObject		.Find("GlobalData")			.GetComponent<CsGlobalData>();
		csMenuSoundSE		= GameObject		.Find("CCS/SoundManagerSE")	.GetComponent<CsMenuSoundSE>();
		load				= false;
	}
	
	void Update () {
	
	}
	
	public bool GetIsLoad( ) {
		return load;
	}

	public IEnumerator Work() {
		csBlocknText.BlocknText("正在购买金币", false);
		
		// Parser reads this back to derive the reply key, so it must be set before the request
		// goes out.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		
		REQ_PurchaseGold 
			req					= new REQ_PurchaseGold();
		req.clientStatus		= "AIC0000";
		req.requestDate			= DateTime.Now.ToString("yyyyMMddHHmmss");
		req.requestCode			= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		req.userId				= csGlobalData.globalData.UserId;
		req.itemCode			= itemCode;
		// Gives the same string as requestCode plus itemCode, since both prefixes are built from
		// acountKey and seq in the same way.
		req.purchaseKey 		= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000") + itemCode;
		
		StringBuilder output 	= new StringBuilder ();
		JsonWriterSettings setting = new JsonWriterSettings ();
		JsonWriter write 		= new JsonWriter (output, setting);
		write.Write(req);
		
		string message 			= write.TextWriter.ToString ();

		// Overwrites any earlier uk with the fixed key before each request.
		csGlobalData.globalData.uk 	= DefineString.UK_KEY;
		string data				= AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		WWWForm form 			= new WWWForm ();
		form.AddField ("data", data);
		
		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		builder.Append("Shop/PurchaseGold");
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
				string purchaseGold = www.data;
				
				Parser (purchaseGold);
			} else {
				csBlocknText.BlocknTextDelete ();
				Debug.Log ("ERROR: " + www.error);
				CsTextPopup csTextPopup	= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
				csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton");
			}
		}
	}
	
	public void Parser (string jsonString) {
		// The reply key is the first six characters of requestcode, REPLY_SALT, and the last six
		// characters. For example, "ABCDEFGH00042" yields "ABCDEF" + REPLY_SALT + "H00042".
		csGlobalData.globalData.sk		= csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6, 6);
		string decData			= AESHelper.decrypt (jsonString, csGlobalData.globalData.sk);
		JSONNode responseDataN			= JSON.Parse (decData);
		serverStatus			= responseDataN["serverStatus"]; 
		serverRequestCode		= responseDataN["requestCode"];
		
		Debug.Log ("PurchaseGold : " + decData);

		// All four balances are replaced with the server's values, not added to.
		if (serverStatus.Equals ("AIS0000")) {
			csInGamePlayerData.classPlayer.usergold			= responseDataN["userGold"].AsInt;
			csInGamePlayerData.classPlayer.usermoneypoint	= responseDataN["userMoneyPoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivepoint	= responseDataN["userActivePoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivecount	= responseDataN["userActiveCount"].AsInt;
			
			csBlocknText.BlocknTextDelete ();
			
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			// The active point popup appears only when activePointCount is above zero. The
			// completion popup is shown in either case.
			int activepointcount				= responseDataN["activePointCount"].AsInt;
			if(activepointcount > 0)
			{
				csTextPopup.ActivePointNotification_Popup(responseDataN["activePointType"], responseDataN["activePointCount"]);
			}
			csTextPopup.Popup("完成金币购买", "CsPopupCloseButton");
			load = true;
		}else if (serverStatus.Equals ("AIS0001")) {
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			
			csBlocknText.BlocknTextDelete ();
			
			csTextPopup.Popup("已购买的记录。", "CsPopupCloseButton");
		}else if (serverStatus.Equals ("AFS0002")) {
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			
			csBlocknText.BlocknTextDelete ();
			
			csTextPopup.Popup("尚未拥有的道具。", "CsPopupCloseButton");
		}else if (serverStatus.Equals ("AIS0002")) {
			// Plays the fail sound, then shows a popup whose button action is
			// CsGarnetPurchasePopupOpen.
			csMenuSoundSE.Fail ();
			
			CsTextPopup	csTextPopup	= GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			
			csBlocknText.BlocknTextDelete ();
			
			csTextPopup.Popup("石榴石不足。充值石榴石吗？", "CsGarnetPurchasePopupOpen", true);
		} else {
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			
			csBlocknText.BlocknTextDelete ();
			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton");
		}
		// Advances seq and rebuilds sk from the first and last six characters of the server's
		// requestCode around temp. A requestCode shorter than six characters throws here.
		csGlobalData.globalData.seq++;
		csGlobalData.globalData.sk 	= serverRequestCode.Substring (0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring (serverRequestCode.Length - 6, 6);
	}
}
