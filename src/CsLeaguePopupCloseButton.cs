/// <summary>
/// Closes its popup and sets globalData.leaguechange to false, using the CsGlobalData cached in
/// Start.
/// </summary>
public class CsLeaguePopupCloseButton : UnityEngine.MonoBehaviour {
	CsGlobalData csGlobalData;
	
	void Start() {
		csGlobalData = UnityEngine.GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
	}
	
	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
		csGlobalData.globalData.leaguechange = false;
	}
}
