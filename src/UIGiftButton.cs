/*
 * Asks the CsTextPopup on Crayg to show its point popup when clicked.
 */
using UnityEngine;

public class UIGiftButton : MonoBehaviour
{
    private void ButtonClick()
    {
        CsTextPopup cspopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
        cspopup.ActivePointPopup("CsPopupCloseButton", false);
    }
}
