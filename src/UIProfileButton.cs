/*
 * Opens the detail view for the user in the parent rank row by starting UserDetailInfo's Work
 * coroutine with that user's ID.
 */
using UnityEngine;

public class UIProfileButton : MonoBehaviour
{
	UserDetailInfo userDetailInfo;

	// Use this for initialization
	void Start()
	{
		userDetailInfo = GameObject.Find("LobbyMainManager").GetComponent<UserDetailInfo>();
	}

	void ButtonClick()
	{
		CsItemRank csItemRank = this.gameObject.transform.parent.gameObject.GetComponent<CsItemRank>();
		if(csItemRank == null)
		{
			return;
		}

		userDetailInfo.StartCoroutine("Work", csItemRank.m_longUserID);
	}

}
