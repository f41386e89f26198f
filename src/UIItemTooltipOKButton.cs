/*
 * Closes the shop's item tooltip and shows the draw panel again when clicked.
 */
using UnityEngine;

public class UIItemTooltipOKButton : MonoBehaviour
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
        shopManager.ToolTipArea(false);
        shopManager.GashaponArea(true);
    }
}
