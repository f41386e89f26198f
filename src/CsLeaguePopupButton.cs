/// <summary>
/// Shows globalData.leaguestring in the CsTextPopup on Crayg, passing "CsLeaguePopupCloseButton"
/// and false to Popup.
/// </summary>
public class CsLeaguePopupButton : UnityEngine.MonoBehaviour {
	CsGlobalData csGlobalData;

	void Start() {
		csGlobalData = UnityEngine.GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
	}
	
	void ButtonClick() {
		CsTextPopup csTextPopup = UnityEngine.GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup(csGlobalData.globalData.leaguestring, "CsLeaguePopupCloseButton", false);
	}
}
