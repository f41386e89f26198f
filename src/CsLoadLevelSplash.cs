/*
 * Starts loading the Prologue scene asynchronously and destroys this button's root popup.
 */
using UnityEngine;

public class CsLoadLevelSplash : MonoBehaviour {
	void ButtonClick() {
		Application.LoadLevelAsync("Prologue");
		Object.Destroy(gameObject.transform.root.gameObject);
	}
}
