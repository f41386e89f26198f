/*
 * Drives a coin pickup. Without a magnet, Update destroys the coin once it leaves the screen. With
 * a magnet, it pulls the coin toward an anchor point. On a trigger with a collector tag, the coin
 * adds its value, chosen by its object name, and destroys itself.
 */
using UnityEngine;

public class CsInGameItemCoinPack : MonoBehaviour {
	
	private CsPlayer csPlayer;
	private CsInGamePlayerData csInGamePlayerData;
	private CsLand csLand;
	private CsSound csSound;
	
	private Transform playerbody;
	private Transform petbody;
	
	private int count;
	
	private float jump = 5f;
	private float gravity = 30f;
	private Vector3 velocity = Vector3.zero;
	
	private float dist;
	
	private string itemname = string.Empty;
	private float itemTime;
	
	private bool isLand;
	
	private tk2dAnimatedSprite animatedSprite;
	
	private CharacterController controller;
	
	private Vector3 magPos = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		
		csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
		csSound = GameObject.Find("Main Camera/SoundManager").GetComponent<CsSound>();
		
		playerbody = GameObject.Find("Player/Magnet").transform;
		
		itemname = this.gameObject.name;
		
	}

	// Update is called once per frame
	void Update () {
		
		// isMagnet 0 means no pull. 1 and 2 pull toward the player's Magnet object. 3 pulls toward
		// the pet's Magnet child. Other values do nothing in Magnet.
		if(csPlayer.isMagnet == 0) {
		
			Item();
			
		} else {
			
			Magnet(csPlayer.magnetdist);
			
		}

	}
	
	void Item() {
		
		Vector3 temp = Camera.main.WorldToScreenPoint(transform.position);
		
		// Screen coordinates are in pixels, so the coin is removed once it is more than 50 pixels
		// below or left of the screen. The check only runs while no magnet is active.
		if(temp.y < -50.0f || temp.x < -50.0f) {

            Destroy(this.gameObject);
		
		}
		
	}
	
	void Magnet(float magdist) {
		
		if(csPlayer.isMagnet == 3) {
			
			// The pet is found by its prefab name plus "(Clone)". If it has no Magnet child, the
			// else branch pulls toward the player instead.
			petbody = GameObject.Find(csInGamePlayerData.classPlayer.pet + "(Clone)").transform.FindChild("Magnet");
			
			if(petbody != null) {
				
				dist = Vector3.Distance(transform.position, petbody.position);
			
				// Only coins within magdist move. They head for a point 0.2 right of and 0.2 below
				// the anchor at 25 units per second, which is about 0.42 units per frame at 60
				// fps.
				if(dist <= magdist) {
					
					magPos.x = petbody.position.x + 0.2f;
					magPos.y = petbody.position.y - 0.2f;
					magPos.z = petbody.position.z;
					
					transform.position += (magPos - transform.position).normalized * 25f * Time.deltaTime;
					
				}
				
			} else {
				
				dist = Vector3.Distance(transform.position, playerbody.position);
			
				if(dist <= magdist) {
					
					magPos.x = playerbody.position.x + 0.2f;
					magPos.y = playerbody.position.y - 0.2f;
					magPos.z = playerbody.position.z;
					
					transform.position += (magPos - transform.position).normalized * 25f * Time.deltaTime;
					
				}
				
			}
			
		} else if(csPlayer.isMagnet == 1) {
			
			dist = Vector3.Distance(transform.position, playerbody.position);
			
			if(dist <= magdist) {
				
				magPos.x = playerbody.position.x + 0.2f;
				magPos.y = playerbody.position.y - 0.2f;
				magPos.z = playerbody.position.z;
				
				transform.position += (magPos - transform.position).normalized * 25f * Time.deltaTime;
				
			}
			
		} else if(csPlayer.isMagnet == 2) {
			
			dist = Vector3.Distance(transform.position, playerbody.position);
			
			if(dist <= magdist) {
				
				magPos.x = playerbody.position.x + 0.2f;
				magPos.y = playerbody.position.y - 0.2f;
				magPos.z = playerbody.position.z;
				
				transform.position += (magPos - transform.position).normalized * 25f * Time.deltaTime;
				
			}
			
		}
		
	}
	
	void OnTriggerEnter(Collider coll) {
		
		switch(coll.tag) {
			
		// PLAYER contact collects nothing. Collection only happens through the MAGNET and PET
		// colliders.
		case "PLAYER":
			break;
			
		case "MAGNET":
			
			// While the pet magnet is active, the player's MAGNET collider collects nothing and
			// only PET contact counts.
			if(csPlayer.isMagnet != 3)
			{
				switch(itemname) {
					
				case "Coin1":
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 1;
					break;
				
				case "Coin5":
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 5;
					break;
					
				case "Coin10":
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 10;
					break;
					
				case "Coin20":
					csSound.BigCoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 20;
					break;
					
				}
					
				// A name outside the four cases gives no sound or coins, but the object is still
				// destroyed.
				Destroy(this.gameObject);
			}
			
			break;
		
			case "PET":
			
			// The two extra tests add nothing, so this is true only when isMagnet is 3.
			if(csPlayer.isMagnet == 3 && csPlayer.isMagnet != 1 && csPlayer.isMagnet != 2)
			{
				switch(itemname) {
					
				case "Coin1":
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 1;
					break;
				
				case "Coin5":
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 5;
					break;
					
				case "Coin10":
					csSound.CoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 10;
					break;
					
				case "Coin20":
					csSound.BigCoinGet();
					csPlayer.GetCoinEffect();
					DOG.getcoin.Value += 20;
					break;
					
				}
					
				Destroy(this.gameObject);
			}
			
			break;
			
			
			
		}
		
	}
	
}
