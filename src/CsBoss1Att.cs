using UnityEngine;

public class CsBoss1Att : MonoBehaviour {
	private Transform player; //플레이어 담기 위해
	private CsBoss1 csboss1;
	private CsInGamePlayerData csInGamePlayerData;
	
	private CsLand csLand;
	private UIManager uiManager;
	
	private Vector3 velocity = Vector3.zero;	
	
	// Use this for initialization
	void Start () {	
		player = GameObject.Find("Player").transform;
		// Finds the boss by its exact clone name, so this projectile works only with that boss
		// instance present.
		csboss1 = GameObject.Find("10001(Clone)").GetComponent<CsBoss1>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
		uiManager = GameObject.Find("LandManager").GetComponent<UIManager>();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 view = Camera.main.WorldToScreenPoint(transform.position);
		
		//보스의 공격이 왼쪽으로 가도록 함
		if(csLand.load){
			velocity.x = -5.0f;
			transform.Translate(velocity * Time.smoothDeltaTime);
		}
		
		// Off-screen to the left by 30 pixels, or the boss is dying; clearing bossAttack lets the
		// HP gauge fill again.
		if(view.x < -30f || csboss1.bossStatus == 10){
			Destroy(this.gameObject);
		
			//보스 미사일끝나면 보스HP 게이지 채우기 활성화
			uiManager.bossAttack = false;
		}
	}
	
	void OnTriggerEnter(Collider coll){
		switch(coll.tag){
			case "PLAYER":
			//충돌되면 콜라이더 사라지게 함
			if(player.GetComponent<CsPlayer>().unbeatable == false){
				// Disabling the collider makes the projectile hit at most once.
				collider.enabled = false;
				
				//방탄조끼
				if(player.GetComponent<CsPlayer>().isShield == false){
					//원숭이랑 같이 있을때는 원숭이 우선
					if(player.GetComponent<CsPlayer>().callFriend == false){
						csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= csboss1.att;
					}
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}
				//충돌되면 방탄조끼 삭제하는 이펙트
				else{
					player.GetComponent<CsPlayer>().DeleteShieldEffect();
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}
			}
			break;
		}
	}
}
