/*
 * Drives one enemy that moves left across the screen, hurts the player on contact and, when hit by
 * a skill, pays out score and rolls item drops before removing itself. Start tags the attack and
 * body colliders and calls DetectTable, which finds this enemy's row in the monster table by name,
 * scales its attack and hp by stage and picks its move clip. Update calls Mob on each unpaused
 * frame, and Mob is a small state machine on status. OnTriggerEnter only writes status, and Mob
 * acts on it on later frames. The sprite clip is swapped whenever clipname, set by MobAni, differs
 * from the clip last played.
 */
using UnityEngine;

public class CsMobType6 : MonoBehaviour {
	
	Transform player;
	/// <summary>
	/// Scene objects found by name in Start: tableData holds the monster table, and landManager
	/// holds the land, effect and item components.
	/// </summary>
	Transform tableData;
	Transform landManager;
	CsInGamePlayerData csInGamePlayerData;
	CsSound csSound;
	
	Transform attBox;
	Transform _body;
	
	GameObject mobExpEffect;
	
	float jump = 6.0f;
	float gravity = 45.0f;
	Vector3 velocity = Vector3.zero;
	
	string clip = string.Empty;
	string clipname = string.Empty;
	string mobname=string.Empty;
	
	Vector3 view=Vector3.zero;

	/// <summary>
	/// State code: 0 or 1 moves left, 3 plays a critical effect and passes to 7, 7 grants the
	/// reward and starts the death effect, and 8 waits for destruction. MobAni also uses 2, 4 and 5
	/// to choose clips.
	/// </summary>
	int status = 0;
	
	float dist = 0.0F;
	
	Vector3 pos = Vector3.zero;
	Vector3 criticalPos = Vector3.zero;
	Vector3 mobExpEffectPos = Vector3.zero;
	Vector3 mobAttackedEffectPos = Vector3.zero;
	Vector3 mobAttackedElecPos = Vector3.zero;
	/// <summary>
	/// Row of this enemy in the monster table, which stays 0 when its name is not found.
	/// </summary>
	int num=0;
	
	float deadTime;
	
	float att = 0;
	float hp = 0;
	bool isDead = false;
	
	bool deadTimeCheck = true;
	
	/// <summary>
	/// Drop roll from 1 to 100, made once per death in MakeReword and shared by Item1 to Item4.
	/// </summary>
	int val=0;
	
	tk2dAnimatedSprite animatedSprite;

	void Start () {
		player = GameObject.Find("Player").transform;
		tableData=GameObject.Find("TableData").transform;
		landManager  = GameObject.Find("LandManager").transform;
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		attBox = this.transform.Find("Att");
		_body = this.transform.Find("Body");
		
		if(attBox != null)
		{ attBox.transform.tag = "ENEMYATTACK"; }
		
		if(_body != null)
		{ _body.transform.tag = "ENEMYBODY"; }
		attBox.transform.collider.enabled = true;
		_body.transform.collider.enabled = true;
		
		// Drops the last seven characters of the object's name, so an instantiated "Bat(Clone)"
		// yields "Bat". That name is the key used in the table and in clip names.
		mobname = gameObject.name.Substring(0, name.Length-7);
		deadTimeCheck = true;
		
		val = 0;
		
		DetectTable();
	}
	
	void Update () {
		// Nothing runs while the time scale is zero.
		if(Time.timeScale != 0f)
		{
			
			// Every live enemy removes itself once the land enters mid mode or the boss is dead.
			if(landManager.GetComponent<CsLand>().midMode || csInGamePlayerData.classPlayer.bossdead == true)
			{ if(gameObject ) { Destroy(this.gameObject); } }
			
			pos = this.transform.position;
			// Pins z to one fixed depth each frame, whatever moved it.
			pos.z = -1.1001f;
			this.transform.position = pos;
			Mob();
		}
	}
	
	void DetectTable()
	{
		// Starts in status 1 with the move clip name. The clip itself is applied later, when Mob
		// calls SetClip.
		MobAni(mobname, 1);
		
		for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.count; i++)
		{
			if(tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == mobname)	
			{
				num = i;
				break;
			}
		}

