/*
 * Loads the player's best records from the server once CharacterList reports loaded, or skips the
 * request when CsInGamePlayerData.IsReqServerData is false. Work builds a request code from the
 * tail of the device uuid, encrypts a REQ_UserRecord as JSON, posts it and passes the reply to
 * Parser. Parser decrypts the reply and copies the record fields into both classPlayerRecord and
 * playerInfo. isCheck is the completion flag for other code to poll, and it becomes true on both
 * paths, even after an unexpected server status.
 */
using UnityEngine;
using System.Collections;
using JsonFx;
using System.IO;
using System.Text;
using JsonFx.Json;
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// JsonFx serializes this object as it is, so the public field names become the JSON keys of the
/// request.
/// </summary>
public class REQ_UserRecord
{
        public string	clientStatus;
        public string	requestDate;			
        public string	requestCode;
        public long		userId;
}

public class UserRecord : MonoBehaviour {
	
	
	CsBlocknText csBlocknText;
	CsInGamePlayerData csInGamePlayerData;
	CsFileReadWrite csFileReadWrite;
	CsOptionSetting csOptionSetting;
	CsGlobalData csGlobalData;
	CheckName csChkName;
	CharacterList characterlist;
	
	string serverStatus;
	string serverRequestCode;
	int	serverUserName;
	
	bool oneTimeCheck;
	
	/// <summary>
	/// Becomes true once per run, either right away when no server data is requested or at the end
	/// of Parser; nothing in this class sets it back to false.
	/// </summary>
	public bool isCheck;
	// Use this for initialization
	void Awake () {
		csBlocknText			= GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csInGamePlayerData		= GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csFileReadWrite			= GameObject.Find("Option").GetComponent<CsFileReadWrite>();
		csOptionSetting			= GameObject.Find("Option").GetComponent<CsOptionSetting>();
		csGlobalData			= GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		csChkName 				= GameObject.Find("Auth").GetComponent<CheckName>();
		characterlist			= GameObject.Find("Auth").GetComponent<CharacterList>();
		
		isCheck					= false;
		
		oneTimeCheck			= true;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(oneTimeCheck && characterlist.GetIsLoad())
		{
			oneTimeCheck = false;
			
			if(csInGamePlayerData.IsReqServerData) {
				StartCoroutine("Work");
			}
			else {
				isCheck = true;
			}

		}
	}
	
