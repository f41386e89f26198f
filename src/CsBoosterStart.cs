/*
 * Destroys its own GameObject once its sprite animation completes; the completion callback is
 * reassigned every frame.
 */
using UnityEngine;

public class CsBoosterStart : MonoBehaviour {

	tk2dAnimatedSprite animatedSprite;
	
	// Use this for initialization
	void Start () {
		
		animatedSprite = this.GetComponent<tk2dAnimatedSprite>();
	}

	void Update () {
		
		animatedSprite.animationCompleteDelegate = AttackEffectComplete;
	}
	
	void AttackEffectComplete(tk2dAnimatedSprite sprite, int clipId)
    {
		if(this.gameObject) {
			Destroy(this.gameObject);
		}
    }
}
