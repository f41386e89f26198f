/*
 * Opens a purchase confirmation for the item csShowPart currently points at. The price and
 * currency come from that item's purchase type, and the item name is prefixed to the question.
 */
using UnityEngine;

public class CsPartBuyQuestion : MonoBehaviour
{
	CsShowPart csShowPart;

	void Start()
	{
		csShowPart = GameObject.Find("PartSettingManager").GetComponent<CsShowPart>();
	}

	void Update()
	{
	}

	void ButtonClick()
	{
		CsTextPopup textPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		int index = csShowPart.itemcount;

		// Type "A" quotes moneypointprice and "B" quotes goldprice. Any other type opens no popup.
		// Both pass "CsPartBuyButton" to the popup.
		if (csShowPart.PI[index].purchasetype == "A")
		{
			string question = string.Format("进行购买。\n确定购买吗？\n\n(购买价格：{0}石榴石)", csShowPart.PI[index].moneypointprice.ToString());
			textPopup.Popup(csShowPart.PI[index].partname + question, "CsPartBuyButton", true);
		}
		else if (csShowPart.PI[index].purchasetype == "B")
		{
			string question = string.Format("进行购买。\n确定购买吗？\n\n(购买价格：{0}金币)", csShowPart.PI[index].goldprice.ToString());
			textPopup.Popup(csShowPart.PI[index].partname + question, "CsPartBuyButton", true);
		}
	}
}
