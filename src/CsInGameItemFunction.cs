/*
 * Drives a dropped coin or power-up from spawn until it is collected or falls off screen. Start
 * picks a launch velocity from the object's name prefix and caches scene components. Each frame
 * Update either runs the falling and bouncing motion in Item or, while the player's isMagnet mode
 * is non-zero, pulls the item toward a magnet point in Magnet, which falls back to Item when out
 * of range. OnTriggerEnter applies the reward and destroys the item when it touches a
 * MAGNET-tagged collider, or a PET-tagged one while isMagnet is 3.
 */
using UnityEngine;

public class CsInGameItemFunction : MonoBehaviour {

	CsPlayer csPlayer ;
	CsInGamePlayerData	csInGamePlayerData;
	CsLand		csLand;
	CsSound		csSound;
	Transform	playerbody;
	Transform	petbody;
	
	int 		count;
	float 		dist;
	float		itemTime;
	float 		jump = 5.0f;
	float 		gravity = 30.0f;
	bool		isLand;
	
	Vector3 velocity = Vector3.zero;
	string	itemname = string.Empty;
	Vector3 magPos = Vector3.zero;
	
	tk2dAnimatedSprite	animatedSprite;
	CharacterController controller;
	
	void Start(){

		csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		playerbody = GameObject.Find("Player/Magnet").transform;

		// Substring(0,4) throws if the object name is shorter than four characters, so every
		// prefab using this script needs a name at least that long.
		if(gameObject.name.Substring(0,4) == "Feve"){
			velocity.y = jump + Random.Range(8.0f,6.5f);
			velocity.x = jump + Random.Range(7.5f,2.8f);

		}
		else if(gameObject.name.Substring(0,4) == "Coin"){
			velocity.y = jump + Random.Range(3.0f,4.5f);
			velocity.x = jump + Random.Range(1.5f,2.8f);
		}
		else{
			velocity.y = jump + Random.Range(3.0f,4.5f);
			velocity.x = jump + Random.Range(1.5f,2.8f);
		}
		
		count = 0;

		string temname = transform.gameObject.name;
		// Strips the seven characters of the "(Clone)" suffix Unity adds to instantiated objects,
		// so "Coin5(Clone)" becomes "Coin5", the key the OnTriggerEnter switches match on.
		itemname = temname.Substring(0,(temname.Length -7));
	}
	
	void Update(){
		if(csPlayer.isMagnet == 0)
		{
			// Without an active magnet the item moves under its own physics.
			Item();
		}
		else
		{
			// Any isMagnet value other than 1, 2 or 3 matches no branch in Magnet, so the item
			// does not move that frame.
			Magnet(csPlayer.magnetdist);
		}
	
	}
	
