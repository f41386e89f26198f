/*
 * Drives one boss enemy through a numeric status machine. Start reads its attack and hp from the
 * monster table, scaled up for stages past 7. Each Update runs Boss and Move, which apply gravity,
 * pick a horizontal velocity for the current bossStatus and move the CharacterController. Once the
 * boss walks on screen, the Pattern coroutine sets timed statuses and clip names; RandLongAtt and
 * RandShortAtt start Attack1–Attack4, which spawn effects or enable hit colliders, and
 * AttackComplete, hooked to the sprite's animation end, returns the boss to standing or backing
 * off. Player hits arrive through OnTriggerEnter, which lowers hp and at zero starts BossDead and
 * MakeReword.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsBoss3 : MonoBehaviour
{
	/// <summary>
	/// Screen-space position of the boss, refreshed at the start of each Boss call; Move compares
	/// its x with fractions of Screen.width to decide when walk-in and back-off stop.
	/// </summary>
	private Vector3 view = Vector3.zero;
	/// <summary>
	/// Per-frame velocity that Move multiplies by moveSpeed and smoothDeltaTime, so x values are
	/// relative speeds, not units per second; y accumulates gravity.
	/// </summary>
	private Vector3 moveVelocity = Vector3.zero;

	private Transform player = null;
	private Transform tableData = null;
	private Transform landManager = null;
	private UIManager uiManager = null;
	private CsInGamePlayerData csInGamePlayerData = null;
	
	private CsBossExpEffect csBossExpEffect = null;
	private CsSound 		csSound 		= null;

	private tk2dAnimatedSprite animatedSprite = null;
	private tk2dSprite sprite = null;
	private Transform _body = null;
	private GameObject bossskilleffect1 = null;
	private GameObject bosssExpResource = null;
	private GameObject bosssExpEffect 	= null;
	
	private string bossName = string.Empty;
	/// <summary>
	/// clipname is the clip the state logic asks for, and bossClip is the one last played; Update
	/// calls SetClip only when they differ.
	/// </summary>
	private string bossClip = string.Empty;
	private string clipname = "Boss3_Stay";

    private float gravity = 24f;
	private float moveSpeed = 0f;
	/// <summary>
	/// Extra speed added in BossMoveSpeed; only the standing state near the player sets it above
	/// zero.
	/// </summary>
	private float plusSpeed = 0f;
	private	float moveJump 	= 0.0f;
	
	public int	bossStatus 	= 9;//0 == stand, 1 == Dash, 2 == Back, 3 == Attack1, 4 == Attack2, 5 == Attack3, 6 == Attack4, 8 == Damage, 9 == Not Battle, 10 == Dead
	public float att 		= 0;
	private float hp 		= 0;
	private float maxhp 	= 0;
	/// <summary>
	/// Row of this boss in the monster table, found by DetectTable; it stays 0 when no row matches
	/// bossName.
	/// </summary>
	private int num 		= 0;
	private int position	= 0; // 0 == Right, 1 == Left

    /// <summary>
    /// Set during the jump and Attack4 windows; Attack1–Attack3 fire only while it is false, and a
    /// hit only triggers the damage state while it is false.
    /// </summary>
    private bool moving = false;
	private float dist = 0;
	private float moveTime = 0;
	private float attackTime = 0;
	/// <summary>
	/// Lets BossDead run its body only once even if it is started again.
	/// </summary>
	private bool oneTimeCheck = true;
	public bool isLand = false;
		
	private Vector3 pos = Vector3.zero;
	private Vector3 bossskilleffect1Pos 	= Vector3.zero;
	private Vector3 downAttackEffectPos 	= Vector3.zero;
	private Vector3 attackedEffectPos 		= Vector3.zero;
	private Vector3 moneyEffectPos 		  	= Vector3.zero;
	private Vector3 missEffectPos 		  	= Vector3.zero;
	private Vector3 criticalPos 		  	= Vector3.zero;
	private Vector3 bossExpPos 				= Vector3.zero;
	
	private CharacterController controller = null;
	/// <summary>
	/// Drop roll from 1 to 100, shared by Item1–Item4 so all their bands are compared against one
	/// value.
	/// </summary>
	private int val = 0;
		
	void Start () 
	{
		// Scene objects are found by name; if one is missing, the following .transform or
		// GetComponent access throws.
		player = GameObject.Find ("Player").transform;
		tableData = GameObject.Find ("TableData").transform;
		landManager = GameObject.Find ("LandManager").transform;
		uiManager = GameObject.Find ("LandManager").GetComponent<UIManager>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		csBossExpEffect = gameObject.GetComponent<CsBossExpEffect>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		_body = transform.Find ("Body");
		if (_body != null) {
			_body.tag = "ENEMYBODY";
		}
		
		animatedSprite = GetComponent<tk2dAnimatedSprite>();
		sprite = GetComponent<tk2dSprite>();
		
		// Speed and jump are copied from the player here; BossMoveSpeed re-reads the speed on each
		// call, but moveJump keeps this value.
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;		
		moveJump = player.GetComponent<CsPlayer>().characterJump;	
		
		bossStatus = 9;
		string temp = transform.gameObject.name;
		// Drops the last seven characters of the object name, e.g. "10003(Clone)" becomes "10003";
		// the result is matched against the table index and used to build prefab paths.
		bossName = temp.Substring(0, temp.Length - 7);
		
		DetectTable();

		bosssExpResource 	= Resources.Load("Prefabs/MainGame/BossExpEffect") as GameObject;
		bosssExpEffect 		= null;
	}
	
	void Update () 
	{
		Boss();
		
		// The Attack1 effect is destroyed once the boss is dead.
		if (bossskilleffect1 != null) {
			if (bossStatus == 10) {
				Destroy (bossskilleffect1);
			}
		}
		
		// The HP bar is loaded only when the boss leaves status 9, so it is not updated before
		// that.
		if (bossStatus != 9) {
			uiManager.UpdateBossHP(hp, maxhp);
		}
	
		// SetClip records bossClip only when the clip exists, so an unknown name is retried every
		// frame.
		if (clipname != bossClip) {
			SetClip(clipname);
		}

		// Boss set z to -1 earlier in this frame; this later write leaves the boss at -1.2.
		pos = transform.position;
        pos.z = -1.2f;
        transform.position = pos;
	}
	
	/// <summary>
	/// Finds the table row whose index equals bossName and reads att and hp from it. Stages up to 7
	/// use the table values; later stages add half the base value per stage past 7, e.g. stage 9
	/// with base hp 1000 gives 1000 + 1000 × 0.5 × 2 = 2000. maxhp keeps the starting value for the
	/// HP bar.
	/// </summary>
	private void DetectTable()
	{
		for (int i=0; i < tableData.GetComponent<CsLoadingTableMob>().monster.count; i++) 
		{
			if (tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == bossName) 
			{
				num = i;
				break;
			}
		}
				
		if (csInGamePlayerData.classPlayer.currentstage <= 7) {
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
			hp  = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
			maxhp = hp;
		}
		
		else if (csInGamePlayerData.classPlayer.currentstage > 7) {
			int i = csInGamePlayerData.classPlayer.currentstage - 7;
			
			att = (tableData.GetComponent<CsLoadingTableMob>().monster.att[num] + tableData.GetComponent<CsLoadingTableMob>().monster.att[num] * (0.5f * i));
			hp  = (tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] + tableData.GetComponent<CsLoadingTableMob>().monster.hp[num] * (0.5f * i));
			maxhp = hp;
		}
	}

    /// <summary>
    /// Per-frame physics step: refreshes the screen position and grounded flag, applies gravity and
    /// Move only while the player is alive, and shows the Shadow child only while grounded.
    /// </summary>
    private void Boss()
    {
		view = Camera.main.WorldToScreenPoint(transform.position);
		controller = GetComponent<CharacterController>();	
		controller.detectCollisions = false;
		// isGrounded reflects the previous controller.Move, so a landing in this frame shows up in
		// the next.
		isLand = controller.isGrounded;

        if (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] <= 0)
        {
            moving = false;
        }

        if (player.GetComponent<CsPlayer>().isDead == false)
        {
			// Gravity keeps building in moveVelocity.y; only Attack2's jump and AttackComplete
			// reset it.
			moveVelocity.y -= gravity * Time.deltaTime;

			Move();
		}
		
		if (isLand) {
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(true);
		}

		else {
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
		}

        Vector3 pos = transform.position;
        pos.z = -1f;
        transform.position = pos;
    }
	
	private void Move()
	{
		// Positive while the boss is to the right of the player; used as the closing distance for
		// the dash and the jump.
		dist = transform.position.x - player.position.x;
	
		if (bossStatus == 2)
		{
			// Back-off: at position 1 the boss runs right at 14 plus the speed term until its
			// screen x reaches 75% of the width. Setting position 0 then makes the next frame
			// switch it to standing.
			if (position == 0) 
			{
				moving = false;
				moveTime = Time.time;
				bossStatus = 0;
				clipname = "Boss3_Stay";
			}
			
			else if (position == 1) 
			{
		    	if (view.x < Screen.width * 0.75f) 
				{
		    		moving = true;
		    		moveVelocity.x = 14 + (moveSpeed * 0.05f);
		    	}
						
		    	else if (view.x >= Screen.width * 0.75f) 
				{
		    		moving = false;
					position = 0;
		    	}
			}	
		}
			
		else if (bossStatus == 1) 
		{
			// Dash: from position 0 the boss moves left at -6 plus the speed term until it is
			// within 4 units of the player. Setting position 1 then ends the dash on the next
			// frame.
			if (position == 1) 
			{
		    	moving = false;
		    	moveTime = Time.time;
		    	bossStatus = 0;
				clipname = "Boss3_Stay";
		    }
		
		    else if (position == 0) 
			{
		    	if (dist > 4.0f) 
				{
		    		moving = true;
		    		moveVelocity.x = -6 + (moveSpeed * 0.05f);
		    	}
				
		    	else if (dist <= 4.0f) 
				{
		    		moving = false;
					position = 1;
		    	}
		    }	
		}
		
		else if (bossStatus == 9) 
		{
			// Walk-in: the boss drifts left until its screen x drops below 80% of the width. It
			// then loads the HP bar, starts Pattern and stands at position 0; Pattern is started
			// only here.
			if (view.x < Screen.width * 0.8f) 
			{
				moveTime = Time.time;
		    	attackTime = Time.time;
				uiManager.LoadBossHP();
				moving = false;
				position = 0;
				StartCoroutine("Pattern");
				bossStatus = 0;
				clipname = "Boss3_Stay";
			}
			
			else if (view.x >= Screen.width * 0.8f) 
			{
				moveVelocity.x = -3 + (moveSpeed * 0.05f);
			}
		}		
		
		else if (bossStatus == 3) 
		{
		    BossMoveSpeed();
		    // The delegate is reassigned every frame while attacking; when the clip ends,
		    // AttackComplete sets status 0 and the standing clip, which the check below also
		    // catches.
		    animatedSprite.animationCompleteDelegate = AttackComplete;
			

		    if (clipname == "Boss3_Stay") 
			{
				attackTime = Time.time;
				bossStatus = 0;
			}
		}

		else if (bossStatus == 4)
		{
			// Jump attack: on the ground the boss slides right at 4 plus the speed term. In the
			// air it closes in at -6 until within 2 units, then keeps pace with the player. When
			// the clip ends, AttackComplete sends it into back-off.
			if (isLand == true) 
			{
				moveVelocity.x = 4 + (moveSpeed * 0.05f);
			}
			
			else 
			{
				if (dist <= 2.0f) 
				{
					BossMoveSpeed();
				}
			
				else 
				{
					moveVelocity.x = -6 + (moveSpeed * 0.05f);
					
				}
			}
				
				
			animatedSprite.animationCompleteDelegate = AttackComplete;
		}

		else if (bossStatus == 5)
		{
			BossMoveSpeed();
				
			animatedSprite.animationCompleteDelegate = AttackComplete;
				
			if (clipname == "Boss3_Stay") 
			{
				attackTime = Time.time;
				bossStatus = 0;
			}
		}

		else if (bossStatus == 6)
		{
			BossMoveSpeed();
				
			animatedSprite.animationCompleteDelegate = AttackComplete;
				
			if (clipname == "Boss3_Stay") 
			{
				attackTime = Time.time;
				bossStatus = 0;
			}
		}
				
		else if (bossStatus == 0) 
		{
			// Standing: the boss keeps pace with the player. At position 1 and within 3.9 units,
			// plusSpeed 2.5 raises the x velocity by 2.5 × 0.05 = 0.125.
			BossMoveSpeed();
					
			if (position == 1) 
			{
				if (dist <= 3.9) 
				{
					plusSpeed = 2.5f;
				}
						
				else if (dist > 3.9) 
				{
					plusSpeed = 0f;
				}
			}
					
			else 
			{
				plusSpeed = 0f;
			}
		}

		else if (bossStatus == 8) 
		{
			// The damage reaction ends when the Dmg clip finishes, through AttackComplete.
			BossMoveSpeed();
			
			animatedSprite.animationCompleteDelegate = AttackComplete;
			
			if (clipname == "Boss3_Stay") 
			{
				bossStatus = 0;
			}
		}

		else if (bossStatus == 10) 
		{
			// Dead: the boss keeps pace with the player while BossDead plays out.
			BossMoveSpeed();
		}
	
		// Movement is skipped whenever timeScale is not 1, e.g. while paused. The step multiplies
		// by moveSpeed again, so at speed 10 a dash velocity of -6 + 0.5 = -5.5 moves 10 × -5.5 =
		// -55 units per second; at speed 0 nothing moves, gravity included.
		if (Time.timeScale == 1) 
		{
			controller.Move ((moveSpeed * moveVelocity * Time.smoothDeltaTime));
		}
	}
		
		
	/// <summary>
	/// Loops attack cycles until the boss is flagged dead, and the name prefix chooses the cycle.
	/// "10003" runs two long attacks, a dash, two short attacks and a back-off, about 14.9 s per
	/// cycle; "11003" runs three long and three short attacks, about 12.9 s. Each step only sets
	/// the status and clip; Move and the Attack coroutines act on them, so a step overrides
	/// whatever is still playing.
	/// </summary>
	private IEnumerator Pattern()
	{
		int rand = -1;
		
		yield return new WaitForSeconds(1.0f);
		
		while (csInGamePlayerData.classPlayer.bossdead == false)
		{
			if (hp > 0) 
			{
				if (gameObject.name.Substring(0,5)=="10003") 
				{
					yield return new WaitForSeconds(2.5f);
					RandLongAtt(rand);
					yield return new WaitForSeconds(3.8f);
					RandLongAtt(rand);
					yield return new WaitForSeconds(2.0f);
					csSound.BossMove();
					bossStatus = 1;
					clipname = "Boss3_Dash";
					yield return new WaitForSeconds(2.0f);
					RandShortAtt(rand);
					yield return new WaitForSeconds(3.3f);
					RandShortAtt(rand);
					yield return new WaitForSeconds(1.3f);
					csSound.BossMove();
					bossStatus = 2;
					clipname = "Boss3_Back";	
				}
			
				else if (gameObject.name.Substring(0,5)=="11003") 
				{
					yield return new WaitForSeconds(1.0f);
					RandLongAtt(rand);
					yield return new WaitForSeconds(2.0f);
					RandLongAtt(rand);
					yield return new WaitForSeconds(2.0f);
					RandLongAtt(rand);
					yield return new WaitForSeconds(2.0f);
					csSound.BossMove();
					bossStatus = 1;
					clipname = "Boss3_Dash";
					yield return new WaitForSeconds(1.0f);
					RandShortAtt(rand);
					yield return new WaitForSeconds(1.8f);
					RandShortAtt(rand);
					yield return new WaitForSeconds(1.8f);
					RandShortAtt(rand);
					yield return new WaitForSeconds(1.3f);
					csSound.BossMove();
					bossStatus = 2;
					clipname = "Boss3_Back";
				}
			}
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Prefix "10003" always picks Attack4; "11003" picks Attack3 or Attack4 with equal odds, since
	/// the integer Random.Range(0, 2) returns 0 or 1. Any other prefix keeps the passed rand, and
	/// with -1 nothing starts.
	/// </summary>
	private void RandShortAtt(int rand) 
	{
		if (gameObject.name.Substring(0,5)=="10003") 
		{
			rand = 1;
		}
			
		else if (gameObject.name.Substring(0,5)=="11003") 
		{
			rand = Random.Range(0, 2);
		}
		
		if (rand == 0) 
		{
			csSound.BossDAtt1();
			bossStatus = 5;
			clipname = "Boss3_Att3";
			StartCoroutine("Attack3");
		}
		
		else if (rand == 1)
		{
			csSound.BossGAtt4();
			bossStatus = 6;
			clipname = "Boss3_Att4";
			StartCoroutine("Attack4");
		}
	}
	
	/// <summary>
	/// Picks Attack1 or Attack2 with equal odds. The status and clip are set before the coroutine
	/// starts, so the checks it makes after its delay see them.
	/// </summary>
	private void RandLongAtt(int rand) 
	{
		rand = Random.Range(0, 2);
	
		if (rand == 0) 
		{
			csSound.BossAAtt1();
			bossStatus = 3;
			clipname = "Boss3_Att1";
			StartCoroutine("Attack1");
		}
				
		else if (rand == 1)
		{
			csSound.BossDAtt1();
			bossStatus = 4;
			clipname = "Boss3_Att2";
			StartCoroutine("Attack2");
		}
	}
		
	/// <summary>
	/// Sets the x velocity so the boss keeps pace with the player: moveJump - 1 plus 5% of (player
	/// speed + plusSpeed), or moveJump + 5 while the player's characterStatus is 7. For example,
	/// moveJump 2 and speed 10 with no bonus give 1 + 0.5 = 1.5.
	/// </summary>
	private void BossMoveSpeed() 
	{
		moveSpeed = player.GetComponent<CsPlayer>().characterSpeed;
		
		if (player.GetComponent<CsPlayer>().characterStatus != 7) {
			moveVelocity.x = (moveJump - 1) + ((moveSpeed + plusSpeed) * 0.05f);
		}
		
		else if (player.GetComponent<CsPlayer>().characterStatus == 7) 
		{
			moveVelocity.x = (moveJump + 5) + ((moveSpeed + plusSpeed) * 0.05f);
		}
	}
		
	/// <summary>
	/// After 0.5 s, if the boss is still in the Attack1 state and not moving, spawns the bossName +
	/// "Att1" prefab 1.2 units left of the boss at fixed height 1.3. The reference is kept so
	/// Update can destroy it at death.
	/// </summary>
	private IEnumerator Attack1() 
	{
		yield return new WaitForSeconds(0.5f);
	
		if (bossStatus == 3 && clipname == "Boss3_Att1" && moving == false) 
		{
			attackTime = Time.time;
			
			bossskilleffect1Pos.x = transform.position.x - 1.2f;
			bossskilleffect1Pos.y = 1.3f;
			bossskilleffect1Pos.z = -1.81f;
			
			bossskilleffect1 = Instantiate(Resources.Load("Prefabs/MainGame/" + bossName + "Att1"), bossskilleffect1Pos, Quaternion.identity) as GameObject;
		}
	}
		
	/// <summary>
	/// After 0.5 s the boss jumps with vertical speed moveSpeed × dist × 0.25, so a farther player
	/// brings a higher jump (dist 8 at speed 10 gives 20). 0.4 s later it enables the Att4 hit
	/// collider for 0.2 s and shows the ground effect below the boss.
	/// </summary>
	private IEnumerator Attack2() 
	{
		yield return new WaitForSeconds(0.5f);
	
		if (bossStatus == 4 && clipname == "Boss3_Att2" && moving == false)
		{
			// Keeps a hit during the jump from switching the boss into the damage state.
			moving = true;
			attackTime = Time.time;

			moveVelocity.y = 0 + (moveSpeed * (dist * 0.25f));
			yield return new WaitForSeconds(0.4f);

			gameObject.transform.FindChild("Att4").collider.enabled = true;

			downAttackEffectPos.x = transform.position.x - 1.0f;
			downAttackEffectPos.y = transform.position.y - 2.5f;
			downAttackEffectPos.z = transform.position.z - 1.0f;
			DownAttackEffect(downAttackEffectPos);
			
			yield return new WaitForSeconds(0.2f);
			
			gameObject.transform.FindChild("Att4").collider.enabled = false;
		}
	}
		
	/// <summary>
	/// After 0.7 s, if the boss is still in this state and not moving, enables the Att3 child
	/// collider for a 0.2 s hit window.
	/// </summary>
	private IEnumerator Attack3() 
	{
		yield return new WaitForSeconds(0.7f);
	
		if (bossStatus == 5 && clipname == "Boss3_Att3" && moving == false) 
		{
			attackTime = Time.time;
			
			gameObject.transform.FindChild("Att3").collider.enabled = true;
			
			yield return new WaitForSeconds(0.2f);
			gameObject.transform.FindChild("Att3").collider.enabled = false;
			yield return new WaitForSeconds(0.5f);
		}
	}
		
	/// <summary>
	/// Unlike Attack1–Attack3, this does not require moving to be false. It sets moving during its
	/// 0.1 s Att4 hit window, clears it afterward, and spawns the same ground effect as Attack2.
	/// </summary>
	private IEnumerator Attack4() 
	{
		yield return new WaitForSeconds(0.7f);
	
		if (bossStatus == 6 && clipname == "Boss3_Att4") 
		{
			moving = true;
			attackTime = Time.time;

			gameObject.transform.FindChild("Att4").collider.enabled = true;

			downAttackEffectPos.x = transform.position.x - 1.0f;
			downAttackEffectPos.y = transform.position.y - 2.5f;
			downAttackEffectPos.z = transform.position.z - 1.0f;
			DownAttackEffect(downAttackEffectPos);
			
			yield return new WaitForSeconds(0.1f);
			moving = false;
			
			gameObject.transform.FindChild("Att4").collider.enabled = false;
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Parents the effect to the boss so it follows it, and destroys it after 0.3 s.
	/// </summary>
	private void DownAttackEffect(Vector3 pos)
	{
		GameObject _att = null;
		_att = Instantiate(Resources.Load("Prefabs/MainGame/Att"), pos, Quaternion.identity) as GameObject;
		_att.transform.parent = gameObject.transform;
		Destroy(_att, 0.3f);
	}
	
	/// <summary>
	/// Animation-complete callback, assigned in Move during the attack and damage states. Statuses
	/// 3, 5, 6, 7 and 8 return to standing. Status 4 instead clears the vertical speed and starts a
	/// back-off from position 1. A clip that ends in any other status changes nothing.
	/// </summary>
	private void AttackComplete(tk2dAnimatedSprite sprite, int clipId)
	{
		if (bossStatus == 3 || bossStatus == 5 || bossStatus == 6 || bossStatus == 7) 
		{
			bossStatus = 0;
			clipname = "Boss3_Stay";
		}
		
		else if (bossStatus == 4) 
		{
			position = 1;
			moveVelocity.y = 0;
			bossStatus = 2;
			clipname = "Boss3_Back";
		}
		
		else if (bossStatus == 8)
		{
			bossStatus = 0;
			clipname = "Boss3_Stay";
		}
	}
	
	/// <summary>
	/// After 0.2 s, returns the damage clip to standing and leaves any other clip as it is.
	/// </summary>
	private IEnumerator ChangeStatus() 
	{
		yield return new WaitForSeconds(0.2f);
	
		if (clipname == "Boss3_Dmg") 
		{
			clipname = "Boss3_Stay";
		}
	}
		
	/// <summary>
	/// Hides the shadow and plays the explosion sound, money effect and child explosion. After 0.5
	/// s it starts the fade; 2 s later it flags the boss cleared, removes the HP bar and destroys
	/// the object, which also ends the fade.
	/// </summary>
	private IEnumerator BossDead() 
	{

		if (oneTimeCheck == true) 
		{
			oneTimeCheck = false;
			gameObject.transform.FindChild("Shadow").gameObject.SetActive(false);
			csSound.BossBoom();

			landManager.GetComponent<EffectManager>().MoneyEffect(criticalPos, transform, true, 8.0f, 2.0f, -1.1f);

			bossExpPos.x = transform.position.x;
			bossExpPos.y = transform.position.y;
			bossExpPos.z = transform.position.z - 0.1f + 0.0f;

			bosssExpEffect = Instantiate(bosssExpResource, bossExpPos, Quaternion.identity) as GameObject;
			bosssExpEffect.transform.parent = gameObject.transform;
			
			yield return new WaitForSeconds(0.5f);
		
			StartCoroutine("DeadFade");
			
			yield return new WaitForSeconds(2.0f);
			csInGamePlayerData.classPlayer.bossclear = true;
			uiManager.DeleteBossHP();
			Destroy(gameObject);
		}
	}
		
	/// <summary>
	/// Lowers the sprite alpha by 0.02 per physics step, starting at 1; alpha reaches 0 after about
	/// 50 steps, and the loop runs on toward -1 unless the object is destroyed first.
	/// </summary>
	private IEnumerator DeadFade() 
	{
		Color color = sprite.color;
		float fadeValue = 1.0f;
				
		while (fadeValue >= -1.0f) 
		{
			color.a = fadeValue;
		    sprite.color = color;
			yield return new WaitForFixedUpdate();
			fadeValue -= 0.02f;
		}
	}

	/// <summary>
	/// Adds the table's reward_score to the score, counts one boss kill, and rolls val once for all
	/// four drop checks.
	/// </summary>
	void MakeReword() 
	{
		DOG.score.Value = DOG.score.Value + tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
		ClassMissionContents.missionbossmob.Value++;
		val = Random.Range(1, 101);
				
		Item1();
		Item2();
		Item3();
		Item4();
	}
	
	/// <summary>
	/// Items 1–3 form cumulative bands on one roll: Item1 drops when val ≤ probability1, Item2 when
	/// probability1 &lt; val ≤ probability2, and Item3 when probability2 &lt; val ≤ probability3.
	/// For example, 30, 60 and 90 give 30% each and nothing on 91–100; a probability of 0 disables
	/// that item.
	/// </summary>
	void Item1() 
	{
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val) 
		{
			for (int i=0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++) 
			{
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	}
		
	/// <summary>
	/// Its band is empty unless probability2 exceeds probability1.
	/// </summary>
	void Item2() 
	{
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val) 
		{
			for (int i=0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++) 
			{
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	}
		
	void Item3() 
	{
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val) 
		{
			for (int i=0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++) 
			{
				landManager.GetComponent<CsInGameItem>().MakeCoinPack(new Vector3(transform.position.x + 6, 0, transform.position.z + 1.2f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	}
		
	/// <summary>
	/// Checked apart from the bands, so it can drop together with any of Items 1–3; it spawns
	/// single coins below the boss instead of coin packs ahead of it.
	/// </summary>
	void Item4() 
	{
		if (tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val) 
		{
			for (int i=0; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++) 
			{
				landManager.GetComponent<CsInGameItem>().MakeCoin(new Vector3(transform.position.x, transform.position.y - 1.8f, -1.1f - 0.0001f), tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	}
	
	/// <summary>
	/// Plays the named clip if the sprite has it; -1 means not found, and then nothing changes.
	/// </summary>
	private void SetClip(string clipname) 
	{
		int clipId = animatedSprite.GetClipIdByName(clipname);
		
		if (clipId != -1) 
		{
			bossClip = clipname;
			animatedSprite.clipId = clipId;
			animatedSprite.Play();
		}
	}

    /// <summary>
    /// Both skill tags deal damage only during battle, not during walk-in (9) or death (10), and
    /// not after bossdead is set, so the killing hit is processed only once.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        switch (coll.tag)
        {
            case "PLAYER":
                break;
                
            case "DEFAULTSKILL":
				if (bossStatus != 10) 
				{
					if (bossStatus != 9) {
						if (csInGamePlayerData.classPlayer.bossdead == false) {
							csSound.BossAttacked();
							landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 2.0f, 1.0f, -2.0f);
							
							// Random.Range(0, 200) returns 0–199, so a critical value c succeeds
							// with chance (c + 1)/200, e.g. 19 gives 10%; a critical hit deals 1.5
							// × att.
							if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200)) 
							{
								landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1.0f);

                                // bossbonusattack is subtracted from hp, so a larger bonus increases the
                                // damage dealt.
                                hp = hp - (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] * 0.5f)) - csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar];
							}
							
							else 
							{
                                hp = hp - csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] - csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.currentChar];
							}
						
							if (hp > 0) {
								// Only a standing, non-moving boss switches to the damage clip;
								// attacks and movement are not interrupted.
								if (bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 && moving == false && bossStatus == 0) 
								{
									bossStatus = 8;
									clipname = "Boss3_Dmg";
								}
							}
							
							else 
							{
								// bossdead is set first so later hits are ignored and Pattern's
								// loop ends; the rewards are granted here, once, on the killing
								// hit.
								csInGamePlayerData.classPlayer.bossdead = true;
								clipname = "Boss3_Stop";
								StopCoroutine("Pattern");
								StartCoroutine("BossDead");
								
								MakeReword();
								bossStatus = 10;
							}
						}
				    }
				}
                break;
                
            case "SPECIALSKILL":
                if (bossStatus != 10) 
				{
					if (bossStatus != 9)
                    {
                        if (csInGamePlayerData.classPlayer.bossdead == false)
                        {
                            csSound.BossAttacked();
                            // The special skill uses gunattack with the same 1.5× critical rule
                            // but adds no bossbonusattack.
                            landManager.GetComponent<EffectManager>().MobAttackedEffect(attackedEffectPos, coll.transform, 1.5f, 0.0f, -2.0f);
                            
                            if (csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar] >= Random.Range(0, 200))
                            {
                                landManager.GetComponent<EffectManager>().Critical(criticalPos, transform, 0.8f, 2.6f, -1.0f);

                                hp = hp - (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar] * 0.5f));
                            }

                            else
                            {
                                hp = hp - csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
                            }
                        
                            if (hp > 0)
                            {
                                if (bossStatus != 3 && bossStatus != 4 && bossStatus != 5 && bossStatus != 6 && bossStatus != 7 && moving == false && bossStatus == 0)
                                {
                                    bossStatus = 8;
                                    clipname = "Boss3_Dmg";
                                }
                            }

                            else
                            {
                                csInGamePlayerData.classPlayer.bossdead = true;
                                clipname = "Boss3_Stop";
                                StopCoroutine("Pattern");
                                StartCoroutine("BossDead");

                                MakeReword();
                                bossStatus = 10;
                            }
                        }
                    }
                }
                break;
        }
    }
}
