/*
 * Moves a fired bullet or laser to the right and handles its hits on enemy bodies. Start picks
 * speed and behaviour from the clone name: bullets move at once, while lasers wait in LazorMove
 * and grow their capsule collider through an AttackSize coroutine. Update moves the object and
 * destroys it past the right screen edge. OnTriggerEnter destroys bullets and spawns an explosion
 * through Exp, while lasers stay and spawn one per hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsBullet : MonoBehaviour {

	/*---------------------------*
	    * 변수.
	    *---------------------------*/
	//게임 데이터 매니저.
	CsInGamePlayerData csInGamePlayerData;
	
	//총알의 이동속도.
	float moveSpeed = 2;
	//총알의 이동방향.
	Vector3 moveVelocity = Vector3.zero;
	
	//총알의 이동가능유무.
	bool move;
	
	/*---------------------------*
	    * Start().
	    *---------------------------*/
	void Start()
	{
		//게임 데이터 매니저.
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		// A name not listed here leaves move false and moveVelocity zero, so that object never
		// moves.
		switch(gameObject.name)
		{
			//총알!
			case "RifleBullet(Clone)":
                move = true;
				moveVelocity.x = moveSpeed * 10;
			break;
			//죤득이의 권총 총알.
			case "PistolBullet(Clone)":
                move = true;
				moveVelocity.x = moveSpeed * 12;
			break;
			//별이의 밤톨이 총알.
			case "BazukaBullet(Clone)":
                move = true;
				moveVelocity.x = moveSpeed * 8;
			break;
			//별이아빠의 플라즈마
			case "PlasmaBullet(Clone)":
				move = true;
				moveVelocity.x = moveSpeed * 8;
			break;
			//라이플 레이져!
			case "RifleLazor(Clone)":
				// Lasers leave move false here; LazorMove turns it on after 0.075 seconds while
				// the collider grows.
				StartCoroutine("RifleLazorAttackSize"); //collider 공격 범위 조절.
				StartCoroutine("LazorMove"); //준비되는 시간.
				moveVelocity.x = moveSpeed * 12;
			break;
			//죤득이의 권총 레이져.
			case "PistolLazor(Clone)":
				StartCoroutine("PistolLazorAttackSize"); //collider 공격 범위 조절.
				StartCoroutine("LazorMove"); //준비되는 시간.
				moveVelocity.x = moveSpeed * 14;
			break;
			//별이의 밤톨이 레이져.
			case "BazukaLazor(Clone)":
                StartCoroutine("BazukaLazorAttackSize"); //collider 공격 범위 조절.
                StartCoroutine("LazorMove"); //준비되는 시간.
                moveVelocity.x = moveSpeed * 10;
			break;
			//별이아빠 플라즈마
			case "BlasterLazor(Clone)":
                // BlasterLazor reuses the Bazuka collider steps and differs only in speed.
                StartCoroutine("BazukaLazorAttackSize"); //collider 공격 범위 조절.
                StartCoroutine("LazorMove"); //준비되는 시간.
                moveVelocity.x = moveSpeed * 7;
			break;
		}
	}
	
	/*---------------------------*
	    * Update().
	    *---------------------------*/
	void Update()
	{
        Vector3 bulletposition = Camera.main.WorldToScreenPoint(transform.position);
		
		//이동.
		if(move == true)
		{
			// moveSpeed is applied twice, once in Start and once here, so a RifleBullet travels 2
			// × (2 × 10) = 40 units per second and a PistolLazor 2 × 28 = 56.
			transform.Translate(new Vector3(moveSpeed * moveVelocity.x, 0, 0) * Time.smoothDeltaTime);
		}
		
		//화면을 벗어나면 총알 삭제.
		if (bulletposition.x > Screen.width)
        {
			Destroy(gameObject);
		}
	}
	
	/*---------------------------*
	    * 레이져 준비.
	    *---------------------------*/
	IEnumerator LazorMove()
    {
		yield return new WaitForSeconds(0.075f);
		move = true;
	}
	
	/*---------------------------*
	    * 레이져 collider.
	    *---------------------------*/
	IEnumerator RifleLazorAttackSize()
    {
		// Direction 0 lays the capsule along the X axis; over three steps 0.025 seconds apart the
		// left end stays near x = -3.5 while the right end grows: -2.3 + 2.5/2 = -1.05, then 1.47,
		// then 0.13 + 7/2 = 3.63.
		gameObject.GetComponent<CapsuleCollider>().direction = 0;
		gameObject.GetComponent<CapsuleCollider>().radius = 0.4f;
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(-2.3f, -0.04f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 2.5f;
		
		yield return new WaitForSeconds(0.025f);
		
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(-1.03f, -0.04f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 5;
		
		yield return new WaitForSeconds(0.025f);
		
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(0.13f, -0.04f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 7;
	}
	
	/*---------------------------*
	    * 레이져 collider.
	    *---------------------------*/
	IEnumerator PistolLazorAttackSize()
    {
		// Same three-step growth at a smaller scale: the right end goes -1.09 + 0.6 = -0.49, then
		// 0.71, then 1.8, with the left end near -1.7.
		gameObject.GetComponent<CapsuleCollider>().direction = 0;
		gameObject.GetComponent<CapsuleCollider>().radius = 0.2f;
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(-1.09f, -0.01f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 1.2f;
		
		yield return new WaitForSeconds(0.025f);
		
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(-0.49f, -0.01f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 2.4f;
		
		yield return new WaitForSeconds(0.025f);
		
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(0f, -0.01f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 3.6f;
	}
	
	/*---------------------------*
	    * 레이져 collider.
	    *---------------------------*/
	IEnumerator BazukaLazorAttackSize()
    {
		// Widest laser: height 5, 10, then 14, right end at -1.83, 2.89 and 6.96, left end near
		// -7.
		gameObject.GetComponent<CapsuleCollider>().direction = 0;
		gameObject.GetComponent<CapsuleCollider>().radius = 0.7f;
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(-4.33f, -0.03f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 5;
		
		yield return new WaitForSeconds(0.025f);
		
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(-2.11f, -0.03f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 10;
		
		yield return new WaitForSeconds(0.025f);
		
		gameObject.GetComponent<CapsuleCollider>().center = new Vector3(-0.04f, -0.03f, 0);
		gameObject.GetComponent<CapsuleCollider>().height = 14;
	}
	
	/*---------------------------*
	    * 폭파 이펙트.
	    *---------------------------*/
	void Exp(string expname)
    {
		// Loads the named prefab from Resources under Prefabs/MainGame and places it two units
		// right of this object, unrotated.
		GameObject circleExp = (GameObject)Instantiate(Resources.Load("Prefabs/MainGame/" + expname),
			                                               new Vector3(transform.position.x + 2, transform.position.y, transform.position.z),
			                                               Quaternion.identity);
	}
	
	/*---------------------------*
	    * 캐릭터와 부딪혔을 때 호출.
	    *---------------------------*/
	void OnTriggerEnter(Collider coll)
    {
		// Tags other than ENEMYBODY are ignored. "Lazor(Clone)" is 12 characters, so the character
		// 12 from the end is "L" for laser clones; for "RifleBullet(Clone)" it is index 6, "u".
		switch(coll.tag)
		{
			//적 몸체에 닿았을 때.
			case "ENEMYBODY":
			//총알만 폭파되게 함(레이져는 폭파X)
				if(gameObject.name.Substring(gameObject.name.Length - 12, 1) != "L")
				{
					//총알 삭제
					Destroy(gameObject);
					
					//총알의 종류에 따라 폭파 이펙트 다르게 나오기.
					switch(csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar])
					{
						//라이플과 죤득이의 권총은 폭파이펙트 똑같음.
						case "A0000":
							// Destroy takes effect at the end of the frame, so Exp still reads
							// this bullet's position; character codes other than these three spawn
							// no explosion.
							Exp("RiflePistolExpEffect");
							break;
						case "B0000":
							Exp("RiflePistolExpEffect");
							break;
						case "C0000":
							Exp("BazukaExpEffect");
							break;
					}
				}
				else if(gameObject.name.Substring(gameObject.name.Length - 12, 1) == "L")
				{
					// Lasers are not destroyed here, so a laser touching several enemy bodies
					// spawns one explosion per hit.
					Exp("LazorExpEffect");
				}
				break;
		}
	}
}
