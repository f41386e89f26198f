/*
 * Carries out logout after confirmation. It deletes the CONDITION_APPLY, LOGIN_ID and PlayerInfo
 * preferences, then shows a popup with no cancel option whose button leads to CsLogOutComplete.
 */
using UnityEngine;

public class CsLogOutOK : MonoBehaviour {

	void ButtonClick() 
	{
		CsInGamePlayerData csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();

		onLogOutComplete ();
	}

	void onLogOutComplete()
	{

		PlayerPrefs.DeleteKey("CONDITION_APPLY");
		PlayerPrefs.DeleteKey("LOGIN_ID");	//로그아웃했으니 지워준다.
		PlayerPrefs.DeleteKey ("PlayerInfo");
		
		CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup ("完成退出。", "CsLogOutComplete", false);
	}
}