	public IEnumerator Work(){

		// Keeps the tail of the uuid, starting at Mathf.Abs(15 - length). A 36-character uuid
		// starts at 21 and keeps its last 15 characters, a 10-character one starts at 5 and keeps
		// 5, and one of 7 or fewer characters throws.
		string subuuid = csGlobalData.globalData.uuid.Substring(Mathf.Abs(15 - csGlobalData.globalData.uuid.Length));
		
		// Unlike the item and purchase requests, this code is built from the uuid tail rather than
		// acountKey, and Parser derives the reply key from it.
		csGlobalData.globalData.requestcode = subuuid + (csGlobalData.globalData.seq).ToString("00000");
		
		
		REQ_UserRecord req = new REQ_UserRecord();
		
		req.clientStatus	= "ACC0000";
		req.requestCode		= csGlobalData.globalData.requestcode;
		req.requestDate		= System.DateTime.Now.ToString ("yyyyMMddHHmmss");
		req.userId			= csGlobalData.globalData.UserId;
		
		StringBuilder output = new StringBuilder ();
        var setting = new JsonWriterSettings(); 
        JsonWriter write = new JsonWriter (output, setting);
        write.Write (req);
        string message = write.TextWriter.ToString ();
	    
	    Debug.Log("UserRecord message : " + message);
	    
		csGlobalData.globalData.uk = DefineString.UK_KEY;

		string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm();
		form.AddField("data", data);

		StringBuilder strBuilder = new StringBuilder ();
		strBuilder.Append(DefineString.URL_SERVER);
		strBuilder.Append("User/UserRecord");
		
		string http = strBuilder.ToString();
		
		WWW www = new WWW(http, form);
	
		yield return www;
		while(!www.isDone){
			yield return www;
		}

		if(www.isDone)
		{
			if(www.error == null)
			{
				string check_uuid = www.data;
				
				Parser(check_uuid);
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
		
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);

		string dec_sk_uuid = AESHelper.decrypt(check_uuid, csGlobalData.globalData.sk);
		
		Debug.Log("Parse UserRecord : " + dec_sk_uuid);
		
		JSONNode jsn_uuid		= JSON.Parse(dec_sk_uuid);
		
		serverStatus			= jsn_uuid["serverStatus"];
	    serverRequestCode		= jsn_uuid["requestCode"];
	    
	    Debug.Log("csGlobalData.globalData.userName : " + csGlobalData.globalData.userName);
	    
		if(serverStatus == "ACS0000") {
			
			csInGamePlayerData.classPlayerRecord.bestscore			= jsn_uuid["score"].AsInt;		   		// 최고 점수
			csInGamePlayerData.classPlayerRecord.bestnormalscore	= jsn_uuid["normalScore"].AsInt;		   		// 최고 일반 점수
			csInGamePlayerData.classPlayerRecord.bestmoveinstance	= jsn_uuid["distance"].AsInt;		// 최고 이동거리
			csInGamePlayerData.classPlayerRecord.bestcombo			= jsn_uuid["combo"].AsInt;				// 최고 콤보
			csInGamePlayerData.classPlayerRecord.bestgetgold		= jsn_uuid["takeGold"].AsInt;				// 최고 획득 골드
			csInGamePlayerData.classPlayerRecord.bestgetexp			= jsn_uuid["takeExp"].AsInt;				// 최고 획득 경험치
			csInGamePlayerData.classPlayerRecord.gameplaycount		= jsn_uuid["gamePlayCount"].AsInt;			// 게임 플레이 카운트
			csInGamePlayerData.classPlayerRecord.totalgetgold		= jsn_uuid["totalTakeGold"].AsInt;			// 총 획득 골드
			csInGamePlayerData.classPlayerRecord.savestage			= jsn_uuid["saveStage"].AsInt;				// 저장전 스테이지
			

			// playerInfo gets the same values under different names: score goes to besttotalscore,
			// normalScore to bestscore and distance to bestrunmeter.
			csInGamePlayerData.playerInfo.bestcombo					= jsn_uuid["combo"].AsInt;	
			csInGamePlayerData.playerInfo.bestrunmeter				= jsn_uuid["distance"].AsInt;	
			csInGamePlayerData.playerInfo.bestgetexp				= jsn_uuid["takeExp"].AsInt;	
			csInGamePlayerData.playerInfo.bestgetgold				= jsn_uuid["takeGold"].AsInt;	
			csInGamePlayerData.playerInfo.besttotalscore			= jsn_uuid["score"].AsInt;	
			csInGamePlayerData.playerInfo.bestscore					= jsn_uuid["normalScore"].AsInt;	
			csInGamePlayerData.playerInfo.gameplaycount				= jsn_uuid["gamePlayCount"].AsInt;	
			csInGamePlayerData.playerInfo.totalgetgold				= jsn_uuid["totalTakeGold"].AsInt;	
			csInGamePlayerData.playerInfo.savestage					= jsn_uuid["saveStage"].AsInt;	

		}
		else {

			// An unexpected status shows a quit popup, but control still reaches the counter
			// update and isCheck below.
			Debug.LogError("serverStatus === " + serverStatus);
			
			csBlocknText.BlocknTextDelete();
			
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		
		

		// Runs for every decrypted reply whatever its status; if the reply's requestCode is
		// shorter than six characters, Substring throws here and isCheck stays false.
		csGlobalData.globalData.seq++;
		csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);

		isCheck = true;
	}
	
	
}
