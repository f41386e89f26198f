/*
 * Chooses between the seventh and eighth item slots based on this GameObject's own name, so one
 * component serves the two buttons named +5 and +10. The covers for slots one to six are hidden
 * first on every click.
 */
using UnityEngine;

public class UIMagazineButton : MonoBehaviour {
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
		gameStartManager.item1.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item2.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item3.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item4.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item5.transform.FindChild("SelectCover").gameObject.SetActive(false);
		gameStartManager.item6.transform.FindChild("SelectCover").gameObject.SetActive(false);
		
		// The name +5 selects item7 with index 6 and code DG000; +10 selects item8 with index 7
		// and code DG100.
		if(this.gameObject.name=="+5"){
			gameStartManager.item7.transform.FindChild("SelectCover").gameObject.SetActive(true);
			gameStartManager.item8.transform.FindChild("SelectCover").gameObject.SetActive(false);
			gameStartManager.selectItem="DG000";
		gameStartManager.itemnum=6;
		}
		else if(this.gameObject.name=="+10"){
			gameStartManager.item7.transform.FindChild("SelectCover").gameObject.SetActive(false);
			gameStartManager.item8.transform.FindChild("SelectCover").gameObject.SetActive(true);
			gameStartManager.selectItem="DG100";
		gameStartManager.itemnum=7;
		}
		
	}
}