		// Stages up to 7 use the table values as they are. Each stage past 7 adds half the base
		// value, so base att 10 at stage 9 gives 10 + 5*2 = 20.
		if(csInGamePlayerData.classPlayer.currentstage <= 7)
		{
			att = tableData.GetComponent<CsLoadingTableMob>().monster.att[num];
			hp = tableData.GetComponent<CsLoadingTableMob>().monster.hp[num];
		}
		else if(csInGamePlayerData.classPlayer.currentstage > 7)
		{
			int tempHp = csInGamePlayerData.classPlayer.currentstage - 7;
			att = (float)((tableData.GetComponent<CsLoadingTableMob>().monster.att[num]) + (tableData.GetComponent<CsLoadingTableMob>().monster.att[num]*0.5)*tempHp);
			hp = (float)((tableData.GetComponent<CsLoadingTableMob>().monster.hp[num]) + (tableData.GetComponent<CsLoadingTableMob>().monster.hp[num]*0.5)*tempHp);
		}
	}
	
	void Mob()
	{	
		// Screen position, used below to destroy the enemy once it is more than 50 pixels past the
		// left or bottom edge.
		view = Camera.main.WorldToScreenPoint( this.transform.position );
		dist=Mathf.Abs(transform.position.x - player.position.x);
		
		if(isDead == false)
		{
			// Moving states push left at the table speed. The Translate below applies velocity,
			// scaled by frame time.
			if(status ==0 || status == 1)
			{ velocity.x = -tableData.GetComponent<CsLoadingTableMob>().monster.speed[num];}
			else if(status == 3) //공격당함
			{ 
				// The critical effect plays once, then status goes straight to the death state 7.
				landManager.GetComponent<EffectManager>().Critical(criticalPos, this.transform, 0, 1.2f, -1f);
				status = 7;
			}
			else if(status == 7) // 사망
			{ 
				// The attack box is turned off so the dying enemy stops registering contacts. The
				// reward is granted once, because status leaves 7 at the end of this branch.
				attBox.transform.collider.enabled = false;
				MakeReword();
				landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, this.transform, deadTimeCheck, 0, 0, -2f);
				status = 8;
			}
			else if(status == 8)
			{ Destroy(this.gameObject, 0.3f); }
			this.transform.Translate (velocity * Time.smoothDeltaTime);
		}
		
		
		
		if(view.x<-50f || view.y<-50f) 
		{ 
			Destroy(this.gameObject);
		}
		
		// clip holds the last clip played. When SetClip cannot find clipname, clip stays unchanged
		// and the lookup is retried next frame.
		if (clipname != clip)
		{ SetClip (clipname); }
	}
	
	void MobAni(string mobname, int mobstatus)
	{
		string ani=string.Empty;
		// This also writes status, so calling it changes the state machine and not only the clip.
		status = mobstatus;
		switch(status)
		{
			case 0 :
				ani = "_Stay";
				_body.transform.collider.enabled = true;
				break;
			case 1 :
				ani = "_Move";
				_body.transform.collider.enabled = true;
				break;
			case 2 :
				ani = "_Att";
				_body.transform.collider.enabled = true;
				break;
			// Damage states 3 to 5 share one clip and turn the body collider off, while states 0
			// to 2 turn it back on.
			case 3 :
				ani = "_Damage";
				_body.transform.collider.enabled = false;
				break;
			case 4 :
				ani = "_Damage";
				_body.transform.collider.enabled = false;
				break;
			case 5 :
				ani = "_Damage";
				_body.transform.collider.enabled = false;
				break;
			// Death states leave ani empty, so clipname becomes the bare enemy name.
			case 7 :
				_body.transform.collider.enabled = false;
				break;
			case 8 :
				_body.transform.collider.enabled = false;
				break;
		}
		clipname = mobname + ani;
	}
	
	void MakeReword()
	{	
		// Score, combo, fever points and mission progress are awarded only outside mid mode and in
		// mode 0. The sound and the drops happen in every case.
		if(landManager.GetComponent<CsLand>().midMode == false && csInGamePlayerData.classPlayer.mode == 0)
		{
			DOG.score.Value += tableData.GetComponent<CsLoadingTableMob>().monster.reward_score[num];
			DOG.combo.Value += 1;
			csInGamePlayerData.classPlayer.fiverscore += tableData.GetComponent<CsLoadingTableMob>().monster.fiver_point[num];
			
			player.gameObject.GetComponent<CsPlayer>().ComboMessage();
			
			ClassMissionContents.missionflyinglmob.Value +=1;
			
			// On every tenth combo (10, 20, 30 and so on) the player's combo attack is armed.
			if(DOG.combo.Value % 10 == 0)
			{ player.gameObject.GetComponent<CsPlayer>().comboAttack = true; }
		}
		
		
		csSound.MobBoom();
		
		// Integer Random.Range excludes its maximum, so val runs from 1 to 100 inclusive.
		val = Random.Range(1, 101);
		
		Item1();
		Item2();
		Item3();
		Item4();
	}

	/// <summary>
	/// The four probabilities act as rising thresholds on one roll. Tier 1 drops when val &lt;= p1,
	/// and tier n drops when p(n-1) &lt; val &lt;= p(n). With p1=10, p2=30 and val=25, only Item2
	/// drops, spawning amount2 items.
	/// </summary>
	void Item1()
	{
		// A zero probability disables its tier whatever the roll.
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num]>0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val)
		{
			for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num]; i++)
			{ landManager.GetComponent<CsInGameItem>().MakeCoin(this.transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num] ); }
		}
	}
	
	void Item2()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num]>0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val)
		{
			for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num]; i++)
			{ landManager.GetComponent<CsInGameItem>().MakeCoin(this.transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num] ); }
		}
	}
	
	void Item3()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num]>0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val)
		{
			for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num]; i++)
			{ landManager.GetComponent<CsInGameItem>().MakeCoin(this.transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num] ); }
		}
	}
	
	void Item4()
	{
		if(tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num]>0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] < val)
		{
			for(int i=0; i<tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num]; i++)
			{ landManager.GetComponent<CsInGameItem>().MakeCoin(this.transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num] ); }
		}
	}
	
	void SetClip (string clipname)
	{
		tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();
		// GetClipIdByName returns -1 for an unknown clip name, and in that case nothing is played.
		int clipId = sprite.GetClipIdByName(clipname);
		if (clipId != -1)
		{
			clip = clipname;
			sprite.clipId = clipId;
	        sprite.Play();
		}
	}
	
	void OnTriggerEnter(Collider coll)
	{
		Debug.Log("Type6 Coll : " + coll.name);
		switch(coll.tag)
		{
			case "PLAYER" :
				// Contact with the player counts only while the player is not unbeatable and this
				// enemy is not already dying.
				if(player.GetComponent<CsPlayer>().unbeatable == false && status !=7 && status != 8)	
				{ 
					// Without a shield, the current character loses att hp unless callFriend is
					// set. With a shield, the shield is spent instead of hp. Both paths start the
					// player's Attacked coroutine.
					if(player.GetComponent<CsPlayer>().isShield == false)
					{ 
						if(hp > 0)
						{
							if(player.GetComponent<CsPlayer>().callFriend == false)
							{ csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] -= att; }
							player.GetComponent<CsPlayer>().StartCoroutine("Attacked");
						}
					}
					else
					{ player.GetComponent<CsPlayer>().DeleteShieldEffect(); player.GetComponent<CsPlayer>().StartCoroutine("Attacked"); }
					
					// The enemy then blows up on contact and jumps straight to status 8, skipping
					// 7, so no reward or item drop is given.
					csSound.MobBoom();
					landManager.GetComponent<EffectManager>().MobDead(mobExpEffectPos, this.transform, deadTimeCheck, 0, 0, -2f);
					status = 8; 
					deadTime = Time.time; 
				}
				break;
			// Skill hits only set status 7, and Mob grants the reward and death effect on a later
			// frame. hp is read from the table and never lowered here, so hp > 0 only requires a
			// positive table value.
			case "SPEEDSKILL" :
				if(status !=7 && status != 8 && hp > 0) 
				{ 
					status = 7; 
					deadTime = Time.time; 
				}
				break;
			case "DEFAULTSKILL" :
				if(status != 7 && status != 8 && hp > 0)
				{ 
					status = 7; 
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2f);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1f);
					deadTime = Time.time; 
				}
				break;
			case "SPECIALSKILL" :
				if(status != 7 && status != 8 && hp > 0)
				{ 
					status = 7; 
					landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2f);
					landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1f);
					deadTime = Time.time; 
				}
				break;
			// Unlike the other skills, this one also ignores a hit in status 3.
			case "SPECIALBOOM" :
				if(status != 7 && status !=3 && status != 8)
				{ 
					if(hp > 0)
					{
						status = 7; 
						landManager.GetComponent<EffectManager>().MobAttackedEffect(mobAttackedEffectPos, transform, 0, 0, -2f);
						landManager.GetComponent<EffectManager>().MobAttackedElec(mobAttackedElecPos, transform, status, 0, 0, -1f);
						deadTime = Time.time; 
					}
				}
				break;
		}
	}
}
