/// <summary>
/// Buy button for a part shown by CsShowPart. On click it closes its popup and hands the PI entry
/// at itemcount to one of three purchase components on PartSettingManager, chosen by
/// partSettingManager.type. The character code comes from classPlayer.chacode at iShowChaIndex.
/// Each branch fills in the code, name, part type and purchase type, then starts Work by name.
/// </summary>
public class CsPartBuyButton : UnityEngine.MonoBehaviour {
	PartSettingManager partSettingManager;
	CsInGamePlayerData csInGamePlayerData;
	CsShowPart csShowPart;
	PurchasePart purchasePart;
	PurchaseCard purchaseCard;
	PurchasePet purchasePet;

	void Start() {
		UnityEngine.Debug.Log(gameObject);
		partSettingManager = UnityEngine.GameObject.Find("PartSettingManager").GetComponent<PartSettingManager>();
		csInGamePlayerData = UnityEngine.GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csShowPart = UnityEngine.GameObject.Find("PartSettingManager").GetComponent<CsShowPart>();
		purchasePart = UnityEngine.GameObject.Find("PartSettingManager").GetComponent<PurchasePart>();
		purchaseCard = UnityEngine.GameObject.Find("PartSettingManager").GetComponent<PurchaseCard>();
		purchasePet = UnityEngine.GameObject.Find("PartSettingManager").GetComponent<PurchasePet>();
	}

	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		// Routing matches the detail popup's buy button: "Z" goes to PurchasePet, "Y" to
		// PurchaseCard, and anything else to PurchasePart. The type tested here comes from
		// PartSettingManager, while the type passed on comes from CsShowPart.partType.
		if(partSettingManager.type == "Z") {
			purchasePet.m_strChaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.iShowChaIndex];
			purchasePet.m_strPartType = csShowPart.partType;
			// itemcount must be a valid index into PI. An out-of-range value throws after the
			// deferred Destroy call, so the popup still closes but no purchase starts.
			purchasePet.m_strPartcode = csShowPart.PI[csShowPart.itemcount].partcode;
			purchasePet.m_strPurchaseType = csShowPart.PI[csShowPart.itemcount].purchasetype;
			purchasePet.m_strPartName = csShowPart.PI[csShowPart.itemcount].partname;
			purchasePet.StartCoroutine("Work");
		}
		else if(partSettingManager.type == "Y") {
			purchaseCard.m_strChaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.iShowChaIndex];
			purchaseCard.m_strPartType = csShowPart.partType;
			purchaseCard.m_strPartcode = csShowPart.PI[csShowPart.itemcount].partcode;
			purchaseCard.m_strPurchaseType = csShowPart.PI[csShowPart.itemcount].purchasetype;
			purchaseCard.m_strPartName = csShowPart.PI[csShowPart.itemcount].partname;
			purchaseCard.StartCoroutine("Work");
		}
		else {
			purchasePart.m_strChaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.iShowChaIndex];
			purchasePart.m_strPartName = csShowPart.PI[csShowPart.itemcount].partname;
			purchasePart.m_strPartType = csShowPart.partType;
			purchasePart.m_strPartcode = csShowPart.PI[csShowPart.itemcount].partcode;
			purchasePart.m_strPurchaseType = csShowPart.PI[csShowPart.itemcount].purchasetype;
			purchasePart.StartCoroutine("Work");
		}
	}
}
