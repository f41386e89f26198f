/*
 * Each click opens a new garnet purchase popup without closing the current one. When the clicked
 * object is named VIPButton, it also sets globalData.vipbutton to true; this code never clears the
 * flag.
 */
using UnityEngine;

public class CsGarnetPurchaseOpen : MonoBehaviour {
	CsGlobalData csGlobalData;
	GameObject popup;

	void Start() {
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
	}

	void Update() {
	}

	void ButtonClick() {
		popup = Resources.Load("Prefabs/Lobby/GarnetPurchasePopup") as GameObject;
		Instantiate(popup, new Vector3(0.0f, -0.5f, -1.0f), Quaternion.identity);
		
		if(gameObject.name.Equals("VIPButton")) {
			csGlobalData.globalData.vipbutton = true;
		}
	}
}
