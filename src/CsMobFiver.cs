/*
 * Drives the fever-mode mob. Update calls Mob, which applies gravity and Move each unpaused frame,
 * and Move steers by status: 9 approach, 0 chase, 8 flinch, 10 knocked down, 11 escape.
 * DEFAULTSKILL hits cut hp, drop a coin and may start the AttackedAni flinch. At hp 0, Down
 * launches the mob into status 10, where landing pays table-driven drops, two hops follow and the
 * mob returns to status 0. Once fiverscore is at or below 0, it runs off the right edge in status
 * 11, sets fiverclear and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsMobFiver : MonoBehaviour
{
	private Transform player;
	private Transform tableData;
	private Transform landManager;
	
	private CsInGamePlayerData csInGamePlayerData;
	private CsSound csSound;
	
	/// <summary>
	/// Added to moveVelocity.y each frame while the player lives; Move then scales the whole
	/// velocity by moveSpeed.
	/// </summary>
	private float gravity = 40f;
	/// <summary>
	/// Overwritten in Move with the player's characterSpeed after the velocities are computed, so
	/// the formulas use the previous frame's value.
	/// </summary>
	private float moveSpeed = 2f;
	private Vector3 moveVelocity = Vector3.zero;
	private string mobname = string.Empty;
	private string clip = string.Empty;
	
	private string clipname = "Fiver_Move";
	private Vector3 view = Vector3.zero;
	private Vector3 pos = Vector3.zero;

	private Vector3 attackedEffectPos = Vector3.zero;
	private Vector3 moneyEffectPos = Vector3.zero;	
	private Vector3 missEffectPos = Vector3.zero;
	private Vector3 criticalPos = Vector3.zero;
	
	private int status;
	private float hp;	
	private float maxhp;
	private int num;
	
	private float dist;
	
	private float attackedTime;
	private float deadTime;

	private bool isLand;
	private bool isDead;
	/// <summary>
	/// Set by Down 0.2 s after launch; it gates the landing steps of status 10.
	/// </summary>
	private bool res;
	/// <summary>
	/// Set once the mob is within 4 units in status 0. Only then does a hit play the flinch, and
	/// Down clears it.
	/// </summary>
	private bool stop;
	/// <summary>
	/// Step counter for status 10: 0 pays the reward, 1 starts the first hop, 2 starts the second
	/// hop and ends the sequence.
	/// </summary>
	private int downstart;
	
	private int val;
	
	tk2dAnimatedSprite animatedSprite;
	private CharacterController controller;
	private static Dictionary<string, int> mt = null;
	
	void Start()
	{
		player = GameObject.Find("Player").transform;
		tableData = GameObject.Find("TableData").transform;
		
		landManager = GameObject.Find("LandManager").transform;	
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
		
		status = 9;
		
		string monsterName = this.gameObject.name;
		mobname = monsterName.Substring(0,monsterName.Length-7);
		
		DetectTable();
	}
	
	void Update()
	{
		if (Time.timeScale != 0)
		{
			Mob();
			
			if(clipname != clip)
			{
				SetClip(clipname);
			}
			
			pos = this.transform.position;
			pos.z = -1.2f;
			this.transform.position = pos;
		}
	}
	
	void DetectTable()
	{
		// If no row matches mobname, num stays 0 and row 0's hp is used. maxhp keeps the starting
		// value for refills.
		for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i ++)
		{
			if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == mobname)
			{
				num = i;
				break;
			}
		}

		//테이블 값 
		hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
		maxhp = hp;
		isDead = false;
		res = false;
		
		val = 0;
	}

	void Mob()
	{	
		view = Camera.main.WorldToScreenPoint(transform.position);
		controller = GetComponent<CharacterController>();
		controller.detectCollisions = false;
		
		isLand = controller.isGrounded;
		// While the player is dead, neither gravity nor Move runs, so the mob freezes in place.
		if (!player.GetComponent<CsPlayer>().isDead)
		{
			moveVelocity.y -= gravity * Time.deltaTime;		
			Move();
		}
		
		if (isLand)
		{
			this.gameObject.transform.FindChild("Shadow").gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
		}
		
		// Checked every frame after Move, so status 11 overrides any other state from the next
		// Move on.
		if (csInGamePlayerData.classPlayer.fiverscore <= 0)
		{
			status = 11;
		}
	}
		
	void Move()
	{		
		dist = this.transform.position.x - player.position.x;
		
		if (!isDead)
		{
			if (status == 8)
			{
				// The flinch pushes forward at chase speed while AttackedAni's 0.15 s wait runs.
				moveVelocity.x = 4.0f + moveSpeed * 0.05f;
			}
			else if (status == 0)
			{
				clipname = "Fever_Move";
				if (dist <= 4)
				{
					// With moveSpeed 2, x = 4.0 + 2 × 0.05 = 4.1, and Move scales it by moveSpeed
					// again to 8.2 units per second.
					moveVelocity.x = 4.0f + moveSpeed * 0.05f;
					stop = true;
				}
				else
				{
					// Falling more than 4 units behind the player refills hp, so damage only
					// accumulates while the mob stays close.
					hp = maxhp;
					moveVelocity.x = 0f + moveSpeed * 0.05f;
				}
			}
			else if (status == 10)
			{
				if (isLand && res)
				{
					// These steps run only on grounded frames after res is set, and one step runs
					// per frame.
					if (downstart == 0)
					{
						MakeReword();
						downstart = 1;
					}
					else if (downstart == 1)
					{
						downstart = 2;
						// A hop overwrites y with an upward speed. The next step waits until
						// isLand is true again, that is, until the mob has come back down.
						moveVelocity.x = 6.0f + moveSpeed * 0.05f;
						moveVelocity.y = 0.2f + moveSpeed * 2.1f;
					}
					else if (downstart == 2)
					{
						downstart = 3;
						moveVelocity.x = 4.5f + moveSpeed * 0.05f;
						moveVelocity.y = 0.1f + moveSpeed * 2.1f;
						downstart = 0;
						res = false;
						clipname = "Fever_Move";
						status = 0;
					}
				}
			}
			else if (status == 11)
			{
				if (isLand)
				{
					// Horizontal speed changes only on the ground; Escape then checks whether the
					// mob has left the screen.
					moveVelocity.x = 10f + moveSpeed * 0.05f;
					clipname = "Fever_FastMove";
					Escape();
				}
			}
			else if (status == 9)
			{
				clipname = "Fever_Move";
				// The first approach holds a slow drift until the mob is within 4 units, then
				// hands over to status 0.
				if (dist <= 4)
				{
					res = false;
					status = 0;
				}
				else
				{
					moveVelocity.x = 0f + moveSpeed * 0.05f;
				}
			}
		}
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
		// Example: moveVelocity.x 4.1 with characterSpeed 2 moves 8.2 × smoothDeltaTime units this
		// frame.
		controller.Move(moveSpeed * moveVelocity * Time.smoothDeltaTime);
	}
	
	IEnumerator AttackedAni()
	{
		clipname = "Fever_Dmg1";
		status = 8;
		yield return new WaitForSeconds(0.15f);
		// After 0.15 s the flinch returns to status 0, unless another state was set meanwhile.
		if (status == 8)
		{
			status = 0;
		}
	}
	
	IEnumerator Down()
	{
		csSound.FiverBoom();
		clipname = "Fever_Dmg2";
		stop = false;
		
		// Launch speed scales with moveSpeed. With moveSpeed 2, y = 2.5 + 2 × 2.1 = 6.7 before
		// Move multiplies it again.
		landManager.GetComponent<EffectManager>().MoneyEffect(criticalPos,transform,false, -0.03f,2, -1.1f);
		moveVelocity.x = 12f + moveSpeed * 0.05f;
		moveVelocity.y = 2.5f + moveSpeed * 2.1f;
		status = 10;
		downstart = 0;
		yield return new WaitForSeconds(0.2f);
		// res stays false for 0.2 s, so status 10's landing steps cannot run while the mob is
		// still on the ground at launch.
		res = true;
	}
	
	void Escape()
	{
		// view is the screen position from this frame's Mob. The mob must be more than 10 pixels
		// past the right edge.
		if(view.x > Screen.width + 10)
		{
			csInGamePlayerData.classPlayer.fiverclear = true;
			Destroy(this.gameObject);
		}
	}
	
	void AttackedReword()
	{
		// Every non-lethal hit calls MakeCoin once with 1000, at the mob's position 0.1 lower in
		// z.
		landManager.GetComponent<CsInGameItem>().MakeCoin(new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), 1000);
	}
	
	void MakeReword()
	{
		// One roll drives all four slots below, using the same cumulative thresholds as the
		// meteor's drops.
		val = Random.Range(1, 101);
		
		Item1();
		Item2();
		Item3();
		Item4();
	}
	
	/// <summary>
	/// Slots 1 to 3 spawn coin packs 3 units ahead of the mob at y 0; slot 4 uses MakeCoin 1.2
	/// below the mob.
	/// </summary>
	void Item1()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 &&
		   tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val)
		{
			for (int cn = 0; cn < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; cn ++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 3, 0, transform.position.z + 1.2f),
				                                                              tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	}
	
	void Item2()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 &&
		   tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val
		   && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val)
		{
			for (int cn = 0; cn < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; cn ++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 3, 0, transform.position.z + 1.2f),
				                                                              tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	}
	
	void Item3()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 &&
		   tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val
		   && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val)
		{
			for (int cn = 0; cn < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; cn ++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 3, 0, transform.position.z + 1.2f),
				                                                              tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}
	
	void Item4()
	{
		// This check has no lower bound from probability3, so slot 4 can fire on the same roll as
		// an earlier slot.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 &&
		   tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val)
		{
			for (int cn = 0; cn < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; cn ++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoin(new Vector3(transform.position.x, transform.position.y - 1.2f, -1.1001f),
				                                                              tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}
	
	void SetClip(string clipname) 
	{
		tk2dAnimatedSprite spriteComponent = GetComponent<tk2dAnimatedSprite>();
		int clipId = spriteComponent.GetClipIdByName(clipname);
		
		if(clipId != -1)
		{
			clip = clipname;
			spriteComponent.clipId = clipId;
			spriteComponent.Play();
		}
	}
	
	void OnTriggerEnter(Collider coll)
	{
		switch(coll.tag)
		{
			
		case "DEFAULTSKILL":
			// Hits are ignored while knocked down, while escaping, and while the Fever_Dmg2 clip
			// is requested.
			if (status != 10 && status != 11)
			{
				if (clipname != "Fever_Dmg2")
				{
					csSound.FiverAttacked();
					landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 2, 1, -2);
					
					// Random.Range(0, 200) returns 0 to 199, so critical 20 succeeds on 21 of 200
					// values (10.5%). A critical deals 1.5 × att: att 10 removes 15 hp.
					if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)) 
					{ 
						landManager.GetComponent<EffectManager>().Critical(criticalPos,transform, 0.8f, 2.6f, -1f);
						hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f);
					}
					else
					{
						hp = hp - csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
					}
					
					if (hp > 0)
					{
						// The flinch plays only once the mob has closed in; earlier hits just drop
						// the coin.
						if (stop)
						{
							StartCoroutine("AttackedAni");
						}
						AttackedReword();
					}
					else
					{
						StartCoroutine("Down");
					}
				}
			}

			break;
		}
	}
}
