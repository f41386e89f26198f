/*
 * Confirmation step for buying cubes with garnets: on click it picks a price, cube count and item
 * code from this button object's own name, stores the item code on the PurchasePlayPoint of the
 * CCS object, and opens a text popup on the Crayg object asking the player to confirm.
 */
using UnityEngine;

public class CsCubeBuyQuestion : MonoBehaviour {
	private CsInGamePlayerData csInGamePlayerData;
	private PurchasePlayPoint purchasePlayPoint;
	void Start() {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		purchasePlayPoint = GameObject.Find("CCS").GetComponent<PurchasePlayPoint>();
	}

	void Update() {

	}
	private void ButtonClick() {
		string strInformation = string.Empty;
		
		// An unlisted name leaves the message empty and the item code unchanged, yet the popup
		// still opens.
		switch(gameObject.name) {
		case "CubeButton1":
			// {0} is the garnet price and {1} the cube count, so CubeButton2 offers 11 cubes for
			// 10 garnets.
			strInformation = string.Format("用{0}石榴石购买{1}个魔方吗？", 5, 5);
			purchasePlayPoint.itemCode = "CA000";
			break;
		case "CubeButton2":
			strInformation = string.Format("用{0}石榴石购买{1}个魔方吗？", 10, 11);
			purchasePlayPoint.itemCode = "CB000";
			break;
		case "CubeButton3":
			strInformation = string.Format("用{0}石榴石购买{1}个魔方吗？", 30, 33);
			purchasePlayPoint.itemCode = "CC000";
			break;
		case "CubeButton4":
			strInformation = string.Format("用{0}石榴石购买{1}个魔方吗？", 50, 60);
			purchasePlayPoint.itemCode = "CD000";
			break;
		case "CubeButton5":
			strInformation = string.Format("用{0}石榴石购买{1}个魔方吗？", 100, 130);
			purchasePlayPoint.itemCode = "CE000";
			break;
		case "CubeButton6":
			strInformation = string.Format("用{0}石榴石购买{1}个魔方吗？", 150, 250);
			purchasePlayPoint.itemCode = "CF000";
			break;
		}

		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup(strInformation, "CsCubeBuyButton", true);
	}
}
