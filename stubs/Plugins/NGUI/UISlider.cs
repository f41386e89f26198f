// Stand-in for NGUI's UISlider, written for this project from the game's calls; not NGUI's code.
// It only holds the foreground the game scales (a child made on Awake when nothing set one).
using EngineHost;
using UnityEngine;

[StandIn]
public class UISlider : MonoBehaviour
{
    public Transform foreground;

    void Awake()
    {
        if (foreground != null) return;
        GameObject fg = new GameObject("Foreground");
        fg.transform.parent = transform;
        foreground = fg.transform;
    }
}
