// Stand-in for the NGUI panels the game uses (UIPanel, UIDraggablePanel, SpringPanel), written for this
// project from the game's calls; not NGUI's code.
// A panel keeps its clip range; a draggable panel keeps the bounds it is given, and ResetPosition puts it
// back where it was at its first reset, and MoveRelative moves it at once; a spring panel moves at once on its next Update, then calls onFinished.
using EngineHost;
using UnityEngine;

[StandIn]
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;

    public Transform cachedTransform { get { return transform; } }
}

[StandIn]
public class UIDraggablePanel : MonoBehaviour
{
    Vector3? home;

    public Bounds bounds { get; set; }

    public void ResetPosition()
    {
        if (home == null) home = transform.localPosition;
        else transform.localPosition = home.Value;
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
    }
}

[StandIn]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public OnFinished onFinished;
    Vector3 target;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        transform.localPosition = target;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}
