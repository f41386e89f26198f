using UnityEngine;

/// <summary>
/// Stationary hit box; its Update is empty, so position and lifetime come from whatever spawns it.
/// </summary>
public class CsBoss6Att3 : MonoBehaviour {
	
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
		
		// The tag is set at runtime so other scripts treat this object as an enemy attack.
		tag = "ENEMYATTACK";
	}
	/*--------------------------*
	 * Update().
	 *--------------------------*/
	void Update () {
		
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
		                	// Damage uses the attack of whichever boss clone was found in Start;
		                	// the hit logic matches the moving projectiles.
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
