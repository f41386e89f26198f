/*
 * Drives one enemy as a small state machine stored in an integer status: idle, move or attack
 * while grounded, knockback after a hit, then death and removal. Start finds the scene objects,
 * and DetectTable looks up this mob's table row and sets its attack and hp for the current stage.
 * Each unpaused frame, Update calls Mob, which advances the state, applies gravity and knockback
 * through the CharacterController, and swaps the sprite clip when the requested name changes.
 * OnTriggerEnter only sets a hit status, and Mob then applies the damage on the next frame, so
 * hits always pass through Mob.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsMobType1 : MonoBehaviour
{
	Transform player;
	Transform tableData;
	Transform landManager;
	CsInGamePlayerData csInGamePlayerData;
	CsSound csSound;
	
	Transform attBox;
	
	Transform shadow;
	Transform _body;
	
	/// <summary>
	/// clip is the clip now playing on the sprite, and clipname is the one requested. SetClip
	/// brings them back into step.
	/// </summary>
	string clip = string.Empty;
	string clipname = string.Empty;
	
	string mobname = string.Empty;
	/// <summary>
	/// Status codes: 0 idle, 1 move, 2 attack, 3, 4 and 5 are hits waiting to be applied, 6 is
	/// airborne knockback, 7 is dying and 8 is dead.
	/// </summary>
	int status = 0;
	/// <summary>
	/// Base speed that the knockback velocities in Mob are built from.
	/// </summary>
	float jump = 6;
	float gravity = 45;
	float dist;
	Vector3 view = Vector3.zero;
	Vector3 pos = Vector3.zero;
	Vector3 criticalPos = Vector3.zero;
	Vector3 velocity = Vector3.zero;
	GameObject mobExpEffect;
	Vector3 mobExpEffectPos = Vector3.zero;
	Vector3 mobAttackedEffectPos = Vector3.zero;
	Vector3 mobAttackedElecPos = Vector3.zero;
	
	/// <summary>
	/// Row index of this mob in the monster table, shared by the stat, reward and drop lookups.
	/// </summary>
	int num = 0;
	float deadTime = 0;
	float att = 0;
	float hp = 0;
	
	bool isLand = false;
	bool isDead = false;
	/// <summary>
	/// Lets AttackAction start the attack clip only once. It is set again when the mob lands after
	/// knockback.
	/// </summary>
	bool oneTimeCheck = false;
	bool deadTimeCheck = false;
	
	/// <summary>
	/// Drop roll from 1 to 100, shared by Item1 to Item4 so that at most one band matches.
	/// </summary>
	int val = 0;
	
	tk2dAnimatedSprite animatedSprite;
	CharacterController controller;
	
	private static Dictionary<string, int> mu;
	
	void Start ()
	{
		player = GameObject.Find("Player").transform;
		tableData = GameObject.Find("TableData").transform;
		landManager = GameObject.Find("LandManager").transform;
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		attBox = transform.Find("Att");
		shadow = transform.Find("Shadow");
		_body = transform.Find("Body");

		if (attBox != null) {
			attBox.tag = "ENEMYATTACK";
		}

		if (_body != null) {
			_body.tag = "ENEMYBODY";
		}
		
		attBox.transform.collider.enabled = true;
		_body.transform.collider.enabled = true;
		
		// Drops the last seven characters of the object name, so "Goblin(Clone)" becomes "Goblin".
		// The result is the table key and the prefix of every clip name.
		mobname = gameObject.name.Substring(0, name.Length - 7);
		
		oneTimeCheck = true;
		deadTimeCheck = true;
		val = 0;
		DetectTable();
	}
	
	void Update ()
	{
		// A timeScale of zero pauses all movement and state changes.
		if (Time.timeScale != 0) {
			
			// Enemies are removed as soon as mid mode starts or the boss dies.
			if (landManager.GetComponent<CsLand>().midMode || csInGamePlayerData.classPlayer.bossdead == true) {
				if (gameObject) {
					Destroy(gameObject);
				}	
			}
			
			pos = transform.position;
			// Pins depth so the sprite keeps a fixed draw layer whatever the controller does.
			pos.z = -1.1001f;
			transform.position = pos;
			
			Mob();
		}
	}
	
	void DetectTable()
	{
		MobAni(mobname, 0);
		
		// If no row matches, num keeps its earlier value (0 on the first call), so the first row's
		// stats are used.
		for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.count; i++) {
			if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == mobname) {
				num = i;
				break;
			}
		}
		// After stage 7, each extra stage adds half the base value again. At stage 9, base 10
		// gives 10 + 10 × 0.5 × 2 = 20.
		if (csInGamePlayerData.classPlayer.currentstage <= 7) {
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
			hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
		} else if (csInGamePlayerData.classPlayer.currentstage > 7) {
			int magnification = csInGamePlayerData.classPlayer.currentstage - 7;
			att = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5 * magnification);
			hp = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] + tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * 0.5 * magnification);
		}
	}
	
	void Mob()
	{
		controller = GetComponent<CharacterController>();
		controller.detectCollisions = false;
		view = Camera.main.WorldToScreenPoint(transform.position);
		isLand = controller.isGrounded;
		dist = Mathf.Abs(transform.position.x - player.position.x);
		
		if (!isDead) {
			// The mob starts attacking when it is within 8 units of the player horizontally,
			// whatever its height.
			if (dist <= 8f) {
				AttackAction();
			}
			
			// The attack box hurts the player only while the mob is grounded and in status 0 to 2.
			if (isLand == true) {
				shadow.gameObject.active = true;
				if (status == 0 || status == 1 || status == 2) {
					attBox.transform.collider.enabled = true;
				} else {
					attBox.transform.collider.enabled = false;
				}
				
				velocity.x = 0;
			} else if (isLand == false){
				shadow.gameObject.active = false;
				velocity.y -= gravity * Time.deltaTime;
				attBox.transform.collider.enabled = false;
			}
			if (status == 0 || status == 1) {
				// This keeps an attack clip that has started from being replaced by idle or move.
				if (clipname != mobname + "_Att") {
					MobAni(mobname, status);
				}
			}else if (status == 3) {
				// With the integer overload, Random.Range(0, 200) gives 0 to 199. A critical value
				// of 19 passes for 20 of 200 rolls, which is 10%.
				if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)) {
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1);
					hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f);
				} else {
					hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]);
				}
				
								
				// MobAni also writes status, so status must be set to 6 after this call.
				MobAni(mobname, status);
				if (isLand) {
					// On the ground, jump = 6 gives x = 9.6 and y = 17.55. In the air it gives x =
					// 9 and y = 15.45.
					velocity.x = (jump + jump * 0.6f);
					velocity.y = (jump + jump * 1.925f);
				} else {
					velocity.x = (jump + jump * 0.5f);
					velocity.y = (jump + jump * 1.575f);
				}
				
				status = 6;
			}else if(status == 7){
				// Rewards and the explosion wait for the peak of the fall. This branch is the only
				// way MakeReword is reached.
				if (velocity.y <= 0) {
					MakeReword();	
					landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform, deadTimeCheck, 0, 0, -2);
					
					status = 8;
				}
			}else if(status == 8){
				if (isLand) {
					velocity.x = 0;
				}
				// The call is repeated every frame while in status 8. The first scheduled destroy
				// removes the object after 0.3 seconds.
				Destroy(gameObject, 0.3f);
			}else if(status == 2){
				AttackAction();
			}else if(status == 4){
				// A jump-attack hit does full attack on a critical and half attack otherwise,
				// which is less than a default hit.
				if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)) {
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1);
					hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]);
				} else {
					hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f);
				}
				MobAni(mobname, 3);
				if (isLand) {
					// On the ground this gives x = 20.4 and y = 6.55, a long, low knockback.
					velocity.x = (jump + jump * 2.4f);
					velocity.y = (jump + 0.55f);
				} else {
					velocity.x = (jump + jump * 2f);
					velocity.y = (jump + jump * 0.075f);
				}
				status = 6;
			}else if(status == 5){
				if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)) {
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1);
					hp = hp - (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] * 0.5f);
				} else {
					hp = hp - csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
				}
				MobAni(mobname, 3);
				if (isLand) {
					velocity.x = (jump + jump * 0.6f);
					velocity.y = (jump + jump * 1.925f);
				} else {
					velocity.x = (jump + jump * 0.5f);
					velocity.y = (jump + jump * 1.575f);
				}
				
				status = 6;
			}else if(status == 6){
				// Death waits until the knockback stops rising, so a fatal hit still shows the
				// launch before status 7.
				if (hp > 0) {
					if (velocity.y <= 0) {
						clipname = mobname+"_Drop";
					}
					
					// Landing alive re-arms the attack and moves straight to status 2.
					if (isLand == true) {
						oneTimeCheck = true;
						status = 2;
					}
				} else {
					if (hp <= 0 && velocity.y <= 0) {
						deadTime = Time.time;
						status = 7;
					}
				}
			}
			// Dead or dying mobs stop moving when isDead is set. Otherwise velocity is applied
			// every frame, including zero velocity.
			controller.Move(velocity * Time.smoothDeltaTime);
		}
		
		// The mob is removed once its screen position is more than 50 pixels past the left or
		// bottom edge.
		if (view.x < -50 || view.y < -50) {
			Destroy(gameObject);
		}
		
		// Clips are switched only on a change. If a clip name is missing from the sprite, the clip
		// stays unchanged and the lookup is retried every frame.
		if (clipname != clip)
		{
			SetClip(clipname);
		}
	}
	
	//anim
	void MobAni(string mobname, int mobstatus){
		//status = 0;//idle
		//status = 1;//run
		//status = 2;//attack
		//status = 3;//damage
		string move_temp = string.Empty;
		// Status 6 has no case, so move_temp stays empty. Status 7 and 8 also leave it empty and
		// request a clip named after the mob alone.
		status = mobstatus;
		switch (status) {
		case 0:
			move_temp = "_Stay";
			_body.transform.collider.enabled = true;
			break;
		case 1:
			move_temp = "_Move";
			_body.transform.collider.enabled = true;
			break;
		case 2:
			move_temp = "_Att";
			_body.transform.collider.enabled = true;
			break;
		case 3:
			move_temp = "_Damage";
			_body.transform.collider.enabled = false;
			break;
		case 4:
			move_temp = "_Damage";
			_body.transform.collider.enabled = false;
			break;
		case 5:
			move_temp = "_Damage";
			_body.transform.collider.enabled = false;
			break;
		case 7:
			_body.transform.collider.enabled = false;
			break;
		case 8:
			_body.transform.collider.enabled = false;
			break;
		}
		
		clipname = mobname+move_temp;
	}
	
	void AttackAction()
	{
		if (oneTimeCheck == true) {
			oneTimeCheck = false;
			MobAni(mobname, 2);
		}
	}
	
	void MakeReword()
	{
		// Score, combo, fiver points and mission progress count only in normal mode outside mid
		// mode. The sound and item drops happen in every case.
		if(landManager.GetComponent<CsLand>().midMode == false && csInGamePlayerData.classPlayer.mode == 0) {
			DOG.score.Value = DOG.score.Value + tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
			DOG.combo.Value++;
			csInGamePlayerData.classPlayer.fiverscore = csInGamePlayerData.classPlayer.fiverscore + tableData.GetComponent<CsLoadingTableMob>().monster.fiver_point[num];
			player.gameObject.GetComponent<CsPlayer>().ComboMessage();
			
			ClassMissionContents.missionnormalmob.Value++;
			
			// Every tenth kill in a combo, such as the 10th or 20th, grants the player a combo
			// attack.
			if (DOG.combo.Value%10 == 0) {
				player.gameObject.GetComponent<CsPlayer>().comboAttack = true;
			}
		}

		csSound.MobBoom();
		
		val = UnityEngine.Random.Range(1, 101);
		Item1();
		Item2();
		Item3();
		Item4();
	}
	
	void Item1()
	{
		// The probabilities act as rising thresholds against val. With p1 = 10 and p2 = 30, rolls
		// 1 to 10 drop item 1 and rolls 11 to 30 drop item 2.
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val) {
			for(int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num];a++) {
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	}
	
	void Item2()
	{
		// Item 2 is limited to rolls above p1. If p1 is 0, its band starts at 1.
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val) {
			for(int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num];a++) {
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	}
	
	void Item3()
	{
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val) {
			for(int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num];a++) {
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}
	
	void Item4()
	{
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] < val) {
			for(int a=0; a<tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num];a++) {
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}
	
	void SetClip(string clipname)
	{
		tk2dAnimatedSprite monsterSprite = GetComponent<tk2dAnimatedSprite>();
        int clipId = monsterSprite.GetClipIdByName(clipname);
		
        // The stored clip is updated only when the sprite has a clip with this name.
        if (clipId != -1)
        {
            clip = clipname;
            monsterSprite.clipId = clipId;
            monsterSprite.Play();
        }
	}
	
	void OnTriggerEnter(Collider coll)
	{
		switch(coll.tag) {
		case "PLAYER":
			// Touching the player destroys the mob at once in status 8 with no reward. A shield
			// takes the hit instead of hp, and callFriend skips the hp loss but still plays the
			// hit reaction.
			if (player.GetComponent<CsPlayer>().unbeatable == false && status != 7 && status != 8) {
				if (player.GetComponent<CsPlayer>().isShield == false) {
					if (hp > 0) {
						if (player.GetComponent<CsPlayer>().callFriend == false) {
							csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= att;
						}
						
						player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
					}
				} else {
					player.GetComponent<CsPlayer>().DeleteShieldEffect();
					player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
				}
				
				csSound.MobBoom();
				landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform, deadTimeCheck, 0, 0, -2);
				status = 8;
				deadTime = Time.time;
			}
			break;
		case "SPEEDSKILL":
			{
				// Speed skills skip damage and go straight to dying, so the kill still earns
				// rewards through status 7.
				controller.detectCollisions = false;
				if (status != 7 && status != 8 && hp > 0) {
					status = 7;
					deadTime = Time.time;
				}
			}
			break;
		case "DEFAULTSKILL":
			{
				if (status != 7 && status != 8 && hp > 0) {
					// Unlike the jump-attack and boom cases, this one does not exclude status 3,
					// so a default hit can land again while the mob is still in status 3.
					status = 3;
				csSound.MobAttacked();
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
				}
			}
			break;
		case "JUMPATTACK":
			{
				// Jump attacks affect only grounded mobs.
				if (isLand) {
					if (status != 7 && status != 8 && status != 3) {
						if (hp > 0) {
							status = 4;
							csSound.MobAttacked();
							
							player.gameObject.GetComponent<CsPlayer>().DownAttackEffect();
							landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2);
							landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
						}
					}	
				}
			}
			break;
		case "SPECIALSKILL":
			{
				if (status != 7 && status != 8 && hp > 0) {
					status = 5;
					csSound.MobAttacked();
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
				}
			}
			break;
		case "SPECIALBOOM":
			{
				// Special booms use the same damage state as special skills but cannot hit while
				// the mob is in status 3.
				if (status != 7 && status != 8 && status != 3) {
					if (hp > 0) {
						status = 5;
						csSound.MobAttacked();
						landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2);
						landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
					}
				}
			}
			break;
		}
	}
}
