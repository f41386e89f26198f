/*
 * Closes a popup by destroying its root object, with special handling for gacha purchase popups,
 * garnet purchase popups and the GameResult scene. On destruction it clears the IsOpenPopup flag
 * of the CsTextPopup on the object named Crayg.
 */
using UnityEngine;

public class CsPopupCloseButton : MonoBehaviour {
	public UILabel _cancel;
	public UILabel _ok;

	private CsInGamePlayerData csInGamePlayerData;
	private CsTextPopup csTextPopup;

	[HideInInspector]
	public string m_strLoadScencName;

	private GameObject m_obTarget;
	[HideInInspector]
	public GameObject TargetObject{
		set{
			this.m_obTarget = value;
		}
		get{
			return this.m_obTarget;
		}
	}

	void OnDestroy() {
		// ButtonClick caches csTextPopup. If the popup is destroyed some other way, the cache is
		// empty and the Crayg object is looked up here instead.
		if (null == csTextPopup) {
			GameObject grayObject = GameObject.Find ("Crayg");
			if (null != grayObject) {
				this.csTextPopup = grayObject.GetComponent<CsTextPopup>();
				if (this.csTextPopup != null) {
					this.csTextPopup.IsOpenPopup = false;
				}
			}
		}else {
			this.csTextPopup.IsOpenPopup = false;
		}


		m_obTarget = null;
	}
	// Use this for initialization
	void Start () {
		if (null != _cancel) {
			this._cancel.text = "关闭";
		}

		if (null != _ok) {
			this._ok.text = "确认";
		}
	}

	void ButtonClick () {
		csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();

		CsPurchaseGachaButton csPurchaseGachaButton = gameObject.transform.root.gameObject.GetComponentInChildren<CsPurchaseGachaButton>();
		if (null != csPurchaseGachaButton) {
		}else if(gameObject.transform.root.gameObject.name.Contains("GarnetPurchasePopup")){

			string savesavePopupTime = PlayerPrefs.GetString("SavePaymentPopupTime");
			bool showFlag = false;
			if(!string.IsNullOrEmpty(savesavePopupTime)){
				System.DateTime nowTime = System.DateTime.Parse(savesavePopupTime);
				System.TimeSpan spanTime = System.DateTime.Now - nowTime;
				
				GameObject global = GameObject.Find ("GlobalData");
				if(global == null){
					Debug.LogError("GlobalData" + global);
					// Returning here leaves the popup open.
					return;
				}
				CsGlobalData csGlobalData = global.GetComponent<CsGlobalData> ();
				// isFirst is true once buygarnetcount is above zero, and then at least 7 whole
				// days must pass since the saved time; otherwise 1 day is enough. For example, a
				// saved time 3 days back with buygarnetcount 2 gives Days 3, so showFlag stays
				// false.
				bool isFirst = csGlobalData.globalData.buygarnetcount > 0 ? true : false;
				
				if(!isFirst && spanTime.Days >= 1){
					showFlag = true;
				}else if(isFirst && spanTime.Days >= 7){
					showFlag = true;
				}
			}else{
				showFlag = true;
			}
		}else if(Application.loadedLevelName.Equals("GameResult")){
			// A pending scene name is loaded once and cleared. The popup root is not destroyed
			// here because the level load replaces the scene.
			if(!string.IsNullOrEmpty(m_strLoadScencName)){
				Application.LoadLevel(m_strLoadScencName);
				m_strLoadScencName = null;
				return;
			}else{
				Transform ok_btn = this.transform.parent.FindChild("OKButton");
				CsReviewEventPopup rev_ev_pop = (null != ok_btn) ? ok_btn.gameObject.GetComponent<CsReviewEventPopup>() : null;
				CsChangePopup ch_pop = this.transform.parent.gameObject.GetComponent<CsChangePopup>();
				
				if (null != ch_pop) {
					GameObject.Destroy(ch_pop.gameObject);
					return;
				}
			}
		}
		
		Destroy(gameObject.transform.root.gameObject);
	}
}
