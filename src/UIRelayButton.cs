/*
 * Selects the third item slot on click. item3's SelectCover is shown, the other seven are hidden,
 * and GameStartManager receives index 2 with code DC000. No setting method is called here.
 */
using UnityEngine;

public class UIRelayButton : MonoBehaviour {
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
		gameStartManager.item3.transform.FindChild("SelectCover").gameObject.SetActive(true);
		gameStartManager.item4.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item5.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item6.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item7.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item8.transform.FindChild("SelectCover").gameObject.SetActive(false);
		// itemnum 2 is item3 in zero-based form. The selectItem code and the index are written
		// together so that they describe the same slot.
		gameStartManager.itemnum=2;
		gameStartManager.selectItem="DC000";
	}
}
