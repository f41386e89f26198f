/*
 * Ends the withdrawal flow the same way logout ends. BGM is set to "Off" in memory and flagged,
 * the block text is cleared, card is reset to "ZYA00" and pet is emptied. Then "Prologue" loads
 * asynchronously while this button's root object is destroyed.
 */
using UnityEngine;

public class CsUnRegCompelte : MonoBehaviour {

	void ButtonClick() 
	{
		CsOptionSetting csOptionSetting = GameObject.Find ("Option").GetComponent<CsOptionSetting>();
		csOptionSetting.option.bgmonoff = "Off";
		csOptionSetting.option.oneTimeCheckBGM = true;

		CsBlocknText csBlocknText = GameObject.Find ("Crayg").GetComponent<CsBlocknText>();
		csBlocknText.BlocknText("", true, false);

		CsInGamePlayerData csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		csInGamePlayerData.classPlayer.card = "ZYA00";
		csInGamePlayerData.classPlayer.pet = "";
		
		Application.LoadLevelAsync ("Prologue");
		Destroy(gameObject.transform.root.gameObject);
	}
}
