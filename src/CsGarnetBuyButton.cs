/*
 * Starts a garnet purchase. The click maps PurchaseMoneyPoint.itemCode to a store product ID,
 * description, price and item ID, plus a pgCode for two of the items. It writes these and player
 * details into globalData.anyi, sets isPayMode, calls anyi.purchase() and closes the popup. All
 * component lookups happen once in Start, on the CCS and GlobalData objects.
 */
using UnityEngine;

public class CsGarnetBuyButton : MonoBehaviour {
	PurchaseMoneyPoint purchaseMoneyPoint;
	CsInGamePlayerData csInGamePlayerData;
	CsGlobalData csGlobalData;
	CreatePayLoad createPayLoad;
	
	void Start() {
		purchaseMoneyPoint = GameObject.Find("CCS").GetComponent<PurchaseMoneyPoint>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		createPayLoad = GameObject.Find("CCS").GetComponent<CreatePayLoad>();
	}
	
	void ButtonClick() {
		Buy();
	}
	
	void Buy() {
		string iap = string.Empty;
		string desc = string.Empty;
		int iPrice = 0;
		int itemId = 0;
		string pgCode = null;
		
		// itemcode is cleared first, so an item code with no matching case leaves it empty. In
		// that case itemId and price stay 0 and desc stays empty, yet purchase() is still called.
		csGlobalData.globalData.itemcode = string.Empty;

		switch(purchaseMoneyPoint.itemCode) {
		case "AA000":
			csGlobalData.globalData.itemcode = "com.evdevan.robosmash_1000010";
			desc = "石榴石20";
			iPrice = 600;
			itemId = 11000;
			// Only AA000 and AB000 set pgCode; for the other codes it stays null, and null is what
			// reaches anyi.pgCode.
			pgCode = "30000853071601";
			break;
		case "AB000":
			csGlobalData.globalData.itemcode = "com.evdevan.robosmash_1000011";
			desc = "石榴石55";
			iPrice = 1500;
			itemId = 12000;
			pgCode = "30000853071602";
			break;
		case "AC000":
			csGlobalData.globalData.itemcode = "com.evdevan.robosmash_1000012";
			desc = "石榴石115";
			iPrice = 2800;
			itemId = 13000;
			break;    	
		case "AD000":
			csGlobalData.globalData.itemcode = "com.evdevan.robosmash_1000013";
			desc = "石榴石360";
			iPrice = 8800;
			itemId = 14000;
			break;
		case "AE000":
			csGlobalData.globalData.itemcode = "com.evdevan.robosmash_1000014";
			desc = "石榴石650";
			iPrice = 13800;
			itemId = 15000;
			break;
		case "AF000":
			csGlobalData.globalData.itemcode = "com.evdevan.robosmash_1000015";
			desc = "石榴石1500";
			iPrice = 26800;
			itemId = 16000;
			break;
		}
		Debug.Log("pgCode : " + pgCode);
		
		csGlobalData.globalData.anyi.itemId = itemId;
		csGlobalData.globalData.anyi.itemName = desc;
		csGlobalData.globalData.anyi.itemPay = iPrice;
		csGlobalData.globalData.anyi.itemContent = desc;
		// currentChar values 0 to 3 map to charCode 10000, 20000, 30000 and 40000. Any other index
		// leaves charCode at its previous value.
		if(csInGamePlayerData.classPlayer.currentChar == 0) {
			csGlobalData.globalData.anyi.charCode = 10000;
		}
		else if(csInGamePlayerData.classPlayer.currentChar == 1) {
			csGlobalData.globalData.anyi.charCode = 20000;
		}
		else if(csInGamePlayerData.classPlayer.currentChar == 2) {
			csGlobalData.globalData.anyi.charCode = 30000;
		}
		else if(csInGamePlayerData.classPlayer.currentChar == 3) {
			csGlobalData.globalData.anyi.charCode = 40000;
		}
		csGlobalData.globalData.anyi.userId = csGlobalData.globalData.uuid;
		// currentChar also indexes the level array, so it must be in range for that array.
		csGlobalData.globalData.anyi.charLevel = csInGamePlayerData.classPlayer.level[csInGamePlayerData.classPlayer.currentChar];
		csGlobalData.globalData.anyi.pgCode = pgCode;
		
		csGlobalData.globalData.isPayMode = true;
		csGlobalData.globalData.anyi.purchase();
		
		Destroy(gameObject.transform.root.gameObject);
	}
}
