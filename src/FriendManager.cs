/*
 * Runs the invite-friends screen. Start records the scene change, wires callbacks into the
 * UIScrollViewBarManager on the same object, and fills the invite count and the fixed labels.
 * Guests get only the init callback, so no list loading or bar setup is registered for them.
 * OnInitComplete toggles a notice when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class FriendManager : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData;
	public UIGrid			m_Grid;
	public UILabel			m_lableInviteCount;	
	public UILabel			m_lableNotification;
	UIScrollViewBarManager	mUIScrollViewBarManager;
	public UILabel[] la;

	/// <summary>
	/// Init.
	/// </summary>	
	void Awake()
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); 
		mUIScrollViewBarManager = GetComponent<UIScrollViewBarManager>();
	}

	/// <summary>
	/// Start.
	/// </summary>		
	void Start ()
	{
		// The previous scene number is saved before the current one is set to 6.
		csInGamePlayerData.classPlayer.prevscenenum = csInGamePlayerData.classPlayer.currentscenenum;
		csInGamePlayerData.classPlayer.currentscenenum = 6;

		// Load Items		
		if(mUIScrollViewBarManager == null)
		{
			// Without the scroll manager the component disables itself and skips every later step.
			Debug.LogError("UIStageBarList, Awake failed - mUIWinCamView is null");
			enabled = false;
			return;
		}

		mUIScrollViewBarManager.onInitComplete = OnInitComplete;

		if (csInGamePlayerData.classPlayer.bGuest==false)
		{
			mUIScrollViewBarManager.onLoad = Load;
			mUIScrollViewBarManager.onSetUpScrollViewBar = SetUpScrollViewBar;
		}

		OnIviteComplete();
		TextSet();
	}

	void TextSet()
	{
		la[0].text = "关闭";
		la[1].text = "邀请朋友并获取多样的奖励吧。";
		la[2].text = "大厅";
		la[3].text = "5名";
		la[4].text = "10名";
		la[5].text = "20名";
		la[6].text = "30名";
		la[7].text = "40名";
		la[8].text = "邀请朋友奖励";
		la[9].text = "接收5,000";
		la[10].text = "接收10";
		la[11].text = "接收10,000";
		la[12].text = "接收30";
		la[13].text = "ROBO盒\n接收";
	}

	/// <summary>
	/// Public so the count can be refreshed later; it shows the number of entries in listInvitesID.
	/// </summary>
	public void OnIviteComplete()
	{
		// Update Invite Count
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("目前邀请{0}名", csInGamePlayerData.classPlayer.listInvitesID.Count.ToString());
		
		m_lableInviteCount.text = sb.ToString();
	}

	/// <summary>
	/// Reports success without adding anything to the list.
	/// </summary>
	bool Load(List<ScrollItem> _scrollList)
	{
		return true;
	}

	void SetUpScrollViewBar(GameObject _scrollBar)
	{
		if( _scrollBar == null )
		{
			Debug.LogError("UIStageBarAction : SetUpScrollViewBar - _scrollBar is null");
			return;
		}
		
		// Only bars that carry both CsItemFriend and UIScrollViewBarMessage get their friend ID
		// passed to SetInfo.
		CsItemFriend classItemFriend = _scrollBar.GetComponent<CsItemFriend>();
		if (classItemFriend != null)
		{
			UIScrollViewBarMessage scrollMessage = _scrollBar.GetComponent<UIScrollViewBarMessage>();
			if (scrollMessage != null)
			{
				classItemFriend.SetInfo(scrollMessage.strID);
			}
		}
	}

	void OnInitComplete(int _iItemCount)
	{
		// A count of zero or less shows the no-friends notice; any other count hides it.
		if(_iItemCount <= 0)
		{
			m_lableNotification.enabled = true;
			m_lableNotification.text = "没有可邀请的朋友。";
		}
		else
		{
			m_lableNotification.enabled = false;
		}
	}
}
