/*
 * Switches the player into a tutorial run. One click starts the Go coroutine, which copies the
 * logged-in player's active character into the tuto_* fields of classPlayer. Go then overwrites
 * character slots 0 and 4 with fixed tutorial stats and parts, sets isTuto and loads the
 * "GameLoad" scene. All of this data lives on the CsInGamePlayerData component of "GlobalData",
 * which Start caches, plus the gun counts held on DOG.
 */
using UnityEngine;
using System.Collections;

public class CsGoTuto : MonoBehaviour {

	private CsInGamePlayerData csInGamePlayerData;

	// Use this for initialization
	void Start () {
		// oneTimeCheck is armed here and cleared on the first click; only Start sets it back, so
		// later clicks on this instance are ignored.
		oneTimeCheck = true;
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
	}

	private bool oneTimeCheck;
	void ButtonClick() {
		if (oneTimeCheck) {
			oneTimeCheck = false;
			// The coroutine is started by its name, so the method must keep the name "Go".
			StartCoroutine("Go");
		}
	}

	IEnumerator Go() { 
		yield return new WaitForSeconds(0.3f);
		// The copy runs only when islogin is positive; otherwise the tuto_* fields keep whatever
		// they held. It must come before the slot writes below, because currentChar may itself be
		// 0 or 4, and those slots are overwritten next. Example: with currentChar 2, chacode[2],
		// att[2] and the rest are copied from index 2.
		if (csInGamePlayerData.classPlayer.islogin > 0) {
			// 최초 1회에 한하여 플레이어 현재 장비값을 저장
			// Save the current value of the player's equipment once at first
			csInGamePlayerData.classPlayer.tuto_chacode 		= csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_att 			= csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_gunattack 		= csInGamePlayerData.classPlayer.gunattack[csInGamePlayerData.classPlayer.currentChar];
			// The gun count is read from DOG.guncount_current rather than from a per-character
			// array, so only the current value is kept.
			csInGamePlayerData.classPlayer.tuto_guncount 		= DOG.guncount_current.Value;
			csInGamePlayerData.classPlayer.tuto_hp 				= csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_maxhp 			= csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_critical 		= csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_weapon 			= csInGamePlayerData.classPlayer.weapon[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_gun 			= csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_head 			= csInGamePlayerData.classPlayer.head[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_body 			= csInGamePlayerData.classPlayer.body[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_arms 			= csInGamePlayerData.classPlayer.arms[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_legs 			= csInGamePlayerData.classPlayer.legs[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_att_speed 		= csInGamePlayerData.classPlayer.att_speed[csInGamePlayerData.classPlayer.currentChar];
			csInGamePlayerData.classPlayer.tuto_att_delay 		= csInGamePlayerData.classPlayer.att_delay[csInGamePlayerData.classPlayer.currentChar];
			
			// 이전 카드 상태 저장
			csInGamePlayerData.classPlayer.tuto_card 			= csInGamePlayerData.classPlayer.card;

			// The index is saved as well, because currentChar is forced to 0 further down.
			csInGamePlayerData.classPlayer.tuto_character 		= csInGamePlayerData.classPlayer.currentChar;
		}
		
		// 튜토리얼용 기본캐릭터를 저장하여 진행
		csInGamePlayerData.classPlayer.chacode[0] 	= "A0000";
		// Slot 0 becomes the tutorial player character; these fixed stats go with the chacode
		// "A0000" set just above.
		csInGamePlayerData.classPlayer.att[0] 		= 100;
		csInGamePlayerData.classPlayer.gunattack[0] = 200;
		DOG.guncount_current.Value = 7;
		csInGamePlayerData.classPlayer.hp[0] 		= 100;
		csInGamePlayerData.classPlayer.maxhp[0] 	= 100;
		csInGamePlayerData.classPlayer.critical[0] 	= 10;

		//parts 추가
		csInGamePlayerData.classPlayer.weapon[0] 	= "AAA10";
		csInGamePlayerData.classPlayer.gun[0] 		= "ABA10";
		csInGamePlayerData.classPlayer.head[0] 		= "ACA10";
		csInGamePlayerData.classPlayer.body[0] 		= "ADA10";
		csInGamePlayerData.classPlayer.arms[0] 		= "AEA10";
		csInGamePlayerData.classPlayer.legs[0] 		= "AFA10";

		csInGamePlayerData.classPlayer.att_speed[0] 	= 1.5f;
		csInGamePlayerData.classPlayer.att_delay[0] 	= 0.5f;

		csInGamePlayerData.classPlayer.card 		= "ZYA00"; // 기본 카드로 변경

		// currentChar and playChar both point at slot 0 and friendChar at slot 4, matching the two
		// slots filled in this method.
		csInGamePlayerData.classPlayer.currentChar 	= 0;	// 튜토리얼에서는 0번 캐릭터가 플레이 캐릭터
		csInGamePlayerData.classPlayer.playChar 	= 0;	// 튜토리얼에서는 0번 캐릭터가 플레이 캐릭터
		csInGamePlayerData.classPlayer.friendChar 	= 4;	// 튜토리얼에서는 4번 캐릭터가 친구
		
		// 튜토리얼용 친구 캐릭터를 저장하여 진행
		csInGamePlayerData.classPlayer.chacode[4] 		= "B0000";
		// Slot 4 is filled as the tutorial friend, and its gun count goes to DOG.guncount_friend
		// instead of the current count.
		csInGamePlayerData.classPlayer.att[4] 			= 500;
		csInGamePlayerData.classPlayer.gunattack[4] 	= 500;
		DOG.guncount_friend.Value = 7;
		csInGamePlayerData.classPlayer.hp[4] 			= 100;
		csInGamePlayerData.classPlayer.maxhp[4] 		= 100;
		csInGamePlayerData.classPlayer.critical[4] 		= 10;

		//parts 추가
		csInGamePlayerData.classPlayer.weapon[4] 		= "BAC40";
		csInGamePlayerData.classPlayer.gun[4] 			= "BBC40";
		csInGamePlayerData.classPlayer.head[4] 			= "BCC40";
		csInGamePlayerData.classPlayer.body[4] 			= "BDC40";
		csInGamePlayerData.classPlayer.arms[4] 			= "BEC40";
		csInGamePlayerData.classPlayer.legs[4] 			= "BFC40";

		csInGamePlayerData.classPlayer.att_speed[4] 	= 1.9f;
		csInGamePlayerData.classPlayer.att_delay[4] 	= 0.3f;

		// isTuto is set only after both slots are filled and before the scene change below.
		csInGamePlayerData.classPlayer.isTuto = true;


		// A second 0.3 s wait separates the data setup from Application.LoadLevel, which replaces
		// the current scene.
		yield return new WaitForSeconds(0.3f);

		//본 게임 진입을 위해 로딩 신으로 이동
		Application.LoadLevel ("GameLoad");
	}
}
