/*
 * A two-step cube gift button. OnClick on a rank row opens a confirmation popup naming the player
 * and copies the row index and parent name into the popup's own copy of this component.
 * ButtonClick on that popup fills SendPost for one item, starts its Work coroutine and destroys
 * the popup.
 */
using UnityEngine;

public class UISendCubeButton : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData;
	SendPost  sendPost;

	[HideInInspector]
	public string m_strParentName;
	[HideInInspector]
	public int m_iArrayIndex;


	// Use this for initialization
	void Start()
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		sendPost = GameObject.Find("LobbyMainManager").GetComponent<SendPost>();
	}

	void OnClick()
	{
		// Once a parent name is stored, clicks are accepted only while the button sits under that
		// same parent.
		if(!string.IsNullOrEmpty(m_strParentName) && !m_strParentName.Equals(
			this.gameObject.transform.parent.name))
		{
			return;
		}
		m_strParentName = this.gameObject.transform.parent.name;

		CsItemRank csItemRank = this.gameObject.transform.parent.gameObject.GetComponent<CsItemRank>();
		int iArray = csItemRank.m_iArray;
		string strName = csInGamePlayerData.listGlobalRank[iArray].userName;

		System.Text.StringBuilder sbText = new System.Text.StringBuilder();
		sbText.AppendFormat("给{0}魔方礼品吗？\n(信息通过kakaotalk发送给对方。)", strName);
		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup(sbText.ToString(), "UISendCubeButton", true);
		GameObject popup = csTextPopup.popup;
		UISendCubeButton uiSendCubeButton = popup.GetComponentInChildren<UISendCubeButton>();
		uiSendCubeButton.m_iArrayIndex = iArray;
		uiSendCubeButton.m_strParentName = m_strParentName;
	}

	void ButtonClick()
	{
		sendPost.arrayNum = m_iArrayIndex;
		sendPost.sendType = 1;
		sendPost.itemType = "C";
		sendPost.itemCode = "ZC000";
		sendPost.itemCount = 1;
		sendPost.userid = csInGamePlayerData.listGlobalRank[sendPost.arrayNum].userid;
		sendPost.StartCoroutine("Work");
		
		// Destroying the root removes the whole popup hierarchy this button belongs to.
		Destroy(this.gameObject.transform.root.gameObject);
	}

}
