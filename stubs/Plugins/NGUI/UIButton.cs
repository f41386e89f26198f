// Stand-in for NGUI 2.x buttons (UIButton, UIButtonMessage), written for this project; not NGUI's code.
using EngineHost;
using UnityEngine;

[StandIn]
public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.grey;
    public Color disabledColor = Color.grey;
    public float duration = 0.2f;

    [SerializeField] bool mEnabled = true;

    // As NGUI: a disabled button has its collider switched off, so it takes no clicks.
    public bool isEnabled
    {
        get
        {
            Collider[] cols = GetComponents<Collider>();
            return cols.Length > 0 ? cols[0].enabled : mEnabled;
        }
        set
        {
            mEnabled = value;
            foreach (Collider c in GetComponents<Collider>()) c.enabled = value;
        }
    }
}

// Forwards a click (or press/release) as a message: functionName is sent to target, or to this object
// when target is null, with this object as the argument.
[StandIn]
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;

    void OnHover(bool isOver)
    {
        if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
    }

    void OnPress(bool isPressed)
    {
        if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
    }

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

    void OnDoubleClick() { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        if (target == null) target = gameObject;
        if (includeChildren)
        {
            foreach (Transform t in target.GetComponentsInChildren<Transform>())
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
