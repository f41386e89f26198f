/*
 * Hides the popup root on click rather than destroying it.
 */
using UnityEngine;

public class CsPartsPopupCloseButton : MonoBehaviour {

	void ButtonClick () {
		gameObject.transform.root.gameObject.SetActive(false);
	}
}
