/*
 * Runs one part gacha purchase as a coroutine. Work builds a REQ_PurchaseGacha for the selected
 * character, writes it to JSON with JsonFx, encrypts it with the current uk key and posts it as
 * the form field "data" to Gacha/PurchaseGacha. Parser derives the reply key from the requestcode
 * that Work stored in globalData, then decrypts the reply and parses it with SimpleJSON. It
 * branches on serverStatus to add a part or raise its level, update balances, play the gacha
 * animation or show a popup. Most paths end by advancing the shared seq counter and rebuilding sk,
 * so two overlapping calls would overwrite each other's requestcode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using JsonFx;
using System.Text;
using SimpleJSON;

// 부품
public class PurchaseGacha : MonoBehaviour {
	private CsBlocknText		csBlocknText;
	private CsInGamePlayerData	csInGamePlayerData;
	private CsGlobalData		csGlobalData;
	private CsMenuSoundSE		csMenuSoundSE;

	/// <summary>
	/// Set to true only by the ARS0001 branch of Parser, and read through GetIsLoad.
	/// </summary>
	private bool	load;
	private string	serverStatus;
	private string	serverRequestCode;

	/// <summary>
	/// Kept from Work so that Parser can derive the same item code and choose the type "A" or "B"
	/// popups.
	/// </summary>
	private string	purchaseType;

	/// <summary>
	/// Work and Parser use these cached components without null checks, so Start must run before
	/// either is called.
	/// </summary>
	void Start () 
	{
		csBlocknText		= GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csInGamePlayerData	= GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData		= GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		csMenuSoundSE		= GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();
		load				= false;
	}

	void Update () {
	
	}

	public bool GetIsLoad( ) {
		return load;
	}
	
	/// <summary>
	/// Type "A" selects EB000, and any other value, not only "B", selects EC000. The coroutine
	/// waits for the WWW post, then hands the body to Parser. On a transport error it clears the
	/// blocking text and shows a quit popup instead.
	/// </summary>
	public IEnumerator Work(string type) {
		csBlocknText.BlocknText("正在进行部件抽奖", true);

		csMenuSoundSE.GachaStart();

		// Stored globally because Parser reads it back. It is acountKey followed by seq padded to
		// at least five digits, so acountKey "ABCDEFGH" with seq 42 gives "ABCDEFGH00042".
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

		REQ_PurchaseGacha req	= new REQ_PurchaseGacha();
		req.clientStatus		= "ARC0000";
		req.requestDate			= DateTime.Now.ToString("yyyyMMddHHmmss");
		req.requestCode			= csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");
		req.userId				= csGlobalData.globalData.UserId;
		// selectingChar must be a valid index into chacode.
		req.chaCode				= csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.selectingChar];
		purchaseType			= type;
		if (purchaseType.Equals("A"))
		{ 
			req.itemCode		= "EB000"; 
		}
		else
		{ 
			req.itemCode		= "EC000"; 
		}
		// Joining the request code and the item code makes the key differ for every seq value and
		// item.
		req.purchaseKey			= req.requestCode + req.itemCode;

		StringBuilder output 	= new StringBuilder ();
		JsonWriterSettings setting = new JsonWriterSettings ();
		JsonWriter write 		= new JsonWriter (output, setting);
		write.Write(req);
		string message 			= write.TextWriter.ToString ();
		
		// Encrypts with whatever uk currently holds; this method does not assign uk before use.
		string data				= AESHelper.encrypt(message, csGlobalData.globalData.uk);
		
		Debug.Log("message === " + message);

		WWWForm form 			= new WWWForm ();
		form.AddField ("data", data);

		StringBuilder builder = new StringBuilder ();
		builder.Append(DefineString.URL_SERVER);
		builder.Append("Gacha/PurchaseGacha");
		string http				= builder.ToString ();
		WWW www					= new WWW (http, form);
		
		yield return www;
		
		while(!www.isDone)
		{
			yield return www;
		}

		if (www.isDone) {
			if (www.error == null) {
				string purchaseGacha = www.data;
				
				Parser (purchaseGacha);
			} else {
				csBlocknText.BlocknTextDelete ();
				Debug.Log ("ERROR: " + www.error);
				CsTextPopup csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
				csTextPopup.Popup("通信有误。\n请关闭游戏后重新开始。", "CsGameQuitButton");
			}
		}
	}
	
	/// <summary>
	/// Depends on the requestcode that Work stored for this same request.
	/// </summary>
	public void Parser (string jsonString) {
		// The reply key is the first six characters of requestcode, then REPLY_SALT, then the last
		// six characters. "ABCDEFGH00042" gives "ABCDEF" + REPLY_SALT + "H00042". A requestcode
		// shorter than six characters makes Substring throw.
		csGlobalData.globalData.sk		= csGlobalData.globalData.requestcode.Substring (0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring (csGlobalData.globalData.requestcode.Length - 6, 6);
		string decData					= AESHelper.decrypt (jsonString, csGlobalData.globalData.sk);
		JSONNode responseDataN			= JSON.Parse (decData);
		serverStatus					= responseDataN["serverStatus"]; 
		serverRequestCode				= responseDataN["requestCode"];
	
		bool isReopen					= false;

		GameObject ShopManagerObj		= GameObject.Find("ShopManager");
		CsUIFXManager csUIFXManager		= null;
		if(ShopManagerObj != null)
		{
			csUIFXManager				= ShopManagerObj.GetComponent<CsUIFXManager> ();
		}
		else
		{
			Debug.LogError("GameObject not Found");
		}

		// Uses the same rule as Work: "A" gives EB000 and everything else gives EC000.
		string itemCode					= purchaseType.Equals("A") ? "EB000" : "EC000";

		ShopManager shopManager			= ShopManagerObj.GetComponent<ShopManager>();
		ShopItemClass shopImteInfo		= null;

		// winNum is a one-based index into shopManager.Shop, so winNum 3 reads Shop[2]. At zero or
		// below, shopImteInfo stays null.
		var winNum							= responseDataN["winNum"].AsInt;
		if(winNum > 0)
		{
			shopImteInfo				= shopManager.Shop[winNum - 1];
		}

		// For a new part, the code appends an entry at level 1, replaces the balances with the
		// server's values, plays the animation and saves the user data.
		if (serverStatus.Equals ("ARS0000")) 
		{
			System.Collections.Generic.List<PurchasePartInfo> m_lstMyPurchasedParts	= csInGamePlayerData.playerInfo.listPurchaseInfo;
			PurchasePartInfo ppi		= new PurchasePartInfo();
			ppi.PartCode				= shopImteInfo.partcode;
			ppi.PartLevel				= 1;
			ppi.PartType				= shopImteInfo.parttype;
			m_lstMyPurchasedParts.Add(ppi);
			csInGamePlayerData.classPlayer.usermoneypoint	= responseDataN["userMoneyPoint"].AsInt;
			csInGamePlayerData.classPlayer.usergold 		= responseDataN["userGold"].AsInt;
			
			csBlocknText.BlocknTextDelete ();

			string downPartMsg							= string.Format("[！！抽中新部件]\n\n-抽中部件：{0}-\n恭喜获得新部件.", shopImteInfo.partname);
			if(csUIFXManager != null)
			{
				csUIFXManager.PlayItemGachaAnimation (winNum.ToString(), itemCode, shopImteInfo.partcode, downPartMsg, true);
			}
			isReopen		= true;

			GnUnitySingleton<CsUserDataManager>.instance.Save();
		
		} else if (serverStatus.Equals ("ARS0001")) {
			System.Collections.Generic.List<PurchasePartInfo> m_lstMyPurchasedParts	= csInGamePlayerData.playerInfo.listPurchaseInfo;
			// Looks up the owned part by part code. If none is found, it logs and returns, which
			// also skips the seq increment and the sk rebuild at the end.
			PurchasePartInfo myPart							= m_lstMyPurchasedParts.Find(rhs => rhs.PartCode.Equals(shopImteInfo.partcode));

			if(myPart == null)
			{
				Debug.LogError("Not Found shopImteInfo!! partcode is === " + shopImteInfo.partcode);
				return;
			}
			// Raises the level by one, for example from 2 to 3, before UpdatePartCode runs. The
			// message below shows the new level.
			myPart.PartLevel		= myPart.PartLevel + 1;
			csInGamePlayerData.UpdatePartCode ();
			csInGamePlayerData.classPlayer.usermoneypoint = responseDataN["userMoneyPoint"].AsInt;
			csInGamePlayerData.classPlayer.usergold = responseDataN["userGold"].AsInt;
			load = true;
			
			csBlocknText.BlocknTextDelete ();

			string downPartMsg							= string.Format("[抽中拥有部件]\n\n-抽中部件：{0}Lv。{2}-\n已拥有的部件。强化等级上升啦！", shopImteInfo.partname, (myPart.PartLevel - 1).ToString(), myPart.PartLevel.ToString());
			if(csUIFXManager != null)
			{
				csUIFXManager.PlayItemGachaAnimation (winNum.ToString(), itemCode, shopImteInfo.partcode, downPartMsg, true);
			}
			isReopen		= true;

			GnUnitySingleton<CsUserDataManager>.instance.Save();

		} else if (serverStatus.Equals ("ARS0002")) {
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();

			csBlocknText.BlocknTextDelete ();

			csTextPopup.Popup("是重复购买秘钥。", "CsPopupCloseButton");
		} else if (serverStatus.Equals ("ARS0003")) {
			CsTextPopup			csTextPopup		= GameObject.Find("Crayg").GetComponent<CsTextPopup>();			
			csBlocknText.BlocknTextDelete ();
			csTextPopup.Popup("先购买机器人后进行部件抽奖", "CsPopupCloseButton");
		} else if (serverStatus.Equals ("ARS0004")) {
			// This branch reads the keys in this capitalization, UserMoneyPoint and UserGold, and
			// it does not call Save.
			csInGamePlayerData.classPlayer.usermoneypoint	= responseDataN["UserMoneyPoint"].AsInt;
			csInGamePlayerData.classPlayer.usergold			= responseDataN["UserGold"].AsInt;
			CsTextPopup			csTextPopup					= GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csBlocknText.BlocknTextDelete ();

			string popupMessage								= string.Format("[当选所持部件/不可强化]\n\n- 当选部件: {0} -\n T^T 所持部件已是最高级别。", shopImteInfo.partname);

			if(purchaseType.Equals("A"))
			{
				popupMessage									+= "\n(以邮寄方式派发了特殊选取安慰金！)";
			}
			if(csUIFXManager != null)
			{
				// Passes false as the last argument, while the new-part and level-up branches pass
				// true.
				csUIFXManager.PlayItemGachaAnimation (winNum.ToString(), itemCode, shopImteInfo.partcode, popupMessage, false);
			}

			
			isReopen		= true;
		} else if (serverStatus.Equals ("ARS0005")) {
			csMenuSoundSE.Fail ();

			CsTextPopup	csTextPopup	= GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			
			csBlocknText.BlocknTextDelete ();
			
			// Only types "A" and "B" get a popup; any other type just has its blocking text
			// cleared.
			if(purchaseType.Equals("A"))
			{
				csTextPopup.Popup("石榴石不足。充值石榴石吗？", "CsGarnetPurchasePopupOpen", true);
			}
			else if(purchaseType.Equals("B"))
			{
				csTextPopup.Popup("金币不足。充值金币吗？", "CsGoldPurchasePopupOpen", true);
			}
		
		} else {
			CsTextPopup	csTextPopup	= GameObject.Find("Crayg").GetComponent<CsTextPopup>();	
			
			csBlocknText.BlocknTextDelete ();
			csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton");
		}

		// Advances seq for the next request. sk is then rebuilt from the two characters at index 2
		// of the server's requestCode, then temp, then seq padded to three digits (seq 43 gives
		// "043").
		csGlobalData.globalData.seq++;
		csGlobalData.globalData.sk 	= serverRequestCode.Substring (2, 2) + csGlobalData.globalData.temp + csGlobalData.globalData.seq.ToString("000");
	}
}
