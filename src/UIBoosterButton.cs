/*
 * Selects the first item slot in GameStartManager when clicked: its SelectCover is shown and the
 * covers on the other seven slots are hidden, so exactly one cover stays visible. It then records
 * index 0 and the code DA000 and calls SettingBooster, using the references Start finds by name.
 */
using UnityEngine;

public class UIBoosterButton : MonoBehaviour {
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
		gameStartManager.item1.transform.FindChild("SelectCover").gameObject.SetActive(true);
		gameStartManager.item2.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item3.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item4.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item5.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item6.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item7.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item8.transform.FindChild("SelectCover").gameObject.SetActive(false);
		// itemnum is zero-based, one less than the number of the itemN field it marks, so item1
		// maps to 0.
		gameStartManager.itemnum=0;
		gameStartManager.selectItem="DA000";
		gameStartManager.SettingBooster();	
	}
}
