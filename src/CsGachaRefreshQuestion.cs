/*
 * On click, shows a text popup through CsTextPopup on "Crayg" whose confirm target is named
 * "CsGachaRefreshButton"; the handler itself changes no state.
 */
using UnityEngine;

public class CsGachaRefreshQuestion : MonoBehaviour {

	// Use this for initialization
	void Start () {	
		return;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void ButtonClick(){
		//Show Refresh notice
		CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup ("要以2个石榴石立即更新机甲库目录吗？", "CsGachaRefreshButton", true);
	}

}
