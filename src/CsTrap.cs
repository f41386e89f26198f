/*
 * Runs a trap in the level. It falls under its own gravity through a CharacterController and
 * damages the player on contact. When a DEFAULTSKILL collider hits it, it is destroyed and gives
 * score and item drops. Start derives the table name from the object name, and DetectTable finds
 * the row index num and the attack value in CsLoadingTableMob. A skill hit sets status 7 in
 * OnTriggerEnter; the next Trap call grants rewards, spawns the explosion and moves to status 8,
 * after which the object is removed 0.3 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsTrap : MonoBehaviour {
	
	private Transform player;
	private Transform tableData;
	private Transform landManager;
	private CsInGamePlayerData csInGamePlayerData;
	private CsSound csSound;
	
	private Transform attBox;
	private Transform _body;
	private GameObject mobExpEffect;
	
	private int status;
	
	private float dist;
	private int num;
	
	private float deadTime;
	
	private float att;
	
	private bool isLand;
	
	private bool isDead;
	
	private bool deadTimeCheck;
	
	private int val;
	
	private tk2dAnimatedSprite animatedSprite;
	private CharacterController controller;
	
	private float jump = 6.0f;
	private float gravity = 45.0f;
	private Vector3 velocity = Vector3.zero;
	
	private string clip=string.Empty;
	private string trapname=string.Empty;
	
	private Vector3 pos = Vector3.zero;
	
	private Vector3 mobExpEffectPos = Vector3.zero;
	private Vector3 mobAttackedEffectPos = Vector3.zero;
	private Vector3 mobAttackedElecPos = Vector3.zero;

	static Dictionary<string, int> nt;
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").transform;
		tableData = GameObject.Find("TableData").transform;
		landManager = GameObject.Find("LandManager").transform;
		csInGamePlayerData = GameObject.Find( "GlobalData" ).GetComponent<CsInGamePlayerData>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		
		attBox = transform.Find("Att");
		if(attBox != null)
			attBox.tag = "ENEMYATTACK";
		
		_body = transform.Find("Body");
		if(_body != null)
			_body.tag = "ENEMYBODY";
			 
		
		
		string tmp = gameObject.name;
		// Strips the last seven characters, the "(Clone)" suffix Unity adds to instantiated
		// objects, so "Spike(Clone)" becomes "Spike". A name shorter than seven characters throws
		// here.
		trapname = tmp.Substring(0, tmp.Length - 7);
		
		deadTimeCheck = true;
		val = 0;
		
		DetectTable();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Destroy is deferred to the end of the frame, so the rest of Update, including Trap,
		// still runs this frame.
		if(landManager.GetComponent<CsLand>().midMode || csInGamePlayerData.classPlayer.bossdead){
			if(gameObject)
				Destroy( gameObject);	
		}
		
		if(Time.timeScale != 0){
		Trap();
		
		pos = transform.position;
		pos.z = -1.1002f;
		transform.position = pos;
		}
	}
	
	void DetectTable(){
		// Linear search of the table's index column. If no row matches, num keeps its default 0
		// and row 0's values are used.
		for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.count; i++){		
			if(tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == trapname){
				num = i;
				break;
			}
		}
		
		
		if(csInGamePlayerData.classPlayer.currentstage <= 7){
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
		}
		else if(csInGamePlayerData.classPlayer.currentstage > 7){
			// Above stage 7, attack grows by half the base value per stage: a base of 10 at stage
			// 9 gives 10 + 10*0.5*2 = 20. This local val is separate from the field val used for
			// drop rolls.
			int val = csInGamePlayerData.classPlayer.currentstage - 7;
			
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num] 
					+ (tableData.GetComponent<CsLoadingTableMob>().monster.att[num]*0.5f)* val;
		}
		
	}
	
	void Trap(){
		controller = GetComponent<CharacterController>();
		// Other rigidbodies and controllers no longer collide with this controller. Its own Move
		// still collides with the level, which keeps isGrounded updated.
		controller.detectCollisions = false; 
		
		Vector3 screen = Camera.main.WorldToScreenPoint(transform.position);	
		
		
		isLand = controller.isGrounded;
		

		if(!isDead){
			velocity.x = 0;
			
			if(isLand){
				if(status == 0){
				// The attack box is armed only once the trap has landed while still in its normal
				// status 0.
				attBox.transform.collider.enabled = true;	
				}
				
			}else if(!isLand){	//중력방향 만들기
				velocity.y -= gravity*Time.deltaTime;
				
			}
			
			
			if(status == 0){
				
			}
			else if(status == 7){
				attBox.transform.collider.enabled = false;
				// Rewards and the explosion happen before status moves to 8, so this branch runs
				// once per kill.
				MakeReword();
				MobDead();
				
				status = 8;
				
			}else if(status == 8){
				Destroy(gameObject, 0.3f);
			}
			
			controller.Move(velocity * Time.smoothDeltaTime);
			
		}
		
		// Screen coordinates start at the bottom-left, so this removes traps that are more than 50
		// pixels below or left of the screen.
		if(screen.y < -50 || screen.x < -50){
			Destroy(gameObject);
		}
		
		
	}
	
	
	void MobAttackedEffect(){
		GameObject gameObj = null;
	
		mobAttackedEffectPos.x = transform.position.x;
		mobAttackedEffectPos.y = transform.position.y;
		mobAttackedEffectPos.z = transform.position.z-2.0f;
		gameObj = Instantiate(Resources.Load("Prefabs/MainGame/MobAttacked"),mobAttackedEffectPos, Quaternion.identity) as GameObject;
		Destroy(gameObj, 0.4f);
	}
	
	void MobAttackedElec(){
		GameObject gameObj = null;
	
		mobAttackedElecPos.x = transform.position.x;
		mobAttackedElecPos.y = transform.position.y;
		mobAttackedElecPos.z = transform.position.z-1.0f;
		gameObj = Instantiate(Resources.Load("Prefabs/MainGame/MobElecEffect"),mobAttackedElecPos, Quaternion.identity) as GameObject;
		// Parented so the spark follows the trap and is destroyed along with it if the trap goes
		// first.
		gameObj.transform.parent = gameObject.transform;
		
		
		Destroy(gameObj, 0.4f);
	}
	
	void MobDead(){
	
		if(deadTimeCheck){
			deadTimeCheck = false;
			
			GameObject gameObj = null;
			gameObj = Resources.Load("Prefabs/MainGame/MobExpEffect") as GameObject;
			
			mobExpEffectPos.x = transform.position.x;
			mobExpEffectPos.y = transform.position.y;
			mobExpEffectPos.z = transform.position.z-2.0f;
				
			mobExpEffect = Instantiate(gameObj, mobExpEffectPos ,Quaternion.identity) as GameObject;
			mobExpEffect.transform.parent = gameObject.transform;
		}
		
	}
	
	void MakeReword(){
		if(!landManager.GetComponent<CsLand>().midMode && csInGamePlayerData.classPlayer.mode == 0){
			DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
			DOG.combo.Value ++;
			csInGamePlayerData.classPlayer.fiverscore += tableData.GetComponent<CsLoadingTableMob>().monster.fiver_point[num];
			player.gameObject.GetComponent<CsPlayer>().ComboMessage();
			// Every tenth combo, for example when the count goes from 19 to 20, flags the player's
			// combo attack.
			if(DOG.combo.Value%10 == 0){
				player.gameObject.GetComponent<CsPlayer>().comboAttack = true;}
		}
				
		// Integer Random.Range excludes the upper bound, so the roll is 1 to 100. The roll happens
		// in every mode, so items can drop even when no score is given.
		val = UnityEngine.Random.Range( 1, 101 );
		
		Item1();
		Item2();
		Item3();
		Item4();
		
	}
	
	void Item1(){
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 
			&& tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val){
			
			for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++){
				
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
			
		}
	}
	void Item2(){
		// Items 1 to 4 treat the probabilities as ascending cumulative thresholds. With 30, 60, 80
		// and 100, a roll of 45 fails Item1 and passes Item2 because 30 < 45 <= 60, so only one
		// band drops.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 
			&&tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val 
			&& tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val){
			
			for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++){
				
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
			
		}
	}
	
	void Item3(){
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0
			&& tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val
			&& tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val){
			
			for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++){
				
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
			
		}
		
	}
	
	void Item4(){
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0
			&&tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val
			&& tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] < val){
			
			for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++){
				
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
			
		}
		
	}
	
	
	void OnTriggerEnter(Collider coll){
		
		switch(coll.tag){
		case "PLAYER":
			// Touching the trap leaves its status unchanged, so the same trap can damage the
			// player again on a later entry.
			if(!player.GetComponent<CsPlayer>().unbeatable){
				if(status != 7 || status != 7){
				
				// A shield absorbs the hit instead of hp, and while callFriend is set no hp is
				// lost, but the Attacked coroutine starts in both cases.
				if(!player.GetComponent<CsPlayer>().isShield){
					if(!player.GetComponent<CsPlayer>().callFriend){
						csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= att;
					}
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}else{
					player.GetComponent<CsPlayer>().DeleteShieldEffect();
				player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
						
					}
				csSound.TrapBoom();
				
				}
			}
			
			break;
		case "DEFAULTSKILL":
			// A trap in status 8 has already given its rewards, so later skill hits are ignored. A
			// second hit while it is still in status 7 plays the sound and effects again.
			if(status == 8) break;
			Debug.Log("csInGamePlayerData.classPlayer.sa1[csInGamePlayerData.classPlayer.currentChar] "+ 
					csInGamePlayerData.classPlayer.sa1[csInGamePlayerData.classPlayer.currentChar]);
			
				status = 7;
		
			csSound.TrapBoom();
			MobAttackedEffect();
			MobAttackedElec();
			break;
			
		
		}
		
	}
	
	
}
