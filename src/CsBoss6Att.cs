using UnityEngine;

/// <summary>
/// Projectile that slides left at a fixed speed and damages the player once on contact, using the
/// attack value of the summoned boss.
/// </summary>
public class CsBoss6Att : MonoBehaviour {
	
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
			// Stages below 7 look up the 10006 clone and stages 7 and up the 11006 clone; the two
			// conditions together cover every stage, so exactly one lookup runs.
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
		
		// The screen position is taken before this frame's move, so deletion trails the on-screen
		// position by one frame.
		Vector3 enemyposition = Camera.main.WorldToScreenPoint(transform.position);
		
		//이동.
		velocity.x = -6;
		
		//dt.
		transform.Translate(velocity * Time.smoothDeltaTime);
		
		//화면에서 벗어나면 삭제.
		if( enemyposition.x < -30 )
		{
			// Removal happens only once the projectile is 30 pixels past the left edge, so it
			// leaves the screen fully before it disappears.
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
				// Hits taken while the player is unbeatable are ignored, and the collider stays on
				// so a later hit can still land.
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
		                	// Damage applies only when no shield and no friend is active; the
		                	// Attacked coroutine still runs after a friend absorbs the hit.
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
