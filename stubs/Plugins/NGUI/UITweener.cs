// Stand-in for the NGUI tweens the game uses (UITweener, TweenAlpha, TweenPosition), written for this
// project from the game's calls; not NGUI's code.
// A tween counts unscaled stand-in time (it runs while the game is paused). When delay + duration has
// passed it sets its final value, disables itself, then calls onFinished and sends callWhenFinished to
// eventReceiver. Begin (re)starts it; a callback may call Begin again.
using EngineHost;
using UnityEngine;

[StandIn]
public abstract class UITweener : MonoBehaviour
{
    public delegate void OnFinished(UITweener tween);

    public float duration = 1f;
    public float delay;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    float elapsed;

    protected abstract void SetFinalValue();

    protected static T Restart<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        elapsed += Time.unscaledDeltaTime;
        if (elapsed < delay + duration) return;
        SetFinalValue();
        enabled = false;
        if (onFinished != null) onFinished(this);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }
}

// The alpha goes to the widgets on the object and below it.
public class TweenAlpha : UITweener
{
    float target = 1f;
    float current = 1f;

    public float alpha
    {
        get { return current; }
        set
        {
            current = value;
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = value;
        }
    }

    protected override void SetFinalValue() { alpha = target; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Restart<TweenAlpha>(go, duration);
        tween.target = alpha;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 to;

    protected override void SetFinalValue() { transform.localPosition = to; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Restart<TweenPosition>(go, duration);
        tween.to = pos;
        return tween;
    }
}
