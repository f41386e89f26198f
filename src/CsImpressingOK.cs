/*
 * Closes a rank-change popup. The click checks that m_obReciveTarget is set and carries a
 * CsChangePopup, calls its OnImpressingComplete to hide it, then destroys this button's root.
 */
using UnityEngine;

public class CsImpressingOK : MonoBehaviour {

	[HideInInspector]
	public GameObject m_obReciveTarget;

	void ButtonClick() {
		// If either check fails, the handler logs an error and returns, leaving this popup open.
		if(m_obReciveTarget == null) {
			Debug.LogError("ReciveTarget is null!!!");
			return;
		}
		CsChangePopup data = m_obReciveTarget.GetComponent<CsChangePopup>();
		if(data == null) {
			Debug.LogError("popupdata is null!!!");
			return;
		}

        string strImageSavePath = CsUtil.pathForDocumentsFile("robo_banner_1.png");

        data.OnImpressingComplete();
		Object.Destroy(gameObject.transform.root.gameObject);
	}
}
