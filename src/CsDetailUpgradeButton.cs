/// <summary>
/// Starts a part upgrade from the parts detail popup. It copies the code and name of the PB entry
/// at csDetail.SelectIndex, plus the book's part type and character code, into the UpgradePart on
/// PartSettingManager. It clears obTarget, starts Work and closes its own popup.
/// </summary>
public class CsDetailUpgradeButton : UnityEngine.MonoBehaviour {
	UpgradePart upgradePart;
	PartsBookManager partsBookManager;
	CsDetail csDetail;
	CsInGamePlayerData csInGamePlayerData;

	void Start() {
		upgradePart = UnityEngine.GameObject.Find("PartSettingManager").GetComponent<UpgradePart>();
		partsBookManager = UnityEngine.GameObject.Find("PartsPopup").GetComponent<PartsBookManager>();
		csDetail = UnityEngine.GameObject.Find("PartsDetailPopup(Clone)").GetComponent<CsDetail>();
	}

	void ButtonClick() {
		upgradePart.obTarget = null;
		upgradePart.m_strPartCode = partsBookManager.PB[csDetail.SelectIndex].partcode;
		upgradePart.m_strPartName = partsBookManager.PB[csDetail.SelectIndex].partname;
		upgradePart.m_strPartType = partsBookManager.partType;
		upgradePart.m_strChaCode = partsBookManager.charCode;
		upgradePart.StartCoroutine("Work");

		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
	}
}
