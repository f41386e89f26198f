/*
 * Handles a click on a ranking row's button; only the button named OnMe reacts. It shows a
 * confirmation popup and hands the row's m_iArray to the UIBlockMyPostOKButton inside that popup,
 * so the confirmation acts on the same row.
 */
using UnityEngine;

public class UIBlockMyPostButton : MonoBehaviour
{
    private void Start()
    {
    }

    private void OnClick()
    {
        if (!gameObject.name.Equals("OnMe"))
            return;

        CsItemRank rankData = gameObject.gameObject.transform.parent.gameObject.GetComponent<CsItemRank>();

        if (rankData == null)
        {
            Debug.LogError("rankdata is null");
        }
        CsTextPopup cspopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();

        cspopup.Popup("拒收kakaotalk信息，\n无法接收机甲酷跑邮寄信息。\n确定拒绝收信吗？", "UIBlockMyPostOKButton", true);

        GameObject popup = cspopup.popup;
        UIBlockMyPostOKButton v2 = popup.GetComponentInChildren<UIBlockMyPostOKButton>();

        if (v2 != null)
        {
            v2.iArrayIndex = rankData.m_iArray;
        }
    }
}
