/*
 * Buys one robot part from the server and, on success, records it, equips it and refreshes
 * whichever part screens are open. The caller sets the m_str fields and then runs Work as a
 * coroutine. Work builds, encrypts and posts the request and passes the reply to Parser, while a
 * transport error only shows a quit popup. Parser decrypts with a key derived from
 * globalData.requestcode, so Work must have set it, then branches on serverStatus. It shares
 * requestcode, seq, uk and sk in globalData with GameStart and advances seq after each parsed
 * reply.
 */
using UnityEngine;
using System.Collections;

using JsonFx;
using SimpleJSON;
using System;
using System.Text;

public class PurchasePart : MonoBehaviour {

	CsBlocknText			csBlocknText;
	/// <summary>
	/// Assigned only when Parser finds a PartSettingManager object; being a field, it otherwise
	/// keeps the value from an earlier purchase.
	/// </summary>
	CsShowPart				csShowPart;
	CsMenuSoundSE			csMenuSoundSE;
	CsInGamePlayerData		csInGamePlayerData;
	CsGlobalData			csGlobalData;
	
	string					serverStatus;
	string					serverRequestCode;
	
	/// <summary>
	/// Copy of the request's purchaseType, which Parser reads to choose the shortage popup.
	/// </summary>
	string 					purchaseType;
	
	/// <summary>
	/// Set by the caller before Work runs; these fields fill the request and tell Parser which
	/// part, type, name and character to update.
	/// </summary>
	[HideInInspector]
	public string m_strPartType;
	[HideInInspector]
	public string m_strPartcode;
	[HideInInspector]
	public string m_strPurchaseType;
	[HideInInspector]
	public string m_strPartName;
	[HideInInspector]
	public string m_strChaCode;
	
	// Use this for initialization
	void Start () {
		
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();
	}
	
