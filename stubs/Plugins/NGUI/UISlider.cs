// Stand-in for NGUI 2.x UISlider, written for this project; not NGUI's code.
// Keeps its value and its foreground transform (the game scales the foreground itself).
using EngineHost;
using UnityEngine;

[StandIn]
public class UISlider : MonoBehaviour
{
    public enum Direction { Horizontal, Vertical }

    public Transform foreground;
    public Transform thumb;
    public Direction direction = Direction.Horizontal;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public int numberOfSteps = 0;

    [SerializeField] float rawValue = 1f;

    public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }

    void Awake()
    {
        // A slider made without its scene wiring still has a foreground to scale.
        if (foreground == null)
        {
            GameObject fg = new GameObject("Foreground");
            fg.transform.parent = transform;
            fg.transform.localPosition = Vector3.zero;
            foreground = fg.transform;
        }
    }
}
