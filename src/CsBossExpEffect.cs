/*
 * Removes an explosion effect once its tk2d sprite animation ends: Start caches the animated
 * sprite, and ExplosionComplete destroys the object.
 */
using UnityEngine;

public class CsBossExpEffect : MonoBehaviour {
	
	/*--------------------------*
	    * 변수.
	    *--------------------------*/
	tk2dAnimatedSprite animatedSprite;
	
	/*--------------------------*
	    * Start().
	    *---------------------------*/
	void Start () {
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
	}
	
	/*--------------------------*
	    * Update().
	    *---------------------------*/
	void Update () {
		// The callback is set from Update, so it is only in place from the first frame after Start
		// onward.
		animatedSprite.animationCompleteDelegate = ExplosionComplete;
	}
	/*--------------------------*
	    * 스프라이트 마지막 프레임 완료시.
	    *---------------------------*/
	private void ExplosionComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		if (gameObject)
		{
			Destroy(gameObject);
		}
	}
}
