/*
 * Runs a boss enemy that walks on screen, loops a timed attack-and-dash routine, takes damage from
 * player skill triggers, and on death fades out, pays rewards and destroys itself. Start finds the
 * scene objects and loads the boss's stats through DetectTable. Each frame, Update drives Boss and
 * Move, sends HP to the UI and plays a new animation only when the requested clip changes. The
 * Pattern coroutine and the trigger handlers write bossStatus, clipname, position and moving, and
 * Move reads them to set velocity. The states are 9 entering, 0 idle, 1 and 2 dashing, 3 and 4
 * attacking, 8 flinching and 10 dead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsBoss1 : MonoBehaviour {
	private Transform player; //플레이어 담기 위해
	private Transform tableData; //csLoadintTable 
	private Transform landManager; //EffectManager을 담기 위해
	[SerializeField]
	private UIManager uiManager; //uimanager 담기 위해
	private CsInGamePlayerData csInGamePlayerData;
	private CsBossExpEffect csBossExpEffect;
	[SerializeField]
	private CsSound csSound;
	private CsLand csLand;
	[SerializeField]
	private tk2dAnimatedSprite animatedSprite; 
	private tk2dSprite sprite;
	
	//보스 액티브
	[SerializeField]
	private GameObject bossskilleffect1; 
	[SerializeField]
	private GameObject bossskilleffect2;
	
	private Transform _body;
	//보스 경험치 리소스넣기
	private GameObject bosssExpResource;
	private GameObject bosssExpEffect;
	
	/// <summary>
	/// Screen-space position of the boss, recomputed in Boss each frame; Move compares its x with
	/// fractions of Screen.width to decide arrival.
	/// </summary>
	private Vector3 view = Vector3.zero;
	//이동 하는 점프 스피드
	private float moveSpeed;
	private float plusSpeed;
	private float moveJump;
	//이동시 보스 속도
	private Vector3 moveVelocity = Vector3.zero;
	
	//보스 이름
	private string bossName = string.Empty;
	
	//보스 상태
	public int bossStatus;
	//보스 클립
	private string bossClip = string.Empty;
	
	/// <summary>
	/// Read by CsBoss1Att and subtracted from the current character's hp when an attack projectile
	/// hits the player.
	/// </summary>
	public float att; //보스 공격력
	private float hp; //보스 HP
	private float maxhp; //보스 MAXHP
	
	/// <summary>
	/// Row of this boss in the monster table; stays 0 if no row's index matches bossName.
	/// </summary>
	private int num;
	
	/// <summary>
	/// Which of two standing spots the boss last reached (0 or 1); the dash states use it to know
	/// when a dash is finished.
	/// </summary>
	private int position;
	private bool moving;
	/// <summary>
	/// Requested animation; Update compares it with bossClip, the clip last played successfully, so
	/// a clip is restarted only on change.
	/// </summary>
	private string clipname = "Boss1_Stay"; //클립네임
	
	//이동시 거리
	private float dist;
	private Vector3 pos = Vector3.zero;
	
	private float moveTime; //플레이어와 보스 거리체크
	private float attackTime; //보스 공격시간체크
	
	//EffectTransform
	private Vector3 bossskilleffect1Pos = Vector3.zero;
	private Vector3 bossskilleffect2Pos = Vector3.zero;
	private Vector3 attackedEffectPos = Vector3.zero;
	private Vector3 moneyEffectPos = Vector3.zero;
	private Vector3 missEffectPos = Vector3.zero;    
	private Vector3 criticalPos = Vector3.zero;
	private Vector3 bossExpPos = Vector3.zero;
	
	/// <summary>
	/// Lets BossDead run its body once even if both trigger cases start it.
	/// </summary>
	private bool oneTimeCheck;
	
	/// <summary>
	/// Drop roll shared by Item1 to Item4 so that all four checks use the same number.
	/// </summary>
	private int val;
	
	// Use this for initialization
	void Start () {	
		//오브젝트 검색
		player = GameObject.Find("Player").transform;
		tableData = GameObject.Find("TableData").transform;
		landManager = GameObject.Find("LandManager").transform;
		uiManager = GameObject.Find("LandManager").GetComponent<UIManager>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csBossExpEffect = this.gameObject.GetComponent<CsBossExpEffect>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
		
		_body = this.transform.Find("Body");
		
		if( _body != null){
			// The child named Body is retagged so other objects can tell it is an enemy body.
			_body.tag = "ENEMYBODY";
		}
		
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
		sprite = GetComponent<tk2dSprite>();
		
		//이동 관련
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
		// Copied from the player at start; moveSpeed is refreshed every frame by BossMoveSpeed,
		// but moveJump is not.
		moveJump = player.GetComponent<CsPlayer>().characterJump; 
		
		//상태 이니셜
		bossStatus = 9;
		
		bossName = transform.gameObject.name;
		// Drops the last seven characters, so "10001(Clone)" becomes "10001", the key DetectTable
		// looks for; a name shorter than seven characters would throw.
		bossName = bossName.Substring(0, bossName.Length - 7);
		
		// Must run after bossName is set, since it matches on it.
		DetectTable();
		
		bosssExpResource = Resources.Load("Prefabs/MainGame/BossExpEffect") as GameObject;	
		
		bosssExpEffect = null;
		
		oneTimeCheck = true;
		
		//보상
		val = 0;
	}
	
	void Update(){
		Boss();
		
		//보스 스킬 이펙트
		if(bossskilleffect1 != null && bossStatus == 10){
			// Once the boss is dead (status 10), any live skill effects are removed each frame.
			Destroy(bossskilleffect1);
		}
		if(bossskilleffect2 != null && bossStatus == 10){
			Destroy(bossskilleffect2);
		}
		
		
		//보스 HP
		if(bossStatus != 9){
			// The HP bar is updated only after entry, when Move has called LoadBossHP.
			uiManager.UpdateBossHP(hp, maxhp);
		}
		
		//클립 이름 바뀔때만 바꿔줌
		if(clipname != bossClip){
			SetClip(clipname);
		}
		
		//보스 평면에 배치
		pos = transform.position;
		// Keeps the boss on one depth plane whatever Translate does to z.
		pos.z = -1.2f;
		transform.position = pos;
	}
	
	/// <summary>
	/// Finds the table row by linear search, then scales att and hp with the stage. At stage 7 or
	/// lower the base values are used. Above it each extra stage adds half the base; at stage 9
	/// with base hp 1000, plusstage is 2 and hp = 1000 + 1000*0.5*2 = 2000.
	/// </summary>
	void DetectTable(){
		for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i++){
			if(tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == bossName){
				num = i;
				break;
			}
		}
		
		//비례식으로 스테이지 올라갈때 몹 능력치 올려주기
		//시작 스테이지라면
		if(csInGamePlayerData.classPlayer.currentstage <= 7){
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
			hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
			maxhp = hp;
		}
		//그게 아니라면
		else if(csInGamePlayerData.classPlayer.currentstage > 7){
			int plusstage = csInGamePlayerData.classPlayer.currentstage - 7;
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5f * plusstage);
			hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * 0.5f * plusstage);
			maxhp = hp;
		}
	}
	
	void Boss(){
		//플레이어가 보스의 위치 좌우 판별용
		view = Camera.main.WorldToScreenPoint(transform.position);
		
		//플레이어 죽으면 보스 움직임 멈춤
		if(csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] <= 0){
			// If the current character has no hp left, the boss stops counting as moving, which
			// also allows the flinch check in OnTriggerEnter.
			moving = false;
		}
		
		// Move is skipped while the player is dead, so the boss neither changes state nor
		// translates.
		if(!player.GetComponent<CsPlayer>().isDead){
			Move();
		}
	}
	
	//이동
	void Move(){
		// Positive when the boss is to the right of the player; status 1 and the follow check use
		// it.
		dist = transform.position.x - player.position.x;
		//우로 갈때
		if(bossStatus == 2){ 
			//0일때
			if(position == 0){
				// At spot 0 a status 2 dash ends: the boss goes idle on the next frame after
				// arriving.
				moveTime = Time.time;
				bossStatus = 0;
				clipname = "Boss1_Stay";
			}
			//머무르다가
			else if(position == 1){
				// Status 2 pushes the boss with a fixed high velocity until it reaches 70% of the
				// screen width, then marks spot 0.
				if(view.x < Screen.width*0.7f){
					moving = true;
					moveVelocity.x = 14.0f + moveSpeed * 0.05f;
				}
				//도착하면
				else if(view.x >= Screen.width*0.7f){
					moving = false;
					position = 0;
				}
			}
		}
		//좌로 갈때
		else if(bossStatus == 1){
			//1일때
			if(position == 1){
				// At spot 1 a status 1 dash ends and the boss returns to idle.
				moveTime = Time.time;
				bossStatus = 0;
				clipname = "Boss1_Stay";
			}
			//머무르다가
			else if(position == 0){
				// Status 1 moves the boss until it is within 4 units of the player, then marks
				// spot 1.
				if(dist > 4f){
					moving = true;
					moveVelocity.x = -6.0f + moveSpeed * 0.05f;
				}
				//도착시
				else if(dist <= 4f){
					moving = false;
					position = 1;
				}	
			}		
		}
		//보스 초기 도착
		else if(bossStatus == 9){
			//일정 구간 넘어가면 공격 시작
			if(view.x < Screen.width*0.8f){
				// Entry ends once the boss reaches 80% of the screen width; it sets up the HP bar
				// and starts Pattern. Pattern starts only once because status leaves 9 here.
				moveTime = Time.time;
				attackTime = Time.time;
				//보스 HP 초기화
				uiManager.LoadBossHP();
				moving = false;
				position = 0;
				bossStatus = 0;
				clipname = "Boss1_Stay";
				StartCoroutine("Pattern");
			}
			else if(view.x >= Screen.width*0.8f){
				// While entering, the boss creeps with a small velocity until the threshold is
				// met.
				moveVelocity.x = -3.0f + moveSpeed * 0.05f;
			}
		}
		//공격과 동시 이동
		else if(bossStatus == 3){
			BossMoveSpeed();
			// The completion callback is reassigned every frame while attacking, so AttackComplete
			// returns the boss to idle when the attack clip ends.
			animatedSprite.animationCompleteDelegate = AttackComplete;
			if(clipname == "Boss1_Stay"){
				attackTime = Time.time;
				bossStatus = 0;
			}
		}
		//다른 공격과 동시 이동
		else if(bossStatus == 4){
			BossMoveSpeed();
			animatedSprite.animationCompleteDelegate = AttackComplete;
			if(clipname == "Boss1_Stay"){
				attackTime = Time.time;
				bossStatus = 0;
			}
		}
		//보스 일반 이동
		else if(bossStatus == 0){
			BossMoveSpeed();
			//만약 캐릭터가 덩굴에 묶여있다면 보스는 캐릭터를 따라 움직인다.
			if(position == 1){
				// Near the player at spot 1, plusSpeed of 2.5 speeds the boss up so it keeps pace;
				// farther away it gets no bonus.
				if(dist <= 3.9f){
					plusSpeed = 2.5f;
				}
				else if(dist > 3.9f){
					plusSpeed = 0;
				}
			}
			else{
				plusSpeed = 0;
			}
		}
		//다른 공격과 동시 이동
		else if(bossStatus == 8){
			BossMoveSpeed();
			animatedSprite.animationCompleteDelegate = AttackComplete;
			if(clipname == "Boss1_Stay"){
				bossStatus = 0;
			}
		}
		//충돌 체크
		else if(bossStatus == 10){
			BossMoveSpeed();
		}
		// stop move when time stopped
		if(csLand.load && Time.timeScale == 1){
			// Velocity is scaled by moveSpeed a second time here. With moveSpeed 10, moveJump 5
			// and plusSpeed 0, BossMoveSpeed gives 5 - 1 + 0.5 = 4.5, and Translate moves 45 units
			// per second. Nothing moves until the land is loaded or while timeScale is not 1.
			transform.Translate(moveSpeed * moveVelocity * Time.smoothDeltaTime);
		}
	}

	/// <summary>
	/// One loop cycle waits 3.0 + 3.3 + 1.5 + 4.3 + 2.3 = 14.4 seconds and runs attack, dash,
	/// attack, attack, dash back. StopCoroutine("Pattern") in OnTriggerEnter ends it on death.
	/// </summary>
	IEnumerator Pattern(){
		yield return new WaitForSeconds(1f);
		
		//튜토리얼일때 1번패턴만 1초마다 실행 다른패턴 무조건 실행하지만 Move에서 처리해줌
		if(csInGamePlayerData.classPlayer.isTuto){
			// In the tutorial, only one attack fires, 3 seconds after entry; the dashes come from
			// TutoPatternDash.
			yield return new WaitForSeconds(2.0f);
			RandAtt();
		}
		//보스가 살아있다면 패턴 실행 보스가 죽지 않을 동안
		else{
			// bossdead is set by the killing hit, so the loop stops once the boss dies.
			while(csInGamePlayerData.classPlayer.bossdead == false){
				//HP가 있을 동안
				if(hp > 0){
					//보스 잽 차지
					yield return new WaitForSeconds(3.0f);
					RandAtt();
					//일반적인 패턴
					yield return new WaitForSeconds(3.3f);
					csSound.BossMove();
					//우로 달리기
					bossStatus = 1;
					// The dash plays with status 1, so Move drives the boss toward spot 1 near the
					// player.
					clipname = "Boss1_Dash";
					//보스 차지정도 (달린 다음에 차지)
					yield return new WaitForSeconds(1.5f);
					RandAtt();
					
					//일반적인 패턴
					//보스 차지
					yield return new WaitForSeconds(4.3f);
					RandAtt();
					
					//일반적인 패턴
					//달려서 자리 이동하는 시간
					yield return new WaitForSeconds(2.3f);
					csSound.BossMove();
					//좌로 달리기
					bossStatus = 2;
					// Status 2 sends the boss back to spot 0 at the right of the screen.
					clipname = "Boss1_Back";
				}
			}
		}
		yield return null;
		
	}
	
	//튜토리얼 1번 패턴
	public IEnumerator TutoPatternDash(){
		// Starts a single status 1 dash after 2 seconds, with the same sound and clip as in
		// Pattern.
		yield return new WaitForSeconds(2.0f);
		csSound.BossMove();
		bossStatus = 1;
		clipname = "Boss1_Dash";	
	}
	
	//튜토리얼 2번 패턴
	public IEnumerator TutoPatternAtt(){
		yield return new WaitForSeconds(2.0f);
		RandAtt();
	}
	
	//보스 랜덤 공격
	void RandAtt(){
		int n = 1;
		if(n == 0){
			csSound.BossAAtt1();
			bossStatus = 3;
			clipname = "Boss1_Att1";
			StartCoroutine("Attack1");
		}
		else if(n == 1){
			// Plays the attack sound, enters status 4 and starts Attack2, which spawns the effect
			// after a delay.
			csSound.BossGAtt1();
			bossStatus = 4;
			clipname = "Boss1_Att2";
			StartCoroutine("Attack2");
		}
	}
	
	//보스 이동패턴 스킬의 상태에 따라서 속도 변화
	void BossMoveSpeed(){
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed; //캐릭터 속도를 실시간으로 받아옴
		
		//지형효과
		if(player.GetComponent<CsPlayer>().characterStatus != (int)CHARACTERSTATUS.MOVE_IN_BACK){ //지형구역에 들어가지 않았다면
			// Outside the back-move zone the speed is moveJump - 1 plus 5% of speed; in it the
			// base is moveJump + 5, which is 6 units faster before the moveSpeed scaling in Move.
			moveVelocity.x = moveJump - 1f + (moveSpeed + plusSpeed) * 0.05f;
		}
		
		//지형구역에 걸린 상태라면
		else if(player.GetComponent<CsPlayer>().characterStatus == (int)CHARACTERSTATUS.MOVE_IN_BACK){
			moveVelocity.x = moveJump + 5f + (moveSpeed + plusSpeed) * 0.05f;
		}
	}
	
	/// <summary>
	/// Spawns the Att1 effect 0.8 seconds after the attack begins, but only if the boss is still in
	/// that attack and not moving; a hit or death in between cancels it.
	/// </summary>
	IEnumerator Attack1(){
		if(csInGamePlayerData.classPlayer.bossdead == false){
			yield return new WaitForSeconds(0.8f);
			//만약 보스가 공격중이지 않다면 이펙트 발생
			if(bossStatus == 3 && clipname == "Boss1_Att1" && !moving ){
				attackTime = Time.time;
				//공격할때 이펙트
				bossskilleffect1Pos.x = transform.position.x;
				bossskilleffect1Pos.y = 1.88f;
				bossskilleffect1Pos.z = -1.81f;
				// The prefab path is built from bossName, so each boss needs a matching
				// "<name>Att1" resource.
				bossskilleffect1 = Instantiate(Resources.Load("Prefabs/MainGame/"+ bossName + "Att1"), bossskilleffect1Pos, Quaternion.identity) as GameObject;
				//게이지 증가
				uiManager.bossAttack = true;
			}
		}
	}
	
	/// <summary>
	/// Same as Attack1 for the second attack; its effect spawns lower, at y -1.2.
	/// </summary>
	IEnumerator Attack2(){
		if(csInGamePlayerData.classPlayer.bossdead == false){
			yield return new WaitForSeconds(0.8f);
			//만약 보스가 공격중이지 않다면 이펙트 발생
			if(bossStatus == 4 && clipname == "Boss1_Att2" && !moving){
				attackTime = Time.time;
				//공격할때 이펙트
				bossskilleffect2Pos.x = transform.position.x;
				bossskilleffect2Pos.y = -1.2f;
				bossskilleffect2Pos.z = -1.81f;
				// Needs a "<name>Att2" resource; the object is kept in bossskilleffect2 so Update
				// can destroy it on death.
				bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/"+ bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
				//게이지 증가
				uiManager.bossAttack = true;
			}
		}
	}
	
	/// <summary>
	/// Called by the sprite when a clip finishes; it returns attack and flinch states (8) to idle
	/// with the stay clip.
	/// </summary>
	void AttackComplete(tk2dAnimatedSprite sprite, int clipId){
		//만약 보스가 공격중이면 공격에서 상태를 스탠드로 바꿈
		if(bossStatus == 3 || bossStatus == 4 || bossStatus == 5 || bossStatus == 6 || bossStatus == 7){
			bossStatus = 0;
			clipname = "Boss1_Stay";
		}
		
		//만약 보스가 다른공격과 동시 이동중이면 스탠드로 바꿈
		else if(bossStatus == 8){
			bossStatus = 0;
			clipname = "Boss1_Stay";
		}
	}
	
	IEnumerator ChangeStatus(){
		yield return new WaitForSeconds(0.3f);
		if(clipname == "Boss1_Dmg"){
			clipname = "Boss1_Stay";
		}
	}
	
	//보스 죽을때
	IEnumerator BossDead(){
		// The effects, reward flag and Destroy happen once per boss.
		if(oneTimeCheck){
			oneTimeCheck = false;
			
			//보스 그림자를 지운다
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
			
			//보스 죽을 때 폭발음
			csSound.BossBoom();
			
			//보스 위치에 MoneyEffet의 Critical을 재활용하여 대폭발
			landManager.GetComponent<EffectManager>().MoneyEffect(criticalPos, transform, true, 8f, 2f, -1.1f);
			
			//보스 경험치 올라가는 부분 이펙트
			bossExpPos.x = transform.position.x;
			bossExpPos.y = transform.position.y;
			// Slightly in front of the boss so the effect draws over it.
			bossExpPos.z = transform.position.z - 0.1f;
			bosssExpEffect = Instantiate(bosssExpResource, bossExpPos, Quaternion.identity) as GameObject;
			// Parented to the boss so the effect follows it and is destroyed with it.
			bosssExpEffect.transform.parent = this.gameObject.transform;
			
			//보스 2초간 서서히 사라진다.
			yield return new WaitForSeconds(0.5f);
			
			// The fade runs alongside the remaining 2-second wait.
			StartCoroutine("DeadFade");
			
			yield return new WaitForSeconds(2f);
			
			// Set only after the fade has had time to play.
			csInGamePlayerData.classPlayer.bossclear = true;
			
			//클리어 되면서 보스 HP 는 사라짐
			uiManager.DeleteBossHP();
			
			//보스 삭제
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Alpha drops by 0.02 every fixed step, so it reaches zero after 50 steps; Destroy in BossDead
	/// ends the coroutine along with the object.
	/// </summary>
	IEnumerator DeadFade(){
		//2초간 서서히 사라지기
		Color color = sprite.color;
		//2초간 서서히 사라지기
		float colorval = 1f;
		while(colorval >= -1){
			color.a = colorval;
			sprite.color = color;
			yield return new WaitForFixedUpdate();
			colorval -=0.02f;
		}
	}
	
	/// <summary>
	/// Adds score and the boss mission count, then rolls val from 1 to 100 inclusive, since the int
	/// Range excludes its maximum.
	/// </summary>
	void MakeReword(){
		DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
		ClassMissionContents.missionbossmob.Value++;
		
		//1~100사이의 랜덤 값
		val = Random.Range(1, 101);
		
		// Item1 to Item3 split val into bands: item1 if val <= p1, item2 if p1 < val <= p2, item3
		// if p2 < val <= p3. With 10, 40 and 100, val 25 gives item2 only. Item4 is checked on its
		// own.
		Item1();
		Item2();
		Item3();
		Item4();   
	}
	
	void Item1(){
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val){
			for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++){
				// Each pack spawns 6 units ahead of the boss at ground height; amount1 packs are
				// made.
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6, 0, -1.1001f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	}     
	
	void Item2(){
		// Gives item2 only when val fell above the item1 band.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val){
			for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++){
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6, 0, -1.1001f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	}       
	
	void Item3(){
		// Gives item3 only when val fell above the item2 band.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val){
			for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++){
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6, 0, -1.1001f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}       
	
	void Item4(){
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val){
			for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++){
				// Spawns plain coins under the boss instead of coin packs.
				landManager.GetComponent<CsInGameItem>().MakeCoin(new Vector3(transform.position.x, transform.position.y - 1.8f, -1.1001f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}
	
	
	//애니메션
	void SetClip(string clipname){
		int animationClipId = animatedSprite.GetClipIdByName(clipname);
		// An unknown clip name leaves bossClip unchanged, so Update retries it every frame.
		if (animationClipId != -1){
	        bossClip = clipname;
			animatedSprite.clipId = animationClipId;
			animatedSprite.Play();
		}
	}	
	
	void OnTriggerEnter(Collider coll){
		switch(coll.tag){
			case "PLAYER":
			break;
			
			case "DEFAULTSKILL":
			// Hits are ignored during entry (9), after death (10) or once bossdead is set.
			if(bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead){
				csSound.BossAttacked();
				
				//공격당하는 이펙트
				landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 2f, 1f, -2f);
				
				
				// Random.Range(0, 200) returns 0 to 199, so critical 20 crits on 21 of 200 rolls.
				// With att 100 and bonus 20, a normal hit deals 120 and a critical deals 170.
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)){
					//크리티컬 이펙트
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1.0f);
					hp -= (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]*0.5f) + csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar];
				}
				else{
					hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar];
				}
				
				//피격되면 표정
				if(hp > 0){
					//패턴 중에 맞아도 경직x
					if(bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 && !moving){
						// Only an idle, still boss flinches into status 8; AttackComplete returns
						// it to idle when the damage clip ends.
						if(bossStatus == 0){
							bossStatus = 8;
							clipname = "Boss1_Dmg";
						}
					}
				}
				else{
					// The killing hit sets the shared flag, stops Pattern, starts the death
					// sequence, pays rewards and sets status 10. CsBoss1Att destroys its
					// projectiles on status 10.
					csInGamePlayerData.classPlayer.bossdead = true;
					
					//보스 멈추게
					clipname = "Boss1_Stop";
					
					//보스 패턴 중지
					StopCoroutine("Pattern");
					
					StartCoroutine("BossDead");
					
					//보상 얻기
					MakeReword();
					
					//충돌체크
					bossStatus = 10;
				}
			}			
			break;
			
			case "SPECIALSKILL":
			// Special skills use gunattack and get no boss bonus.
			if(bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead){
				csSound.BossAttacked();
				//몹이 파이어볼, 스마일 공격 당했을때
				landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 1.5f, 0.0f, -2f);
				
				//크리티컬
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)){
					//크리티컬 이펙트
					
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1.0f);
					
					// Critical special damage is 1.5 times gunattack; 80 becomes 120.
					hp -= (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar]*0.5f);
				}
				else{
					hp -= csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
				}
				
				if(hp > 0){
					if(bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 && !moving){
						if(bossStatus == 0){
							bossStatus = 8;
							clipname = "Boss1_Dmg";
						}
					}
				}
				else{
					// Same death handling as for a default skill.
					csInGamePlayerData.classPlayer.bossdead = true;
					
					//보스 멈추게
					clipname = "Boss1_Stop";
					
					//보스 패턴 중지
					StopCoroutine("Pattern");
					
					StartCoroutine("BossDead");
					
					//보상 얻기
					MakeReword();
					
					//충돌체크
					bossStatus = 10;
				}
			}			
			break;
		}
	}
}
