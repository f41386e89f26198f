/*
 * Floating combo counter: each unpaused frame, Combo refreshes the Num label from DOG.combo.Value,
 * rises with slowing upward speed and drifts with the player's scroll, while Hide fades both
 * labels out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsComboMessage : MonoBehaviour {
	/*------------------------*
	 * 변수.
	 *------------------------*/
	CsInGamePlayerData csInGamePlayerData;
	CsPlayer csPlayer;
	
	UILabel comboLabel;
	public GameObject num;
	public GameObject combo;
	string comboNum;

	//위로 튀어오르는 벡터.
	Vector3 velocity = Vector3.zero;
	//주는 중력.(UpNDown)
	float gravity = 1;
	
	/*------------------*
	 * Start().
	 *------------------*/
	void Start () {
       	csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
		
		//시작 속도.
		velocity.y = 1.5f;
	}

	/*------------------*
	 * Update().
	 *------------------*/
	void Update () {
	
		if(Time.timeScale != 0)
		{
			Combo();
			// Hide and the delayed Destroy are repeated on every unpaused frame; the tweens aim at
			// alpha 0 over 0.3 seconds, and the first Destroy call removes the object 1.2 seconds
			// later.
			StartCoroutine("Hide");
			
			Destroy(gameObject,1.2f);
		}
	}
	
	/*------------------*
	 * 콤보 메시지 움직임.
	 *------------------*/
	void Combo()
    {
		//위로 튀어오름.
		comboLabel = gameObject.transform.FindChild("Num").gameObject.GetComponent<UILabel>();
		comboLabel.text = DOG.combo.Value + "";

		// Starting at 1.5 and losing 1 per second, the upward speed reaches zero only after 1.5
		// seconds, later than the 1.2-second lifetime.
		if(velocity.y > 0)
		{
			velocity.y -= gravity * Time.deltaTime;
		}
		else
		{
			velocity.y = 0;
		}
		
		//회피시에 날라가는 스피드만큼 이동하게끔.
		velocity.x = csPlayer.characterJump - 1.2f + csPlayer.characterSpeed * 0.05f;
		
		//초당 이동.
		transform.Translate(new Vector3((csPlayer.characterSpeed + csPlayer.scrollSpeed) * velocity.x, velocity.y, 0) * Time.smoothDeltaTime);
	}
	
	/*------------------*
	 * 사라지는 함수.
	 *------------------*/
	IEnumerator Hide()
    {
		//사라지는 효과.
		TweenAlpha.Begin(num, 0.3f, 0);
		TweenAlpha.Begin(combo, 0.3f, 0);
		yield return new WaitForSeconds(0.1f);

	}
}
