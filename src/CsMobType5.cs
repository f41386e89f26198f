/*
 * Runs one enemy that walks left, stops to attack when the player is close, and is knocked back,
 * killed and looted through a numbered status code. Start finds the scene objects and tags the hit
 * boxes, and DetectTable reads this enemy's row from the monster table and scales its attack and
 * health by stage. Each unpaused frame, Update calls Mob, which applies gravity and the effect of
 * the current status, then moves the CharacterController. OnTriggerEnter only sets the status,
 * while Mob applies the damage and knockback on the next frame. On death, MakeReword grants score
 * and drops items through Item1 to Item4.
 */
using System.Collections.Generic;
using UnityEngine;

public class CsMobType5 : MonoBehaviour {
	private Transform player;
	private Transform tableData;
	private Transform landManager;
		
	private CsInGamePlayerData	csInGamePlayerData;
	private CsSound				csSound;
				
	private Transform attBox;
	private Transform shadow;
	private Transform _body;
	
	private Vector3 view = Vector3.zero;
	private Vector3 pos = Vector3.zero;
	private Vector3 criticalPos = Vector3.zero;
	private Vector3 mobExpEffectPos = Vector3.zero;
	private Vector3 mobAttackedEffectPos = Vector3.zero;
	private Vector3 mobAttackedElecPos = Vector3.zero;

	private GameObject mobExpEffect;
	
	/// <summary>
	/// Starting speeds for knockback (jump) and the downward pull applied each airborne frame
	/// (gravity).
	/// </summary>
	private float jump = 6.0f;
	private float gravity = 45.0f;
	private Vector3 velocity = Vector3.zero;
	
	private string clip = string.Empty;
	private string clipname = string.Empty;
	private string mobname = string.Empty;

	/// <summary>
	/// Status codes: 0 stay, 1 move, 2 attack, 3 to 5 hit by different attacks, 6 flying after a
	/// hit, 7 dying, 8 dead and waiting to be destroyed.
	/// </summary>
	private int status = 0;
	private float dist;
	private int num;
	private float deadTime;
	private float att;
	private float hp;
	private bool isLand = false;
	private bool  isDead = false;
	
	/// <summary>
	/// oneTimeCheck lets AttackAction switch to the attack status once; it is set true again only
	/// when the enemy lands after a hit.
	/// </summary>
	private bool oneTimeCheck;
	private bool deadTimeCheck;
	
	private int val;
		
	private tk2dAnimatedSprite animatedSprite;
	private CharacterController controller;
	
	private static Dictionary<string, int> my = new Dictionary<string, int> ();
	
	void Start () {
		player = GameObject.Find ("Player").transform;
		tableData = GameObject.Find ("TableData").transform;
		landManager = GameObject.Find ("LandManager").transform;
		
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
		csSound = GameObject.Find ("Main Camera/SoundManager").GetComponent<CsSound> ();
		
		attBox = transform.Find("Att");
		shadow = transform.Find("Shadow");
		_body = transform.Find("Body");
		
		if(attBox != null){
			attBox.tag = "ENEMYATTACK";
		}

		if(_body != null) {
			_body.tag = "ENEMYBODY";
		}
		
		attBox.transform.collider.enabled = true;
		_body.transform.collider.enabled = true;
		
		// Drops the last seven characters of the object name, so a copy named "Bat(Clone)" yields
		// "Bat"; this name must match both the table index and the animation clip prefixes.
		mobname = gameObject.name.Substring (0, name.Length - 7);
		oneTimeCheck = true;
		deadTimeCheck = true;
		val = 0;

		DetectTable ();		
	}
	
	void Update () {
		// When the game is paused with timeScale 0, nothing moves or changes.
		if (Time.timeScale != 0.0f) {
			if(landManager.GetComponent<CsLand>().midMode || csInGamePlayerData.classPlayer.bossdead){
				if(gameObject) {
					Destroy(gameObject);
				}
			}
			
			pos = transform.position;
			// Pins depth to one fixed z value every frame, whatever the controller did.
			pos.z = -1.1001f;
			transform.position = pos;
			
			Mob ();
		}
	}

