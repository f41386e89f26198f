/*
 * Selects the sixth item slot in GameStartManager when clicked. It shows item6's SelectCover,
 * hides the other seven covers and stores index 5 with the code DF000. Unlike the booster and EMP
 * buttons, it calls no setting method afterwards. The manager references come from objects Start
 * finds by name.
 */
using UnityEngine;

public class UIContinueCapsuleButton : MonoBehaviour {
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
		gameStartManager.item5.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item6.transform.FindChild("SelectCover").gameObject.SetActive(true);
		gameStartManager.item7.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item8.transform.FindChild("SelectCover").gameObject.SetActive(false);
		// Index 5 follows the zero-based rule used by the other item buttons: item6 minus one.
		gameStartManager.itemnum=5;
		gameStartManager.selectItem="DF000";
	}
}
