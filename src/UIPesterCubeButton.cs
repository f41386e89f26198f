/*
 * Caches the global player data and the lobby's PesterPost on Start; the parent name and index
 * fields are hidden from the Inspector.
 */
using UnityEngine;

public class UIPesterCubeButton : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData;
	PesterPost pesterPost;

	[HideInInspector]
	public string m_strParentName;
	[HideInInspector]
	public int m_iArrayIndex;


	// Use this for initialization
	void Start()
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		pesterPost = GameObject.Find("LobbyMainManager").GetComponent<PesterPost>();
	}

	void OnClick()
	{
		
	}

	void ButtonClick()
	{
		
	}

}
