/*
 * Selects the fourth item slot on click. item4's SelectCover is shown, the other seven are hidden,
 * and GameStartManager receives index 3 with code DD000, using references Start finds by name.
 */
using UnityEngine;

public class UIShieldUpButton : MonoBehaviour {
	private CsLoadingTableItem csLoadingTableItem;
	private CsInGamePlayerData csInGamePlayerData;
	private GameStartManager gameStartManager;
	// Use this for initialization
	void Start () {
	
		csLoadingTableItem = GameObject.Find ("TableData").GetComponent <CsLoadingTableItem>();
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		gameStartManager=GameObject.Find("GameStartManager").GetComponent<GameStartManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonClick(){
		gameStartManager.item2.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item1.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item3.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item4.transform.FindChild("SelectCover").gameObject.SetActive(true);
		gameStartManager.item5.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item6.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item7.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item8.transform.FindChild("SelectCover").gameObject.SetActive(false);
		// itemnum 3 is item4 in zero-based form. Because every cover is set explicitly, the result
		// does not depend on which slot was selected before.
		gameStartManager.itemnum=3;
		gameStartManager.selectItem="DD000";
	}
}