	private void DetectTable () {
		MobAni (mobname, 1);

		// Finds this enemy's row by name; if no row matches, num stays 0 and the first row is
		// used.
		for (int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.count; a++) {
			if(tableData.GetComponent<CsLoadingTableMob>().monster.index[a] == mobname) {
				num = a;
				break;
			}
		}
		if (csInGamePlayerData.classPlayer.currentstage <= 7) {
			att = tableData.GetComponent<CsLoadingTableMob> ().monster.att [num];
			hp = tableData.GetComponent<CsLoadingTableMob> ().monster.hp [num];
		}
		else if(csInGamePlayerData.classPlayer.currentstage > 7) {
			// From stage 8 on, each stage past 7 adds half the base value: at stage 10, a is 3, so
			// att is base plus base times 1.5, which is 2.5 times base.
			int a = csInGamePlayerData.classPlayer.currentstage - 7;
			att = tableData.GetComponent<CsLoadingTableMob> ().monster.att [num] + tableData.GetComponent<CsLoadingTableMob> ().monster.att [num] * 0.5f * a;
			hp = tableData.GetComponent<CsLoadingTableMob> ().monster.hp [num] + tableData.GetComponent<CsLoadingTableMob> ().monster.hp [num] * 0.5f * a;
		}
	}
	
	private void Mob () {
		controller = GetComponent<CharacterController> ();
		controller.detectCollisions = false;
		
		view = Camera.main.WorldToScreenPoint (transform.position);
		isLand = controller.isGrounded;
		dist = Mathf.Abs (transform.position.x - player.position.x);

		if (!isDead) {
			
			// Distance is horizontal only, so the enemy turns to attack within 8 units on x,
			// whatever its height.
			if (dist <= 8.0f) {
				AttackAction ();
			}
			
			// The attack box hurts the player only while grounded in stay, move or attack; in the
			// air, gravity builds up velocity.y.
			if (isLand) {
				shadow.gameObject.active = true;
				
				if(status == 0 || status == 1 || status == 2) {
					attBox.transform.collider.enabled = true;
				}
				else {
					attBox.transform.collider.enabled = false;
				}
			}
			else if (!isLand) {
				shadow.gameObject.active = false;
				velocity.y -= gravity * Time.deltaTime;
				attBox.transform.collider.enabled = false;
			}
			
			// Walking uses the negated table speed, so the enemy moves left, and the attack clip
			// is not replaced while it plays.
			if (status == 0 || status == 1) {
				if(clipname != mobname + "_Att") {
					MobAni (mobname, status);
				}
				
				if (isLand) {				
					velocity.x = -tableData.GetComponent<CsLoadingTableMob>().monster.speed[num];
				}
			}
			else if (status == 2) {
				velocity.x = 0.0f;
			}
			else if (status == 3) {
				// Random.Range with ints excludes 200, so a critical happens when the character's
				// critical value is at least a random integer from 0 to 199; a critical melee hit
				// does 1.5 times attack.
				if ( csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >=Random.Range(0,200)) {
					landManager.GetComponent<EffectManager>().Critical(criticalPos,transform,0.0f, 1.2f, -1.0f);
					hp -= ( csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]*0.5f);
				}
				else {
					hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
				}
				MobAni (mobname, status);
				
				// Knockback for a default skill hit: grounded gives x 9.6 and y 17.55, airborne
				// gives x 9 and y 15.45; positive x pushes the enemy right, away from its walking
				// direction.
				if (isLand) {
					velocity.x = jump + 6.0f * 0.6f;
					velocity.y = jump + 11.55f;
				}
				else {
					velocity.x = jump + 3.0f;
					velocity.y = jump + 9.45f;
				}
				
				// The damage is applied once, because the status moves straight on to 6.
				status = 6;
			}
			else if (status == 7) {
				// The reward and death effect wait until the enemy has stopped rising.
				if (velocity.y <= 0) {
					MakeReword();
					landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos,transform,deadTimeCheck,0.0f,0.0f,-2.0f);
					status = 8;
				}
			}
			else if (status == 8) {
				if (isLand) {
					velocity.x = 0.0f;
				}
				// This runs every frame while in status 8; the object is gone 0.3 seconds after
				// the first call.
				Destroy (gameObject,0.3f);
			}
			else if (status == 2) {
				AttackAction();
			}
			else if (status == 4) {
				// For a jump attack, a critical hit does full attack, otherwise half; it knocks
				// the enemy flatter and farther: grounded gives x 20.4 and y 6.55.
				if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >=Random.Range(0,200)) {
					landManager.GetComponent<EffectManager>().Critical(criticalPos,transform,0.0f, 1.2f, -1.0f);
					hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
				}
				else {
					hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f;
				}
				MobAni (mobname, status);

