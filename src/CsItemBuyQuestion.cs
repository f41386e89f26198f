/*
 * Asks whether to buy the currently selected item. ButtonClick maps GameStartManager.selectItem to
 * a table index, then opens a CsTextPopup showing that item's name and its gold cost. Start must
 * run first, because it caches the item table and the manager found by name.
 */
using UnityEngine;

public class CsItemBuyQuestion : MonoBehaviour {
	CsLoadingTableItem csLoadingTableItem;
	GameStartManager gameStartManager; 

	void Start()
	{
		csLoadingTableItem = GameObject.Find("TableData").GetComponent<CsLoadingTableItem>(); 
		gameStartManager = GameObject.Find("GameStartManager").GetComponent<GameStartManager>(); 
	}

	void Update()
	{

	}

	void ButtonClick()
	{
		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		int itemnum = 0;

		// Codes not listed leave itemnum at 0, so they show the first table entry.
		switch(gameStartManager.selectItem)
		{
			case "DA000":
				itemnum = 0;
				break;
			case "DB000":
				itemnum = 1;
				break;
			case "DC000":
				itemnum = 2;
				break;
			case "DD000":
				itemnum = 3;
				break;
			case "DE000":
				itemnum = 4;
				break;
			case "DF000":
				itemnum = 5;
				break;
			case "DG000":
				itemnum = 6;
				break;
			case "DG100":
				itemnum = 7;
				break;
		}


		csTextPopup.Popup(csLoadingTableItem.item.item_name[itemnum] + string.Format("要购买道具吗？\n\n(购买道具价格：{0}金币)", csLoadingTableItem.item.gold_cost[itemnum].ToString("N0")), "CsItemBuyButton", true);
	}
}
