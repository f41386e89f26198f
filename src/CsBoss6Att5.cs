using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Short-lived hit box that travels forward with the player's speed and can hit only while its
/// collider window is open.
/// </summary>
public class CsBoss6Att5 : MonoBehaviour {
	
	/*--------------------------*
	 * 변수.
	 *--------------------------*/
	// 주인공 Transform.
	Transform player;
	CsBoss6 csboss6;
	//게임 데이터 관리 매니저.
	CsInGamePlayerData csInGamePlayerData;
	
	/*--------------------------*
	 * 벡터.
	 *--------------------------*/	
	Vector3 velocity = Vector3.zero;
	/*--------------------------*
	 * Start().
	 *--------------------------*/
	void Start () {
		//플레이어 오브젝트.
		player = GameObject.Find("Player").transform;
		//게임 데이터 관리 매니저.
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		//10006은 3개의 블록을 소환하는 보스(going) 소환된 오브젝트의 클래스 얻음.
		if(csInGamePlayerData.classPlayer.currentstage < 7)
		{
			csboss6 = GameObject.Find("10006(Clone)").GetComponent<CsBoss6>();
		}
		
		//11006은 2개의 블록을 소환하는 보스(1~9단계) 소환된 오브젝트의 클래스 얻음.
		if(csInGamePlayerData.classPlayer.currentstage >= 7)
		{
			csboss6 = GameObject.Find("11006(Clone)").GetComponent<CsBoss6>();
		}
		
		// The object lives for 0.8 s, which is longer than the 0.4 s collider sequence, so the
		// last 0.4 s cannot hit.
		Destroy(gameObject, 0.8f);
		
		//공격 범위 조정.
		StartCoroutine("AttackCollider");
	}
	/*--------------------------*
	 * Update().
	 *--------------------------*/
	void Update () {
		//랜드이동 속도.
		velocity.x = 4 + player.gameObject.GetComponent<CsPlayer>().characterSpeed * 0.05f;
		
		//캐릭터 이동속도에 따라 앞으로 이동.
		transform.Translate(player.gameObject.GetComponent<CsPlayer>().characterSpeed * velocity * Time.smoothDeltaTime);
		
	}
	
	/*--------------------------*
	 * collider 공격 범위 조절.
	 *--------------------------*/
	IEnumerator AttackCollider()
    {
		//collider 비활성화.
		gameObject.transform.collider.enabled = false;
		
		// For the first 0.2 s the collider is off, which gives a wind-up before the hit.
		yield return new WaitForSeconds(0.2f);
		
		//collider 활성.
		gameObject.transform.collider.enabled = true;
		
		// The collider is active from 0.2 s to 0.4 s; a hit in that window also turns it off
		// early.
		yield return new WaitForSeconds(0.2f);
		
		//collider 비활성.
		gameObject.transform.collider.enabled = false;
	}
	
	
	/*---------------------------*
	    * 캐릭터와 부딪혔을 때 호출.
	    *---------------------------*/
	void OnTriggerEnter(Collider coll)
    {
		switch(coll.tag)
		{
			//플레이어.
			case "PLAYER":
				if(!player.GetComponent<CsPlayer>().unbeatable)
				{
					//collider 이벤트 비활성화.
					transform.collider.enabled = false;
					
					//방패 상태가 아니라면.
					if(!player.GetComponent<CsPlayer>().isShield)
					{
						//친구캐릭터를 불러냈을 때.
						if(!player.GetComponent<CsPlayer>().callFriend)
						{
		                	// Speed grows with characterSpeed twice, through the velocity formula
		                	// and as a multiplier; at speed 10 the move is 10 * 4.5 = 45 units per
		                	// second.
		                	csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= csboss6.att;
						}
						
						//공격받았을 때 호출되는 코루틴.
						player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
					}
					else
					{
						//방패 이펙트 삭제 함수.
						player.GetComponent<CsPlayer>().DeleteShieldEffect();
						//공격받지 않고 방패를 사용했을 때 무적이 되는 코루틴.
						player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
					}
				}

			break;
		}
	}
}
