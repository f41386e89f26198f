using UnityEngine;

/// <summary>
/// Same as the straight projectile, but it also falls, moving diagonally down and to the left.
/// </summary>
public class CsBoss6Att2 : MonoBehaviour {
	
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
	}
	/*--------------------------*
	 * Update().
	 *--------------------------*/
	void Update () {
		
		Vector3 enemyposition = Camera.main.WorldToScreenPoint(transform.position);
		
		//이동.
		velocity.x = -6;
		// The downward speed is larger than the leftward speed, so each second the projectile
		// drops 7.8 units while moving 6 units left.
		velocity.y = -7.8f;
		
		//dt.
		transform.Translate(velocity * Time.smoothDeltaTime);
		
		//화면에서 벗어나면 삭제.
		if( enemyposition.x < -30 )
		{
			// Only the left edge is checked, so a projectile that leaves through the bottom of the
			// screen stays alive.
			Destroy(gameObject);
		}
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
		                	// HP drops by the boss attack value only when neither a shield nor a
		                	// summoned friend is active.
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
