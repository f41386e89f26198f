// Stand-in for the NGUI helpers the game calls (NGUITools, NGUIMath, UICamera's touch state), written
// for this project from the game's calls; not NGUI's code.
using EngineHost;
using UnityEngine;

public static class NGUITools
{
    // Nothing is heard.
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) { return null; }

    // The component on the object or its nearest parent that has one (never adds one).
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T[] found = t.gameObject.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return null;
    }
}

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform root) { return CalculateRelativeWidgetBounds(root, root); }

    // Each widget under child covers the unit square around its position (its transform scales it);
    // the bounds of those squares in root's space, rotation ignored.
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds b = new Bounds(InRoot(root, widgets[0].transform, Vector3.zero), Vector3.zero);
        foreach (UIWidget w in widgets)
        {
            b.Encapsulate(InRoot(root, w.transform, new Vector3(-0.5f, -0.5f, 0f)));
            b.Encapsulate(InRoot(root, w.transform, new Vector3(0.5f, 0.5f, 0f)));
        }
        return b;
    }

    static Vector3 InRoot(Transform root, Transform t, Vector3 p)
    {
        for (; t != null && t != root; t = t.parent) p = Vector3.Scale(p, t.localScale) + t.localPosition;
        return p;
    }
}

// The host sets the touch before it sends OnPress/OnDrag, as the camera would.
[StandIn]
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch { public Vector2 pos; }

    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
}
