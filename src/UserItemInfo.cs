/*
 * Fetches the player's item list from the game server once the BaseInfo component on the same
 * object reports loaded, and fills the shared player item list with it. Update starts the Work
 * coroutine only once. Work builds a JSON request, encrypts it, posts it and hands the reply to
 * Parser, which decrypts the reply with a key derived from the stored request code. Both handled
 * reply statuses advance the shared sequence counter, and unless GameStartManager.onlyItemReload
 * is set they go on to start PlayWithFriend.Work, so the two requests run one after the other.
 */
using UnityEngine;
using System.Collections;
using JsonFx;
using System.IO;
using System.Text;
using JsonFx.Json;
using System.Collections.Generic;
using SimpleJSON;


public class UserItemInfo : MonoBehaviour {
	
	CsBlocknText csBlocknText;
	CsLoadingTableItem csLoadingTableItem;
	CsInGamePlayerData csInGamePlayerData;
	CsGlobalData csGlobalData;
	GameStartManager gameStartManager;
	PlayWithFriend playWithFriend;
	
	bool load;
	
	string serverStatus;
	string serverRequestCode;
	
	/// <summary>
	/// Stays true until Update starts Work, so Parser calls ItemLabel only when Work was started by
	/// another caller before Update fired.
	/// </summary>
	bool oneTimeCheck;

	// Use this for initialization
	void Start () {
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csLoadingTableItem = GameObject.Find("TableData").GetComponent<CsLoadingTableItem>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		gameStartManager = gameObject.GetComponent<GameStartManager>();
		playWithFriend = gameObject.GetComponent<PlayWithFriend>();
		
		load = false;
		oneTimeCheck = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(gameObject.GetComponent<BaseInfo>().GetIsLoad() && oneTimeCheck)
		{
			oneTimeCheck = false;
			StartCoroutine("Work");
		}
		
	}
	
	public bool GetIsLoad(){
		return load;
	}
	
	public IEnumerator Work(){
		
		// Kept in shared state because Parser later derives the reply key from it; seq is
		// zero-padded to five digits, so seq 42 gives acountKey followed by 00042, while seq
		// 123456 keeps all six digits.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + (csGlobalData.globalData.seq).ToString("00000");
		
		REQ_UserItemInfo req = new REQ_UserItemInfo();
		
		req.clientStatus	= "ASC0000";
		req.requestDate		= System.DateTime.Now.ToString ("yyyyMMddHHmmss");
		req.requestCode		= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		req.userId			= csGlobalData.globalData.UserId;
				
				
        StringBuilder output = new StringBuilder ();
        var setting = new JsonWriterSettings(); 
        JsonWriter write = new JsonWriter (output, setting);
        write.Write (req);
        string message = write.TextWriter.ToString ();
	    
		csGlobalData.globalData.uk = DefineString.UK_KEY;


		// The request body is encrypted with the constant key from DefineString, while the reply
		// is decrypted with the per-request key that Parser builds.
		string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm();
		form.AddField("data", data);

        StringBuilder strBuilder = new StringBuilder ();
		strBuilder.Append(DefineString.URL_SERVER);
		strBuilder.Append("User/UserItemList");
		
		string http = strBuilder.ToString();
		
		WWW www = new WWW(http, form);
	
		// Suspends the coroutine until the POST finishes; a transport error skips Parser entirely,
		// so load stays false.
		yield return www;
		while(!www.isDone){
			yield return www;
		}

		if(www.isDone)
		{
			if(www.error == null)
			{
				string userItemInfo = www.data;
				
				Parser(userItemInfo);
			}
			else {
				
				csBlocknText.BlocknTextDelete();
				
				Debug.Log("ERROR: " + www.error);
				
				CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
				csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
		}
	}
	
	public void Parser(string jsonString){
		
		string check_uuid = jsonString;

		// The reply key is the first six and last six characters of the stored request code placed
		// around REPLY_SALT; for requestcode ABCDEFGH00042 that is ABCDEF, then the salt, then
		// H00042. A code shorter than six characters makes Substring throw.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);

		string dec_sk_itemlist = AESHelper.decrypt(check_uuid, csGlobalData.globalData.sk);
		
		JSONNode jsn_itemlist		= JSON.Parse(dec_sk_itemlist);
		
		serverStatus		= jsn_itemlist["serverStatus"];
	    serverRequestCode	= jsn_itemlist["requestCode"];
	    
	    Debug.Log("UserItemInfo dec : " + dec_sk_itemlist);
		
		if(serverStatus.Equals("ASS0000")){


			int count = jsn_itemlist["items"].Count;
						
			// Clearing before refilling makes a reload replace the list instead of adding
			// duplicates.
			csInGamePlayerData.classPlayerItem.Clear();

			for(int i=0; i < count; i++) {
				ClassPlayerItem item = new ClassPlayerItem();
				
				item.itemcode	= jsn_itemlist["items"][i]["itemCode"];
				item.itemcount	= jsn_itemlist["items"][i]["itemCount"].AsInt;
				
				csInGamePlayerData.classPlayerItem.Add(item);
				
				
			}
			
			load = true;
			
			// Only boostitem values 0 and 1 set up a booster; any other value leaves the booster
			// untouched.
			if(csInGamePlayerData.classPlayer.boostitem == 0)
			{
				gameStartManager.SettingBooster();
			}
			else if(csInGamePlayerData.classPlayer.boostitem == 1)
			{
				gameStartManager.SettingEMP();
			}
			
			gameStartManager.itemshow = true;

			if(oneTimeCheck)			
			gameStartManager.ItemLabel(csLoadingTableItem.item.item_name[0], csLoadingTableItem.item.tooltip[0], csLoadingTableItem.item.gold_cost[0]);

			// Advances seq so the next request code differs, then stores a key built from the
			// server's echoed request code and globalData.temp in shared state.
			csGlobalData.globalData.seq++;
			csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
			
			// When onlyItemReload is set the call only refreshes items, so the friend request is
			// not started again.
			if(!gameStartManager.onlyItemReload) {
				playWithFriend.StartCoroutine("Work");
			}
		}
		else if(serverStatus.Equals("ASS0001"))
		{
			// This status empties the local item list and hides items but leaves load false,
			// though the exchange still advances seq below.
			csInGamePlayerData.classPlayerItem.Clear();

			gameStartManager.itemshow = false;
			
			if(oneTimeCheck)
			gameStartManager.ItemLabel(csLoadingTableItem.item.item_name[0], csLoadingTableItem.item.tooltip[0], csLoadingTableItem.item.gold_cost[0]);
			
			csGlobalData.globalData.seq++;
			csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
			
			if(!gameStartManager.onlyItemReload) {
				playWithFriend.StartCoroutine("Work");
			}
		}
		else {
			
			csBlocknText.BlocknTextDelete();
			
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
	}
}
