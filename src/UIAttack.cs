/*
 * Lowers this object's TweenAlpha alpha to 0.1 once more than five seconds have passed since
 * Start, then keeps setting it every frame.
 */
using UnityEngine;

public class UIAttack : MonoBehaviour
{
	public TweenAlpha ta;
	float hideTime;
	
	void Start()
	{
		ta = this.GetComponent<TweenAlpha>();
		hideTime = Time.time;
	}

    void Update()
    {
        if(Time.time - hideTime > 5)
		{
			ta.alpha = 0.1f;
		}
    }
}
