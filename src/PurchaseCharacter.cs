/*
 * Buys the robot character chosen in classPlayer.selectingChar and makes it the player's main
 * character. Work maps selectingChar to a character code, posts the encrypted request to
 * Character/PurchaseCharacter and passes the reply to Parser. Parser decrypts the reply with a key
 * from the stored request code and branches on the AMS status. On success it updates the purchase
 * list, the money points and the current character, refreshes the garage, saves user data and
 * shows a popup naming the robot. This class encrypts with whatever uk already holds and builds
 * the next sk differently from the other request classes.
 */
using UnityEngine;
using System.Collections;

using JsonFx;
using SimpleJSON;
using System;
using System.Text;

/// <summary>
/// JSON request body. chaCode is one of A0000 to D0000, and purchaseKey is the request code
/// followed by that code.
/// </summary>
public class REQ_PurchaseCharacter
{
	public string clientStatus;
	public string requestDate;
	public string requestCode;
	public long userId;
	public string chaCode;
	public string purchaseKey;
}


public class PurchaseCharacter : MonoBehaviour
{
	CsBlocknText			csBlocknText;
	CsMenuSoundSE			csMenuSoundSE;
	CsInGamePlayerData		csInGamePlayerData;
	CsGlobalData			csGlobalData;
	GarageManager			garageManager;
	
	bool					load;
	string					serverStatus;
	string					serverRequestCode;
	/// <summary>
	/// The character code Work sends, kept so Parser can find or create the matching purchase
	/// entry.
	/// </summary>
	string strReqChaCode;
	
	// Use this for initialization
	void Start ()
	{
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		
		
		garageManager = gameObject.GetComponent<GarageManager>();
		
		load = false;
	}
	
	public bool GetIsLoad()
	{
		return load;
	}
	
	public IEnumerator Work()
	{
		csBlocknText.BlocknText("正在购买机器人", true, false);
		
		{
			csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
			REQ_PurchaseCharacter req = new REQ_PurchaseCharacter();
			req.clientStatus = "AMC0000";
			req.requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss");
			req.requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");;
			req.userId = csGlobalData.globalData.UserId;
			// selectingChar values 0 to 3 map to A0000 to D0000. Any other value leaves chaCode
			// null, and purchaseKey is then just the request code.
			if(csInGamePlayerData.classPlayer.selectingChar == 0){
				req.chaCode = "A0000";
			}
			else if(csInGamePlayerData.classPlayer.selectingChar == 1){
				req.chaCode = "B0000";
			}
			else if(csInGamePlayerData.classPlayer.selectingChar == 2){
				req.chaCode = "C0000";
			}
			else if(csInGamePlayerData.classPlayer.selectingChar == 3){
				req.chaCode = "D0000";
			}
			strReqChaCode = req.chaCode;
			
			req.purchaseKey = req.requestCode + req.chaCode;
		
			StringBuilder output = new StringBuilder();
			JsonWriterSettings setting = new JsonWriterSettings();
			JsonWriter write = new JsonWriter(output, setting);
			write.Write(req);
			
			string message = write.TextWriter.ToString();
			// uk is not reset here, so it must already hold the key set by an earlier request.
			string data = AESHelper.encrypt(message, csGlobalData.globalData.uk);
			
			WWWForm form = new WWWForm();
			form.AddField("data", data);
			
			StringBuilder sb = new StringBuilder();
			sb.Append(DefineString.URL_SERVER);
			sb.Append("Character/PurchaseCharacter");
			string http = sb.ToString();
			WWW www = new WWW(http, form);
			
			yield return www;
			while(!www.isDone) {
				yield return www;
			}
			if(www.isDone) 
			{
				if(www.error == null) 
				{
					string purchaseCharacter = www.data;
					Parser(purchaseCharacter);
					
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
	
	public void Parser(string jsonString){
		string str = jsonString;
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0,6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length-6,6);
		string decryptString = AESHelper.decrypt(str,csGlobalData.globalData.sk);
		                             
		JSONNode obj = JSON.Parse(decryptString);
		
		serverStatus = obj["serverStatus"];
		serverRequestCode = obj["requestCode"];
		
		if(serverStatus.Equals("AMS0000")){
			
			// An existing entry for this code is reused; otherwise a new one is added. Either way
			// it is reset to level 1 with 0 experience, so a repeated success never creates a
			// duplicate entry.
			PurchaseChaInfo purChablahb = csInGamePlayerData.playerInfo.listPurchaseChaCode.Find((rhs)=>{return rhs.ChaCode.Equals(strReqChaCode);});
			if(purChablahb == null)
			{
				purChablahb = new PurchaseChaInfo();
				csInGamePlayerData.playerInfo.listPurchaseChaCode.Add(purChablahb);
			}
			purChablahb.ChaCode = strReqChaCode;
			purChablahb.ChaLevel = 1;
			purChablahb.ChaExp = 0;
			
			csInGamePlayerData.classPlayer.usermoneypoint = obj["userMoneyPoint"].AsInt;
			
			// currentChar is set to selectingChar, so the bought character is already active when
			// the garage refreshes.
			csInGamePlayerData.classPlayer.currentChar = csInGamePlayerData.classPlayer.selectingChar;
			
			csInGamePlayerData.classPlayer.mainchacode = strReqChaCode;
			
			garageManager.CharacterCon();
			
			csMenuSoundSE.PartsOn();
			
			string tnpm = string.Empty;
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			// The popup name uses the same 0-to-3 mapping as chaCode; any other value leaves the
			// name empty.
			if(csInGamePlayerData.classPlayer.selectingChar == 0){
				tnpm = "埃利亚斯";
			}
			else if(csInGamePlayerData.classPlayer.selectingChar == 1){
				tnpm = "雷拉";
			}
			else if(csInGamePlayerData.classPlayer.selectingChar == 2){
				tnpm = "万斯";
			}
			else if(csInGamePlayerData.classPlayer.selectingChar == 3){
				tnpm = "诺瓦";
			}
			
			csInGamePlayerData.UpdatePartCode();
			
			GnUnitySingleton<CsUserDataManager>.instance.Save();
			
			csBlocknText.BlocknTextDelete();
			CsTextPopup.Popup(tnpm + string.Format(" 完成机器人购买。\n选择 {0}为进入游戏机器人。", tnpm), "CsPopupCloseButton", false);
			load = true;
		}
		else if(serverStatus.Equals("AMS0001")){
		
			csBlocknText.BlocknTextDelete();
		
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("是重复购买秘钥。", "CsPopupCloseButton", false);
			
		}
		else if(serverStatus.Equals("AMS0002")){
		
			csBlocknText.BlocknTextDelete();
		
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("已购买过的人物。", "CsPopupCloseButton", false);
			
		}
		else if(serverStatus.Equals("AMS0003")){
			csMenuSoundSE.Fail();
			
			csBlocknText.BlocknTextDelete();
		
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("石榴石不足。充值石榴石吗？", "CsGarnetPurchasePopupOpen", true);
			
		}
		else{
			csBlocknText.BlocknTextDelete();
				
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		
		
		csGlobalData.globalData.seq += 1;
		// Here the next sk is characters 2 and 3 of the server's request code, then temp, then the
		// new seq padded to three digits. For example, "AB1200007" with seq 8 gives "12" + temp +
		// "008". serverRequestCode needs at least four characters.
		csGlobalData.globalData.sk = serverRequestCode.Substring(2,2) + csGlobalData.globalData.temp + csGlobalData.globalData.seq.ToString("000");
	}
}
