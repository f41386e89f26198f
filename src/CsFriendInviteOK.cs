/*
 * Confirm button of a friend invite popup. Init stores the user ID and a target object. The click
 * shows the CsBlocknText overlay, then sends the invite through FriendInvite on CCS unless the
 * daily invite count has been reached.
 */
using UnityEngine;

public class CsFriendInviteOK : MonoBehaviour {
	string m_strUserID;
	GameObject m_obTarget;
	
	public void Init(string _strID, GameObject _obTarget) {
		m_strUserID = _strID;
		m_obTarget = _obTarget;
	}
	
	void ButtonClick() {
		// 팝업 창 종료
		if(string.IsNullOrEmpty(m_strUserID)) {
			// When Init was not called or got a null or empty ID, the popup closes and nothing is
			// sent.
			Object.Destroy(gameObject.transform.root.gameObject);
			return;
		}
		CsBlocknText csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csBlocknText.BlocknText(string.Empty, true, false);
		CsInGamePlayerData csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		// The limit is inclusive: InviteCount 29 still sends, while 30 shows the limit popup and
		// returns without closing this popup.
		if(csInGamePlayerData.classPlayer.InviteCount >= 30) {
			CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			csTextPopup.Popup("已超过1天邀请数。1天可邀请30次。", "CsPopupCloseButton", false);
			return;
		}
		FriendInvite friendInvite = GameObject.Find("CCS").GetComponent<FriendInvite>();
		if(friendInvite != null) {
			friendInvite.StartCoroutine(friendInvite.Work(m_strUserID));
		}
		Object.Destroy(gameObject.transform.root.gameObject);
	}
}
