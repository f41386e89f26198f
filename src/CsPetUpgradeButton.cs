/*
 * Copies the part code and name selected in CsShowPart into UpgradePet, starts its Work coroutine
 * there, then destroys this popup root.
 */
using UnityEngine;

public class CsPetUpgradeButton : MonoBehaviour {

	private UpgradePet upgradePet;
	private CsShowPart csShowPart;

	// Use this for initialization
	void Start () {
		upgradePet = GameObject.Find("PartSettingManager").GetComponent<UpgradePet>();
		csShowPart = GameObject.Find("PartSettingManager").GetComponent<CsShowPart>();
	}

	void ButtonClick (){
		
		// itemcount must be a valid index into PI.
		upgradePet.m_strPartCode = csShowPart.PI[csShowPart.itemcount].partcode;
		upgradePet.m_strPartName = csShowPart.PI[csShowPart.itemcount].partname;
		upgradePet.StartCoroutine ("Work");
		Destroy(gameObject.transform.root.gameObject);
	}
}
