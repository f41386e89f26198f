/*
 * Runs a breakable item box that falls under gravity and, when hit, rolls a table-driven reward,
 * spawns coins and an explosion effect, then removes itself. Start reads the box's row index from
 * the monster table by its name. OnTriggerEnter moves a status field from 0 or 5 to 1, and ItemBox
 * in Update advances it one step per frame: record time, drop rewards and effect, then schedule
 * destruction.
 */
using UnityEngine;

public class CsItemBox : MonoBehaviour {
	
	Transform		player;
	Transform		tableData;
	Transform		landManager;
	CsInGamePlayerData	csInGamePlayerData;
	CsMobExpEffect		csMobExpEffect;
	GameObject		mobExpEffect;
	Transform attBox;
	Transform	_body;

	int status;
	float dist;
	int num;
	float deadTime;
	float att;
	float hp;
	bool isLand;
	bool isDead;
	float jump = 6;
	float gravity = 45f;
	bool oneTimeCheck;
	bool deadTimeCheck;
	int val;
		
	Vector3 velocity = Vector3.zero;
	string clip = string.Empty;
	string clipname = string.Empty;
	string boxname = string.Empty;
	Vector3 pos = Vector3.zero;
	Vector3 mobExpEffectPos = Vector3.zero;

	tk2dAnimatedSprite	animatedSprite;
	CharacterController controller;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").transform ;
		tableData = GameObject.Find("TableData").transform ;
		landManager = GameObject.Find("LandManager").transform;
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();


		string temname = transform.gameObject.name;
		// Drops the seven-character "(Clone)" suffix so boxname matches the table's index entries.
		boxname = temname.Substring(0,(temname.Length -7));
		
		_body = transform.Find ("Body");
		if(_body!=null)
			_body.tag = "ENEMYBODY";

		oneTimeCheck = true;
		deadTimeCheck = true;
		val = 0;

		// Needs tableData and boxname, so it has to run after both are set above.
		DetectTable() ;

	}	
	
	// Update is called once per frame
	void Update () {
		// Destroy is deferred to the end of the frame, so the rest of Update still runs this
		// frame.
		if(landManager.GetComponent<CsLand>().midMode || csInGamePlayerData.classPlayer.bossdead)
		{
			if(gameObject){
				Destroy(gameObject);
			}
		}
		if(Time.timeScale != 0){
			ItemBox();
			pos = transform.position;
			// Pins depth to a fixed z each frame so the box draws at a consistent layer whatever
			// Move does.
			pos.z = -1.1002f;
			transform.position = pos;
		}

	}

	void DetectTable(){
		// If no row matches boxname, num keeps its default 0 and the first row's drops are used.
		for(int i=0; i< tableData.GetComponent<CsLoadingTableMob>().monster.count ; i++){
			if(tableData.GetComponent<CsLoadingTableMob>().monster.index[i] == boxname){
				num = i;
				break;	
			}
		}
	}

	void ItemBox(){
		controller = GetComponent<CharacterController>();
		controller.detectCollisions = false;
		Vector3 vector3 = Camera.main.WorldToScreenPoint(transform.position);

		isLand = controller.isGrounded;
		
		if(!isDead){
			
			velocity.x = 0;
			
			
			if(isLand){
				
			}
			else if(!isLand){
				// Vertical speed only grows downward while airborne; horizontal speed is zeroed
				// every frame so the box never drifts.
				velocity.y -= gravity * Time.deltaTime;
			}
			// status goes 1 to 2 to 3 across consecutive frames, so rewards are rolled exactly
			// once per hit; 3 then reschedules a 0.3 second destroy every frame until it happens.
			if(status == 1)
			{
				deadTime = Time.time;
				status = 2;
			}
			else if(status == 0)
			{
				
			}
			else if(status == 2)
			{
				MakeReword();
				MobDead();
				status = 3;
			}
			else if(status == 3)
			{
				Destroy (gameObject,0.3f);
			}
			controller.Move(velocity * Time.smoothDeltaTime);
			
		}
		
		// Also removes boxes that leave 50 pixels past the left screen edge, not just the bottom.
		if(vector3.y < -50.0f || vector3.x < -50.0f)
		{
			Destroy(gameObject);
		}
		
		// SetClip updates clip only when the name is found, so an unknown clipname is retried each
		// frame.
		if(clipname != clip){
			SetClip(clipname);
		}
	}

	void MobDead(){
		if(deadTimeCheck){
			deadTimeCheck = false;
			GameObject mobExpEffectLoad = null;
			mobExpEffectLoad = Resources.Load("Prefabs/MainGame/MobExpEffect") as GameObject;
			
			mobExpEffectPos.x = transform.position.x;
			mobExpEffectPos.y = transform.position.y;
			mobExpEffectPos.z = transform.position.z-2.0f;
			mobExpEffect = Instantiate(mobExpEffectLoad, mobExpEffectPos, Quaternion.identity) as GameObject;
			// Parenting the effect to the box means it is destroyed along with the box.
			mobExpEffect.transform.parent = gameObject.transform;
		}
	}

	void MakeReword(){
		// Integer Random.Range excludes the maximum, so val is 1 to 100.
		val = Random.Range(1,101);
		// The four tiers act as cumulative thresholds: with probabilities 30, 60, 90, 100 and val
		// 45, only tier 2 fires. Tiers are mutually exclusive only when the thresholds ascend, and
		// a tier with probability 0 never drops.
		Item1() ;
		Item2() ;
		Item3() ;
		Item4() ;	
		ClassMissionContents.missionitembox.Value ++;
	}

	void Item1(){
		if( tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] >= val ) {
			for(int i =0 ; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount1[num] ; i ++ ){
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item1[num]);
			}
		}
	
    }
	void Item2(){
		if(  tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability1[num] < val ) {
			for(int i =0 ; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount2[num] ; i ++ ){
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item2[num]);
			}
		}
	
    }
	void Item3(){
		if( tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability2[num] < val ) {
			for(int i =0 ; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount3[num] ; i ++ ){
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item3[num]);
			}
		}
	
    }
	void Item4(){
		if( tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] > 0 && tableData.GetComponent<CsLoadingTableMob>().monster.probability4[num] >= val && tableData.GetComponent<CsLoadingTableMob>().monster.probability3[num] < val ) {
			for(int i =0 ; i < tableData.GetComponent<CsLoadingTableMob>().monster.amount4[num] ; i ++ ){
				landManager.GetComponent<CsInGameItem>().MakeCoin(transform.position, tableData.GetComponent<CsLoadingTableMob>().monster.drop_item4[num]);
			}
		}
	
    }
	void SetClip(string clipname){
		tk2dAnimatedSprite aSprite = GetComponent< tk2dAnimatedSprite >();
		int clipId = aSprite.GetClipIdByName( clipname );
		
		if( clipId != -1 ){
			clip = clipname;				
			aSprite.clipId = clipId;	
			aSprite.Play();
		}		
	}

	
	void OnTriggerEnter( Collider coll){
			switch(coll.tag){
			case "DEFAULTSKILL":
			{
				// Only an idle box (0) or one in status 5 reacts to a hit; hits during the 1 to 3
				// sequence are ignored.
				if(status == 0 || status == 5)
					status = 1;
				break;
			}
			}
	}
}
