/// <summary>
/// Closes its popup and starts the UpgradeCard Work coroutine for the CsShowPart entry in PI at
/// index itemcount, after copying that entry's code and name into UpgradeCard.
/// </summary>
public class CsCardUpgradeButton : UnityEngine.MonoBehaviour {
	UpgradeCard upgradeCard;
	CsShowPart csShowPart;

	void Start() {
		upgradeCard = UnityEngine.GameObject.Find("PartSettingManager").GetComponent<UpgradeCard>();
		csShowPart = UnityEngine.GameObject.Find("PartSettingManager").GetComponent<CsShowPart>();
	}
	void Update() {
	}
	
	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		upgradeCard.m_strPartCode = csShowPart.PI[csShowPart.itemcount].partcode;
		upgradeCard.m_strPartName = csShowPart.PI[csShowPart.itemcount].partname;
		upgradeCard.StartCoroutine("Work");
	}
}
