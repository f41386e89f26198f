// Stand-in for NGUI's UIGrid, written for this project from the game's calls; not NGUI's code.
// Reposition stacks the active children in a column from the top, each below the one before by the
// height of its widgets.
using EngineHost;
using UnityEngine;

[StandIn]
public class UIGrid : MonoBehaviour
{
    public void Reposition()
    {
        float y = 0f;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(0f, y, t.localPosition.z);
            y -= NGUIMath.CalculateRelativeWidgetBounds(t).size.y * t.localScale.y;
        }
    }
}
