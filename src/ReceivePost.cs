/*
 * Sends a receive-mail request and applies the server's reply to the player data and the mail
 * list. Work encrypts a REQ_ReceivePost that carries postnum and posts it. Parser decrypts the
 * reply with a key derived from the shared requestcode and branches on serverStatus. Like the
 * other requests, every decoded reply advances the shared seq and rebuilds sk.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using SimpleJSON;
using JsonFx;
using System;
using System.Text;

/// <summary>
/// JsonFx writes these public fields. postnum is sent as a string.
/// </summary>
public class REQ_ReceivePost
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string postnum;
}

/// <summary>
/// Receives one mail (postnum = the row's name, the postNum PostList gave) or all of them (postnum
/// "0"), as PostList asks for the list. The reply's wallet and mail count replace the player's; the
/// receive button has already removed its own row, receiving all removes every row.
/// </summary>
public class ReceivePost : MonoBehaviour 
{
	CsBlocknText			csBlocknText;
	MailManager				mailManager;
	CsInGamePlayerData		csInGamePlayerData;
	CsGlobalData			csGlobalData;
	
	string					serverStatus;
	string					serverRequestCode;
	
	/// <summary>
	/// This is set before Work. The value "0" selects the receive-all path in Parser.
	/// </summary>
	public string			postnum;
	
	void Start () 
	{
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		mailManager = GameObject.Find("MailManager").GetComponent<MailManager>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
	}
	
	/// <summary>
	/// Work must run after Start. A transport error shows a popup with the quit button and skips
	/// Parser, so seq does not advance.
	/// </summary>
	public IEnumerator Work()
	{		
		csBlocknText.BlocknText("正在接收邮件。", true, false);
		
		{
			// Parser reads this shared code back to derive the reply key, so it must be set before
			// the post.
			csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
			REQ_ReceivePost req = new REQ_ReceivePost();
			req.clientStatus = "AKC3000";
			req.requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss");
			req.requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
			req.userId = csGlobalData.globalData.UserId;
			req.postnum = postnum;
		
			StringBuilder output = new StringBuilder();
			JsonWriterSettings setting = new JsonWriterSettings();
			JsonWriter write = new JsonWriter(output, setting);
			write.Write(req);
		
			string message = write.TextWriter.ToString();
			
			csGlobalData.globalData.uk = DefineString.UK_KEY;
			string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
			
			WWWForm form = new WWWForm();
			form.AddField("data", data);
			
			StringBuilder sb = new StringBuilder();
			sb.Append(DefineString.URL_SERVER);
			sb.Append(DefineString.URL_RECEIVE_POST);
			WWW www = new WWW(sb.ToString(), form);
			
			yield return www;
			
			while(!www.isDone) {
				yield return www;
			}
			
			if(www.isDone) 
			{
				if(www.error == null) 
				{
					string receivePost = www.data;
					Parser(receivePost);
					
				} else {
					csBlocknText.BlocknTextDelete();
		
					Debug.Log("ERROR: " + www.error);
					
					CsTextPopup CsTextPopup =
						GameObject.Find("Crayg").GetComponent<CsTextPopup>();
					CsTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
				}
			}
		}
	}
	
	public void Parser(string jsonString)
	{
		string str = jsonString;
		// Key example: requestcode "abcdefgh00012" gives "abcdef" + REPLY_SALT + "h00012".
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0,6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length-6,6);
		string decryptString = AESHelper.decrypt(str,csGlobalData.globalData.sk);
		
		JSONNode obj = JSON.Parse(decryptString);		
		serverStatus = obj["serverStatus"];
		serverRequestCode = obj["requestCode"];
		
		// On AKS3000, four values are replaced with the server's, including postcount.
		if(serverStatus.Equals("AKS3000"))
		{
			csInGamePlayerData.classPlayer.usermoneypoint = obj["userMoneyPoint"].AsInt;
			csInGamePlayerData.classPlayer.usergold = obj["userGold"].AsInt;
			csInGamePlayerData.classPlayer.userplaypoint = obj["userPlayPoint"].AsInt;
			csInGamePlayerData.classPlayer.postcount = obj["postCount"].AsInt;
			
			// Receiving all destroys every non-null object in mail and empties MyMail. Receiving a
			// single mail leaves the list untouched here.
			if(postnum.Equals("0"))
			{
				for(int i = 0; i < mailManager.mail.Length; ++i)
				{
					if(mailManager.mail[i] != null)
						Destroy(mailManager.mail[i]);
				}
				mailManager.MyMail.Clear();
			}
			
			csBlocknText.BlocknTextDelete();
			
			// The no-mail label is shown only when the server's postCount is zero or less; it is
			// never hidden here.
			if(csInGamePlayerData.classPlayer.postcount <= 0)
			{
				mailManager.noMailLabel.SetActive(true);
			}
		}
		else if(serverStatus.Equals("AKS3001")){
			// AKS3001 only removes the blocking text and shows a popup with the close button.
			csBlocknText.BlocknTextDelete();
			
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("无收取的邮件。", "CsPopupCloseButton", false);
		}
		else
		{
			csBlocknText.BlocknTextDelete();
				
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		
		// seq advances after every status, and sk takes the server requestCode's first and last
		// six characters around temp.
		csGlobalData.globalData.seq += 1;
		csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length-6,6);
	}
	
}
