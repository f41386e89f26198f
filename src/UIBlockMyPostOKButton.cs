/*
 * Confirms blocking posts for one row by passing its index to BlockPost on LobbyMainManager and
 * starting its Work coroutine.
 */
using UnityEngine;

public class UIBlockMyPostOKButton : MonoBehaviour
{
    private BlockPost blockPost;

    /// <summary>
    /// Stays -1 until UIBlockMyPostButton sets it; while it is negative, the index is taken from
    /// the CsItemRank on the parent instead.
    /// </summary>
    [HideInInspector]
    public int iArrayIndex = -1;

    private void Start()
    {
        blockPost = GameObject.Find("LobbyMainManager").GetComponent<BlockPost>();
    }

    private void ButtonClick()
    {
        if(iArrayIndex < 0)
        {
            CsItemRank rankData = gameObject.gameObject.transform.parent
            .gameObject.GetComponent<CsItemRank>()
            ;
            
            if (rankData == null)
            {
                Debug.LogError("rankdata is null");
            }
            iArrayIndex = rankData.m_iArray;
        }

        blockPost.arrayNum = iArrayIndex;
        blockPost.StartCoroutine("Work");


        // Any button not named OffMe destroys its whole root hierarchy after starting the request,
        // which closes the popup.
        if (!gameObject.name.Equals("OffMe"))
        {
            Destroy(gameObject.transform.parent.root.gameObject);
        }
    }
}
