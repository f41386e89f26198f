/*
 * Finishes logout after the final popup. It sets BGM to "Off" in memory only and flags
 * oneTimeCheckBGM, then clears the block text and resets card to "ZYA00" and pet to empty. Finally
 * it starts loading "Prologue" asynchronously and destroys this button's root object.
 */
using UnityEngine;

public class CsLogOutComplete : MonoBehaviour {

	void ButtonClick() 
	{
		CsOptionSetting csOptionSetting = GameObject.Find ("Option").GetComponent<CsOptionSetting>();
		csOptionSetting.option.bgmonoff = "Off";
		csOptionSetting.option.oneTimeCheckBGM = true;

		//로그아웃 정보 초기화
		//Logout information Initialize
		CsBlocknText csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText>();
		csBlocknText.BlocknText("", true, false);

		CsInGamePlayerData csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		csInGamePlayerData.classPlayer.card = "ZYA00";
		csInGamePlayerData.classPlayer.pet = "";

		Application.LoadLevelAsync ("Prologue");
		Destroy(gameObject.transform.root.gameObject);
	}
}
