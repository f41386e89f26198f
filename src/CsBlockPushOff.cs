/*
 * Closes the popup holding this button, then finds the PushButton object and starts its
 * CsPushOnOff Work coroutine with false, logging an error when the object or component is missing.
 */
using UnityEngine;

public class CsBlockPushOff : MonoBehaviour {
	private const string PushButton = "PushButton";
	void ButtonClick() {
		Object.Destroy(gameObject.transform.root.gameObject);

		// PushOff
		GameObject obNotficationUI = UnityEngine.GameObject.Find(PushButton);
		CsPushOnOff pushOff = obNotficationUI != null ? obNotficationUI.GetComponent<CsPushOnOff>() : null;
		if(pushOff != null) {
			pushOff.StartCoroutine(pushOff.Work(false));
		}
		else {
			Debug.LogError("pushOff is null!!!");
		}
	}
}
