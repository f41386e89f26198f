/*
 * Runs a falling meteor hazard. Each unpaused frame, Update calls Meteor, which drops the object
 * under gravity through a CharacterController once the player is within 16 units in x. It shakes
 * the camera on the first landing and damages the current character on trigger contact. A
 * DEFAULTSKILL hit kills it only when the current character has sa1 or sa2 set. That sets isDead
 * and status 7, and the next Meteor call grants score, combo and item drops, spawns an explosion
 * and schedules removal. Damage and drops come from the mob-table row that DetectTable finds once
 * in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsMeteor : MonoBehaviour
{
	private Transform player;
	private Transform tableData;
	private Transform landManager;

	private CsInGamePlayerData csInGamePlayerData;
	private CsSound csSound;
	private CsCameraMove csCameraMove;
	private CsPlayer csPlayer;

	private Transform attBox;

	private Transform _body;
	private GameObject mobExpEffect;
	
	private float jump = 6f;
	/// <summary>
	/// Downward acceleration added to velocity.y, and only while the player is within range.
	/// </summary>
	private float gravity = 5f;
	private Vector3 velocity = Vector3.zero;

	/// <summary>
	/// Starts at 0. OnTriggerEnter sets 7 when the meteor is killed; Meteor pays the reward and
	/// moves it to 8, which only waits for removal.
	/// </summary>
	private int status;
	private float dist;
	private int num;
	private string clip = string.Empty;
	private string trapname = string.Empty;
	private string meteorClip = string.Empty;
	private float deadTime;
	/// <summary>
	/// Damage taken from the current character's hp on contact, scaled by stage in DetectTable.
	/// </summary>
	private float att;
	/// <summary>
	/// Clip that Meteor requests each frame. meteorClip holds the clip actually playing, and Update
	/// calls SetClip only when the two differ.
	/// </summary>
	private string clipname = "Meteor_Fall";
	private Vector3 pos = Vector3.zero;
	private Vector3 mobExpEffectPos = Vector3.zero;
	private Vector3 mobAttackedEffectPos = Vector3.zero;
	private Vector3 mobAttackedElecPos = Vector3.zero;
	
	private bool isLand;
	private bool isDead;
	
	/// <summary>
	/// Each of these flags starts true in Start and is cleared the first time its event fires: the
	/// camera shake on landing, the explosion spawn and the fall sound.
	/// </summary>
	private bool oneTimeCheck;
	private bool deadTimeCheck;
	private bool oneSoundCheck;
	
	/// <summary>
	/// Roll of 1 to 100 drawn in MakeReword and compared against the probability columns by Item1
	/// to Item4.
	/// </summary>
	private int val;
	
	tk2dAnimatedSprite animatedSprite;
	private CharacterController controller;
	private static Dictionary<string, int> ms = null;
		
	void Start()
	{
		player = GameObject.Find("Player").transform;
		tableData = GameObject.Find("TableData").transform;
		landManager = GameObject.Find("LandManager").transform;
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		csCameraMove = GameObject.Find("CameraManager").GetComponent<CsCameraMove>();
		csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
		
		attBox = transform.Find("Att");
		string monsterName = this.gameObject.name;
		// Drops the last seven characters of the object name, the length of the "(Clone)" suffix
		// Unity appends on Instantiate. A name shorter than seven characters makes Substring
		// throw.
		trapname = monsterName.Substring(0,monsterName.Length-7);
		_body = transform.Find("Body");
		if (_body != null)
		{
			_body.tag = "ENEMYBODY";
		}
		
		oneTimeCheck = true;
		deadTimeCheck = true;
		oneSoundCheck = true;
		val = 0;
		DetectTable();
	}

	// Update is called once per frame
	void Update()
	{
		// Destroy is deferred to the end of the frame, so the rest of this Update still runs once
		// after the condition is met.
		if (landManager.GetComponent<CsLand>().midMode || csInGamePlayerData.classPlayer.bossdead || csPlayer.useBooster)
		{
			if(this.gameObject)
			{
				Destroy(this.gameObject);
			}			
		}
		
		if (Time.timeScale != 0)
		{
			Meteor();

			if (clipname != meteorClip)
			{
				SetClip(clipname);
			}

			// controller.Move can shift z, so it is reset every frame to keep the meteor at a
			// fixed depth.
			pos = this.transform.position;
			pos.z = -1.1002f;
			this.transform.position = pos;
		}
	}

	/// <summary>
	/// Linear search of the table's index column for trapname. If nothing matches, num stays 0 and
	/// row 0's stats are used.
	/// </summary>
	void DetectTable()
	{
		for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i ++)
		{
			if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == trapname)
			{
				num = i;
				break;
			}
		}

		if (csInGamePlayerData.classPlayer.currentstage <= 7)
		{
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
		}
		else if (csInGamePlayerData.classPlayer.currentstage > 7)
		{
			// Damage grows by half the base value per stage past 7. With base 10 at stage 9, pl =
			// 2 and att = 10 + 10 × 0.5 × 2 = 20.
			int pl = csInGamePlayerData.classPlayer.currentstage - 7;
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + tableData.GetComponent<CsLoadingTableMob>().monster.att[num]*0.5f*pl;	
		}
	}

	void Meteor()
	{
		// The controller is fetched, and its collision detection turned off, on every call.
		// isGrounded below reflects the previous frame's Move.
		controller = GetComponent<CharacterController>();
		controller.detectCollisions = false;
		
		Vector3 view = Camera.main.WorldToScreenPoint(transform.position);
		
		isLand = controller.isGrounded;	
		// Positive when the meteor is ahead of the player in x. Every value up to 16, negatives
		// included, counts as in range.
		dist = this.transform.position.x - player.position.x;

		if (!isDead)
		{
			attBox.transform.collider.enabled = true;
			if (isLand)
			{
				if (oneTimeCheck)
				{
					oneTimeCheck = false;
					csCameraMove.earthQuake = true;
				}
				clipname = "Meteor_Stand";
				velocity.x = 0;
			}
			else if (!isLand)
			{
				clipname = "Meteor_Fall";
				// Gravity accumulates only in range, so a meteor out of range hangs in place with
				// zero velocity.
				if (dist <= 16) velocity.y -= gravity * Time.deltaTime;
				velocity.x = 0;
			}
			
			if (dist <= 16)
			{
				controller.Move(velocity * Time.smoothDeltaTime);
				if (oneSoundCheck)
				{
					oneSoundCheck = false;
					csSound.Meteo();
				}
			}
		}

		else if (isDead)
		{
			attBox.transform.collider.enabled = false;
			// Status 7 turns into reward and explosion on one frame only, because it is
			// immediately moved to 8.
			if (status == 7)
			{
				MakeReword();
				MobDead();
				status = 8;
			}
			else if (status == 8)
			{
				// Called on every status-8 frame; the delay lets the parented explosion play
				// before the meteor and its children are removed.
				Destroy(this.gameObject, 0.3f);
			}
		}
		// Screen-space check: more than 50 pixels past the left or bottom edge removes the meteor,
		// whether it is alive or dead.
		if (view.y < -50 || view.x < -50)
		{
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Spawns the unparented hit flash at the meteor's position, 2 lower in z, and destroys it
	/// after 0.4 s.
	/// </summary>
	void MobAttackedEffect()
	{
		GameObject graphic = null;

		mobAttackedEffectPos.x = transform.position.x;
		mobAttackedEffectPos.y = transform.position.y;
		mobAttackedEffectPos.z = transform.position.z - 2f;
		
		graphic = Instantiate(Resources.Load("Prefabs/MainGame/MobAttacked"), mobAttackedEffectPos, Quaternion.identity) as GameObject;
		Destroy(graphic, 0.4f);
	}

	/// <summary>
	/// Like MobAttackedEffect, but 1 lower in z and parented to the meteor, so it follows the
	/// meteor and is removed with it.
	/// </summary>
	void MobAttackedElec()
	{
		GameObject graphic = null;

		mobAttackedElecPos.x = transform.position.x;
		mobAttackedElecPos.y = transform.position.y;
		mobAttackedElecPos.z = transform.position.z - 1f;
		
		graphic = Instantiate(Resources.Load("Prefabs/MainGame/MobElecEffect"), mobAttackedElecPos, Quaternion.identity) as GameObject;
		graphic.transform.parent = this.gameObject.transform;
		Destroy(graphic, 0.4f);
	}

	/// <summary>
	/// deadTimeCheck limits the explosion to one spawn, and parenting removes it together with the
	/// meteor.
	/// </summary>
	void MobDead()
	{
		if (deadTimeCheck)
		{
			deadTimeCheck = false;
			GameObject graphic = null;
			graphic = Resources.Load("Prefabs/MainGame/MobExpEffect") as GameObject;
			
			mobExpEffectPos.x = transform.position.x;
			mobExpEffectPos.y = transform.position.y;
			mobExpEffectPos.z = transform.position.z - 2f;
			mobExpEffect = Instantiate(graphic, mobExpEffectPos, Quaternion.identity) as GameObject;
			
			mobExpEffect.transform.parent = this.gameObject.transform;
		}
	}
	
	/// <summary>
	/// Score, combo and fever points are granted only outside midMode with mode 0. val is rolled
	/// and the item drops run in every mode.
	/// </summary>
	void MakeReword()
	{
		if (!landManager.GetComponent<CsLand>().midMode && csInGamePlayerData.classPlayer.mode == 0)
		{
			DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
			DOG.combo.Value++;
			csInGamePlayerData.classPlayer.fiverscore += tableData.GetComponent<CsLoadingTableMob>().monster.fiver_point[num];
			player.gameObject.GetComponent<CsPlayer>().ComboMessage();
			// Every tenth combo, for example 10, 20 or 30, sets comboAttack on the player.
			if (DOG.combo.Value % 10 == 0)
			{
				player.gameObject.GetComponent<CsPlayer>().comboAttack = true;
			}

		}
		val = Random.Range(1, 101);
	
		Item1();
		Item2();
		Item3();
		Item4();
	}
	
	/// <summary>
	/// Item1 to Item4 treat probability1 to probability4 as cumulative thresholds on val. With
	/// probability1 = 20 and probability2 = 50, val 35 fails Item1 (20 &lt; 35) and passes Item2
	/// (50 &gt;= 35 and 20 &lt; 35), spawning amount2 copies of drop_item2. A probability of 0
	/// disables its slot.
	/// </summary>
	void Item1()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 &&
		   tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val)
		{
			for (int cn = 0; cn < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; cn ++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoin(this.transform.position,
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
				landManager.GetComponent<CsInGameItem>().MakeCoin(this.transform.position,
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
				landManager.GetComponent<CsInGameItem>().MakeCoin(this.transform.position,
				                                                                     tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}
	
	void Item4()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 &&
		   tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val
		   && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] < val)
		{
			for (int cn = 0; cn < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; cn ++)
			{
				landManager.GetComponent<CsInGameItem>().MakeCoin(this.transform.position,
				                                                                     tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}

	/// <summary>
	/// If the name is not in the sprite's library, clipId is -1 and meteorClip is left unchanged,
	/// so Update tries again every frame.
	/// </summary>
	void SetClip(string clipname) 
	{
		tk2dAnimatedSprite spriteComponent = GetComponent<tk2dAnimatedSprite>();
		int clipId = spriteComponent.GetClipIdByName(clipname);
		
		if(clipId != -1)
		{
			meteorClip = clipname;
			spriteComponent.clipId = clipId;
			spriteComponent.Play();
		}
	}

	void OnTriggerEnter(Collider coll)
	{
		switch(coll.tag)
		{
		case "PLAYER":

			// Contact does nothing while the player is unbeatable.
			if (!player.GetComponent<CsPlayer>().unbeatable)
			{
				if (status != 7 || status != 7)
				{
					if (!player.GetComponent<CsPlayer>().isShield)
					{
						// callFriend skips the hp loss but still plays Attacked. A shield instead
						// absorbs the hit, losing the shield effect and also playing Attacked.
						if (!player.GetComponent<CsPlayer>().callFriend)
						{
							csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= att;
						}
						player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
					}
					else
					{
						player.GetComponent<CsPlayer>().DeleteShieldEffect();
						player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
					}
					csSound.TrapBoom();
				}
			}
			break;

		case "DEFAULTSKILL":
			// Stops repeated skill contacts from re-running the kill sequence.
			if (isDead) break;
			Debug.Log("csInGamePlayerData.classPlayer.sa1[csInGamePlayerData.classPlayer.currentChar] " + csInGamePlayerData.classPlayer.sa1[csInGamePlayerData.classPlayer.currentChar]);
			// The skill kills the meteor only when the current character has sa1 or sa2 equal to
			// 1; otherwise the hit has no effect.
			if (csInGamePlayerData.classPlayer.sa1[csInGamePlayerData.classPlayer.currentChar] == 1 || 
			    csInGamePlayerData.classPlayer.sa2[csInGamePlayerData.classPlayer.currentChar] == 1)
			{
				isDead = true;
				status = 7;
				csSound.TrapBoom();
				MobAttackedEffect();
				MobAttackedElec();
			}
			break;
		}
	}
}
