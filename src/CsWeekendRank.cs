/*
 * Closes its popup, then opens the weekend ranking through MainManager, but only when the friend
 * league list has entries.
 */
using UnityEngine;

public class CsWeekendRank : MonoBehaviour {
	CsInGamePlayerData csInGamePlayerData;
	MainManager mainManager;

	void Start()
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); 
		mainManager = GameObject.Find("LobbyMainManager").GetComponent<MainManager>(); 
	}

	void ButtonClick()
	{
		Destroy(transform.root.gameObject);

		if(csInGamePlayerData.classFriendLeague.Count > 0)
		{
			mainManager.WeekendRank();			
		}
	}
}
