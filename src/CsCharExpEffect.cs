using UnityEngine;

public class CsCharExpEffect : MonoBehaviour {

	/*--------------------------*
	 * 변수.
	 *--------------------------*/
	// tk2dAnimatedSprite를 받아온다.
	tk2dAnimatedSprite animatedSprite;
	
	/*--------------------------*
	 * Start().
	 *---------------------------*/
	void Start () {
		//현재 스프라이트 오브젝트 받아오기
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
	}

	
	/*--------------------------*
	    * Update().
	    *---------------------------*/
	void Update () {
		// 스프라이트 애니메이션이 끝나면 ExplosionComplete() 호출.
		animatedSprite.animationCompleteDelegate = ExplosionComplete;

	}
	/*--------------------------*
	    * 스프라이트 마지막 프레임 완료시에 오브젝트를 삭제.
	    *---------------------------*/
	private void ExplosionComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		// Skips the destroy if the object is already gone by the time the clip ends.
		if (gameObject)
		{
			Destroy(gameObject);
		}
	}
}
