/*
 * Runs one boss enemy, from its entrance through its attack pattern to its death. Start reads the
 * boss's attack and HP from a mob table row found by the boss's trimmed object name, and raises
 * both for stages past 7. Each frame, Update runs a movement step chosen by bossStatus, sends HP
 * to the UI and plays whatever clip clipname asks for. The Pattern coroutine and the hit handler
 * drive the behaviour by writing bossStatus and clipname; attack coroutines spawn effects or
 * enable hit colliders, and at zero HP the boss gives rewards, fades and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class CsBoss6 : MonoBehaviour {
	private Transform player;
	private Transform tableData;
	private Transform landManager;
	private UIManager uiManager;
	private CsInGamePlayerData csInGamePlayerData;
	private CsBossExpEffect csBossExpEffect;
	private CsSound csSound;
	private tk2dAnimatedSprite animatedSprite;
	private tk2dSprite sprite;
	private GameObject bossskilleffect1;
	private GameObject bossskilleffect2;
	private GameObject bossskilleffect3;
	private GameObject bosssExpResource;
	private GameObject bosssExpEffect;
	private Vector3 view = Vector3.zero;
	private Vector3 moveVelocity = Vector3.zero;
	private string bossName = string.Empty;
	private string bossClip = string.Empty;
	/// <summary>
	/// The clip the logic wants shown. Update compares it with bossClip, the clip SetClip last
	/// started, so a clip only restarts when this value changes.
	/// </summary>
	private string clipname = "Boss6_Stay";
	private float moveSpeed;
	private float plusSpeed;
	private float moveJump;
	/// <summary>
	/// Attack2 and Attack5 set this to 0 while they hover the boss and then put it back to 18.0, so
	/// a change here must also be made in those coroutines.
	/// </summary>
	private float gravity = 18.0f;
	private Vector3 pos = Vector3.zero;
	
	/// <summary>
	/// State codes as Move handles them: 9 entering, 0 idle, 1 dashing toward the player, 2
	/// returning, 3 to 7 attacks, 8 hit reaction, 10 dead. Pattern, the attack coroutines,
	/// AttackComplete and OnTriggerEnter all write it.
	/// </summary>
	public int bossStatus;
	public float att;
	private float hp;
	private float maxhp;
	
	/// <summary>
	/// Row index into the mob table arrays, set by DetectTable. If no row matches bossName it keeps
	/// its default of 0.
	/// </summary>
	private int num;
	/// <summary>
	/// 0 means the boss stands at its spot on the right side of the screen, and 1 means it has
	/// closed to within 4 units of the player. Move uses it to decide when a dash or a return has
	/// finished.
	/// </summary>
	private int position;
	
	/// <summary>
	/// True while a dash or return is still covering ground. The attack coroutines skip their hit
	/// when it is set, and a hit reaction cannot start while it is set.
	/// </summary>
	private bool moving;
	private float dist;
	
	private Vector3 bossskilleffect1Pos = Vector3.zero;
	private Vector3 bossskilleffect2Pos = Vector3.zero;
	private Vector3 bossskilleffect3Pos = Vector3.zero;
	private Vector3 attackedEffectPos = Vector3.zero;
	private Vector3 moneyEffectPos = Vector3.zero;
	private Vector3 missEffectPos = Vector3.zero;
	private Vector3 criticalPos = Vector3.zero;
	private Vector3 bossExpPos = Vector3.zero;
	private float moveTime;
	private float attackTime;
	private Transform _body;
	/// <summary>
	/// Lets BossDead run its death sequence only once, however many times the coroutine is started.
	/// </summary>
	private bool oneTimeCheck;
	public bool isLand;
	private CharacterController controller;
	/// <summary>
	/// The 1 to 100 roll that MakeReword shares across all four item checks.
	/// </summary>
	private int val;
	
	// Use this for initialization
	void Start () {
		// Every later method uses these references, so the named objects must already exist when
		// Start runs.
		player = GameObject.Find("Player").transform;
		tableData = GameObject.Find("TableData").transform;
		landManager = GameObject.Find("LandManager").transform;
		uiManager = GameObject.Find("LandManager").GetComponent<UIManager>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csBossExpEffect = gameObject.GetComponent<CsBossExpEffect>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
		sprite = GetComponent<tk2dSprite>();
		
		// Copied here once, then refreshed from the player by BossMoveSpeed. Move scales every
		// displacement by this value.
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
		moveJump = player.GetComponent<CsPlayer>().characterJump;
		
		// Entrance state: Move walks the boss left until it is on screen, and the HP bar stays
		// hidden until then.
		bossStatus = 9;
		
		string name = transform.gameObject.name;
		// Removes the last 7 characters of the object name to get the table key and the prefab
		// prefix. A name of 12 characters keeps its first 5. A name shorter than 7 characters
		// makes Substring throw.
		bossName = name.Substring(0,name.Length - 7);
		
		// Must come after tableData and csInGamePlayerData are set, because DetectTable reads
		// both.
		DetectTable();
		
		bosssExpResource = Resources.Load("Prefabs/MainGame/BossExpEffect") as GameObject;
		bosssExpEffect = null;
		oneTimeCheck = true;
				
		val = 0;
		
		// Tags the Body child, if there is one, so other scripts can tell it apart by tag.
		_body = transform.Find("Body");
		if(_body != null){
			_body.tag = "ENEMYBODY";
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Movement runs first, so the status checks below see any transitions Move made this
		// frame.
		Boss();
		// When the boss is dead, each spawned skill effect is destroyed on the next frame. Each
		// field holds only the last instance assigned to it.
		if(bossskilleffect1 != null && bossStatus == 10){
			Destroy(bossskilleffect1);
		}
		if(bossskilleffect2 != null && bossStatus == 10){
			Destroy(bossskilleffect2);
		}
		if(bossskilleffect3 != null && bossStatus == 10){
			Destroy(bossskilleffect3);
		}
		
		// The HP bar is created only when the entrance ends (LoadBossHP in Move), so no update is
		// sent before then.
		if(bossStatus != 9){
			uiManager.UpdateBossHP(hp, maxhp);
		}
		
		if(clipname != bossClip){
			SetClip(clipname);
		}
	
		// Fixes depth at -1.2 every frame, whatever the character controller did to z.
		pos = transform.position;
		pos.z = -1.2f;
		transform.position = pos;
	}
	
	void DetectTable(){
		// A linear search for the first table row whose index equals bossName. It stops at the
		// first match.
		for(int i=0;i < tableData.GetComponent<CsLoadingTableMob>().monster.count;i++){
			if(tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == bossName){
				num = i;
				break;
			}
		}
		
		// Stages up to 7 take the table values as they are.
		if(csInGamePlayerData.classPlayer.currentstage <= 7){
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
			hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
			maxhp = hp;
		}
		else if(csInGamePlayerData.classPlayer.currentstage > 7){
			// Each stage past 7 adds half the base value again. At stage 9, n is 2, so a base HP
			// of 1000 becomes 1000 + 1000*0.5*2 = 2000; attack scales the same way. maxhp keeps
			// the scaled value so the UI can show a fraction.
			int n = csInGamePlayerData.classPlayer.currentstage - 7;
			att = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5 * n));
			hp = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * 0.5 * n));
			maxhp = hp;
		}
	}
	
	void Boss(){
		// The screen position is used by Move to decide when the entrance and the return are done.
		view = Camera.main.WorldToScreenPoint(transform.position);
		controller = GetComponent<CharacterController>();
		// Collision detection is turned off on the controller; hits arrive through the trigger
		// colliders in OnTriggerEnter.
		controller.detectCollisions = false;
		// Reflects the last controller.Move call, which came from the previous frame.
		isLand = controller.isGrounded;
		
		if(csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] <= 0){
			moving = false;
		}
		
		// While the player is dead, Move is skipped, so the boss neither falls nor moves.
		if(!player.GetComponent<CsPlayer>().isDead){
			moveVelocity.y -= gravity*Time.deltaTime;
			
			Move();
		}
		
		if(isLand){
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(true);
		}
		else{
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
		}
	}
	
	void Move(){
		// Positive when the boss is to the right of the player. For example, boss x 10 and player
		// x 5 give 5.
		dist = transform.position.x - player.position.x;
		
		// Returning: the boss moves right until it reaches 72% of the screen width, then sets
		// position 0. On the next frame this branch switches to idle and resets moveTime.
		if(bossStatus == 2){ //돌아왔다가
			if(position == 0){
				moveTime = Time.time;
				bossStatus = 0;
				clipname = "Boss6_Stay";
			}
			else if(position == 1){
				if(view.x < Screen.width * 0.72f){
					moving = true;
					moveVelocity.x = 14 + (moveSpeed * 0.05f);
				}
				else if(view.x >= Screen.width * 0.72f){
					moving = false;
					position = 0;
				}
			}
		}
		else if(bossStatus == 1){ //달려감
			// Dashing: the boss moves left while more than 4 units from the player, then sets
			// position 1. On the next frame it switches to idle, and Pattern then starts the close
			// attacks.
			if(position == 1){
				moveTime = Time.time;
				bossStatus = 0;
				clipname = "Boss6_Stay";
			}
			else if(position == 0){
				if(dist > 4){
					moving = true;
					// With moveSpeed 10 this is -6 + 0.5 = -5.5. The final step below multiplies
					// by moveSpeed again, giving -55 * smoothDeltaTime.
					moveVelocity.x = -6 + (moveSpeed * 0.05f);
				}
				else if(dist <= 4){
					moving = false;
					position = 1;
				}
			}
		}
		else if(bossStatus == 9){ //등장 시
			// Entrance ends once the boss is left of 75% of the screen width. Only here are the
			// pattern and the HP bar started, so any change to the entrance must keep this
			// transition.
			if(view.x < Screen.width * 0.75f){
				moveTime = Time.time;
				attackTime = Time.time;
				uiManager.LoadBossHP();
				moving = false;
				position = 0;
				StartCoroutine("Pattern");
				bossStatus = 0;
				clipname = "Boss6_Stay";
			}
			else if(view.x >= Screen.width * 0.75f){
				moveVelocity.x = -3 + (moveSpeed * 0.05f);
			}
		}
		else if(bossStatus == 3){ //공격 1
			// During an attack the boss keeps pace with the player. The completion callback is
			// registered every frame, so AttackComplete returns it to idle when the clip ends.
			BossMoveSpeed();
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			// If something else has already reset the clip to Stay, the status follows it back to
			// idle here.
			if(clipname == "Boss6_Stay"){
				attackTime = Time.time;
				bossStatus = 0;
			}
		}
		else if(bossStatus == 4){ //공격 2
			BossMoveSpeed();
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss6_Stay"){
				attackTime = Time.time;
				bossStatus = 0;
			}
		}
		else if(bossStatus == 5){ //공격 3
			BossMoveSpeed();
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss6_Stay"){
				attackTime = Time.time;
				bossStatus = 0;
			}
		}
		else if(bossStatus == 6){ //공격 4
			BossMoveSpeed();
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss6_Stay"){
				attackTime = Time.time;
				bossStatus = 0;
			}
		}
		else if(bossStatus == 7){ //공격 5
			BossMoveSpeed();
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss6_Stay"){
				attackTime = Time.time;
				bossStatus = 0;
			}
		}
		else if(bossStatus == 0){ //중간에 서 있을 때
			// When close (position 1) and within 3.9 units, plusSpeed adds 2.5 to the speed term
			// used in BossMoveSpeed. That adds 0.125 to the x velocity the next time it is
			// computed.
			BossMoveSpeed();
			if(position == 1){
				if(dist <= 3.9){
					plusSpeed = 2.5f;
				}
				else if(dist > 3.9){
					plusSpeed = 0;
				}
			}
			else{
				plusSpeed = 0;
			}
		}
		else if(bossStatus == 8){ //중간에 데미지 입을 시
			BossMoveSpeed();
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss6_Stay"){
				bossStatus = 0;
			}
		}
		else if(bossStatus == 10){ //사망 시
			BossMoveSpeed();
		}
		
		// Movement is applied only when timeScale is exactly 1, so pausing or slowing time freezes
		// the boss in place.
		if(Time.timeScale == 1){
			controller.Move(moveSpeed * moveVelocity * Time.smoothDeltaTime);
		}
	}
	
	IEnumerator Pattern(){
		int rand = -1;
		
		// A 1 second delay before the first cycle. After that the loop repeats until the shared
		// bossdead flag is set.
		yield return new WaitForSeconds(1);
		while(!csInGamePlayerData.classPlayer.bossdead){
			if(hp > 0){
				// The first five characters of the object name choose a timing script. The rand
				// argument passed below is replaced inside each picker.
				switch(gameObject.name.Substring(0,5)){
					// One cycle is two ranged attacks, a dash in, two close attacks and a return,
					// 12.6 seconds in total. An attack that fires while the dash is still moving
					// does not hit, because the attack coroutines check moving.
					case "10006":
						yield return new WaitForSeconds(1.5f);
						RandLongAtt(rand);
						yield return new WaitForSeconds(3);
							RandLongAtt(rand);
						yield return new WaitForSeconds(2);
							
						csSound.BossMove();
						bossStatus = 1;
						clipname = "Boss6_Dash";
						yield return new WaitForSeconds(1.5f);
						RandShortAtt(rand);
						yield return new WaitForSeconds(2.8f);
						RandShortAtt(rand);
						yield return new WaitForSeconds(1.8f);
						
						csSound.BossMove();
						bossStatus = 2;
						clipname = "Boss6_Back";
						break;
					// A faster variant: three ranged attacks, a dash, three close attacks and a
					// return, 12.4 seconds per cycle.
					case "11006":
						yield return new WaitForSeconds(1);
						RandLongAtt(rand);
						yield return new WaitForSeconds(2);
						RandLongAtt(rand);
						yield return new WaitForSeconds(2);
						RandLongAtt(rand);
						yield return new WaitForSeconds(1.5f);
							
						csSound.BossMove();
						bossStatus = 1;
						clipname = "Boss6_Dash";
						yield return new WaitForSeconds(1);
						RandShortAtt(rand);
						yield return new WaitForSeconds(1.8f);
						RandShortAtt(rand);
						yield return new WaitForSeconds(1.8f);
						RandShortAtt(rand);
						yield return new WaitForSeconds(1.3f);
						
						csSound.BossMove();
						bossStatus = 2;
						clipname = "Boss6_Back";
						break;
				}
			}
		}
		
		yield return null;
	}
	
	void RandShortAtt(int rand){
		// Integer Random.Range excludes its upper bound, so this gives 0 or 1 with equal chance
		// and picks close attack 3 or 4.
		rand = Random.Range(0,2);
		if(rand == 0){
			csSound.BossDAtt1();
			bossStatus = 5;
			clipname = "Boss6_Att3";
			StartCoroutine("Attack3");
		}
		else if(rand == 1){
			csSound.BossDAtt1();
			bossStatus = 6;
			clipname = "Boss6_Att4";
			StartCoroutine("Attack4"); 
		}
	}
	
	void RandLongAtt(int rand){
		// Gives 0, 1 or 2, picking ranged attack 1, 2 or 5, each with a one-in-three chance.
		rand = Random.Range(0,3);
		if(rand == 0){
			csSound.BossAAtt1();
			bossStatus = 3;
			clipname = "Boss6_Att1";
			StartCoroutine("Attack1");
		}
		else if(rand == 1){
			csSound.BossAAtt2();
			bossStatus = 4;
			clipname = "Boss6_Att2";
			StartCoroutine("Attack2");
		}
		else if(rand == 2){
			csSound.BossGAtt5();
			bossStatus = 7;
			clipname = "Boss6_Att5";
			StartCoroutine("Attack5");
		}
	}
	
	void BossMoveSpeed(){
		// Recomputes the x velocity from the player's current speed and jump values. With moveJump
		// 5, moveSpeed 10 and plusSpeed 0 this gives 4 + 0.5 = 4.5. When the player's status is 7
		// it gives 10.5, which is 6 more.
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
		if(player.GetComponent<CsPlayer>().characterStatus != 7){
			moveVelocity.x = moveJump - 1 + ((moveSpeed + plusSpeed) * 0.05f);
		}
		else if(player.GetComponent<CsPlayer>().characterStatus == 7){
			moveVelocity.x = moveJump + 5 + ((moveSpeed + plusSpeed) * 0.05f);
		}
	}
	
	IEnumerator Attack1(){//스킬1
		// The delay lines the spawn up with the clip. The check afterwards cancels the spawn if a
		// hit, a status change or movement happened in the meantime.
		yield return new WaitForSeconds(0.4f);
		if(bossStatus == 3 && clipname == "Boss6_Att1" && !moving){
			attackTime = Time.time;
			bossskilleffect1Pos.x = transform.position.x - 1.4f;
			bossskilleffect1Pos.y = transform.position.y + 1f;
			bossskilleffect1Pos.z = -2f;
			// The prefab path is built from bossName, so each boss variant needs its own "Att1"
			// prefab under Prefabs/MainGame.
			bossskilleffect1 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att1"), bossskilleffect1Pos, Quaternion.identity) as GameObject;
		}
	}
	
	IEnumerator Attack2(){//스킬2
		// Launches the boss upward before the wait. If the check below fails, gravity in Boss
		// brings it back down.
		moveVelocity.y = 1 + (moveSpeed * 2.5f);
		yield return new WaitForSeconds(0.28f);
		if(bossStatus == 4 && clipname == "Boss6_Att2" && !moving){
			attackTime = Time.time;
			// Stops the rise at the moment the effect spawns. Gravity is put back to 18 in the
			// same call, so the boss starts falling again on the next frame.
			moveVelocity.y = 0;
			gravity = 0;
			bossskilleffect2Pos.x = transform.position.x - 0.7f;
			bossskilleffect2Pos.y = transform.position.y + 1.7f;
			bossskilleffect2Pos.z = -2.1f;
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			gravity = 18.0f;
		}
	}
	
	IEnumerator Attack3(){
		// The close attack's collider is live only for a short window partway through the clip.
		// After the window it is turned off again.
		yield return new WaitForSeconds(0.4444444f);
		if(bossStatus == 5 && clipname == "Boss6_Att3" && !moving){
			attackTime = Time.time;
			gameObject.transform.FindChild("Att3").collider.enabled = true;
			yield return new WaitForSeconds(0.2222222f);
			gameObject.transform.FindChild("Att3").collider.enabled = false;
		}
	}
	
	IEnumerator Attack4(){
		yield return new WaitForSeconds(0.2962962f);
		if(bossStatus == 6 && clipname == "Boss6_Att4" && !moving){
			attackTime = Time.time;
			gameObject.transform.FindChild("Att4").collider.enabled = true;
			yield return new WaitForSeconds(0.3259259f);
			gameObject.transform.FindChild("Att4").collider.enabled = false;
		}
	}
	
	IEnumerator Attack5(){
		// Launches the boss upward with no constant term. After 0.25 s the boss hovers with zero
		// gravity while the volley plays.
		moveVelocity.y = 0 + (moveSpeed * 2.5f);
		yield return new WaitForSeconds(0.25f);
		
		if(bossStatus == 7 && clipname == "Boss6_Att5" && !moving){
			attackTime = Time.time;
			moveVelocity.y = 0;
			gravity = 0;
			
			bossskilleffect3Pos.z = -2f;
			
			// Spawns 24 projectiles in 10 groups, with a 0.06 s gap after each group, about 0.6 s
			// in all. Each x is read from the player's current position at the moment of spawning,
			// and each y is random within a fixed band. bossskilleffect3 ends up pointing at the
			// last one spawned.
			bossskilleffect3Pos.x = player.transform.position.x + 4.5f;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x + 5.5f;
			bossskilleffect3Pos.y = Random.Range(-2f,-1.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x + 3.5f;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x + 4f;
			bossskilleffect3Pos.y = Random.Range(-1f,-0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x + 3f;
			bossskilleffect3Pos.y = Random.Range(-0.5f,0.0f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x + 2;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x + 2.5f;
			bossskilleffect3Pos.y = Random.Range(-2f,-1.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x + 0.5f;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x + 1;
			bossskilleffect3Pos.y = Random.Range(-1f,-0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x;
			bossskilleffect3Pos.y = Random.Range(-0.5f,0.0f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x + 0.5f;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x + 0.5f;
			bossskilleffect3Pos.y = Random.Range(-2f,-1.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x - 0.5f;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x - 1;
			bossskilleffect3Pos.y = Random.Range(-1f,-0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x - 2.5f;
			bossskilleffect3Pos.y = Random.Range(-0.5f,0.0f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x - 2;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x - 2.5f;
			bossskilleffect3Pos.y = Random.Range(-2f,-1.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x - 2.5f;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x - 3;
			bossskilleffect3Pos.y = Random.Range(-1f,-0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x - 4;
			bossskilleffect3Pos.y = Random.Range(-0.5f,0.0f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x - 4.5f;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x - 5.5f;
			bossskilleffect3Pos.y = Random.Range(-2f,-1.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			bossskilleffect3Pos.x = player.transform.position.x - 5.5f;
			bossskilleffect3Pos.y = Random.Range(-0.6f,0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			bossskilleffect3Pos.x = player.transform.position.x - 4;
			bossskilleffect3Pos.y = Random.Range(-1f,-0.6f);
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/"+bossName+"Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
			yield return new WaitForSeconds(0.06f);
			// Gravity comes back only if the branch ran. That happens after the final wait, so the
			// boss stays in the air for the whole volley.
			gravity = 18.0f;
		}
	}
	
	void AttackComplete(tk2dAnimatedSprite sprite, int clipId){
		// Called by tk2d when a clip finishes. Attacks and hit reactions both return to idle with
		// the Stay clip; other states are left alone.
		if(bossStatus == 3 || bossStatus == 4 || bossStatus == 5 || bossStatus == 6 || bossStatus == 7){
			bossStatus = 0;
			clipname = "Boss6_Stay";
		}
		else if(bossStatus == 8){
			bossStatus = 0;
			clipname = "Boss6_Stay";
		}
	}
	
	IEnumerator ChangeStatus(){
		// If the damage clip is still the one requested after 0.24 s, it is switched back to Stay.
		yield return new WaitForSeconds(0.24f);
		if(clipname == "Boss6_Dmg"){
			clipname = "Boss6_Stay";
		}
	}

	IEnumerator BossDead(){
		// Order matters here: the explosion is parented to the boss so it moves with the boss and
		// is destroyed with it. The fade starts 0.5 s later. Only 2 s after that is bossclear set
		// and the HP bar removed, just before the boss is destroyed.
		if(oneTimeCheck){
			oneTimeCheck = false;
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
			csSound.BossBoom();
			landManager.GetComponent<EffectManager>().MoneyEffect(criticalPos, transform, true, 8, 2.0f,-1.1f);
			bossExpPos.x = transform.position.x;
			bossExpPos.y = transform.position.y;
			bossExpPos.z = transform.position.z - 0.1f;
			bosssExpEffect = Instantiate(bosssExpResource, bossExpPos, Quaternion.identity) as GameObject;
			bosssExpEffect.transform.parent = gameObject.transform;
			yield return new WaitForSeconds(0.5f);
			StartCoroutine("DeadFade");
			yield return new WaitForSeconds(2);
			csInGamePlayerData.classPlayer.bossclear = true;
			uiManager.DeleteBossHP();
			Destroy(gameObject);
		}
	}
	
	IEnumerator DeadFade(){
		Color color = sprite.color;
		float alpha = 1.0f;
		// Alpha drops by 0.02 per fixed step. It reaches 0 after about 50 steps, and the loop runs
		// about 100 steps before alpha goes below -1. At a 0.02 s fixed step that is roughly the 2
		// s BossDead waits before destroying the boss.
		while(alpha >= -1.0){
			color.a = alpha;
			sprite.color = color;
			yield return new WaitForFixedUpdate();
			alpha -= 0.02f;
		}
	}
	
	void MakeReword(){ //리워드 만들기
		// Adds the table's score for this row and counts one boss kill. It then rolls a single
		// value from 1 to 100 that all four item checks share.
		DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
		ClassMissionContents.missionbossmob.Value++;
		
		val = Random.Range(1, 101);
		Item1();
		Item2();
		Item3();
		Item4();
	}
	
	void Item1(){
		// Drops when the roll is at or below probability1. With probability1 at 30, rolls of 1 to
		// 30 drop this item.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && 
				tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val){
			for(int i = 0;i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num];i++){
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6f,0,transform.position.z + 1.2f),
						tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	}
	
	void Item2(){
		// Drops only when the roll is above probability1 but at or below probability2, so the
		// first thresholds act as cumulative bands. With 30 and 60, a roll of 45 drops item 2 and
		// not item 1.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 && 
				tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val && 
					tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val){
						
			for(int i = 0;i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num];i++){
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6f,0,transform.position.z + 1.2f),
					tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	}
	
	void Item3(){
		// The same band rule one step further: the roll must be above probability2 and at or below
		// probability3.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 && 
				tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val && 
					tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val){
						
			for(int i = 0;i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num];i++){
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6f,0,transform.position.z + 1.2f),
					tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}
	
	void Item4(){
		// Checked without any lower bound, so this can drop together with any of the first three.
		// It also spawns at the boss's feet instead of 6 units to the right.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 && 
				tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val){
						
			for(int i = 0;i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num];i++){
				landManager.GetComponent<CsInGameItem>().MakeCoin(new Vector3(transform.position.x,transform.position.y - 1.8f,-1.1001f), 
					tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}
	
	void SetClip(string clipname){
		// The parameter hides the field of the same name. If the clip is not found, bossClip stays
		// unchanged and Update tries again every frame.
		int clipId = animatedSprite.GetClipIdByName(clipname);
		if(clipId != -1){
			bossClip = clipname;
			animatedSprite.clipId = clipId;
			animatedSprite.Play();
		}
	}
	
	void OnTriggerEnter(Collider coll){
		switch(coll.tag){
			// Contact with the player does nothing here.
			case "PLAYER":
				
				break;
			case "DEFAULTSKILL":
				// Hits are ignored during the entrance, after death, and once any boss has set the
				// shared bossdead flag.
				if(bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead){
					csSound.BossAttacked();
					landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 2.0f,1.0f,-2f);
					// Random.Range(0, 200) returns 0 to 199, so a critical stat of c gives a
					// (c+1)/200 chance. A stat of 20 gives 10.5%. A critical hit deals 1.5 times
					// attack plus the boss bonus: attack 100 with bonus 20 gives 170 on a critical
					// and 120 otherwise.
					if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)){
						landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1f);
						hp = hp - ((csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + 
							(csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]*0.5f)) + csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar]);
					}
					else{
						hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar]);
					}
					
					if(hp > 0){
						// A hit reaction starts only from idle while standing still. Attacks,
						// dashes and returns are not interrupted.
						if(bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 
								&& !moving && bossStatus == 0){
							bossStatus = 8;
							clipname = "Boss6_Dmg";
						}
					}
					else{
						// Setting bossdead first blocks any further hits and ends the Pattern
						// loop. Status 10 makes Update destroy any leftover skill effects.
						csInGamePlayerData.classPlayer.bossdead = true;
						clipname = "Boss6_Stop";
						StopCoroutine("Pattern");
						StartCoroutine("BossDead");
						MakeReword();
						bossStatus = 10;
					}
				}
				break;
			case "SPECIALSKILL":
				// Same flow as the default skill, but it uses gunattack with no boss bonus. A
				// critical deals 1.5 times gunattack.
				if(bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead){
					csSound.BossAttacked();
					landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 1.5f,0,-2f);
					if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)){
						landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1f);
						hp = hp - ((csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + 
							(csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar]*0.5f)));
					}
					else{
						hp = hp - (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar]);
					}
					
					if(hp > 0){
						if(bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 
								&& !moving && bossStatus == 0){
							bossStatus = 8;
							clipname = "Boss6_Dmg";
						}
					}
					else{
						csInGamePlayerData.classPlayer.bossdead = true;
						clipname = "Boss6_Stop";
						StopCoroutine("Pattern");
						StartCoroutine("BossDead");
						MakeReword();
						bossStatus = 10;
					}
				}
				break;
		}
	}
}