	public IEnumerator Work()
	{
		csBlocknText.BlocknText(DefineString.BUYING_PARTS, true, false);
		
		{
			// Same request-code scheme as GameStart: acountKey followed by seq in five digits,
			// stored globally because Parser derives the reply key from it.
			csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
			REQ_PurchasePart req = new REQ_PurchasePart();
			req.clientStatus = "ANC0000";
			req.requestDate = System.DateTime.Now.ToString("yyyyMMddHHmmss");
			req.requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
			req.userId = csGlobalData.globalData.UserId;
			req.partType = m_strPartType;
			req.partCode = m_strPartcode;
			// purchaseKey is the request code followed by the part code, so "ab00042" and "XA01"
			// give "ab00042XA01"; each new seq yields a new key.
			req.purchaseKey = req.requestCode + req.partCode;
			req.purchaseType = m_strPurchaseType;
		
			purchaseType = req.purchaseType;
			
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
			// The encrypted JSON goes as form field "data" to URL_SERVER followed by
			// URL_PURCHASE_PART.
			sb.Append(DefineString.URL_PURCHASE_PART);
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
					string purchasePart = www.data;
					Parser(purchasePart);
					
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
		// Reply key: the first six characters of requestcode, REPLY_SALT, then its last six
		// characters; requestcode must be at least six characters long.
		csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0,6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length-6,6);
		string decryptString = AESHelper.decrypt(str,csGlobalData.globalData.sk);
		
		JSONNode obj = JSON.Parse(decryptString);
		
		serverStatus = obj["serverStatus"];
		serverRequestCode = obj["requestCode"];
		
		// ANS0000 is success. ANS0001 and ANS0002 show a popup with CsPopupCloseButton, ANS0003
		// plays the fail sound and offers a top-up, and any other status shows a popup with
		// CsGameQuitButton.
		if(serverStatus.Equals("ANS0000")){
			
			// The bought part is recorded with its code and type at level 1.
			PurchasePartInfo purchasePartInfo = new PurchasePartInfo();
			purchasePartInfo.PartCode = m_strPartcode;
			purchasePartInfo.PartLevel = 1;
			purchasePartInfo.PartType = m_strPartType;
			csInGamePlayerData.playerInfo.listPurchaseInfo.Add(purchasePartInfo);
			
			// 산 부품을 그 캐릭터에 장착
			int chacodeIndex = 0;
			// chacodeIndex stays 0 when no code matches m_strChaCode, so slot 0 then receives the
			// part.
			for(int j = 0; j < csInGamePlayerData.classPlayer.chacode.Length; ++j)
			{
				if(csInGamePlayerData.classPlayer.chacode[j].Equals(m_strChaCode))
				{
					chacodeIndex = j;
					break;
				}
			}
			
			// Part types A to F each map to one equipment array at that slot; any other type
			// writes nothing here, though the part is still recorded above.
			switch(m_strPartType)
			{
			case "A" : csInGamePlayerData.classPlayer.weapon[chacodeIndex] = m_strPartcode; break;
			case "B" : csInGamePlayerData.classPlayer.gun[chacodeIndex] = m_strPartcode; break;
			case "C" : csInGamePlayerData.classPlayer.head[chacodeIndex] = m_strPartcode; break;
			case "D" : csInGamePlayerData.classPlayer.body[chacodeIndex] = m_strPartcode; break;
			case "E" : csInGamePlayerData.classPlayer.arms[chacodeIndex] = m_strPartcode; break;
			case "F" : csInGamePlayerData.classPlayer.legs[chacodeIndex] = m_strPartcode; break;
			}
			csInGamePlayerData.UpdatePartCode();
			
			
			GameObject obj2 = GameObject.Find("PartSettingManager");
			if(obj2) {
				csShowPart = obj2.GetComponent<CsShowPart>();
			}
			
			// The preview is rebuilt only for the character on show.
			if(csShowPart != null && csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.iShowChaIndex].Equals(m_strChaCode))
			{
				csShowPart.SetPartList(m_strChaCode, m_strPartType);
			
				for(int n = 0; n < csShowPart.PI.Count; ++n)
				{
					PartItemClass part = csShowPart.PI[n];
				
					// The second character of a part code is its type, so "XA01" gives "A". Only
					// parts of the bought type change: the bought one is selected and the others
					// of that type are cleared.
					string type = part.partcode.Substring(1,1);
					if(type.Equals(m_strPartType))
					{
						if(part.partcode.Equals(m_strPartcode))
						{
							part.isSelect = 1;
						}
						else
						{
							part.isSelect = 0;
						}
					}
				
				}
				
				PartSettingManager partSettingManager = 
					obj2.GetComponent<PartSettingManager>();
				// The old preview object is deleted only if one exists; then oneTimeCheck is set
				// and the preview is rebuilt.
				if(csShowPart.partObject != null){
					csShowPart.PartDelete();
				}
				partSettingManager.type = m_strPartType;
				csShowPart.oneTimeCheck = true;
				csShowPart.PartShow(true);
		
				if(partSettingManager != null){
					partSettingManager.ButtonLoad();
				}
				else{
					Debug.LogError("partSettingManager is null");
				}
			}
			
			GameObject pbmanager = GameObject.Find("PartsPopup");
			if(pbmanager != null)
			{
				PartsBookManager partsbookmanager = pbmanager.GetComponent<PartsBookManager>();
		
				// Unlike the preview list, every parts-book entry is compared by code whatever its
				// type, so only entries equal to m_strPartcode end up selected.
				foreach(PartBookClass pi in partsbookmanager.PB)
				{
					if(pi.partcode.Equals(m_strPartcode))
					{
						pi.IsSelect = 1;
					}
					else
					{
						pi.IsSelect = 0;
					}
				}
		
				partsbookmanager.SelectMyParts();
				if(partsbookmanager.changepartsimg != null){
					partsbookmanager.changepartsimg.ChangePartsText();
				}
			
				// The detail popup is found by its instantiated name and refreshed only while it
				// exists.
				GameObject partsdetailObj = GameObject.Find("PartsDetailPopup(Clone)");
				if(partsdetailObj != null)
				{
					CsDetail csDetail = partsdetailObj.GetComponent<CsDetail>();
					if(csDetail != null){
						csDetail.PartsDetail();
					}
					else{
						Debug.LogError("cs null!!");
					}
				}
			}
			
			GnUnitySingleton<CsUserDataManager>.instance.Save();
			
			csMenuSoundSE.Success();
			
			
			// The wallet is set to the totals in the reply, not reduced locally.
			csInGamePlayerData.classPlayer.usermoneypoint = obj["userMoneyPoint"].AsInt;
			csInGamePlayerData.classPlayer.usergold = obj["userGold"].AsInt;
			
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csBlocknText.BlocknTextDelete();
			CsTextPopup.Popup(m_strPartName + DefineString.BUY_SUCCESS_MSG, "CsCallPartButton", false);
			
		}
		else if(serverStatus.Equals("ANS0001")){
		
			csBlocknText.BlocknTextDelete();
		
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("是重复购买秘钥。", "CsPopupCloseButton", false);
			
		}
		else if(serverStatus.Equals("ANS0002")){
		
			csBlocknText.BlocknTextDelete();
		
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("已购买过的装备。", "CsPopupCloseButton", false);
			
		}
		else if(serverStatus.Equals("ANS0003")){
			csMenuSoundSE.Fail();
			
			csBlocknText.BlocknTextDelete();
		
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			// purchaseType "A" opens the garnet top-up offer and "B" the gold one; for any other
			// type the blocking text is removed and no popup appears.
			if(purchaseType.Equals("A"))
			{
				CsTextPopup.Popup("石榴石不足。充值石榴石吗？", "CsGarnetPurchasePopupOpen", true);
			}
			else if(purchaseType.Equals("B"))
			{
				CsTextPopup.Popup("金币不足。充值金币吗？", "CsGoldPurchasePopupOpen", true);
			}
			
		}
		else{
			csBlocknText.BlocknTextDelete();
				
			CsTextPopup CsTextPopup =
				GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			CsTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		
		// As in GameStart, seq advances and sk is rebuilt for every parsed reply, whatever the
		// status.
		csGlobalData.globalData.seq += 1;
		csGlobalData.globalData.sk = serverRequestCode.Substring(0,6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length-6,6);
	}
}
