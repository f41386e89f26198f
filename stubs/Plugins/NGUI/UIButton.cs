// Stand-in for the NGUI buttons the game uses (UIButton, UIButtonMessage), written for this project from
// the game's calls; not NGUI's code.
using EngineHost;
using UnityEngine;

[StandIn]
public class UIButton : MonoBehaviour
{
    public bool isEnabled { get; set; } = true;
}

// A click sends functionName to target (this object when null), with this object as the argument.
[StandIn]
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
