/*
 * Switches the shop to Elias if that character is owned, and otherwise offers a move to the
 * garage.
 */
using UnityEngine;


public class UIEliasButton : MonoBehaviour
{
    CsInGamePlayerData csInGamePlayerData;
    ShopManager shopManager;

    private void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        shopManager = GameObject.Find("ShopManager").GetComponent<ShopManager>();
    }

    private void Update()
    {
    }

    /// <summary>
    /// selectingChar is set first because the character code is read through it. The old value is
    /// kept so it can be put back if Elias is not owned.
    /// </summary>
    private void ButtonClick()
    {
        int backup_selectingChar = csInGamePlayerData.classPlayer.selectingChar;
        csInGamePlayerData.classPlayer.selectingChar = 0;
        string strSelectChaCode = csInGamePlayerData.classPlayer.chacode[(int)csInGamePlayerData.classPlayer.selectingChar];
        
        // Owned means the purchased list holds an entry whose ChaCode equals the selected code.
        PurchaseChaInfo findinfo = csInGamePlayerData.playerInfo.listPurchaseChaCode.Find(
            rhs => (rhs.ChaCode.Equals(strSelectChaCode)));
        bool bpurchase = (findinfo == null) ? false : true;
        if (bpurchase == true)
        {
            shopManager.SelectElias();
            // Requests draw info with "A0000", then shows the draw panel in place of the tooltip.
            shopManager.GetComponent<UserGachaInfo>().StartCoroutine("Work", "A0000");
            shopManager.ToolTipArea(false);
            shopManager.GashaponArea(true);
        }
        else
        {
            
            // Restoring the old index keeps the previous selection in force, and the popup's
            // confirm is handled by UIGarageButton.
            csInGamePlayerData.classPlayer.selectingChar = backup_selectingChar;
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("为购买机器人要向基地移动吗？", "UIGarageButton", true);
        }
    }
}
