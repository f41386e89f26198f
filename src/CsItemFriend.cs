/*
 * Drives one row of a friend invite list. SetInfo fills the row for a user ID and hides the invite
 * button if that ID is already in listInvitesID. OnInvite confirms through the shared text popup
 * and hands the ID and this row to the popup's CsFriendInviteOK. OnIviteComplete runs the
 * FriendInvite work for the ID.
 */
using UnityEngine;
using System;
using System.Text;

public class CsItemFriend : MonoBehaviour {

	public UILabel m_labelInfo;
	GameObject m_obReciveTarget;
	public UIButton m_InviteButton;
	public GameObject m_obBlockSprite;
	public GameObject m_obAlreadyInvite;

	string m_strUserID;

	/// <summary>
	/// Must hold at least two labels; Start writes the same invite caption to both.
	/// </summary>
	public UILabel[] la;

	void Start ()
	{
		if(la[0] != null)
		{
			la[0].text = "邀请";
		}
		else
		{
			Debug.LogError("text null");
		}
		
		if(la[1] != null)
		{
			la[1].text = "邀请";
		}
		else
		{
			Debug.LogError("text null");
		}
	}
	
	void OnInvite()
	{
        StringBuilder strBuild = new StringBuilder();
        strBuild.AppendFormat("给{0}发送kakaotalk\n邀请信息吗？\n(邀请礼品：1个魔方/100金币/20AP)", m_labelInfo.text);

        CsTextPopup textPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
        textPopup.Popup(strBuild.ToString(), "CsFriendInviteOK", true);
        // The confirm component is looked up only after Popup has created textPopup.popup, so it
        // can be given the target ID and this row.
        CsFriendInviteOK inviteOK = textPopup.popup.GetComponentInChildren<CsFriendInviteOK>();
        if (inviteOK != null)
        {
            inviteOK.Init(m_strUserID, gameObject);
        }
	}

    public void SetInfo(string _strID)
    {
        m_obBlockSprite.SetActive(false);
        bool bShowInviteButton = true;

        CsInGamePlayerData csInGamePlayerData;
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

        // List.Find returns null when no entry matches, which the IsNullOrEmpty check reads as not
        // yet invited.
        var buf = csInGamePlayerData.classPlayer.listInvitesID.Find(rhs => rhs.Equals(_strID));

        if (string.IsNullOrEmpty(buf) == false)
        {
            bShowInviteButton = false;
        }


        m_strUserID = _strID;
        m_labelInfo.text = _strID;
        StartCoroutine(CsUtil.SetProfileImage(this.gameObject, "http://cdn.example/EventImages/robo_banner_1.png"));

        m_InviteButton.gameObject.SetActive(bShowInviteButton);

        // The block sprite was switched off above, so this is true exactly when the invite button
        // is hidden.
        bool bShowAlreadyInv = (false == bShowInviteButton) && (false == m_obBlockSprite.activeSelf) ? true : false;
        m_obAlreadyInvite.SetActive(bShowAlreadyInv);
    }

	public void OnIviteComplete()
	{
		FriendInvite friendInvite = GameObject.Find("CCS").GetComponent<FriendInvite>();
		if(friendInvite != null)
		{
			// The coroutine runs on the FriendInvite component, not on this row.
			friendInvite.StartCoroutine( friendInvite.Work( m_strUserID));
		}
		m_InviteButton.isEnabled = false;
	}
}
