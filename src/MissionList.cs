/*
 * Loads the user's mission list. Update starts Work once when the loaded scene is
 * Lobby(GameStart); Work shows blocking text in that scene, stores the request code and posts the
 * AES-encrypted request, and Parser decrypts the reply with a key derived from that code. On
 * success the missions in CsInGamePlayerData are replaced, and the method either moves from the
 * Intro scene to Lobby(Main) or refreshes the MissionManager on this object.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using JsonFx;
using System;
using System.Text;
using SimpleJSON;

public class REQ_MissionList
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
}

public class MissionList : MonoBehaviour
{
	private CsBlocknText			csBlocknText;
	private CsInGamePlayerData		csInGamePlayerData;
	private CsGlobalData			csGlobalData;
	private MissionManager			missionManager;
	
	private bool load;
	private string serverStatus;
	private string serverRequestCode;
	/// <summary>
	/// Cleared when Update starts Work, so reaching the scene triggers the request only once.
	/// </summary>
	public bool oneTimeCheck;

	// Use this for initialization
	void Start ()
	{
		csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText> ();
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData> ();
		missionManager = this.gameObject.GetComponent<MissionManager> ();
		
		oneTimeCheck = true;
		
		load = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.loadedLevelName.Equals ("Lobby(GameStart)") && oneTimeCheck) {
			oneTimeCheck = false;
			StartCoroutine ("Work",true);
		}
	}

	public bool GetIsLoad ()
	{
		return load;
	}
	
	public IEnumerator Work (bool flag)
	{
		if (Application.loadedLevelName.Equals ("Lobby(GameStart)")) {
			// The flag is passed through as both BlocknText options; Update always passes true.
			csBlocknText.BlocknText ("사용자 미션 정보 로드 중입니다", flag, flag);
		}
			
		// Parser reads this to derive the reply key, so it must be written before the request is
		// sent and equal the requestCode field below.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + 
			csGlobalData.globalData.seq.ToString ("00000");

		REQ_MissionList req = new REQ_MissionList {
			clientStatus = "AVC0000",
			requestDate = System.DateTime.Now.ToString ("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString ("00000"),
			userId = csGlobalData.globalData.UserId
		};
		
		StringBuilder output = new StringBuilder ();
		var settings = new JsonWriterSettings { }; 
		var writer = new JsonWriter (output, settings);
		writer.Write (req);

		string message = writer.TextWriter.ToString ();
		Debug.Log("MissionList message : " + message);
		csGlobalData.globalData.uk = DefineString.UK_KEY;

		string data = AESHelper.encrypt (message, csGlobalData.globalData.uk);
		
		WWWForm form = new WWWForm ();
		form.AddField ("data", data);
		
		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		builder.Append ("Mission/MissionList");
		string http = builder.ToString ();
		
		WWW www = new WWW (http, form);
		yield return www;
		
		while (!www.isDone) {
			yield return www;
		}
		
		if (www.isDone) {
			if (www.error == null) {
				string missionList = www.data;
				Parser (missionList);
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
		// Reply key: first six characters of requestcode, the reply salt, then its last six; with
		// account key AB and seq 3 that is AB0000 + salt + B00003.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6, 6);
		string decryptKey = AESHelper.decrypt (temp, csGlobalData.globalData.sk);
		
		JSONNode China = JSON.Parse (decryptKey);
		serverStatus = (string)China ["serverStatus"];
		serverRequestCode = (string)China ["requestCode"];
		if (serverStatus.Equals ("AVS0000")) {
			csInGamePlayerData.classMission.Clear ();
			// Count is re-read on every pass, so the loop covers every entry of the missions array
			// in order.
			for (int i = 0; i < China ["missions"].Count; i++) {
				ClassMission classMission = new ClassMission ();
				
				classMission.missioncode = (string)China ["missions"][i] ["missionCode"];
				classMission.missionslot = (string)China ["missions"][i] ["missionSlot"];
				classMission.isachieve = (int)China ["missions"][i] ["isAchieve"].AsInt;
				classMission.userAchieveCount = (int)China ["missions"][i] ["userAchieveCount"].AsInt;
				
				csInGamePlayerData.classMission.Add (classMission);
				
			}
			
			// Called only after the whole list is rebuilt.
			csInGamePlayerData.UpdateMissionData ();
			load = true;

			csBlocknText.BlocknTextDelete();
			// Only a reply handled in the Intro scene changes scene; in any other scene the
			// mission screen is reinitialised and shown in place.
			if(Application.loadedLevelName.Equals ("Intro"))
			{
				Application.LoadLevel("Lobby(Main)");
			}
			else
			{
				missionManager.Init();
				missionManager.ShowMission();
			}
			
		} else {
			csBlocknText.BlocknTextDelete();
			CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup> ();
			csTextPopup.Popup ("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		// Runs for both statuses, so seq advances and sk is rebuilt from the server's requestCode
		// and temp even after a failure popup.
		csGlobalData.globalData.seq++;
		
		csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp
		+ serverRequestCode.Substring(serverRequestCode.Length-6,6);
		Debug.Log ("csGlobalData.globalData.sk updated");
	}
}
