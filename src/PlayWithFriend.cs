/*
 * Asks the server for the NPC opponents that can be played and loads them into GameStartManager.
 * Work, run as a coroutine, builds a request, serializes it with JsonFx, encrypts it and posts it
 * to Npc/PlayWithNpc. A successful reply goes to Parser, which decrypts it with a key rebuilt from
 * the stored request code, reads it with SimpleJSON and switches the friend UI. The request code
 * and sequence counter in CsGlobalData are shared state, so Parser must follow the Work that set
 * that code.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using JsonFx;
using SimpleJSON;

public class PlayWithFriend : MonoBehaviour {

	CsBlocknText			csBlocknText;
	CsInGamePlayerData		csInGamePlayerData;
	CsGlobalData			csGlobalData;
	GameStartManager		gameStartManager;
	
	
	/// <summary>
	/// Set true only when the server answers AUS0000 or AUS0001; a network error or any other
	/// status leaves it false for GetIsLoad.
	/// </summary>
	bool					load;
	string					serverStatus;
	string					serverRequestCode;
	
	// Use this for initialization
	void Start () {
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		
		gameStartManager = gameObject.GetComponent<GameStartManager>();
		
		load = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool GetIsLoad(){
		return load;
	}
	
	public IEnumerator Work(){
		// The request code is the account key followed by seq padded to five digits. For example,
		// key "AB12" with seq 7 gives "AB1200007", and Parser later derives the reply key from
		// this stored copy.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		
		REQ_PlayWithFriend req = new REQ_PlayWithFriend();
		req.clientStatus = "AUC0000";
		req.requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss");
		req.requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		req.userId = csGlobalData.globalData.UserId;
		
		StringBuilder output = new StringBuilder();
		JsonWriterSettings setting = new JsonWriterSettings();
		JsonWriter write = new JsonWriter(output, setting);
		write.Write(req);
		
		
		string message = write.TextWriter.ToString();
		
		Debug.Log("PlayWithFriend Message : " + message);
		
		// uk is reset to the fixed key before each send, so this request never depends on a key
		// left behind by an earlier one.
		csGlobalData.globalData.uk = DefineString.UK_KEY;
		string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		
		
		WWWForm form = new WWWForm();
		form.AddField("data", data);
		
		StringBuilder sb = new StringBuilder();
		sb.Append(DefineString.URL_SERVER);
		sb.Append("Npc/PlayWithNpc");
		string http = sb.ToString();
		WWW www = new WWW(http, form);
		
		yield return www;
		while(!www.isDone) {
			yield return www;
		}
		if(www.isDone) {
			if(www.error == null) {
				string playFriend = www.data;
				Parser(playFriend);
				
			} else {
				csBlocknText.BlocknTextDelete();
				
				Debug.Log("ERROR: " + www.error);
				
				CsTextPopup CsTextPopup =
					GameObject.Find("Crayg").GetComponent<CsTextPopup>();
				CsTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
			
			
			
		}
	}
	
	public void Parser(string jsonString){
		string str = jsonString;
		// The reply key is the first six and last six characters of the request code around
		// REPLY_SALT, so "AB1200007" gives "AB1200" + salt + "200007". Substring throws if the
		// code is shorter than six characters.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0,6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length-6,6);
		string decryptString = AESHelper.decrypt(str,csGlobalData.globalData.sk);
		                             
		JSONNode obj = JSON.Parse(decryptString);
		
		Debug.Log("PlayWithFriend : " + decryptString);
		
		serverStatus = obj["serverStatus"];
		serverRequestCode = obj["requestCode"];
		
		if(serverStatus.Equals("AUS0000")){
			gameStartManager.playFriend.Clear();
			// Each npcNum entry becomes one PlayFriend. An empty array leaves the list empty and
			// shows friendNo instead of friendUI.
			for(int i=0;i<obj["npcNum"].Count;++i){
				PlayFriend playFriend = new PlayFriend();
				playFriend.npcnum = obj["npcNum"][i].AsInt;
				gameStartManager.playFriend.Add(playFriend);
			}
			
			gameStartManager.UpdateNpcCharacter();
			
			bool bHaveCha = obj["npcNum"].Count > 0 ? true : false;
			gameStartManager.friendUI.SetActive(bHaveCha);
			gameStartManager.friendNo.SetActive(!bHaveCha);
				
			Debug.Log("bHaveCha == " + bHaveCha);	
			if(bHaveCha){
				gameStartManager.friendLoad = true;			
				gameStartManager.SettingFriend(0);	
				gameStartManager.PlayFriend(0);
			}
			
			
			load = true;
			csBlocknText.BlocknTextDelete();
		}
		else if(serverStatus.Equals("AUS0001")){
			gameStartManager.playFriend.Clear();
			gameStartManager.friendUI.SetActive(false);
			gameStartManager.friendNo.SetActive(true);
			
			load = true;
			csBlocknText.BlocknTextDelete();
		}
		else{
			csBlocknText.BlocknTextDelete();
				
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		
		
		// Runs for every status, unknown ones included, so the next request gets a new code; sk is
		// then rebuilt from the server's request code and temp.
		csGlobalData.globalData.seq += 1;
		csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length-6,6);
	}
	
}
