/*
 * Handles a click by reading postcount from the shared player data and opening the CsTextPopup on
 * the Crayg object: zero or less gives one message with CsPopupCloseButton, anything else gives
 * another with CsAllRecieveButton and the flag set.
 */
using UnityEngine;

public class CsAllRecieveQuestion : MonoBehaviour {

    CsInGamePlayerData csInGamePlayerData;

    // Use this for initialization
    void Start () {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void ButtonClick()
    {
        CsTextPopup textpopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
        if (csInGamePlayerData.classPlayer.postcount <= 0)
        {
            textpopup.Popup("无收取的邮件。", "CsPopupCloseButton", false);
        }
        else
        {
            textpopup.Popup("收取所有邮件吗？", "CsAllRecieveButton", true);
        }
        
    }



}
