/*
 * Selects the fifth item slot on click by showing item5's SelectCover and hiding the other seven.
 * It then stores index 4 and code DE000 on GameStartManager; no setting method follows.
 */
using UnityEngine;

public class UIExpUpButton : MonoBehaviour {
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
		gameStartManager.item4.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item5.transform.FindChild("SelectCover").gameObject.SetActive(true);
		gameStartManager.item6.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item7.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item8.transform.FindChild("SelectCover").gameObject.SetActive(false);
		// Zero-based index: item5 maps to 4. A click on another of these item buttons overwrites
		// both fields, so only the last click counts.
		gameStartManager.itemnum=4;
		gameStartManager.selectItem="DE000";
	}
}
