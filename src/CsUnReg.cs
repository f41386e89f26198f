/*
 * Asks for account withdrawal: a click opens a CsTextPopup on "Crayg" with a multi-line warning
 * and "CsUnRegOK" as the confirm target.
 */
using UnityEngine;

public class CsUnReg : MonoBehaviour {

	/// <summary>
	/// 게임데이터 등록해지를 한다.
	/// Unregister the game data.
	/// </summary>
	void OnClick()
	{
		//팝업 매니저를 이용해 팝업창을 띄운다.
		//Bring up the popup window using the popup manager.
		CsTextPopup csTextPopup = GameObject.Find ("Crayg").GetComponent<CsTextPopup>();
		csTextPopup.Popup("[!!同意退出游戏]\n"
		                  + "退出游戏的同时所有数据，结算商品，\n"
		                  + "购买信息等数据会被删除，退出后无法复原。\n"
		                  + "同意向导后确定退出吗？", "CsUnRegOK", true);
	}
}
