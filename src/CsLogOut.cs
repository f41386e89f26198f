/*
 * Asks for logout confirmation: a click opens a CsTextPopup on "Crayg" whose confirm target is
 * "CsLogOutOK".
 */
using UnityEngine;

public class CsLogOut : MonoBehaviour {

	/// <summary>
	/// 게임을 종료한다.
	/// Exit the game.
	/// </summary>
	void OnClick()
	{
		//팝업 매니저를 이용해 팝업창을 띄운다.
		//Bring up the popup window using the popup manager.
		CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup ("要从机甲酷跑退出吗？", "CsLogOutOK", true);
	}
}
