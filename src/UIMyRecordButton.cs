/*
 * On click, opens the record popup through CsTextPopup on "Crayg", with "CsPopupCloseButton" as
 * its button.
 */
using UnityEngine;

public class UIMyRecordButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void ButtonClick(){
		CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.RecordPopup ("CsPopupCloseButton", false);
	}
}
