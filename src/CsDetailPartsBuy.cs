/// <summary>
/// Buy button of the parts detail popup. On click it closes its own popup and sends the selection
/// to one of three purchase components on the PartsDetailPopup(Clone) object, chosen by
/// PartsBookManager.partType. Each branch copies the character code, the part type and the PB entry
/// at csDetail.SelectIndex into that component, then starts its Work coroutine by name.
/// </summary>
public class CsDetailPartsBuy : UnityEngine.MonoBehaviour {
	PartsBookManager partsBookManager;
	CsDetail csDetail;
	PurchasePart purchasePart;
	PurchaseCard purchaseCard;
	PurchasePet purchasePet;
	CsInGamePlayerData csInGamePlayerData;

	/// <summary>
	/// Start needs PartsPopup and PartsDetailPopup(Clone) to exist. All three purchase components
	/// are taken from the detail popup object, not from this button.
	/// </summary>
	void Start() {
		partsBookManager = UnityEngine.GameObject.Find("PartsPopup").GetComponent<PartsBookManager>();
		csDetail = UnityEngine.GameObject.Find("PartsDetailPopup(Clone)").GetComponent<CsDetail>();
		purchasePart = csDetail.gameObject.GetComponent<PurchasePart>();
		purchasePet = csDetail.gameObject.GetComponent<PurchasePet>();
		purchaseCard = csDetail.gameObject.GetComponent<PurchaseCard>();
	}

	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		// Type "Z" goes to PurchasePet and "Y" goes to PurchaseCard. Every other value, including
		// null, goes to PurchasePart.
		if(partsBookManager.partType == "Z") {
			purchasePet.m_strChaCode = partsBookManager.charCode;
			purchasePet.m_strPartType = partsBookManager.partType;
			// SelectIndex must be a valid index into PB, or this line throws before any Work
			// starts.
			purchasePet.m_strPartcode = partsBookManager.PB[csDetail.SelectIndex].partcode;
			purchasePet.m_strPurchaseType = partsBookManager.PB[csDetail.SelectIndex].PurchaseType;
			purchasePet.m_strPartName = partsBookManager.PB[csDetail.SelectIndex].partname;
			purchasePet.StartCoroutine("Work");
		}
		else if(partsBookManager.partType == "Y") {
			purchaseCard.m_strChaCode = partsBookManager.charCode;
			purchaseCard.m_strPartType = partsBookManager.partType;
			purchaseCard.m_strPartcode = partsBookManager.PB[csDetail.SelectIndex].partcode;
			purchaseCard.m_strPurchaseType = partsBookManager.PB[csDetail.SelectIndex].PurchaseType;
			purchaseCard.m_strPartName = partsBookManager.PB[csDetail.SelectIndex].partname;
			purchaseCard.StartCoroutine("Work");
		}
		else {
			purchasePart.m_strChaCode = partsBookManager.charCode;
			purchasePart.m_strPartName = partsBookManager.PB[csDetail.SelectIndex].partname;
			purchasePart.m_strPartType = partsBookManager.partType;
			purchasePart.m_strPartcode = partsBookManager.PB[csDetail.SelectIndex].partcode;
			purchasePart.m_strPurchaseType = partsBookManager.PB[csDetail.SelectIndex].PurchaseType;
			purchasePart.StartCoroutine("Work");
		}
	}
}
