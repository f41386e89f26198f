/*
 * Opens the mission popup and picks the handler name to pass from the scene and the league fields
 * in CsGlobalData.
 */
using UnityEngine;

public class CsMissionButton : MonoBehaviour {
	CsGlobalData csGlobalData;
	public UILabel[] la;

	void Start()
	{
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>(); 
	}
	void ButtonClick()
	{
		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();

		if(Application.loadedLevelName.Equals("Lobby(Main)"))
		{
			Destroy(transform.root.gameObject);

			// In the lobby the current popup is destroyed first. No league change gives the close
			// handler, leaguestring "OK" gives CsWeekendRank, and anything else gives
			// CsLeaguePopupButton.
			if(!csGlobalData.globalData.leaguechange)
			{
				csTextPopup.MissionPopup("CsPopupCloseButton", false);
				return;
			}
			
			if(csGlobalData.globalData.leaguestring.Equals("OK"))
			{
				csTextPopup.MissionPopup("CsWeekendRank", false);
			}
			else
			{
				csTextPopup.MissionPopup("CsLeaguePopupButton", false);
			}
		}
		else
		{
			csTextPopup.MissionPopup("CsPopupCloseButton", false);
		}
	}
}
