/*
 * Buys play points with the game server and copies the resulting wallet into the player data. Work
 * builds a REQ_PurchasePlayPoint from itemCode and the shared globalData counters, serializes it
 * with JsonFx, encrypts it with UK_KEY and posts it. Parser then decrypts the reply with a key
 * derived from the shared requestcode, updates money and play points on success, and shows a popup
 * for each status. After every decoded reply, seq advances and sk is rebuilt from the server's
 * requestCode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx;
using System.Text;
using SimpleJSON;

/// <summary>
/// Request body. JsonFx writes each public field into the JSON that Work encrypts.
/// </summary>
public class REQ_PurchasePlayPoint
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string itemCode;
	public string purchaseKey;
}

public class PurchasePlayPoint : MonoBehaviour {
	private CsBlocknText		csBlocknText;
	private CsInGamePlayerData	csInGamePlayerData;
	private CsGlobalData		csGlobalData;
	private CsMenuSoundSE		csMenuSoundSE;
	
	private string	serverStatus;
	private string	serverRequestCode;

	/// <summary>
	/// The caller sets this before Work. It is sent as the request's itemCode and is the tail of
	/// purchaseKey.
	/// </summary>
	public	string	itemCode;
		
	void Start () 
	{
		csBlocknText		= GameObject		.Find("Crayg")				.GetComponent<CsBlocknText>();
		csInGamePlayerData	= GameObject		.Find("GlobalData")			.GetComponent<CsInGamePlayerData>();
		csGlobalData		= GameObject		.Find("GlobalData")			.GetComponent<CsGlobalData>();
		csMenuSoundSE		= GameObject		.Find("CCS/SoundManagerSE")	.GetComponent<CsMenuSoundSE>();
	}

	/// <summary>
	/// Work must run after Start. A transport error removes the blocking text and shows a popup
	/// with the quit button, and Parser is not called, so seq stays the same.
	/// </summary>
	public IEnumerator Work() {
		csBlocknText.BlocknText("正在购买魔方", false);
		
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		
		REQ_PurchasePlayPoint 
			req					= new REQ_PurchasePlayPoint();
		req.clientStatus		= "AJC0000";
		req.requestDate			= DateTime.Now.ToString("yyyyMMddHHmmss");
		req.requestCode			= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		req.userId				= csGlobalData.globalData.UserId;
		req.itemCode			= itemCode;
		// This is the same string as requestCode followed by itemCode. With seq 7 and item "c1",
		// the key ends in "00007c1".
		req.purchaseKey 		= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000") + itemCode;
		
		StringBuilder output 	= new StringBuilder ();
		JsonWriterSettings setting = new JsonWriterSettings ();
		JsonWriter write 		= new JsonWriter (output, setting);
		write.Write(req);
		
		string message 			= write.TextWriter.ToString ();

		csGlobalData.globalData.uk 	= DefineString.UK_KEY;
		string data				= AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		WWWForm form 			= new WWWForm ();
		form.AddField ("data", data);
		
		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		builder.Append(DefineString.URL_PURCHASE_PLAY_POINT);
		string http				= builder.ToString ();
		WWW www					= new WWW (http, form);
		
		yield return www;
		
		while(!www.isDone)
		{
			yield return www;
		}
		
		if (www.isDone) {
			if (www.error == null) {
				string purchasePlayPoint = www.data;
				
				Parser (purchasePlayPoint);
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
		// six. It only matches if requestcode still holds this request's code.
		csGlobalData.globalData.sk		= csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6, 6);
		string decData			= AESHelper.decrypt (jsonString, csGlobalData.globalData.sk);
		JSONNode responseDataN			= JSON.Parse (decData);
		serverStatus			= responseDataN["serverStatus"]; 
		serverRequestCode		= responseDataN["requestCode"];
		
		// The whole decrypted reply is logged.
		Debug.Log ("PurchasePlayPoint : " + decData);

		// On AJS0000, money points and play points are replaced with the server's values.
		if (serverStatus.Equals ("AJS0000")) {
			csInGamePlayerData.classPlayer.usermoneypoint	= responseDataN["userMoneyPoint"].AsInt;
			csInGamePlayerData.classPlayer.userplaypoint	= responseDataN["userPlayPoint"].AsInt;
			
			csBlocknText.BlocknTextDelete ();
			
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			csTextPopup.Popup("完成魔方购买", "CsPopupCloseButton");
		}else if (serverStatus.Equals ("AJS0002")) {
			csMenuSoundSE.Fail ();
			
			CsTextPopup	csTextPopup	= GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			
			csBlocknText.BlocknTextDelete ();
			
			csTextPopup.Popup("石榴石不足。充值石榴石吗？", "CsGarnetPurchasePopupOpen", true);
		} else {
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			
			csBlocknText.BlocknTextDelete ();
			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton");
		}
		// seq advances and sk is rebuilt for every status, including errors.
		csGlobalData.globalData.seq++;
		csGlobalData.globalData.sk 	= serverRequestCode.Substring (0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring (serverRequestCode.Length - 6, 6);
	}
}
