/*
 * Selects the second item slot in GameStartManager on click. item2's SelectCover is shown, the
 * other seven are hidden, index 1 and code DB000 are stored, and SettingEMP is called last, after
 * the selection fields are set.
 */
using UnityEngine;

public class UIEMPShockButton : MonoBehaviour {
	private CsLoadingTableItem csLoadingTableItem;
	private CsInGamePlayerData csInGamePlayerData;
	private GameStartManager gameStartManager;
	// Use this for initialization
	void Start () {
	
		// All three references come from scene lookups by object name, so ButtonClick depends on
		// Start having run first.
		csLoadingTableItem = GameObject.Find ("TableData").GetComponent <CsLoadingTableItem>();
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		gameStartManager=GameObject.Find("GameStartManager").GetComponent<GameStartManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonClick(){
		gameStartManager.item2.transform.FindChild("SelectCover").gameObject.SetActive(true);
		gameStartManager.item1.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item3.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item4.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item5.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item6.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item7.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item8.transform.FindChild("SelectCover").gameObject.SetActive(false);
		// itemnum 1 is item2 in zero-based form, just as item1 is 0 on the booster button.
		gameStartManager.itemnum=1;
		gameStartManager.selectItem="DB000";
		gameStartManager.SettingEMP();
	}
}
