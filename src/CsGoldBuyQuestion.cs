/*
 * Turns a click on one of six gold packs into a purchase confirmation. The button's GameObject
 * name picks the garnet price, the gold amount and the item code. The code is stored on the
 * PurchaseGold component on "CCS", and the text popup then asks the question with
 * "CsGoldBuyButton" as its confirm handler.
 */
using UnityEngine;

public class CsGoldBuyQuestion : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	PurchaseGold purchaseGold;

	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		purchaseGold = GameObject.Find("CCS").GetComponent<PurchaseGold>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ButtonClick()
	{
		// Any other object name leaves the question empty and leaves itemCode at whatever value it
		// already had.
		string strQ = string.Empty;
		
		switch(this.gameObject.name)
		{
		case "GoldButton1":
			
			strQ = string.Format("用{0}石榴石购买{1}金币吗？",10, 5000);
			purchaseGold.itemCode = "BA000";
			break;
			
		case "GoldButton2":
			
			strQ = string.Format("用{0}石榴石购买{1}金币吗？",30, 16500);
			purchaseGold.itemCode = "BB000";
			break;
			
		case "GoldButton3":
			
			strQ = string.Format("用{0}石榴石购买{1}金币吗？",50, 29900);
			purchaseGold.itemCode = "BC000";
			break;
			
		case "GoldButton4":
			
			strQ = string.Format("用{0}石榴石购买{1}金币吗？",100, 60000);
			purchaseGold.itemCode = "BD000";
			break;
			
		case "GoldButton5":
			
			strQ = string.Format("用{0}石榴石购买{1}金币吗？",260, 170000);
			purchaseGold.itemCode = "BE000";
			break;
			
		case "GoldButton6":
			
			strQ = string.Format("用{0}石榴石购买{1}金币吗？",490, 370000);
			purchaseGold.itemCode = "BF000";
			break;
		}
		
		// itemCode is already set here, so the shared component holds the code of the pack just
		// clicked while the question is shown.
		CsTextPopup textPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		textPopup.Popup (strQ, "CsGoldBuyButton", true);
	}
}
