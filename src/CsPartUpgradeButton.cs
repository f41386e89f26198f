/*
 * Starts an upgrade of the part that CsShowPart is showing, for the character shown in
 * CsInGamePlayerData, then closes its popup.
 */
using UnityEngine;

public class CsPartUpgradeButton : MonoBehaviour {

	private UpgradePart upgradePart;
	private CsShowPart csShowPart;
	private CsInGamePlayerData csInGamePlayerData;

	// Use this for initialization
	void Start () {
		upgradePart = GameObject.Find("PartSettingManager").GetComponent<UpgradePart>();
		csShowPart = GameObject.Find("PartSettingManager").GetComponent<CsShowPart>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
	}

	void ButtonClick (){
		upgradePart.obTarget = GameObject.Find("PartSettingManager");
		// The selected part is PI[itemcount]. The upgrade runs as a coroutine on UpgradePart, so
		// it keeps running after this popup root is destroyed below.
		upgradePart.m_strPartCode = csShowPart.PI[csShowPart.itemcount].partcode;
		upgradePart.m_strPartName = csShowPart.PI[csShowPart.itemcount].partname;
		upgradePart.m_strPartType = csShowPart.PI[csShowPart.itemcount].parttype;
		upgradePart.m_strChaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.iShowChaIndex];
		upgradePart.StartCoroutine("Work");
		Destroy(gameObject.transform.root.gameObject);
	}
}
