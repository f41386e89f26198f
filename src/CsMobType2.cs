/*
 * Drives one ground enemy each frame. It walks left toward the player, switches to an attack pose
 * when close, is knocked back by player hits, and on death pays out score, combo and item drops
 * before it destroys itself. Start looks up the scene objects and calls DetectTable, which finds
 * this enemy's row in the mob table and scales its attack and hit points by stage. OnTriggerEnter
 * only records a hit by changing the integer status. Update then runs Mob, which applies damage,
 * velocity and the next status, moves the CharacterController and finally swaps in the sprite clip
 * that MobAni selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsMobType2 : MonoBehaviour
{
	// TR
	private Transform player;
	/// <summary>
	/// Holds CsLoadingTableMob; every stat, speed, reward and drop is read from its monster arrays
	/// at index num.
	/// </summary>
	private Transform tableData;
	/// <summary>
	/// Holds CsLand (the midMode flag), EffectManager and CsInGameItem.
	/// </summary>
	private Transform landManager;
	private Transform attBox;
	private Transform shadow;
	private Transform _body;

	private	CsInGamePlayerData	csInGamePlayerData;
	private CsSound	csSound;
	
	// InGameItem
	private GameObject mobExpEffect;

	// 싱글타임 체크
	private bool oneTimeCheck;
	private bool deadTimeCheck;
	
	// 항목
	private int status;
	/// <summary>
	/// Horizontal distance only; the vertical gap to the player is ignored.
	/// </summary>
	private float dist;
	/// <summary>
	/// Table row of this enemy; it stays 0 when no row name matches.
	/// </summary>
	private int num;
	private float deadTime;
	/// <summary>
	/// Base for all knockback speeds; each hit type adds its own offset to it.
	/// </summary>
	private float jump = 6.0f;
	private float gravity = 45f;
	
	private float att;
	private float hp;
	
	private bool isLand;
	private bool isDead;
	
	/// <summary>
	/// Kept across frames: gravity accumulates into y while airborne, and hits overwrite both x and
	/// y.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	
	private tk2dAnimatedSprite animatedSprite;
	
	/// <summary>
	/// clip is the clip actually playing and clipname is the requested one; Mob calls SetClip
	/// whenever they differ.
	/// </summary>
	private string clip = string.Empty;
	private string clipname = string.Empty;
	private string mobname = string.Empty;
	
	private CharacterController controller;
	
	// 벡터
	private Vector3 view = Vector3.zero;
	private Vector3 pos = Vector3.zero;
	private Vector3 criticalPos = Vector3.zero;
	private Vector3 mobExpEffectPos = Vector3.zero;
	private Vector3 mobAttackedEffectPos = Vector3.zero;
	private Vector3 mobAttackedElecPos = Vector3.zero;

	// Item
	private int val;
	private static Dictionary<string, int> mv;
	
	void Start()
	{
		player			= GameObject.Find("Player").transform;
		tableData		= GameObject.Find("TableData").transform;
		landManager		= GameObject.Find("LandManager").transform;
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();	
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		attBox = transform.Find("Att");
		shadow = transform.Find("Shadow");
		_body = transform.Find("Body");
		
		
		if(attBox != null) attBox.tag = "ENEMYATTACK";
		
		if(_body != null) _body.tag = "ENEMYBODY";

		attBox.collider.enabled = true;
		_body.collider.enabled = true;
				
		// 몬스터 이름 추출
		mobname = gameObject.name.Substring(0, name.Length - 7);	
		
		// 싱글타임 True로 설정
		oneTimeCheck = true;
		// deadTimeCheck is never changed here; it is only passed on to EffectManager.MobDead.
		deadTimeCheck = true;
		
		val = 0;
		
		// DetectTable needs mobname, so it must run after the name has been cut from the object
		// name.
		DetectTable();
	}
	
	void Update()
	{
		// Skipping while timeScale is 0 freezes movement, damage and animation during a pause.
		if(Time.timeScale != 0)
		{
			// 스테이지 끝나면 바로 삭제
			if(landManager.GetComponent<CsLand>().midMode == true || csInGamePlayerData.classPlayer.bossdead)
			{
				// Destroy takes effect at the end of the frame, so Mob below still runs once more.
				if(gameObject) Destroy(gameObject);
			}

			pos = transform.position;
			// Pins depth every frame so the enemy keeps a fixed z after each Move.
			pos.z = -1.1001f;
			
			transform.position = pos;

			Mob();
		}
	}
	
	// 테이블 데이타 감지
	private void DetectTable()
	{
		// Sets status to 1 (move) and requests the _Move clip before any stats are read.
		MobAni(mobname, 1);
		
		// Linear search by name. When nothing matches, num keeps its earlier value, which is 0 on
		// a fresh component.
		for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i++)
		{
			if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == mobname)
			{
				num = i;
				break;
			}
		}
		
		// 스테이지 난이도
		if(csInGamePlayerData.classPlayer.currentstage <= 7)
		{
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
			hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
		}
		else if(csInGamePlayerData.classPlayer.currentstage > 7)
		{
			// From stage 8 on, each stage adds half of the table value: stage 9 gives temp 2, so a
			// table att of 10 becomes 10 + 10*0.5*2 = 20, and hp scales the same way.
			int temp;
			temp = csInGamePlayerData.classPlayer.currentstage - 7;

			att = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.att[num]
			+ tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5 * temp);
			
			hp = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.hp[num]
			+ tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * 0.5 * temp);
		}
	}
	
	// 몬스터 동작
	private void Mob()
	{	
		controller = GetComponent<CharacterController>();			
		// With detectCollisions off, other moving colliders are not blocked by this controller.
		controller.detectCollisions = false;
		
		// Screen position in pixels, used below to destroy the enemy once it passes the left or
		// bottom edge.
		view = Camera.main.WorldToScreenPoint(transform.position);
		
		// isGrounded reflects the previous frame's Move call.
		isLand = controller.isGrounded;	// 체공
		
		dist = Mathf.Abs(transform.position.x - player.position.x);
		
		if(!isDead)
		{
			// Within 8 units, AttackAction switches to status 2 only once, until oneTimeCheck is
			// reset on landing after a knockback.
			if(dist <= 8)
			{
				AttackAction();
			}
			
			// The attack box is live only while grounded in states 0 to 2; in the air or in any
			// other state it is off.
			if(isLand)
			{
				shadow.gameObject.active = true;
				
				if(status == 0 || status == 1 || status == 2)
				{
					attBox.transform.collider.enabled = true;	
				}
				else
				{
					attBox.transform.collider.enabled = false;
				}				
			}
			else if(!isLand)
			{	
				shadow.gameObject.active = false;
				// Gravity accumulates only in the air; on the ground velocity.y is left as it is.
				velocity.y -= gravity * Time.deltaTime;		
				attBox.transform.collider.enabled = false;
			}

			if(status == 0 || status == 1)
			{
				// Keeps the attack clip from being replaced by the stay or move clip.
				if(clipname != mobname + "_Att")
				{
					MobAni(mobname, status);			
				}
			
				if(isLand)
				{
					// The table speed is negated, so walking moves the enemy toward negative x.
					velocity.x = -tableData.GetComponent<CsLoadingTableMob>().monster.speed[num];
				}
			}
			else if(status == 2)
			{
				velocity.x = 0;
			}
			else if(status == 3)
			{
				// Random.Range with ints excludes 200, so a critical value c gives a (c+1)/200
				// chance for c from 0 to 198, and any value of 199 or more always crits.
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200))
				{
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1.0f);
					// A critical normal hit does 1.5 times the character's att, so 20 becomes 30.
					hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f);
				}
				else
				{
					hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
				}
				
				MobAni(mobname, status);
				
				// Knockback from the ground is stronger: with jump 6 it is x 9.6 and y 17.55,
				// against 9 and 15.45 in the air.
				if(isLand)
				{
					velocity.x = (jump + 3.6000001f);
					velocity.y = (jump + 11.55f);
				}	
				else
				{
					velocity.x = (jump + 3.0f);
					velocity.y = (jump + 9.45f);
				}
				
				// Status 6 is the airborne knockback state, resolved further down.
				status = 6;
			}
			else if(status == 7)
			{				
				// Reward and explosion wait until the dying bounce starts falling.
				if(velocity.y <= 0)
				{
					MakeReword();
					landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform, deadTimeCheck, 0, 0, -2.0f);

					status = 8;							
				}
			}
			else if(status == 8)
			{
				if(isLand)
				{
					velocity.x = 0;
				}

				// Runs every frame in status 8; the first call already schedules removal 0.3
				// seconds later.
				Destroy(gameObject, 0.3f);
			}
			else if(status == 2)
			{
				AttackAction();
			}
			else if(status == 4)	// 밟았을 때 (4)
			{
				// A stomp does less damage: a critical deals the plain att, otherwise half of it.
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200))
				{
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1.0f);
					hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
				}
				else
				{
					hp -= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f;
				}
				
				MobAni(mobname, status);
				
				if(isLand)
				{
					// Stomp knockback is mostly horizontal: x 20.4 and y 6.55 from the ground.
					velocity.x = (jump + 14.400001f);
					velocity.y = (jump + 0.55f);			
				}
				else
				{
					velocity.x = (jump + 12.0f);
					velocity.y = (jump + 0.45f);
				}
				
				status = 6;		// 날라가는 상태
			}
			else if(status == 5)
			{
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200))
				{
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1.0f);
					// Skill hits use gunattack instead of att, with the same 1.5 times critical.
					hp -= csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] * 0.5f);					
				}
				else
				{
					hp -= csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
				}
				
				MobAni(mobname, status);

				if(isLand)
				{
					velocity.x = (jump + 3.6000001f);
					velocity.y = (jump + 11.55f);
				}	
				else
				{
					velocity.x = (jump + 3.0f);
					velocity.y = (jump + 9.45f);
				}
				
				status = 6;
			}
			else if(status == 6)
			{
				if(hp > 0)
				{
					if(velocity.y <= 0)
					{
						// Set directly, not through MobAni, so status stays 6 while the drop clip
						// plays.
						clipname = mobname + "_Drop";
					}
					
					if(isLand == true)
					{
						// Re-arms AttackAction. Status 2 is set without MobAni, so the attack clip
						// only returns when AttackAction fires within range.
						oneTimeCheck = true;
						
						status = 2;
					}
				}
				else if(hp <= 0 && velocity.y <= 0)
				{		
					deadTime = Time.time;
					
					// Status 7 is the dying bounce, entered only once the enemy falls.
					status = 7;
				}			
			}
			
			// Movement is scaled by smoothDeltaTime rather than deltaTime.
			controller.Move(velocity * Time.smoothDeltaTime);
		}
		
		// Also checked for dead enemies, since it sits outside the isDead test.
		if(view.x < -50 || view.y < -50)
		{
			Destroy(gameObject);
		}
		
		if(clipname != clip)
		{
			SetClip(clipname);
		}
	}

	// 몬스터 모션
	private void MobAni(string mobname, int mobstatus)
	{
		// States 6, 7 and 8 leave ani empty, so clipname becomes the bare mob name.
		string ani = string.Empty;
		
		// Writing status here means every MobAni call also moves the state machine.
		status = mobstatus;
		
		switch(status)
		{
			case 0:	// 기본
				ani = "_Stay";
				// The body collider stays enabled only in states 0 to 2; every hurt or dying state
				// turns it off.
				_body.transform.collider.enabled = true;
				break;
			case 1:	// 이동
				ani = "_Move";
				_body.transform.collider.enabled = true;
				break;
			case 2:	// 공격
				ani = "_Att";
				_body.transform.collider.enabled = true;
				break;
			case 3: // 평타공격받음
				ani = "_Damage";
				_body.transform.collider.enabled = false;
				break;
			case 4: // 밟힘
				ani = "_Damage";
				_body.transform.collider.enabled = false;
				break;
			case 5: // 스킬공격받음
				ani = "_Damage";
				_body.transform.collider.enabled = false;
				break;
			case 7: // 톡톡 튐
				_body.transform.collider.enabled = false;
				break;
			case 8: // 거의 죽음
				_body.transform.collider.enabled = false;
				break;
		}
		
		clipname = mobname + ani;
	}
	
	// 공격
	private void AttackAction()
	{
		// Latch so the switch to the attack state happens once per landing.
		if(oneTimeCheck == true)
		{
			oneTimeCheck = false;
			MobAni(mobname, 2);
		}
	}
	
	// 보상 생성
	private void MakeReword()
	{	
		// Score, combo, fiverscore and mission counts are only given when midMode is off and mode
		// is 0; the sound and the drops happen in every case.
		if(landManager.GetComponent<CsLand>().midMode == false && csInGamePlayerData.classPlayer.mode == 0)
		{
			DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
			DOG.combo.Value++;
			csInGamePlayerData.classPlayer.fiverscore += tableData.GetComponent<CsLoadingTableMob>().monster.fiver_point[num];
			player.gameObject.GetComponent<CsPlayer>().ComboMessage();
			
			ClassMissionContents.missionnormalmob.Value++;
			
			// Every tenth combo (10, 20 and so on) sets comboAttack on the player.
			if( DOG.combo.Value % 10 == 0) player.gameObject.GetComponent<CsPlayer>().comboAttack = true;
		}
		
		csSound.MobBoom();
		
		// 진짜 중요한 확률
		val = Random.Range (1, 101);
		// Thresholds form cumulative bands. With probability1 at 10 and probability2 at 30, a val
		// of 25 fails Item1 and passes Item2, while a val of 5 passes only Item1, because Item2
		// needs val above probability1.
		Item1();

		Item2();

		Item3 ();

		Item4 ();
	}

	private void Item1()
	{
		// A probability of zero disables the slot; otherwise amount1 items of type drop_item1
		// spawn at the enemy's position.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val)
		{
			for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	}
	
	private void Item2()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val 
		   && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val)
		{
			for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	}
	
	private void Item3()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val
		   && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val)
		{
			for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}
	
	private void Item4()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val
		   && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] < val)
		{
			for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}
	
	// 모션
	private void SetClip(string clipname)
	{
		// If the name is not a clip of the sprite, clip stays unchanged, so Mob retries every
		// frame.
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
		int newClip = animatedSprite.GetClipIdByName(clipname);
		
		if (newClip == -1) return;
		
		clip = clipname;
		
		animatedSprite.clipId = newClip;
		animatedSprite.Play();
	}
	
	private void OnTriggerEnter(Collider coll)
	{
		switch(coll.tag)
		{
			case "PLAYER":
				// Touching the player ends this enemy: unless the player is unbeatable or the
				// enemy is already dying, it explodes and enters status 8, whether or not damage
				// was dealt.
				if(!player.GetComponent<CsPlayer>().unbeatable && status != 7 && status != 8)
				{
					// A shield takes the hit instead: the shield effect is removed and no hp is
					// lost.
					if(!player.GetComponent<CsPlayer>().isShield)
					{
						if(hp > 0)
						{
							// callFriend skips the hp loss but still plays the player's Attacked
							// coroutine.
							if(!player.GetComponent<CsPlayer>().callFriend)
							{
								csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= att;
							}
							
							player.GetComponent<CsPlayer>().StartCoroutine("Attacked");	
						}
					}
					else
					{
						player.GetComponent<CsPlayer>().DeleteShieldEffect();
						player.GetComponent<CsPlayer>().StartCoroutine("Attacked");						
					}
					
					csSound.MobBoom();
					landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform, deadTimeCheck, 0, 0, -2.0f);			
					status = 8;
					deadTime = Time.time;				
				}
				break;
			case "SPEEDSKILL": // 캐릭터 스킬 (2) 속도
				// The speed skill kills outright by jumping to status 7 without touching hp.
				controller.detectCollisions = false;
				if(status != 7 && status != 8 && hp > 0)
				{
					status = 7;
					deadTime = Time.time;
				}
				break;
			case "DEFAULTSKILL": // 캐릭터 일반공격
				if(status != 7 && status != 8 && hp > 0)
				{
					// Status changes made here are applied by Mob on the next Update.
					status = 3; // 일반공격 받음 (3)
					csSound.MobAttacked();
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2.0f);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1.0f);	
				}
				break;
			case "JUMPATTACK":
				// A stomp only counts on a grounded enemy that is not already reeling from a
				// normal hit.
				if(isLand)
				{
					if(status != 7 && status != 8 && status != 3)
					{
						if(hp > 0)
						{
							status = 4; // 밟혔을 때 (4)
							csSound.MobAttacked();
							player.gameObject.GetComponent<CsPlayer>().DownAttackEffect();
							landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2.0f);
							landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1.0f);	
						}
					}					
				}
				break;
			case "SPECIALSKILL":
				if(status != 7 && status != 8 && hp > 0)
				{
					status = 5; // 스킬공격 받음 (5)
					csSound.MobAttacked();
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2.0f);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1.0f);				
				}
				break;
			case "SPECIALBOOM":
				// Unlike SPECIALSKILL, a blast does not override a normal hit that is still
				// pending in status 3.
				if(status != 7 && status != 8 && status != 3)
				{
					if(hp > 0)
					{
						status = 5; // 스킬공격 받음 (5)
						csSound.MobAttacked();
						landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2.0f);
						landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1.0f);						
					}
				}
				break;
		}
	}
}
