/*
 * Destroys its own object when its tk2d sprite animation completes; Update reassigns that callback
 * every frame.
 */
using UnityEngine;

public class CsMobAttackedEffect : MonoBehaviour
{
	tk2dAnimatedSprite animatedSprite;

	void Start()
	{
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
	}
	void Update()
	{	
		animatedSprite.animationCompleteDelegate = ExplosionComplete;
	}
	
	void ExplosionComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		if(this.gameObject)
		{	
			Destroy(this.gameObject);
		}		
	}
}
