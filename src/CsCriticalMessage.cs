/*
 * Critical-hit popup that rises with slowing speed like the combo message, fades its sprite from
 * Start, and is removed 1.2 seconds after the first unpaused Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsCriticalMessage : MonoBehaviour {
	
	/*------------------------*
	    * 변수.
	    *------------------------*/
	tk2dSprite sprite;
	
	//위로 튀어오르는 벡터.
	Vector3 velocity = Vector3.zero;
	//주는 중력.(UpNDown)
	float gravity = 1;
	
	/*------------------*
	    * Start().
	    *------------------*/
	void Start () {
		
		//시작 속도.
		velocity.y = 1.5f;
		sprite = GetComponent<tk2dSprite>();

		StartCoroutine("Hide");
	}
	
	/*------------------*
	    * Update().
	    *------------------*/
	void Update () {
		
		if(Time.timeScale != 0)
		{
			Critical();
			
            Destroy(gameObject, 1.2f);
		}
	}
	
	/*------------------*
	    * 크리티컬 메시지 움직임.
	    *------------------*/
	void Critical()
    {
		//위로 튀어오름.
		if(velocity.y > 0)
		{
			velocity.y -= gravity * Time.deltaTime;
		}
		else
		{
			velocity.y = 0;
		}

		//초당 이동.
		transform.Translate(new Vector3(0, velocity.y, 0) * Time.smoothDeltaTime);
	}
	
	/*------------------*
	    * 사라지는 함수.
	    *------------------*/
	IEnumerator Hide()
	{
		Color color = sprite.color;
	    float a = 1;
	    // Alpha falls by 0.04 per fixed step and reaches 0 after 25 steps (0.5 seconds at the
	    // default 0.02-second step); the loop keeps going down to -1, about 50 steps in all.
	    while (a >= -1)
	    {
	        color.a = a;
	        sprite.color = color;
	        yield return new WaitForFixedUpdate();
	        a -= 0.04f;
	    }
	}
}
