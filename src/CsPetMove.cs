/*
 * Makes a spawned pet follow the player each frame. It holds a set horizontal gap, jumps up to
 * twice when the player is higher, and falls under gravity, moving through a CharacterController
 * and switching the pet's animation. Start finds the player, the land manager and the shadow
 * child, then Init picks the pet kind from the clone name. Update runs Pet only while time isn't
 * paused, and Pet calls DeletePet when the player dies, the player's status is 7, or the pet drops
 * more than 50 pixels below the screen bottom.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsPetMove : MonoBehaviour 
{							
	private UIManager uiManager;
		
	private CsPlayer csPlayer;
	
	private CsLand csLand;
	
	private tk2dAnimatedSprite	animatedSprite;
	
	private CharacterController controller;
	
	private GameObject shadow;
	
	private float jump = 5f;				
		
	private	float speed = 2f;

	private	float gravity = 18f;

	private	float plusSpeed;										
		
	private float distx, disty;							
			
	private	Vector3 velocity = Vector3.zero;							
		
	private int doubleJump;
	
	private int mdir;
	
	private bool isLand;
		
	private string clip = string.Empty;	
	
	private string clipname = string.Empty;
	
	private string name;
	
	private static Dictionary<string, int> nh;
	
	void Start()
	{
		uiManager = GameObject.Find("LandManager").GetComponent<UIManager>();
		
		csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
		
		csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
		
		shadow = gameObject.transform.FindChild("Shadow").gameObject;
		
		Init();
	}

	void Update()
	{		 
		if(Time.timeScale != 0)
		{
			Pet();		
		}
	}
	
	void Init()
	{
		// The pet kind comes from the prefab clone name. The mouse also starts the player's
		// magnet, which DeletePet ends.
		switch(gameObject.name)
		{
			case "ZZA00(Clone)" :
				name = "bear";
			break;
			
			case "ZZB00(Clone)" :
				name = "wolf";
			break;
			
			case "ZZC00(Clone)" :
				name = "dog";
			break;
			
			case "ZZD00(Clone)" :
				name = "cat";
			break;
			
			case "ZZE00(Clone)" :
				name = "mouse";
				csPlayer.MagnetStart(3);
			break;
			
			case "ZZF00(Clone)" :
				name = "can";
			break;
		}
		
		clipname = name + "_Walk";
		
		doubleJump = 0;
		
		gameObject.transform.FindChild("pet_"+name).GetComponent<CsPetAnimation>().PetAnimation("Run");
	}
	
	void Pet()
	{		
		controller = GetComponent<CharacterController>();
		
		controller.detectCollisions = false;
		
		Vector3 environmentCamera = Camera.main.WorldToScreenPoint(transform.position);
		
		distx = Mathf.Abs(transform.position.x - csPlayer.transform.position.x);
		
		disty = transform.position.y - csPlayer.transform.position.y;
		
		isLand = controller.isGrounded;
		
		if(isLand == true)
		{
			////////DoubleJump
			doubleJump = 0;
			
			clipname = name + "_Walk";
			
			gameObject.transform.FindChild("pet_"+name).GetComponent<CsPetAnimation>().PetAnimation("Run");
			
			shadow.SetActive(true);
			
			// The gap is kept within 2.1 to 2.3 units: closer slows by 0.4 and farther speeds up
			// by 0.4. The value is only updated on the ground and held while airborne.
			if(distx < 2.1f)
			{
				plusSpeed = -0.4f;
			}
			
			else if(distx > 2.3f)
			{
				plusSpeed = 0.4f;
			}
			
			else
			{
				plusSpeed = 0;
			}
		}
		
		else if(isLand == false)
		{	
			shadow.SetActive(false);
			
			// Past the apex, gravity drops back from Jump's 30 to 18, so the fall is slower than
			// the rise.
			if(velocity.y <= 0)
			{
				gravity = 18f;
				
				clipname = name + "_Drop";
				
				gameObject.transform.FindChild("pet_"+name).GetComponent<CsPetAnimation>().PetAnimation("Drop");
			}
			
			else
			{
				clipname = name + "_Jump";
				
				gameObject.transform.FindChild("pet_"+name).GetComponent<CsPetAnimation>().PetAnimation("Jump");
			}
			
			velocity.y -= gravity * Time.deltaTime;
		}

		// The player is more than 2.2 units above. doubleJump resets on landing, which limits each
		// airtime to two jumps.
		if(disty < -2.2f)
		{
			if(doubleJump == 0)
			{
				doubleJump = 1;
				
				Jump();
			}
			
			else if(doubleJump == 1)
			{				
				doubleJump = 2;
			
				Jump();	
			}
		}		
		
		// With jump 5 and speed 2 this gives 4 + (2 + plusSpeed) * 0.05; for example, plusSpeed
		// 0.4 yields 4.12.
		velocity.x = (jump - 1) + (speed + plusSpeed) * 0.05f;
				
		if(csLand.load == true)
		{
			// The whole velocity, vertical included, is scaled by the pet speed plus the player's
			// scroll speed, and the pet moves only while the land is loaded.
			controller.Move((speed + plusSpeed + csPlayer.scrollSpeed) * velocity * Time.smoothDeltaTime);
		}

		if(distx < -5 || environmentCamera.y < -50 ||csPlayer.isDead == true || csPlayer.characterStatus == 7)
		{
			DeletePet();
		}
	}
	
	void Jump()
	{	
		gravity = 30f;

		// With the defaults, this gives 5 + 2 * 2.5 = 10 upward.
		velocity.y = jump + speed * 2.5f;
	}
	
	void DeletePet()
	{
		// Clears the UI flag and ends the magnet before the object goes away.
		uiManager.petLoad = false;
		csPlayer.MagnetEnd();
		Destroy(this.gameObject);
	}
}
