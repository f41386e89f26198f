// Stand-in for NGUI 2.x panels (UIPanel, UIDraggablePanel, SpringPanel), written for this project; not NGUI's code.
// A panel keeps its clip range; a draggable panel keeps its bounds and resets to the top-left;
// a spring panel moves at once (on its next Update) and then calls onFinished.
using EngineHost;
using UnityEngine;

[StandIn]
public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange = Vector4.zero;
    public Vector2 clipSoftness = new Vector2(40f, 40f);
    public float alpha = 1f;

    public Transform cachedTransform { get { return transform; } }
}

[StandIn]
public class UIDraggablePanel : MonoBehaviour
{
    public Vector3 scale = Vector3.one;
    public Vector2 relativePositionOnReset = Vector2.zero;

    Bounds mBounds;
    bool mCalculatedBounds;

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    // Content bounds relative to this panel; computed from the widgets until set.
    public Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
            }
            return mBounds;
        }
        set { mBounds = value; mCalculatedBounds = true; }
    }

    // Moves the content so its top-left corner meets the clip area's top-left corner (as NGUI's SetDragAmount(0, 0)).
    public void ResetPosition() { SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y); }

    public void SetDragAmount(float x, float y)
    {
        UIPanel p = panel;
        if (p == null) return;
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        Vector4 cr = p.clipRange;
        float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
        float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
        float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
        Vector3 pos = transform.localPosition;
        if (scale.x != 0f) { pos.x += cr.x - ox; cr.x = ox; }
        if (scale.y != 0f) { pos.y += cr.y - oy; cr.y = oy; }
        transform.localPosition = pos;
        p.clipRange = cr;
    }
}

[StandIn]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 before = transform.localPosition;
        transform.localPosition = target;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null)
        {
            Vector3 offset = target - before;
            Vector4 cr = p.clipRange;
            cr.x -= offset.x;
            cr.y -= offset.y;
            p.clipRange = cr;
        }
        enabled = false;
        if (onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
