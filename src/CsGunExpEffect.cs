using UnityEngine;

public class CsGunExpEffect : MonoBehaviour {
	
	tk2dAnimatedSprite animatedSprite;
	
	// Use this for initialization
	void Start () {
		
		animatedSprite = this.GetComponent<tk2dAnimatedSprite>();

	}
	
	// Update is called once per frame
	void Update () {
		
		// Reassigned each frame; the assignment is idempotent, so the callback is the same one.
		animatedSprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(ExplosionComplete);
		
	}
	
	void ExplosionComplete(tk2dAnimatedSprite sprite, int clipId)
	{
	    // Guards against the callback firing after the object is already being destroyed.
	    if(gameObject) {
			Destroy(gameObject);
		}
	}
	
}
