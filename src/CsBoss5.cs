/*
 * Drives one boss enemy that moves onto the screen, then runs a repeating timed schedule of random
 * ranged and close attacks, dashes toward the player and backs off, until player skills bring its
 * hit points to zero. All behaviour goes through the integer bossStatus and the string clipname.
 * Pattern and the Rand*Att methods set them, Move reacts to them every frame, and Update starts a
 * new animation whenever clipname differs from the clip last started. Attack coroutines re-check
 * status and clip after a wind-up delay, so they fire only if nothing changed state meanwhile.
 * Stats and drop rates come from the monster table row matched in Start, and on death the boss
 * pays rewards once, fades and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class CsBoss5 : MonoBehaviour {

	/// <summary>
	/// Screen-space position of the boss, refreshed by Boss() each frame and compared in Move
	/// against fractions of Screen.width.
	/// </summary>
	private Vector3 view  = Vector3.zero;

	/// <summary>
	/// Per-frame velocity. Move scales it by moveSpeed and smoothDeltaTime before handing it to the
	/// CharacterController, so x here is a factor rather than units per second.
	/// </summary>
	private Vector3 moveVelocity = Vector3.zero;
	
	private Transform 	player;
	private Transform	tableData;
	private Transform 	landManager;
	
	private UIManager			uiManager;
	private CsInGamePlayerData	csInGamePlayerData;
	private CsBossExpEffect		csBossExpEffect;
	private CsSound				csSound;

	private tk2dAnimatedSprite	animatedSprite;
	private tk2dSprite			sprite;
	
	private GameObject 	bossskilleffect1, bossskilleffect2, bossskilleffect3;
	
	private GameObject	bosssExpResource;
	private GameObject	bosssExpEffect;
		
	private string 	bossName 	= string.Empty;
	private string	bossClip	= string.Empty;
	/// <summary>
	/// Animation the boss should be playing. Update compares it with bossClip and calls SetClip
	/// only when the two differ.
	/// </summary>
	private string 	clipname 	= "Boss5_Stay";
	
	/// <summary>
	/// Subtracted from moveVelocity.y each frame. Attack2 sets it to 0 while its hover lasts and
	/// puts it back to 18 afterwards.
	/// </summary>
	private float	gravity 	= 18f;
	
	private Vector3 pos						= Vector3.zero;
	
	private Vector3 bossskilleffect1Pos		= Vector3.zero;
	private Vector3 bossskilleffect2Pos		= Vector3.zero;
	private Vector3 bossskilleffect3Pos		= Vector3.zero;
	private Vector3	attackedEffectPos	= Vector3.zero;
	private Vector3 moneyEffectPos	= Vector3.zero;
	private Vector3	missEffectPos	= Vector3.zero;
	private Vector3	criticalPos		= Vector3.zero;
	private Vector3	bossExpPos		= Vector3.zero;
	
	private Transform 	_body;
	
	#region 파라미터
	
	private float moveSpeed;
	private float plusSpeed;
	private float moveJump;
	
	/// <summary>
	/// State code: 9 entering, 0 idle, 1 dashing in, 2 backing off, 3 to 7 one attack each, 8
	/// flinching, 10 dead.
	/// </summary>
	public int			bossStatus;
	
	/// <summary>
	/// Attack value from the table row, scaled by stage in DetectTable.
	/// </summary>
	public float 	att;
	private float 	hp;
	private float	maxhp;
	
	private int		num;
	/// <summary>
	/// 0 while the boss keeps its distance, 1 after a dash has brought it within 4 units of the
	/// player.
	/// </summary>
	private int		position;
	
	private bool	moving;
	private float	dist;
	private float	moveTime;
	private float	attackTime;
	
	private bool	oneTimeCheck;
	
	public bool		isLand;
	
	private CharacterController 	controller;
	
	/// <summary>
	/// Single 1 to 100 roll shared by Item1 to Item4, so the four drop checks are made against the
	/// same number.
	/// </summary>
	private int		val;
	
	#endregion
	
	#region Init/Update
	
	void Start () {
		player = GameObject.Find("Player").transform;
		tableData = GameObject.Find("TableData").transform;
		landManager = GameObject.Find("LandManager").transform;
		
		uiManager = GameObject.Find("LandManager").GetComponent<UIManager>();
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		csBossExpEffect = gameObject.GetComponent<CsBossExpEffect>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
		sprite = GetComponent<tk2dSprite>();
		
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
		moveJump = player.GetComponent<CsPlayer>().characterJump;
		
		bossStatus = 9;
		
		// Drops the last 7 characters of the object name, so a 12-character name keeps its first
		// 5. The name must be at least 7 characters long or Substring throws.
		string fileName = transform.gameObject.name;
		bossName = fileName.Substring(0, fileName.Length - 7);		
		
		// Must run after bossName is set, because it looks the name up in the table.
		DetectTable();
		
		bosssExpResource = Resources.Load("Prefabs/MainGame/BossExpEffect") as GameObject;
		bosssExpEffect = null;
		
		// Lets BossDead run its body only once, even if the coroutine is started again.
		oneTimeCheck = true;
		
		val = 0;
		
		_body 		= transform.Find("Body");
        // Tagging the Body child lets other scripts recognise it as an enemy hit area.
        if (_body != null) _body.tag = "ENEMYBODY";
	}
	
	void Update () {
		Boss();
        
		// When the boss dies (status 10), any Att1 or Att2 effect still held in these fields is
		// removed.
		if(bossskilleffect1 != null && bossStatus == 10) {
			Destroy(bossskilleffect1);
		}
		
		if(bossskilleffect2 != null && bossStatus == 10) {
			Destroy(bossskilleffect2);
		}
		
		// The HP bar is updated only after entry, because uiManager.LoadBossHP is called when
		// status 9 ends.
		if(bossStatus != 9) {
			uiManager.UpdateBossHP(hp, maxhp);
		}
		
		// Clip changes are made only here. SetClip records bossClip only when the clip exists, so
		// an unknown clip name is tried again every frame.
		if(clipname != bossClip) {
			SetClip(clipname);
		}
		
		// The z value is forced back to -1.2 after each move, which keeps the boss on a fixed
		// depth plane.
		pos = transform.position;
		pos.z = -1.2f;
		transform.position = pos;
	}
	
	private void DetectTable()
	{
		// Linear search of the table index for bossName. If nothing matches, num stays 0 and row 0
		// supplies the stats.
		for (int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i++) {
			if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == bossName) {
				num = i;
				break;
			}
		}
		
		if(csInGamePlayerData.classPlayer.currentstage <= 7) {
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
			hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
			maxhp = hp;
		}
		else if(csInGamePlayerData.classPlayer.currentstage > 7) {
			// Above stage 7, each extra stage adds half of the base value. For example, at stage 9
			// a base att of 100 becomes 100 + 100 × 0.5 × 2 = 200, and hp scales the same way.
			int stageDiff = csInGamePlayerData.classPlayer.currentstage - 7;
			
			att = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * 0.5 * stageDiff));
			hp = (float)(tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] + (tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * 0.5 * stageDiff));
			
			maxhp = hp;
		}
	}
	
	#endregion
	
	#region Move
	
	private void Boss()
	{
		view = Camera.main.WorldToScreenPoint(transform.position);
		controller = GetComponent<CharacterController>();
		controller.detectCollisions = false;
		// isGrounded reflects the previous frame's controller.Move, so shadow and landing state
		// lag by one frame.
		isLand = controller.isGrounded;
		
		// Once the current character's hp is 0 or less, moving is cleared, so queued attacks can
		// pass their !moving check.
		if(csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] <= 0) {
			moving = false;
		}
		
		// Gravity and movement stop entirely while the player is dead, which freezes the boss in
		// place.
		if(!player.GetComponent<CsPlayer>().isDead) {
			moveVelocity.y -= gravity * Time.deltaTime;
			Move();
		}
		
		if(isLand) {	
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(true);
		}
		else {
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
		}
	}
	
	private void Move()
	{
		// Positive when the boss is to the right of the player. Status 1 uses it to stop the dash
		// at 4 units and status 0 uses it to speed up at 3.9.
		dist = transform.position.x - player.position.x;
			
		// Back-off. It moves while the boss is left of 72% of the screen width, then sets position
		// 0, and the next frame turns that into idle.
		if(bossStatus == 2) {
			if(position == 0) {
				moveTime = Time.time;
				
				bossStatus = 0;
				clipname = "Boss5_Stay";
			}
			else if(position == 1) {
				if(view.x < Screen.width * 0.72f) {
					moving = true;
					moveVelocity.x = 14f + (moveSpeed*0.05f);
				}
				else if(view.x >= Screen.width * 0.72f) {
					moving = false;
					
					position = 0;
				}
			}
		}
		else if(bossStatus == 1) {
			if(position == 1) {
				moveTime = Time.time;
				
				bossStatus = 0;
				clipname = "Boss5_Stay";
			}
			else if(position == 0) {
				if(dist > 4f) {
					moving = true;
					moveVelocity.x = -6f + (moveSpeed*0.05f);
				}
				else if(dist <= 4f) {
					moving = false;
					
					position = 1;
				}
			}
		}
		else if(bossStatus == 9) {
			if(view.x < (Screen.width * 0.75f)) {											
				moveTime = Time.time;
				attackTime = Time.time;
				uiManager.LoadBossHP();
				
				moving = false;
				position = 0;
				StartCoroutine("Pattern");
				
				bossStatus = 0;
				clipname = "Boss5_Stay";
			}
			else if(view.x >= Screen.width * 0.75f) {
				moveVelocity.x = -3f + (moveSpeed*0.05f);
			}
		}
		else if(bossStatus == 3) {	
			BossMoveSpeed();
			
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss5_Stay") {
				attackTime = Time.time;
				
				bossStatus = 0;
			}
		}
		else if(bossStatus == 4) {
			BossMoveSpeed();
			
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss5_Stay") {
				attackTime = Time.time;
				
				bossStatus = 0;
			}
		}
		else if(bossStatus == 5) {
			BossMoveSpeed();
			
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss5_Stay") {
				attackTime = Time.time;
				
				bossStatus = 0;
			}
		}
		else if(bossStatus == 6) {
			BossMoveSpeed();
			
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss5_Stay") {
				attackTime = Time.time;
				
				bossStatus = 0;
			}
		}
		else if(bossStatus == 7) {
			BossMoveSpeed();
			
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss5_Stay") {
				attackTime = Time.time;
				
				bossStatus = 0;
			}
		}
		else if(bossStatus == 0) {
			BossMoveSpeed();
			
			// Near the player after a dash, plusSpeed adds 2.5 × 0.05 = 0.125 to the x factor
			// while the boss is within 3.9 units.
			if(position == 1) {
				if(dist <= 3.9) {
					plusSpeed = 2.5f;
				}
				else if(dist > 3.9) {
					plusSpeed = 0f;
				}
			}
			else {
				plusSpeed = 0;
			}
		}
		else if(bossStatus == 8) {
			BossMoveSpeed();
			
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if(clipname == "Boss5_Stay") {
				bossStatus = 0;
			}
		}
		else if(bossStatus == 10) {
			BossMoveSpeed();
		}
		
		// Movement is applied only at normal time scale, so the boss does not move while the game
		// is paused or slowed.
		if(Time.timeScale == 1f) {
			controller.Move(moveSpeed * moveVelocity * Time.smoothDeltaTime);
		}
	}
	
	/// <summary>
	/// Repeats one attack cycle chosen by the first 5 characters of the object name. The "10005"
	/// cycle lasts 13.4 s with two long and two short attacks; the "11005" cycle lasts 12.4 s with
	/// three of each. The loop ends when bossdead is set, and the death handler also stops it by
	/// name.
	/// </summary>
	IEnumerator Pattern()
	{
		int rand = -1;
		
		yield return new WaitForSeconds(1f);
		
		while(!csInGamePlayerData.classPlayer.bossdead) {
			if(hp > 0f) {
				switch(gameObject.name.Substring(0, 5)) {
				
					case "10005" :
						// Each wait has to outlast the previous attack's animation, because a new
						// Rand*Att call overwrites bossStatus and clipname at once.
						yield return new WaitForSeconds(1.7f);
						
						RandLongAtt(rand);
						
						yield return new WaitForSeconds(3.1f);
						
						RandLongAtt(rand);
						
						yield return new WaitForSeconds(2.1f);
						
						csSound.BossMove();
						
						// Starting the dash sets status 1. Move then drives the approach and
						// switches to idle on arrival, before the short attacks begin.
						bossStatus = 1;
						clipname = "Boss5_Dash";
						
						yield return new WaitForSeconds(1.7f);
						
						RandShortAtt(rand);
						
						yield return new WaitForSeconds(2.9f);
						
						RandShortAtt(rand);
						
						yield return new WaitForSeconds(1.9f);
						
						csSound.BossMove();
						
						bossStatus = 2;
						clipname = "Boss5_Back";
						
						break;
						
					case "11005" :
						yield return new WaitForSeconds(1f);
						
						RandLongAtt(rand);
						
						yield return new WaitForSeconds(2f);
						
						RandLongAtt(rand);
						
						yield return new WaitForSeconds(2f);
						
						RandLongAtt(rand);
						
						yield return new WaitForSeconds(1.5f);
						
						csSound.BossMove();
						
						bossStatus = 1;
						clipname = "Boss5_Dash";
						
						yield return new WaitForSeconds(1f);
						
						RandShortAtt(rand);
						
						yield return new WaitForSeconds(1.8f);
						
						RandShortAtt(rand);
						
						yield return new WaitForSeconds(1.8f);
						
						RandShortAtt(rand);
						
						yield return new WaitForSeconds(1.3f);
						
						csSound.BossMove();
						
						bossStatus = 2;
						clipname = "Boss5_Back";
						
						break;
				}
			}
		}
		
		yield return null;
	}
	
	private void RandShortAtt(int rand)
	{
		// The passed value is replaced here. Random.Range with ints excludes the upper bound, so
		// this yields 0 or 1 with equal odds.
		rand = Random.Range(0, 2);
		
		if(rand == 0) {
			csSound.BossDAtt1();

			bossStatus = 5;
			
			clipname = "Boss5_Att3";
			
			StartCoroutine("Attack3");	
		}
		else if(rand == 1) {
			csSound.BossDAtt1();
			
			bossStatus = 6;
			
			clipname = "Boss5_Att4";
			
			StartCoroutine("Attack4");	
		}
	}
	
	private void RandLongAtt(int rand)
	{
		// Yields 0, 1 or 2, picking Att1, Att2 or Att5 with equal odds.
		rand = Random.Range(0, 3);
		
		if(rand == 0) {
			csSound.BossAAtt1();
			
			bossStatus = 3;
			
			clipname = "Boss5_Att1";
			
			StartCoroutine("Attack1");			
			
		}
		else if(rand == 1) {
			csSound.BossGAtt3();
			
			bossStatus = 4;
			
			clipname = "Boss5_Att2";
			
			StartCoroutine("Attack2");		
			
		}
		else if(rand == 2) {
			csSound.BossAAtt2();

			bossStatus = 7;
			
			clipname = "Boss5_Att5";
			
			StartCoroutine("Attack5");				
		}
	}
	
	private void BossMoveSpeed()
	{
		// moveSpeed is re-read every call, while moveJump was read only once in Start.
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
		
		if (player.GetComponent<CsPlayer>().characterStatus != 7){
			// The x factor follows the player's speed. For example, moveJump 6, speed 10 and
			// plusSpeed 0 give 5 + 0.5 = 5.5. When the player's characterStatus is 7, the base is
			// moveJump + 5 instead of moveJump - 1.
			moveVelocity.x = (moveJump - 1f) + ((moveSpeed + plusSpeed)*0.05f);
		}
		else if (player.GetComponent<CsPlayer>().characterStatus == 7)	{
			moveVelocity.x = (moveJump + 5f) + ((moveSpeed + plusSpeed)*0.05f);
		}
	}
	
	#endregion
	
	#region Boss Attack
	
	IEnumerator Attack1()
	{
		yield return new WaitForSeconds(0.4f);
		
		// After the wind-up, the effect spawns only if the boss is still in this attack. A flinch
		// or a new attack started in between cancels it.
		if(bossStatus == 3 && clipname == "Boss5_Att1" && !moving) {
			attackTime = Time.time;
				
			bossskilleffect1Pos.x = transform.position.x - 1.2f;
			bossskilleffect1Pos.y = 1.1f;
			bossskilleffect1Pos.z = -1.81f;
				
			bossskilleffect1 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att1"), bossskilleffect1Pos, Quaternion.identity) as GameObject;
		}
	}
	
	IEnumerator Attack2()
	{
		// Launches the boss upward. The height depends on the player's speed, because the velocity
		// is multiplied by moveSpeed again in Move.
		moveVelocity.y = 0f + (moveSpeed * 2.5f);
		
		yield return new WaitForSeconds(0.45f);
		
		if(bossStatus == 4 && clipname == "Boss5_Att2" && !moving) {
			attackTime = Time.time;
				
			moveVelocity.y = 0;
			// With gravity at 0 and vertical velocity cleared, the boss hovers while the strikes
			// fall.
			gravity = 0;
			
			// One random height is used for the whole volley.
			bossskilleffect2Pos.y = Random.Range(-2.6f, -2.2f);
			bossskilleffect2Pos.z = -2f;
			// Strikes come in pairs from 5.5 units ahead of the player down to 4 units behind, 0.5
			// apart: 20 instances over 10 waits of 0.054 s. Each x is taken from the player's
			// position at spawn time, and only the last instance stays in bossskilleffect2.
			bossskilleffect2Pos.x = player.transform.position.x + 5.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x + 5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x + 4.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x + 4f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x + 3.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x + 3f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x + 2.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x + 2f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x + 1.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x + 1f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x + 0.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x - 0.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x - 1f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x - 1.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x - 2f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x - 2.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x - 3f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			bossskilleffect2Pos.x = player.transform.position.x - 3.5f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"), bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			bossskilleffect2Pos.x = player.transform.position.x - 4f;
			
			bossskilleffect2 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att2"),bossskilleffect2Pos, Quaternion.identity) as GameObject;
			
			yield return new WaitForSeconds(0.054f);
			
			// Gravity returns only when the volley completes. If the status check above fails,
			// gravity was never zeroed.
			gravity = 18;
		}
	}
	
	IEnumerator Attack3()
	{		
		yield return new WaitForSeconds(0.6f);
		
		if(bossStatus == 5 && clipname == "Boss5_Att3" && !moving) {
			attackTime = Time.time;

			// The Att3 child's collider acts as the hit area and is live only for the 0.3 s
			// window.
			gameObject.transform.FindChild("Att3").collider.enabled = true;
			
			yield return new WaitForSeconds(0.3f);
			
			gameObject.transform.FindChild("Att3").collider.enabled = false;
		}
	}
	
	IEnumerator Attack4()
	{
		yield return new WaitForSeconds(0.75f);
		if (bossStatus == 6 && clipname == "Boss5_Att4" && !moving){
			attackTime = Time.time;
			// A shorter 0.15 s hit window than Att3, opened after a longer 0.75 s wind-up.
			gameObject.transform.FindChild("Att4").collider.enabled = true;
			
			yield return new WaitForSeconds(0.15f);
			
			gameObject.transform.FindChild("Att4").collider.enabled = false;
		}
	}
	
	IEnumerator Attack5()
	{		
		yield return new WaitForSeconds(0.5f);
		
		if(bossStatus == 7 && clipname == "Boss5_Att5" && !moving) {
			attackTime = Time.time;
			
			bossskilleffect3Pos.x = transform.position.x - 0.2f;
			bossskilleffect3Pos.y = 0.6f;
			bossskilleffect3Pos.z = -1.81f;
			
			bossskilleffect3 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att5"), bossskilleffect3Pos, Quaternion.identity) as GameObject;
		}
	}
	
	/// <summary>
	/// Registered on the animated sprite during attack and flinch states, so the end of the
	/// animation returns the boss to idle.
	/// </summary>
	private void AttackComplete(tk2dAnimatedSprite sprite, int clipId) {
		if (bossStatus == 3 || bossStatus == 4 || bossStatus == 5 || bossStatus == 6 || bossStatus == 7) {
			bossStatus = 0;
			clipname = "Boss5_Stay";
		}
		else if(bossStatus == 8) {
			bossStatus = 0;
			clipname = "Boss5_Stay";
		}
	}
	
	IEnumerator ChangeStatus()
	{
		// Reverts the Dmg clip after 0.2 s only if nothing else has replaced it in the meantime.
		yield return new WaitForSeconds(0.2f);
		
		if(clipname == "Boss5_Dmg") {
			clipname = "Boss5_Stay";
		}
	}
	
	IEnumerator BossDead()
	{	
		if(oneTimeCheck) {
			oneTimeCheck = false;
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
			
			csSound.BossBoom();
			
			// The boolean and the three numbers are passed unchanged to EffectManager.MoneyEffect.
			landManager.GetComponent<EffectManager>().MoneyEffect(criticalPos, transform, true, 8f, 2f, -1.1f);
			
			bossExpPos.x = transform.position.x;
			bossExpPos.y = transform.position.y;
			bossExpPos.z = transform.position.z - 0.1f;
			
			bosssExpEffect = Instantiate(bosssExpResource, bossExpPos, Quaternion.identity) as GameObject;
			// Parenting the explosion to the boss means Destroy(gameObject) also removes it.
			bosssExpEffect.transform.parent = gameObject.transform;
			
			yield return new WaitForSeconds(0.5f);
			
			StartCoroutine("DeadFade");
			
			// The stage learns of the clear only 2.5 s after death, once the fade has had time to
			// run.
			yield return new WaitForSeconds(2f);
			
			csInGamePlayerData.classPlayer.bossclear = true;
			
			uiManager.DeleteBossHP();
			
			Destroy(gameObject);
		}
	}
	
	IEnumerator DeadFade()
	{
		Color color = sprite.color;
		float a = 1f;
		
		// Alpha drops 0.02 per physics step and reaches 0 after about 50 steps. The loop runs
		// roughly 100 steps, which is about two seconds at Unity's default fixed timestep of 0.02
		// s.
		while(a >= -1f) {
			color.a = a;
			sprite.color = color;
			yield return new WaitForFixedUpdate();
			a -= 0.02f;
		}
	}

	private void MakeReword()
	{
		// Adds the table row's reward_score to the score and counts one boss kill for missions.
		DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
		ClassMissionContents.missionbossmob.Value++;
		
		// One roll from 1 to 100 shared by all four drop checks.
		val = Random.Range(1, 101);
		
		Item1();
		Item2();
		Item3();
		Item4();
	}
	
	private void Item1()
	{
		// Drops amount1 coin packs 6 units ahead of the boss when the roll is at or below
		// probability1.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && 
			tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val) {
			for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++) {
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6f, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	}
	
	private void Item2()
	{
		// Item2 fires only when the roll falls in the band above probability1 and up to
		// probability2. For example, with probability1 10 and probability2 30, rolls 11 to 30 drop
		// item2 and rolls 1 to 10 drop item1.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 &&
			tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val &&
			tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val) {
			for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++) {
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6f, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	}
	
	private void Item3()
	{
		// Item3 uses the band above probability2 and up to probability3, in the same way as Item2.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 &&
			tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val &&
			tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val) {
			for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++) {
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6f, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}
	
	private void Item4()
	{
		// Checked against the same roll with no band, so this drop can come on top of one from
		// Item1 to Item3. It spawns single coins just below the boss rather than packs.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 &&
			tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val) {
			for(int i = 0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++) {
				landManager.GetComponent<CsInGameItem>().MakeCoin(new Vector3(transform.position.x, transform.position.y - 1.8f, -1.1001f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}
	
	#endregion
	
	#region Collider
	private void SetClip(string clipname)
	{
		int clipId = animatedSprite.GetClipIdByName(clipname);
		
		// GetClipIdByName gives -1 when the clip is missing. In that case nothing plays and
		// bossClip stays unchanged.
		if(clipId != -1) {
			bossClip = clipname;
			animatedSprite.clipId = clipId;
			animatedSprite.Play();
		}
	}
	
	private void OnTriggerEnter(Collider coll)
	{
		switch(coll.tag) {		
		
			case "PLAYER":
				break;
				
			case "DEFAULTSKILL":
				// Hits are ignored during entry, after death, or once bossdead is set. Because
				// bossdead is set on the killing blow, rewards are paid only once.
				if(bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead) {
					csSound.BossAttacked();
					
					landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 2f, 1f, -2f);
					
	
					// Random.Range(0, 200) gives 0 to 199, so a critical value c in that range
					// lands with chance (c + 1)/200. For example, 19 gives 10%.
					if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)) {
						landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1f);
											
						// A critical multiplies the base attack by 1.5, and the boss bonus is
						// added afterward unscaled. For example, att 40 with bonus 10 deals 70 on
						// a critical and 50 otherwise.
						hp = hp - ((csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar]*0.5f)) + csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar]);
					}
					else {
						hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar]);
					}
				
					if(hp > 0) {
						// Only an idle boss that is not moving flinches. Attacks, dashes and
						// back-offs keep running through hits.
						if(bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 && !moving) {
							if(bossStatus == 0) {
								bossStatus = 8;
								clipname = "Boss5_Dmg";
							}
						}
					}
					else {
						csInGamePlayerData.classPlayer.bossdead = true;

						// Stop is set before status 10, so Update plays the stop clip. Status 10
						// then makes Update destroy any held effects and keeps Move limited to
						// BossMoveSpeed.
						clipname = "Boss5_Stop";
						
						StopCoroutine("Pattern");
						StartCoroutine("BossDead");
						
						MakeReword();
						
						bossStatus = 10;
					}
				}
				
				break;
				
			case "SPECIALSKILL":
				if(bossStatus != 10 && bossStatus != 9 && !csInGamePlayerData.classPlayer.bossdead) {
					csSound.BossAttacked();
					
					landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 1.5f, 0f, -2f);
					
					if(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)) {
						landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1f);
											
						// Special skills use gunattack with the same 1.5× critical but without the
						// boss bonus.
						hp = hp - ((csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar]*0.5f)));
					}
					else {
						hp = hp - (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar]);
					}
					
					if(hp > 0) {
						if(bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 && !moving) {
							if(bossStatus == 0) {
								bossStatus = 8;
								clipname = "Boss5_Dmg";
							}
						}
					}
					else {
						csInGamePlayerData.classPlayer.bossdead = true;

						clipname = "Boss5_Stop";
						
						StopCoroutine("Pattern");
						StartCoroutine("BossDead");
						
						MakeReword();
						
						bossStatus = 10;
					}
				}
				break;
		}
	}
	#endregion
}
