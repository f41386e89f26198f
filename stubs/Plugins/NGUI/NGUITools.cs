// Stand-in for NGUI 2.x helpers (NGUITools, NGUIMath) and UICamera's touch state, written for this project;
// not NGUI's code.
using System.Collections.Generic;
using EngineHost;
using UnityEngine;

public static class NGUITools
{
    public static float soundVolume = 1f;

    public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }

    public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }

    // Nothing is heard: the clip is handed to the listener's AudioSource, which only records it.
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        volume *= soundVolume;
        if (clip == null || volume <= 0.01f) return null;
        AudioListener listener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
        if (listener == null || !listener.enabled) return null;
        AudioSource source = listener.GetComponent<AudioSource>();
        if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
        source.pitch = pitch;
        source.PlayOneShot(clip, volume);
        return source;
    }

    // The component on the object or its nearest parent that has one (never adds one).
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] found = t.gameObject.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return null;
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(go, parent);
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        Attach(go, parent);
        return go;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        if (go == null || parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
}

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform root) { return CalculateRelativeWidgetBounds(root, root); }

    // Bounds of the widgets under child, in root's local space. A widget covers its local unit square
    // (scaled by its transform, as NGUI 2 widgets are), placed by its pivot.
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        foreach (UIWidget w in widgets)
        {
            Vector2 offset = PivotOffset(w.pivot);
            float x = offset.x + 0.5f, y = offset.y - 0.5f;
            Vector3[] corners =
            {
                new Vector3(x - 0.5f, y - 0.5f, 0f), new Vector3(x - 0.5f, y + 0.5f, 0f),
                new Vector3(x + 0.5f, y + 0.5f, 0f), new Vector3(x + 0.5f, y - 0.5f, 0f),
            };
            foreach (Vector3 c in corners)
            {
                Vector3 v = ToLocal(root, ToWorld(w.transform, c));
                vMin = Vector3.Min(vMin, v);
                vMax = Vector3.Max(vMax, v);
            }
        }
        Bounds b = new Bounds(vMin, Vector3.zero);
        b.Encapsulate(vMax);
        return b;
    }

    static Vector2 PivotOffset(UIWidget.Pivot p)
    {
        float x = (p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.Left || p == UIWidget.Pivot.BottomLeft) ? 0f
            : (p == UIWidget.Pivot.TopRight || p == UIWidget.Pivot.Right || p == UIWidget.Pivot.BottomRight) ? -1f : -0.5f;
        float y = (p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.Top || p == UIWidget.Pivot.TopRight) ? 0f
            : (p == UIWidget.Pivot.BottomLeft || p == UIWidget.Pivot.Bottom || p == UIWidget.Pivot.BottomRight) ? 1f : 0.5f;
        return new Vector2(x, y);
    }

    static Vector3 ToWorld(Transform t, Vector3 p)
    {
        for (; t != null; t = t.parent) p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
        return p;
    }

    static Vector3 ToLocal(Transform t, Vector3 p)
    {
        List<Transform> chain = new List<Transform>();
        for (; t != null; t = t.parent) chain.Add(t);
        for (int i = chain.Count - 1; i >= 0; i--)
        {
            Transform c = chain[i];
            p = Quaternion.Inverse(c.localRotation) * (p - c.localPosition);
            Vector3 s = c.localScale;
            p = new Vector3(s.x != 0f ? p.x / s.x : 0f, s.y != 0f ? p.y / s.y : 0f, s.z != 0f ? p.z / s.z : 0f);
        }
        return p;
    }
}

// The camera that turns touches into NGUI messages. The host sets currentTouchID and currentTouch
// before it sends OnPress/OnDrag, as NGUI would.
[StandIn]
public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject current;
        public GameObject pressed;
    }

    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
    public static GameObject selectedObject;
    public static Camera currentCamera;

    public bool useMouse = true;
    public bool useTouch = true;
    public float mouseDragThreshold = 4f;
    public float touchDragThreshold = 40f;
}
