/*
 * Fetches the player's mail list from the server one time, when the component first updates, and
 * fills MailManager with it. Update starts the Work coroutine once, gated by oneTimeCheck. Work
 * shows a blocking message, posts the encrypted request to Post/PostList and passes the reply to
 * Parser. Parser decrypts the reply with a key built from the stored request code, rebuilds
 * MailManager.MyMail, redraws it, and then advances the shared sequence counter.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using SimpleJSON;
using JsonFx;
using System;
using System.Text;

/// <summary>
/// JSON request body: status code, send time as yyyyMMddHHmmss, request code and user id.
/// </summary>
public class REQ_PostList
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
}


public class PostList : MonoBehaviour 
{
	CsBlocknText			csBlocknText;
	MailManager				mailManager;
	CsGlobalData			csGlobalData;
	
	bool					load;
	string					serverStatus;
	string					serverRequestCode;
	
	/// <summary>
	/// True until the first Update, which clears it before starting Work, so the request goes out
	/// only once per component.
	/// </summary>
	bool 					oneTimeCheck;
	
	void Start () 
	{
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		mailManager = GameObject.Find("MailManager").GetComponent<MailManager>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		
		
		load = false;
		oneTimeCheck = true;
		
	}
	
	void Update () 
	{
		if(oneTimeCheck)
		{
			oneTimeCheck = false;
			StartCoroutine("Work");
		}
	}
	
	public bool GetIsLoad()
	{
		return load;
	}
	
	public IEnumerator Work()
	{		
		// The blocking message stays up until one of the result branches calls BlocknTextDelete.
		csBlocknText.BlocknText("正在加载邮件信息。", true, false);
		
		{
			// The stored request code must be set before sending, because Parser rebuilds the
			// reply key from it and not from the reply itself.
			csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
			REQ_PostList req = new REQ_PostList();
			req.clientStatus = "AKC0000";
			req.requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss");
			req.requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
			req.userId = csGlobalData.globalData.UserId;
		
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
			sb.Append("Post/PostList");
			WWW www = new WWW(sb.ToString(), form);
			
			yield return www;
			
			while(!www.isDone) {
				yield return www;
			}
			
			if(www.isDone) 
			{
				if(www.error == null) 
				{
					string postList = www.data;
					Parser(postList);
					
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
		// The reply key uses the same six-plus-salt-plus-six layout, so the request code needs at
		// least six characters.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0,6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length-6,6);
		string decryptString = AESHelper.decrypt(str,csGlobalData.globalData.sk);
		
		JSONNode obj = JSON.Parse(decryptString);		
		serverStatus = obj["serverStatus"];
		serverRequestCode = obj["requestCode"];
		int numberCount = obj["posts"].Count;
		
		if(serverStatus.Equals("AKS0000"))
		{
			// The list is cleared and refilled in server order, so a repeated fetch never appends
			// duplicates.
			mailManager.MyMail.Clear();
			for(int i = 0; i < numberCount; ++i)
			{
				MailClass mailClass = new MailClass();
				mailClass.postnum = obj["posts"][i]["postNum"];
				mailClass.itemtype = obj["posts"][i]["itemType"];
				mailClass.itemcode = obj["posts"][i]["itemCode"];
				mailClass.itemcount = obj["posts"][i]["itemCount"].AsInt;
				string date = obj["posts"][i]["insertDate"];
				// DateTime.Parse throws if insertDate cannot be parsed. Remaining days count down
				// from 7 in whole elapsed days: a post inserted 2 days 20 hours ago gives ts.Days
				// 2 and itemremainday 5, and posts older than 7 days go negative.
				DateTime _FirstDateTime = DateTime.Parse(date);
				TimeSpan ts = DateTime.Now - _FirstDateTime;
				mailClass.itemremainday = 7 - ts.Days;
				mailClass.postcomment = obj["posts"][i]["postComment"];
				
				mailManager.MyMail.Add(mailClass);
				
			}
			
			load = true;
			
			csBlocknText.BlocknTextDelete();
			
			
			
			// The label is hidden before Init and ShowMail redraw the mail list from MyMail.
			mailManager.noMailLabel.SetActive(false);
			mailManager.Init();
			mailManager.ShowMail();
			
		}
		else if(serverStatus.Equals("AKS0001")){
			// AKS0001 shows the no-mail label but leaves MyMail and load unchanged.
			csBlocknText.BlocknTextDelete();
			mailManager.noMailLabel.SetActive(true);
		}
		else
		{
			csBlocknText.BlocknTextDelete();
				
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		
		// Advanced for every status, because the next request code and sk both depend on it.
		csGlobalData.globalData.seq += 1;
		csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length-6,6);
	}
	
}
