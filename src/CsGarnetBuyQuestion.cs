/*
 * Confirmation step for buying garnets with money. At Start it derives the price in yuan from the
 * item code set in the inspector, writes it to the child Price label, and builds the confirmation
 * text, adding a bonus note when m_bPayment is set. On click it hands this popup's root object,
 * the payment flag and the item code to the PurchaseMoneyPoint on CCS, then opens the confirmation
 * popup on Crayg; Start must have run first, since the message is built there.
 */
using UnityEngine;

public class CsGarnetBuyQuestion : MonoBehaviour {

	private CsInGamePlayerData csInGamePlayerData;
	private PurchaseMoneyPoint purchaseMoneyPoint;
	public int m_iItemCount = 0;
	private int	m_fCost = 0;
	private GameObject	currency = null;
	private UILabel		priceLabel;
	public string		m_strItemCode;
	public bool			m_bPayment = false;

	/// <summary>
	/// "N0" formats as a whole number with group separators, so 268 shows as "268".
	/// </summary>
	private string num="N0";
	private string m_strInformation;

	void Start() {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		purchaseMoneyPoint = GameObject.Find("CCS").GetComponent<PurchaseMoneyPoint>();

		if(currency != null)
			currency.SetActive(true);

		priceLabel = transform.FindChild("Price").GetComponent<UILabel>();


		// Each price is shared by two item codes; an unknown code leaves the cost 0 and the label
		// unchanged.
		switch(m_strItemCode)
		{
		case "AA000":
		case "AG000":
			m_fCost = 6;
			priceLabel.text = 6.ToString(num) + "元";
			break;
		case "AB000":
		case "AH000":
			m_fCost = 15;
			priceLabel.text = 15.ToString(num) + "元";
			break;
		case "AC000":
		case "AI000":
			m_fCost = 28;
			priceLabel.text = 28.ToString(num) + "元";
			break;
		case "AD000":
		case "AJ000":
			m_fCost = 88;
			priceLabel.text = 88.ToString(num) + "元";
			break;
		case "AE000":
		case "AK000":
			m_fCost = 138;
			priceLabel.text = 138.ToString(num) + "元";
			break;
		case "AF000":
		case "AL000":
			m_fCost = 268;
			priceLabel.text = 268.ToString(num) + "元";
			break;
		}

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// {1} takes the cost and {0} the garnet count, so count 60 with code AB000 asks to buy 60
		// garnets for 15 yuan.
		sb.AppendFormat("要以{1}元购买{0}石榴石吗？",  m_iItemCount, m_fCost.ToString(num));
        if(m_bPayment)
			sb.Append("\n\n(结算优惠待遇：赠送邮寄奖励石榴石)");
		m_strInformation = sb.ToString();
	}
    	
	private void ButtonClick() {

		purchaseMoneyPoint.m_goDestroyTarget = transform.root.gameObject;
		purchaseMoneyPoint.PaymentBenefit = m_bPayment;
		purchaseMoneyPoint.itemCode = m_strItemCode;
		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup(m_strInformation, "CsGarnetBuyButton", true);
	}
}
