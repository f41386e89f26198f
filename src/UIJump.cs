using UnityEngine;

public class UIJump : MonoBehaviour {
  public TweenAlpha ta;
  private float hideTime;
  
  // Use this for initialization
  void Start () {
    ta = GetComponent<TweenAlpha>();
    hideTime = Time.time;
  }
  
  // Update is called once per frame
  void Update ()
  {
    // Five seconds after the scene starts, the button fades to 0.1 alpha.
    if(Time.time - hideTime > 5f)
    {
      ta.alpha = 0.1f;
    }
  }
}