				if (isLand) {
					velocity.x = jump + 6.0f * 2.4f;
					velocity.y = jump + 0.55f;
				}
				else {
					velocity.x = jump + 12.0f;
					velocity.y = jump + 0.45f;
				}
				status = 6;
			}
			else if (status == 5) {
				if ( csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >=Random.Range(0,200)) {
					landManager.GetComponent<EffectManager>().Critical(criticalPos,transform,0.0f, 1.2f, -1.0f);
					hp -= (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar]*0.5f);
				}
				else {
					hp -= csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
				}
				MobAni (mobname, status);
				
				if (isLand) {
					velocity.x = jump + 6.0f * 0.6f;
					velocity.y = jump + 11.55f;
				}
				else {
					velocity.x = jump + 3.0f;
					velocity.y = jump + 9.45f;
				}
				
				status = 6;
			}			
			else if (status == 6) {
				// A survivor plays the drop clip while falling and returns to attacking on
				// landing; a killed enemy becomes status 7 only once it is falling.
				if (hp > 0) {
					if(velocity.y <= 0) {
						clipname = mobname + "_Drop";
					}
					
					if (isLand) {
						oneTimeCheck = true;
						status = 2;
					}
				}
				else if (hp <= 0 && velocity.y <= 0) {
					deadTime = Time.time;
					status = 7;
				}
			}
			
			controller.Move (velocity * Time.smoothDeltaTime);
		}
		
		// Leaving the screen by more than 50 pixels left or below destroys the enemy, dead or
		// alive.
		if (view.x < -50.0f || view.y < -50.0f) {
			Destroy (gameObject);
		}
		
		// The clip is applied here only when it differs from the one playing; if the clip name is
		// unknown, clip stays unchanged and the change is tried again every frame.
		if (clipname != clip) {
			SetClip (clipname);
		}
	}
	
	private void MobAni (string mobname, int mobstatus) {
		string aniStatus = string.Empty;
		// Setting the animation also sets the status, which is why callers such as AttackAction
		// change state through here; statuses 3 to 8 turn off the body collider so the enemy
		// cannot be hit again while it is reacting or dying.
		status = mobstatus;
		switch (status) {
		case 0:
			aniStatus = "_Stay";
			_body.transform.collider.enabled = true;
			break;
		case 1:
			aniStatus = "_Move";
			_body.transform.collider.enabled = true;
			break;
		case 2:
			aniStatus = "_Att";
			_body.transform.collider.enabled = true;
			break;
		case 3:
			aniStatus = "_Damage";
			_body.transform.collider.enabled = false;
			break;
		case 4:
			aniStatus = "_Damage";
			_body.transform.collider.enabled = false;
			break;
		case 5:
			aniStatus = "_Damage";
			_body.transform.collider.enabled = false;
			break;
		case 7:
			_body.transform.collider.enabled = false;
			break;
		case 8:
			_body.transform.collider.enabled = false;
			break;
		}
		clipname = mobname + aniStatus;
	}
	
	private void AttackAction () {
		// Called every frame while in range, but switches to attack only once per oneTimeCheck.
		if (oneTimeCheck) {
			oneTimeCheck = false;			
			MobAni (mobname, 2);
		}
	}
		
	private void MakeReword () {
		// Score, combo, bonus points and the mission counter are given only outside mid mode and
		// in mode 0; sound and item drops happen in every case.
		if (!landManager.GetComponent<CsLand> ().midMode && csInGamePlayerData.classPlayer.mode == 0) {
			DOG.score.Value+=tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
			DOG.combo.Value++;
			csInGamePlayerData.classPlayer.fiverscore+=tableData.GetComponent<CsLoadingTableMob>().monster.fiver_point[num];
			
			player.gameObject.GetComponent<CsPlayer>().ComboMessage();
			ClassMissionContents.missionnormalmob.Value++;
			// Every tenth combo, for example the tenth or twentieth, turns on the player's combo
			// attack.
			if(DOG.combo.Value % 10 == 0){
				player.gameObject.GetComponent<CsPlayer>().comboAttack = true;
			}
		}
		
		csSound.MobBoom ();
		
		// A single roll from 1 to 100 is shared by all four item checks.
		val = Random.Range (1, 101);
		
		Item1 ();
		Item2 ();
		Item3 ();
		Item4 ();
	}

	private void Item1 () {		
		// The probabilities act as rising bands: Item1 drops when val is at most probability1.
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 &&
		    tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val) {
			for (int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; a++) {
				landManager.GetComponent<CsInGameItem> ().MakeCoin (transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	}
	
	private void Item2 () {		
		// Item2 drops only when val falls between probability1 and probability2; with 20 and 50, a
		// roll of 35 drops item 2 and not item 1.
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 &&
		    tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val && 
		    tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val) {
			for (int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; a++) {
				landManager.GetComponent<CsInGameItem> ().MakeCoin (transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	}
	
	private void Item3 () {		
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 &&
		    tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val && 
		    tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val) {
			for (int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; a++) {
				landManager.GetComponent<CsInGameItem> ().MakeCoin (transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}
	
	private void Item4 () {
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 &&
		    tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val && 
		    tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] < val) {
			for (int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; a++) {
				landManager.GetComponent<CsInGameItem> ().MakeCoin (transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}
	
	private void SetClip (string clipname) {
		tk2dAnimatedSprite anim = GetComponent<tk2dAnimatedSprite> ();
		
		// tk2d returns -1 for an unknown clip name.
		int id = anim.GetClipIdByName (clipname);
		if (id != -1) {
			clip = clipname;
			anim.clipId = id;
			anim.Play ();
		}
	}
	
	private void OnTriggerEnter (Collider coll) {
		switch (coll.tag) {
		case "PLAYER":
			// Touching the player ends this enemy whether or not damage is dealt; a shield absorbs
			// the hit, and callFriend only skips the health loss.
			if (!player.GetComponent<CsPlayer>().unbeatable && status != 7 && status != 8) {
				if(!player.GetComponent<CsPlayer> ().isShield) {
					if(hp > 0) {
						if(!player.GetComponent<CsPlayer>().callFriend) {
							csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= att;
						}
						player.GetComponent<CsPlayer> ().StartCoroutine ("Attacked");
					}
				}
				else {
					player.GetComponent<CsPlayer> ().DeleteShieldEffect ();
					player.GetComponent<CsPlayer> ().StartCoroutine ("Attacked");
				}
				
				csSound.MobBoom ();
				
				// Going straight to status 8 skips status 7, so no reward or item drop is given
				// for a collision.
				landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform,deadTimeCheck,0.0f,0.0f,-2.0f);
				
				status = 8;
				deadTime = Time.time;
			}
			break;
		case "SPEEDSKILL":
			// The speed skill kills at once without lowering hp; status 7 then still grants the
			// reward.
			controller.detectCollisions = false;
			if (status != 7 && status != 8 && hp >0) {
				status = 7;
				deadTime = Time.time;
			}
			break;
		case "DEFAULTSKILL":
			if (status != 7 && status != 8 && hp >0) {
				status = 3;							
				csSound.MobAttacked ();
				landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0.0f, 0.0f, -2.0f);
				landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0.0f, 0.0f, -1.0f);
			}
			break;
		case "JUMPATTACK":
			// A jump attack counts only while the enemy is grounded and not already reacting to a
			// default skill hit.
			if(isLand){
				if (status != 7 && status != 8 && status != 3) {
					if(hp>0) {
						status = 4;
						csSound.MobAttacked ();
						player.gameObject.GetComponent<CsPlayer>().DownAttackEffect();
						landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0.0f, 0.0f, -2.0f);
						landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0.0f, 0.0f, -1.0f);
					}
				}
			}
			break;
		case "SPECIALSKILL":
			if (status != 7 && status != 8 && hp >0) {
				status = 5;
				csSound.MobAttacked ();
				landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0.0f, 0.0f, -2.0f);
				landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status,0.0f, 0.0f, -1.0f);
			}
			break;
		case "SPECIALBOOM":
			// The boom uses the same gun damage path as the special skill, but does not interrupt
			// a default skill hit.
			if (status != 7 && status != 8 && status != 3) {
				if(hp > 0) {
					status = 5;
					csSound.MobAttacked ();					
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0.0f, 0.0f, -2.0f);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0.0f, 0.0f, -1.0f);
				}
			}
			break;
		default:
			break;
		}
	}
}