	void Item(){
		controller = GetComponent<CharacterController>();
		// Turns off collision with other controllers so items don't push each other or the player;
		// pickup relies on trigger callbacks instead.
		controller.detectCollisions = false;
		Vector3 vector3 = Camera.main.WorldToScreenPoint(transform.position);
		
		isLand = controller.isGrounded;
		if(!isLand){
			//낙하느낌
			if(gameObject.name.Substring(0,4) == "Feve" || gameObject.name.Substring(0,4) == "Coin"){
				velocity.y -= gravity*Time.deltaTime;
			}
			else{ 
				if(velocity.y > 0){
					velocity.y -= gravity*Time.deltaTime;
				}
				else{
					velocity.y = 0;
					velocity.x = 4.0f;
				}
			}
		}
		else
		{
			// The first ground contact gives one extra bounce with a fresh velocity; after count
			// becomes 1, later landings only stop horizontal motion.
			if(count == 0){
				velocity.y = jump + Random.Range(1.0f,1.5f);
				velocity.x = jump + Random.Range(1.0f,1.5f);
				
				count = 1;
			}
			else
			{
				velocity.x = 0.0f;
			}
		}
		
		// Movement is applied only while csLand.load is set, so items freeze in place otherwise.
		if(csLand.load){
			controller.Move(velocity*Time.smoothDeltaTime) ;
		}	
		
		// WorldToScreenPoint gives pixels with y measured from the bottom edge, so this removes
		// the item once it is 50 pixels below the screen.
		if(vector3.y < -50.0f){
			Destroy(gameObject);
		}
	}
	void Magnet(float magdist){
		
		if(csPlayer.isMagnet == 3){
			// Looks up the pet instance by its prefab name plus "(Clone)" and uses its Magnet
			// child as the attraction point.
			petbody = GameObject.Find(csInGamePlayerData.classPlayer.pet +"(Clone)").transform.FindChild("Magnet");
			if(petbody != null)
			{
				dist = Vector3.Distance(transform.position, petbody.position);
				if(dist <= magdist){
					magPos.x = petbody.position.x + 0.2f;
					magPos.y = petbody.position.y - 0.2f;
					magPos.z = petbody.position.z;
					
					// Moves at a fixed 25 units per second toward a point offset (+0.2, -0.2) from
					// the magnet, independent of distance; outside magdist the normal physics in
					// Item runs instead.
					transform.position += (magPos - transform.position).normalized * 25.0f * Time.deltaTime;		
				}
				else
				{
					Item();
				}
				
			}
			else
			{
				Item();
			}
		}
		else if(csPlayer.isMagnet == 1)
		{
			// Modes 1 and 2 both attract toward the player's Magnet child found in Start.
			dist = Vector3.Distance(transform.position, playerbody.position);
			if(dist <= magdist){
				magPos.x = playerbody.position.x + 0.2f;
				magPos.y = playerbody.position.y - 0.2f;
				magPos.z = playerbody.position.z;
				
				transform.position += (magPos - transform.position).normalized * 25.0f * Time.deltaTime;		
			}
			else
			{
				Item();
			}
		}
		else if(csPlayer.isMagnet == 2)
		{
			dist = Vector3.Distance(transform.position, playerbody.position);
			if(dist <= magdist){
				magPos.x = playerbody.position.x + 0.2f;
				magPos.y = playerbody.position.y - 0.2f;
				magPos.z = playerbody.position.z;
				
				transform.position += (magPos - transform.position).normalized * 25.0f * Time.deltaTime;		
			}
			else
			{
				Item();
			}
		}
	}

	
	void OnTriggerEnter( Collider coll){
		switch(coll.tag){
		case "PLAYER":
		{
			// Touching the player body collects nothing; collection happens only through
			// MAGNET-tagged colliders.
			break;
		}
		case "MAGNET":
		{
			// The touching collider counts as the pet's when its parent's name does not contain
			// "Player"; this only changes how GetCoinEffect is shown.
			bool isPet = !coll.transform.parent.gameObject.name.Contains("Player");
			
			switch(itemname)
			{
			case "FeverCoin":
			{
				csSound.CoinGet();
				csPlayer.GetCoinEffect(isPet);
				DOG.getcoin.Value +=  1;
				break;
			}
				
			case "Coin1":
			{
				csSound.CoinGet();
				csPlayer.GetCoinEffect(isPet);
				DOG.getcoin.Value += 1;
				break;
			}
			case "Coin5":
			{
				csSound.CoinGet();
				csPlayer.GetCoinEffect(isPet);
				DOG.getcoin.Value += 5;
				break;
			}
							
			case "Coin10":
			{
				csSound.CoinGet();
				csPlayer.GetCoinEffect(isPet);
				DOG.getcoin.Value += 10;
				break;
			}
			case "Coin20":
			{
				csSound.BigCoinGet();
				csPlayer.GetCoinEffect(isPet);
				DOG.getcoin.Value += 20;
				break;
			}
			case "Heal1":
			{
				csSound.ItemGet();
				csPlayer.GetItemEffect();
				// Heals half of max HP, capped at max; with hp 60 and maxhp 100 the sum is 110 and
				// is clamped to 100.
				csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] + ( csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar] * 0.5f );
				if(csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] >=  csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar]  ){
					csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar];
				}
				csPlayer.RepairEffect();
				ClassMissionContents.missionitemhpup.Value  += 1;
				break;
			}
			case "Heal2":
			{
				csSound.ItemGet();
				csPlayer.GetItemEffect();
				csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar] ;
				csPlayer.RepairEffect ();
				ClassMissionContents.missionitemhpup.Value  += 1;
				break;
			}
			case "Attack1":
			{
				csSound.ItemGet();
				csPlayer.GetItemEffect();
				// Attack is recomputed from the stored base att_back rather than the current att,
				// so repeated pickups don't stack: base 10 gives 15 here and 20 for Attack2.
				csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.att_back[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.att_back[csInGamePlayerData.classPlayer.currentChar] * 0.5f) ;
				csPlayer.DmgUpStart(true);
				ClassMissionContents.missionitempower.Value  += 1;
				break;
			}
			case "Attack2":
			{
				csSound.ItemGet();
				csPlayer.GetItemEffect();
				csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.att_back[csInGamePlayerData.classPlayer.currentChar] *2 ;
				csPlayer.DmgUpStart(true);
				ClassMissionContents.missionitempower.Value  += 1;
				break;
			}
			case "Speed":
			{
				csSound.ItemGet();
				csPlayer.GetItemEffect();
				// The speed boost starts only when the game is not paused, startBackground is
				// positive and mode is 0, but the mission counter below counts the pickup either
				// way.
				if(Time.timeScale  != 0 &&  csPlayer.startBackground > 0  &&  csInGamePlayerData.classPlayer.mode == 0 ){
					csPlayer.boosterType = false;
					csPlayer.SpeedJumpStart(3.0f,csPlayer.boosterType);
					
				}	
				ClassMissionContents.missionitemspeed.Value  += 1;
				break;
			}
			case "Magnet":
			{
				csSound.ItemGet();
				csPlayer.GetItemEffect();
				csPlayer.MagnetStart(2);
				ClassMissionContents.missionitemmagnet.Value  += 1;
				break;
			}
			}
			// The item is destroyed after any MAGNET contact, even when itemname matches none of
			// the cases.
			Destroy(gameObject);
			
			break;
		}
		case "PET":
		{
			// Pet contact collects only in magnet mode 3; in other modes the item is left alone
			// and can still be picked up later.
			if(csPlayer.isMagnet == 3 && (csPlayer.isMagnet !=1 && csPlayer.isMagnet !=2) ){
				
				switch(itemname)
				{
				case "FeverCoin":
				{
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value +=  1;
					break;
				}
					
				case "Coin1":
				{
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 1;
					break;
				}
				
				case "Coin5":
				{
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value +=  5;
					break;
				}
								
				case "Coin10":
				{
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 10;
					break;
				}
				case "Coin20":
				{
					csSound.BigCoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value +=  20;
					break;
				}
				case "Heal1":
				{
					csSound.ItemGet();
					csPlayer.GetItemEffect();
					csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] + ( csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar] * 0.5f );
					if(csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] >=  csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar] ){
						csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar];
					}
					csPlayer.RepairEffect();
					ClassMissionContents.missionitemhpup.Value  += 1;
					break;
				}
				case "Heal2":
				{
					csSound.ItemGet();
					csPlayer.GetItemEffect();
					csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar] ;
					csPlayer.RepairEffect();
					ClassMissionContents.missionitemhpup.Value  += 1;
					break;
				}
				case "Attack1":
				{
					csSound.ItemGet();
					csPlayer.GetItemEffect();
					csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.att_back[csInGamePlayerData.classPlayer.currentChar] + (csInGamePlayerData.classPlayer.att_back[csInGamePlayerData.classPlayer.currentChar] * 0.5f) ;
					csPlayer.DmgUpStart(true);
					ClassMissionContents.missionitempower.Value  += 1;
					break;
				}
				case "Attack2":
				{
					csSound.ItemGet();
					csPlayer.GetItemEffect();
					csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar] = csInGamePlayerData.classPlayer.att_back[csInGamePlayerData.classPlayer.currentChar] *2 ;
					csPlayer.DmgUpStart(true);
					ClassMissionContents.missionitempower.Value  += 1;
					break;
				}
				case "Speed":
				{
					csSound.ItemGet();
					csPlayer.GetItemEffect();
					if(Time.timeScale != 0 && csPlayer.startBackground > 0 && csInGamePlayerData.classPlayer.mode == 0){
						csPlayer.boosterType = false;
						csPlayer.SpeedJumpStart(3.0f,csPlayer.boosterType);
						
					}
					ClassMissionContents.missionitemspeed.Value  += 1;
					break;
				}
				case "Magnet":
				{
					csSound.ItemGet();
					csPlayer.GetItemEffect();
					csPlayer.MagnetStart(2);
					ClassMissionContents.missionitemmagnet.Value  += 1;
					break;
				}
				}
				Destroy(gameObject);
			}
			break;
		}
		}
	}
}
