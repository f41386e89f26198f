/*
 * Drives one enemy as a per-frame state machine held in status. The enemy walks left, switches to
 * its attack clip once within 8 units of the player on x, and turns tagged trigger hits into hp
 * loss and knockback. Start finds scene objects and calls DetectTable, which picks the enemy's row
 * in the mob table and scales att and hp by stage. Update pins z and calls Mob each unpaused
 * frame. OnTriggerEnter only sets status and plays effects; Mob applies the damage and velocity on
 * the next frame. Status then runs through 6 back to 1, or through 7 and 8 to the reward and
 * removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsMobType4 : MonoBehaviour
{
	private Transform player;
	private Transform tableData;
	private Transform landManager;
	private CsInGamePlayerData csInGamePlayerData;
	
	private CsSound csSound; //스크립트 선언
	
	private Transform attBox;//공격포인트 추가
	private Transform shadow;
	private Transform _body;
	
	private GameObject mobExpEffect;
	
	private int status; //0 가만히 1 움직임 2 공격 3 기본 공격에 맞은 상태 4 점프 공격에 경직된 상태 5 스킬에 맞은 상태 6 맞고 밀려나는 상태 7 몹이 죽는 상태 8 몹이 없어지는 상태
	
	private float dist; // 캐릭터와 몹의 거리 
	private int num; // 몹의 테이블 인덱스 
	
	private float deadTime; //몹이 죽었을때의 시간 
	/// <summary>
	/// Base added to every knockback velocity, e.g. a hit on the ground gives x 6+3.6=9.6 and y
	/// 6+11.55=17.55.
	/// </summary>
	private float jump = 6.0f; //몹이 뒤로 밀려나는 크기 
	
	private float gravity = 45.0f; // 몹이 떨어지는 크기 
	private Vector3 velocity = Vector3.zero; //몹의 이동벡터 
	/// <summary>
	/// Mob compares clip with clipname and calls SetClip only when they differ; clip changes only
	/// once the sprite actually has the requested clip.
	/// </summary>
	private string clip = string.Empty; //현재 애니메이션 클립스
	private string clipname = string.Empty; //다음 애니메이션 클립스
	private string mobname = string.Empty; //몹의 이름 
	
	private float att; // 몹의 데미지 
	private float hp; //몹의 체력 
	private bool isLand = false; // 몹이 땅 위에 있는지
	private bool isDead = false; //몹이 죽었는지 
	
	private Vector3 view = Vector3.zero; //몹의 화면 좌표
	private Vector3 pos = Vector3.zero;
	
	/// <summary>
	/// Starts true; AttackAction clears it, so the attack clip is started once per enemy.
	/// </summary>
	private bool oneTimeCheck; //몹이 공격 체크
	private bool deadTimeCheck=true;
	
	private tk2dAnimatedSprite animatedSprite;
	
	private CharacterController controller;
	
	private Vector3 criticalPos;
	private Vector3 mobDefenceEffectPos;
	private Vector3 mobExpEffectPos;
	private Vector3 mobAttackedEffectPos;
	private Vector3 mobAttackedElecPos;
	
	/// <summary>
	/// Set by AttackAction and cleared in status 6; while set, DEFAULTSKILL hits play the defence
	/// effect and status 3 deals no damage.
	/// </summary>
	private bool defenceMode=false;
	
	/// <summary>
	/// Roll from 1 to 100 made in MakeReword and shared by Item1 to Item4, so the four tiers are
	/// tested against one value.
	/// </summary>
	private int val;
	
	private static Dictionary<string, int> mx=new Dictionary<string, int>();
	
	void Start()
	{
		player=GameObject.Find("Player").transform;
		tableData=GameObject.Find("TableData").transform;
		landManager=GameObject.Find("LandManager").transform;
		csInGamePlayerData=GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csSound=GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		attBox=transform.Find("Att");
		shadow=transform.Find("Shadow");
		_body=transform.Find("Body");
		
		if(attBox!=null)
		{
			attBox.tag="ENEMYATTACK";
		}
		
		if(_body!=null)
		{
			_body.tag="ENEMYBODY";
		}
		
		attBox.transform.collider.enabled=true;
		_body.transform.collider.enabled=true;
		
		// Strips the last 7 characters, e.g. "Slime(Clone)" becomes "Slime"; the result is both
		// the table key and the animation clip prefix.
		mobname=gameObject.name.Substring(0, name.Length-7);
		
		oneTimeCheck=true;
		deadTimeCheck=true;
		
		val=0;
		
		// Must come after mobname is set, because the lookup and the first clip name depend on it.
		DetectTable();
		
	}
	
	
	void Update()
	{
		// A time scale of 0 skips the whole frame, so a paused enemy neither moves nor changes
		// state.
		if(Time.timeScale!=0)
		{
			// Destroy takes effect at the end of the frame, so the rest of this frame still runs.
			if(landManager.GetComponent<CsLand>().midMode==true || csInGamePlayerData.classPlayer.bossdead==true)
			{
				if(gameObject)
				{
					Destroy(gameObject);
				}
			}
			
			
			
			pos=transform.position;
			// Keeps every enemy on a fixed z plane regardless of what CharacterController.Move
			// did.
			pos.z=-1.1001f;
			
			transform.position=pos;
			
			Mob();
		}
	}
	
	void DetectTable()
	{
		// Sets status 1 and requests the Move clip, so a new enemy starts walking.
		MobAni(mobname, 1);
		
		// Linear search by name; if nothing matches, num stays 0 and row 0 is used.
		for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.count; i++)
		{
			if(tableData.GetComponent<CsLoadingTableMob>().monster.index[i]==mobname)
			{
				num=i;
				break;
			}
		}
		
		if(csInGamePlayerData.classPlayer.currentstage<=7)
		{
			att=tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
			hp=tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
		}
		
		else if(csInGamePlayerData.classPlayer.currentstage>7)
		{
			// Each stage past 7 adds 50% of the base value, e.g. stage 10 gives val 3 and base hp
			// 100 becomes 100+100*0.5*3=250.
			int val=csInGamePlayerData.classPlayer.currentstage-7;
			
			att=(tableData.GetComponent<CsLoadingTableMob>().monster.att[num]+(tableData.GetComponent<CsLoadingTableMob>().monster.att[num]*0.5f*val));
			hp=(tableData.GetComponent<CsLoadingTableMob>().monster.hp[num]+(tableData.GetComponent<CsLoadingTableMob>().monster.hp[num]*0.5f*val));
		}
		
	}
	
	void Mob()
	{
		controller=GetComponent<CharacterController>();
		controller.detectCollisions=false;
		
		// Screen position is kept for the off-screen check at the end of Mob.
		view=Camera.main.WorldToScreenPoint(transform.position);
		
		isLand=controller.isGrounded; // 몹이 땅 위에 있는지
		// Only horizontal distance counts, so height difference never prevents the attack switch.
		dist = Mathf.Abs(transform.position.x-player.position.x);
		
		if(!isDead)
		{
			if(dist<=8)
			{
				AttackAction();
			}
			
			if(isLand)
			{
				shadow.gameObject.SetActive(true);
				
				// On the ground the attack box is live only while idle, walking or attacking; in
				// the air it is always off.
				if(status==0||status==1||status==2)
				{
					attBox.transform.collider.enabled=true;
				
				}
				else
				{
					attBox.transform.collider.enabled=false;
				}
			}
			else if(!isLand)
			{
				shadow.gameObject.SetActive(false);
				
				// Gravity accumulates into velocity.y only while airborne.
				velocity.y-=gravity*Time.deltaTime;
				
				attBox.transform.collider.enabled=false; 
			}
			
			if(status==0 || status==1) 
			{
				// Re-requests the clip every frame, except when the attack clip is showing and
				// defenceMode is still on.
				if(clipname!=mobname+"_Att" || defenceMode==false)
				{	
					MobAni(mobname, status);
				}
				
				if(isLand)
				{
					// Speed is negated, so the enemy moves toward negative x, and only while
					// grounded.
					velocity.x=-tableData.GetComponent<CsLoadingTableMob>().monster.speed[num];
				}
			}
			else if(status==2)
			{
				velocity.x=0;
			}
			else if(status==3) //몹이 맞았을때의 상태
			{
				if(defenceMode==false)
				{
					// Random.Range with ints returns 0 to 199, so a critical value of 20 hits on
					// 21 of 200 rolls (10.5%); a critical deals 1.5 times att.
					if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar]>=Random.Range(0, 200))
					{
						landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1);
						hp-=(csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]
						+csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]*0.5f);
					}
					else
					{
						hp-=csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
					}
					
					MobAni(mobname, status);
					
					if(isLand)
					{
						velocity.x=jump+3.6f;
						velocity.y=jump+11.55f;
					}
					else
					{
						velocity.x=jump+3.0f;
						velocity.y=jump+9.45f;
					}
				}
				else
				{
					if(isLand)
					{
						velocity.x=jump+14.4f;
						velocity.y=jump+0.55f;
					}
					else
					{
						velocity.x=jump+12.0f;
						velocity.y=jump+0.45f;
					}
				}
				
				// The status 6 branch resolves this hit from the next frame on.
				status=6;
			}
			else if(status==7)
			{
				// Waits until the enemy is no longer rising, so reward and death effect happen at
				// the top of the arc or on the ground.
				if(velocity.y<=0)
				{
					MakeReword();
					
					landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform, deadTimeCheck, 0, 0, -2);
					
					status=8; // 상태를 몹이 없어지도록 하는 상태로 바꿈
				}				
			}
			else if(status==8)
			{
				if(isLand)
				{
					velocity.x=0;
				}
				
				// Called every frame while in status 8; the first call schedules removal after 0.3
				// seconds.
				Destroy(gameObject, 0.3f);
			}
			else if(status==4) // 몹이 경직 당했을때의 상태
			{
				// Jump attacks deal 1 times att on a critical and 0.5 times otherwise, and always
				// give the low, long push.
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar]>=Random.Range(0, 200))
				{
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1);
					hp-=csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
				}
				else
				{
					hp-=csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]*0.5f;
				}
				
				MobAni(mobname, status);
				
				if(isLand)
				{
					velocity.x=jump+14.4f;
					velocity.y=jump+0.55f;
				}
				else
				{
					velocity.x=jump+12.0f;
					velocity.y=jump+0.45f;
				}
				
				status=6;
			}
			else if(status==5) //공격몹이 총알에 맞았을때의 상태
			{
				// Bullet hits use gunattack instead of att, with the same 1.5 times critical.
				if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar]>=Random.Range(0, 200))
				{
					landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0, 1.2f, -1);
					hp-=(csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar]
					+csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar]*0.5f);
				}
				else
				{
					hp-=csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
				}
				
				MobAni(mobname, status);
				
				if(isLand)
				{
					velocity.x=jump+3.6f;
					velocity.y=jump+11.55f;
				}
				else
				{
					velocity.x=jump+3.0f;
					velocity.y=jump+9.45f;
				}
				
				status=6;
			}
			
			else if(status==6)
			{
				// Clearing defenceMode here means only the first hit after the attack switch is
				// blocked.
				defenceMode=false;
				
				if(hp>0)
				{
					if(velocity.y<=0)
					{
						// Sets the clip name directly rather than through MobAni, so status stays
						// 6 until landing.
						clipname=mobname + "_Drop";
					}
					
					if(isLand)
					{
						status=1;
					}
				}
				
				else if(hp<=0 && velocity.y<=0)
				{
					deadTime=Time.time;
					
					status=7;
				}
				
			}
			
			
			// One move per frame with the accumulated velocity; horizontal velocity persists until
			// a branch overwrites it.
			controller.Move(velocity * Time.smoothDeltaTime);
		}
		
		// Enemies 50 pixels past the left or bottom screen edge are removed without reward.
		if(view.x<-50 || view.y<-50)
		{
			Destroy(gameObject);
		}
		
		if(clipname!=clip)
		{
			SetClip(clipname);
		}
	}
	
	/// <summary>
	/// Sets status as a side effect and builds the clip name from a suffix; the body collider is on
	/// only for statuses 0 to 2. Status 6 matches no case and leaves the collider as it is.
	/// Statuses 6 to 8 add no suffix and yield the bare mob name.
	/// </summary>
	private void MobAni(string mobname, int mobstatus)
	{
		string act=string.Empty;
		
		status=mobstatus;
		
		switch(status)
		{
		case 0:
			act="_Stay";
			_body.transform.collider.enabled=true;
			break;
			
		case 1:
			act="_Move";
			_body.transform.collider.enabled=true;
			break;
			
		case 2:
			act="_Att";
			_body.transform.collider.enabled=true;
			break;
			
		case 3:
			act="_Damage";
			_body.transform.collider.enabled=false;
			break;
			
		case 4:
			act="_Damage";
			_body.transform.collider.enabled=false;
			break;
			
		case 5:
			act="_Damage";
			_body.transform.collider.enabled=false;
			break;
			
		case 7:
			_body.transform.collider.enabled=false;
			break;
			
		case 8:
			_body.transform.collider.enabled=false;
			break;
		}
		
		clipname=mobname+act;
	}
	/// <summary>
	/// Switches to status 2, which stops horizontal motion until a hit changes the status.
	/// </summary>
	void AttackAction()
	{
		if(oneTimeCheck==true)//몹이 공격을 하게끔 처리 
		{
			oneTimeCheck=false;
			defenceMode=true;
			MobAni(mobname, 2);	
		}
	}
	
	/// <summary>
	/// Score, combo, fever points and mission count are added only outside mid mode and in mode 0;
	/// the sound and item rolls happen in every case.
	/// </summary>
	void MakeReword()
	{
		if(landManager.GetComponent<CsLand>().midMode==false && csInGamePlayerData.classPlayer.mode==0)
		{
			DOG.score.Value+=tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
			
			DOG.combo.Value+=1;
			csInGamePlayerData.classPlayer.fiverscore+=tableData.GetComponent<CsLoadingTableMob>().monster.fiver_point[num];
			
			player.gameObject.GetComponent<CsPlayer>().ComboMessage();
			
			ClassMissionContents.missionnormalmob.Value+=1; // 미션
			
			// Enables the player's combo attack on every tenth combo, e.g. when the combo goes
			// from 19 to 20.
			if(DOG.combo.Value%10==0)
			{
				player.gameObject.GetComponent<CsPlayer>().comboAttack=true;
			}
		}
		csSound.MobBoom();
		
		val=Random.Range(1, 101);
		
		Item1();
		Item2();
		Item3();
		Item4();
	}
	
	/// <summary>
	/// Probabilities act as cumulative thresholds: tier n drops when val is at most its probability
	/// and above the previous tier's. With probability1=10 and probability2=30, a roll of 7 gives
	/// tier 1, 25 gives tier 2, and 50 gives neither.
	/// </summary>
	void Item1()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num]>0)
		{
			if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num]>=val)
			{
				// amount1 is the number of MakeCoin calls, each spawning one drop at the enemy's
				// position.
				for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++)
				{
					landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
				}
			}
			
		}
	}
	
	void Item2()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num]>0)
		{
			if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num]>=val && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num]<val)
			{
				for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++)
				{
					landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
				}
			}
		}
	}
	
	void Item3()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num]>0)
		{
			if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num]>=val && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num]<val)
			{
				for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++)
				{
					landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
				}
			}
		}
	}
	void Item4()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num]>0)
		{
			if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num]>=val && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num]<val)
			{
				for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++)
				{
					landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
				}
			}
		}
	}
	
	/// <summary>
	/// An unknown clip name returns -1; clip then stays unchanged, so Mob tries again every frame.
	/// </summary>
	void SetClip(string clipname)
	{
		tk2dAnimatedSprite animation=GetComponent<tk2dAnimatedSprite>();
		int id=animation.GetClipIdByName(clipname);
		
		if(id!=-1)
		{
			clip=clipname;
			animation.clipId=id;
			animation.Play();
		}
		
		
	}
	
	/// <summary>
	/// Dispatches on the other collider's tag; except for player contact, hits only set status and
	/// play effects.
	/// </summary>
	void OnTriggerEnter(Collider coll)
	{
		switch(coll.tag)
		{
		// Contact with the player explodes the enemy straight into status 8 without MakeReword.
		// The player loses att hp unless unbeatable, shielded or callFriend is set; a shield is
		// consumed instead of hp.
		case "PLAYER":
			if(player.GetComponent<CsPlayer>().unbeatable==false)
			{
				if(status!=7 && status!=8)
				{
					if(player.GetComponent<CsPlayer>().isShield==false)
					{
						if(hp>0)
						{
							if(player.GetComponent<CsPlayer>().callFriend==false)
							{
								csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar]-=att; //맞았을때 체력을 수정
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
					
					landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, transform, deadTimeCheck, 0, 0, -2);
					
					status=8; // 상태를 몹이 없어지도록 하는 상태로 바꿈
					deadTime=Time.time;
					
				}
			}
			break;
			
		// Skips damage entirely: status 7 makes Mob grant the reward and finish the enemy.
		case "SPEEDSKILL":
			controller.detectCollisions=false;
			
			if(status!=7 && status!=8)
			{
				if(hp>0)
				{
					status=7;
					deadTime=Time.time;
				}
			}
			break;
			
		case "DEFAULTSKILL":
			if(status!=7 && status!=8)
			{
				if(hp>0)
				{
					status=3;
					
					// An enemy in defenceMode shows only the defence effect; status 3 still
					// applies the push in Mob.
					if(defenceMode==false)
					{
						csSound.MobAttacked();
						landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2);
						landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);	
						
					}
					else
					{
						landManager.GetComponent<EffectManager>().MobDeffenceEffect(mobDefenceEffectPos, transform, 0.8f, 0, -2);
					}
				}
			}
			break;
			
		case "JUMPATTACK":
			// Jump attacks count only against grounded enemies not already in status 3.
			if(isLand)
			{
				if(status!=7 && status!=8 && status!=3)
				{
					if(hp>0)
					{
						status=4;
						
						csSound.MobAttacked();
						
						player.GetComponent<CsPlayer>().DownAttackEffect();
						landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2);
						landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
						
					}
				}
			}
			break;
			
		case "SPECIALSKILL":
			if(status!=7 && status!=8)
			{
				if(hp>0)
				{
					status=5;
					csSound.MobAttacked();
					
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
					
				}
			}
			break;
			
		case "SPECIALBOOM":
			// Unlike SPECIALSKILL, the boom ignores enemies already in status 3.
			if(status!=7 && status!=8 && status!=3)
			{
				if(hp>0)
				{
					
					status=5;
					csSound.MobAttacked();
					
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1);
				}
			}
			break;
		}
	}
}
