/*
 * Lets each draw button open a confirmation popup that names its cost. It also records the chosen
 * draw in ShopManager.type, where the popup's CsPurchaseGachaButton handler can read it.
 */
using UnityEngine;

public class CsPurchaseGachaQuestion : MonoBehaviour
{
    ShopManager shopManager;

    private void Start()
    {
        shopManager = GameObject.Find("ShopManager").GetComponent<ShopManager>();
    }

    private void Update()
    {
    }

    private void ButtonClick()
    {
        CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();

        // The draw is picked by the GameObject name, so any other name does nothing.
        if (gameObject.name == "SpecialButton")
        {
            csTextPopup.Popup("以10个石榴石开始进行特殊选取。\n继续进行吗？", "CsPurchaseGachaButton", true);
            shopManager.type = "A";
        }
        else if (gameObject.name == "NormalButton")
        {
            csTextPopup.Popup("以2000金币开始进行 普通选取。\n继续进行吗？", "CsPurchaseGachaButton", true);
            shopManager.type = "B";
        }
    }
}
