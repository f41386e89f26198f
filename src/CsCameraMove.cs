/*
 * Scrolls the background this component sits on and shakes the main camera on request. Each
 * unpaused frame, once the land is loaded, Update scrolls by startBackground (1 MoveSky, 2
 * ChoMoveSky, other values no scroll), then snapshots the camera position into pos, which the
 * shake coroutines reuse for x and z. Other code sets earthQuake or weaponearthQuake; Update
 * clears the flag that same frame and starts a shake only when the earthquake option reads "On".
 */
using UnityEngine;
using System.Collections;

public class CsCameraMove : MonoBehaviour {

	/*---------------------------------*
	    * 변수.
	    *---------------------------------*/
	CsOptionSetting csOptionSetting;
	//캐릭터정보 가져오기.
	CsPlayer csPlayer;
	CsLand csLand;
	
	//캐릭터 속도에 비례하여 움직일 현재 x좌표.
	Vector3 moveVelocity = Vector3.zero;
    Vector3 pos = Vector3.zero;

	//지진유무.
	public bool earthQuake;
	public bool weaponearthQuake;
	
	/*---------------------------------*
	    * Start().
	    *---------------------------------*/
	void Start () {
		csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();
		csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
		csLand = GameObject.Find("LandManager").GetComponent<CsLand>();
		earthQuake = false;
		weaponearthQuake = false;
	}

	/*---------------------------------*
	    * Update().
	    *---------------------------------*/
	void Update () {
		//메인게임화면일때 && 카메라이동이 멈추지 않았을 때
		if (Time.timeScale != 0.0f)
        {
			if(csLand.load == true)
			{
				if(csPlayer.startBackground == 1)
				{
					// MoveSky moves along x at (characterSpeed + scrollSpeed) × (characterJump − 1
					// + characterSpeed × 0.05) per second; with jump 0, speed 40 and scroll 0 that
					// is 40 × 1 = 40 units per second.
					MoveSky();
				}
				else if(csPlayer.startBackground == 2)
				{
					// ChoMoveSky uses +5 in place of −1, so the same values give 40 × 7 = 280.
					ChoMoveSky();
				}
			}
			
			pos = Camera.main.transform.position;
			
			//못이기는 보스가 왔을 때 지진.
			if (earthQuake == true)
			{
				// Clearing the flag before the option check means a request made while shaking is
				// off is dropped, not kept for later.
				earthQuake = false;
                if (csOptionSetting.option.earthquakeonoff.Equals("On"))
                {
                    StartCoroutine(EarthQuake());
                }
			}
			//=>다음보스가 등장하였음.
			if (weaponearthQuake == true)
			{
				weaponearthQuake = false;
                if (csOptionSetting.option.earthquakeonoff.Equals("On"))
                {
                    StartCoroutine(WeaponEarthQuake());
                }
			}
		}
	}
	
	/*---------------------------------*
	    * 캐릭터 속도에 비례하여 카메라 이동.
	    *---------------------------------*/
	void MoveSky()
    {
		//카메라의 이동속도 = 캐릭터의 이동속도.
		moveVelocity.x = csPlayer.characterJump - 1 + csPlayer.characterSpeed * 0.05f;

		//하늘이동 (카메라가 보는 풍경이니 반대방향).
		transform.Translate((csPlayer.characterSpeed + csPlayer.scrollSpeed) * moveVelocity * Time.smoothDeltaTime);
	}
	
	/*---------------------------------*
	    * 초코숲의 배경 이동.
	    *---------------------------------*/
	void ChoMoveSky()
    {
		//카메라의 이동속도 = 캐릭터의 이동속도.
		moveVelocity.x = csPlayer.characterJump + 5 + csPlayer.characterSpeed * 0.05f;

		//하늘이동 (카메라가 보는 풍경이니 반대방향).
		transform.Translate((csPlayer.characterSpeed + csPlayer.scrollSpeed) * moveVelocity * Time.smoothDeltaTime);
	}
	
	/*---------------------------------*
	    * 카메라 흔들기.
	    *---------------------------------*/
	IEnumerator EarthQuake()
    {
		// Each step starts from the camera's current y, so the three up-down pairs 0.1 seconds
		// apart end where they began, while x and z come from the latest pos snapshot.
		pos.y = Camera.main.transform.position.y + 0.1f;
		Camera.main.transform.position = pos;
		yield return new WaitForSeconds(0.1f);
		pos.y = Camera.main.transform.position.y - 0.1f;
		Camera.main.transform.position = pos;
		
		yield return new WaitForSeconds(0.1f);
		pos.y = Camera.main.transform.position.y + 0.1f;
		Camera.main.transform.position = pos;
		yield return new WaitForSeconds(0.1f);
		pos.y = Camera.main.transform.position.y - 0.1f;
		Camera.main.transform.position = pos;
		
		yield return new WaitForSeconds(0.1f);
		pos.y = Camera.main.transform.position.y + 0.1f;
		Camera.main.transform.position = pos;
		yield return new WaitForSeconds(0.1f);
		pos.y = Camera.main.transform.position.y - 0.1f;
		Camera.main.transform.position = pos;
    }
	
	/*---------------------------------*
	    * 카메라 흔들기.
	    *---------------------------------*/
	IEnumerator WeaponEarthQuake()
    {
		// A single, smaller 0.08 up-down pair.
		pos.y = Camera.main.transform.position.y + 0.08f;
		Camera.main.transform.position = pos;
		yield return new WaitForSeconds(0.1f);
		pos.y = Camera.main.transform.position.y - 0.08f;
		Camera.main.transform.position = pos;
    }
}
