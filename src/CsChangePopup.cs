/*
 * Fills a rank-change popup from Init's string arguments and the player's nickname from
 * CsInGamePlayerData. It then swaps the player and target images by tweening each one to the
 * other's local position. When the player's tween finishes, the arrow is hidden. CsImpressingOK
 * calls OnImpressingComplete to hide the popup.
 */
using System.Text;
using UnityEngine;

public class CsChangePopup : MonoBehaviour {

	public UILabel m_labelTilte;		
	public UILabel m_labelContents;
	public UILabel m_labelPlayerNickName;	// 유저 닉
	public UILabel m_labelTargetUserNickName;	// 유저 타겟 닉
	public UILabel m_labelPlayerScore;			// 유저 점수
	public UILabel m_labelTargetPlayerScore;	// 타겟 점수
	public UILabel m_labelPlayerRank;
	public UILabel m_labelTargetRank;
	public GameObject m_obTargetUser;	// 타게 이미지
	public GameObject m_obPlayer;		// 내 이미지
	public GameObject m_obArrow;		// 애로우

	// 에니메이션 타임
	public float m_fTweenTime;
	
	bool m_bBlockMessage;		// 메세지 날리기 막기
	[HideInInspector]
	public string m_strFriendID;		// 유저 아이디
	
	

	// 초기값
	public void Init(string _strTargetUserID, string _strPlayerRank, string _strTargetRank, string _strRankUp, string _strTargetUserScore, string _strPlayerScore) {
		// Both profile images are set from an empty string, and the target ID also serves as the
		// target's nickname.
		CsInGamePlayerData csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

		m_obArrow.SetActive(true);
		
		m_labelTilte.text = "排名逆转";

		m_labelPlayerNickName.text = csInGamePlayerData.classPlayer.me;
		CsUtil.SetProfileImage(m_obPlayer, string.Empty);
		
		m_strFriendID = _strTargetUserID;
		m_labelTargetUserNickName.text = _strTargetUserID;
		CsUtil.SetProfileImage(m_obTargetUser, string.Empty);
		
		m_labelTargetPlayerScore.text = _strTargetUserScore;
		m_labelPlayerScore.text = _strPlayerScore;
		
		m_labelTargetRank.text = _strTargetRank;
		m_labelPlayerRank.text = _strPlayerRank;

		StringBuilder builder = new StringBuilder();
		builder.AppendFormat("{0}阶段周排名上升。", _strRankUp);
		m_labelContents.text = builder.ToString();

		// Both tweens run for m_fTweenTime, and each image is sent to the other's current
		// position, so the two images swap places.
		UITweener tween = TweenPosition.Begin(m_obPlayer, m_fTweenTime, m_obTargetUser.transform.localPosition);
		TweenPosition.Begin(m_obTargetUser, m_fTweenTime, m_obPlayer.transform.localPosition);
		// Only the player's tween gets the callback, which hides the arrow that Init turned on.
		tween.onFinished = OnPositionChangeComplete;
		
	}
	
	void OnPositionChangeComplete(UITweener tween) {
		m_obArrow.SetActive(false);
	}
	
	/**	@brief		점수 애니메이션 end call back */
	void OnImpressing() {
		OnImpressingComplete();
	}
	
	/// <summary>
	/// Deactivates the popup instead of destroying it.
	/// </summary>
	public void OnImpressingComplete() {
		gameObject.SetActive(false);
	}
}
