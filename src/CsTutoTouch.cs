/*
 * Handles the tutorial's on-screen button. While uiManager.tutoStop is set, ButtonClick resumes
 * play with PausenResume, performs the action for the current tutoCount step, and then hides the
 * button.
 */
using UnityEngine;

public class CsTutoTouch : MonoBehaviour {
	
	private CsInGamePlayerData csInGamePlayerData;
	private UIManager uiManager;
	private CsPlayer csPlayer;
	
	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find( "GlobalData" ).GetComponent<CsInGamePlayerData>();
		uiManager = GameObject.Find( "LandManager" ).GetComponent<UIManager>();
		csPlayer = GameObject.Find( "Player" ).GetComponent<CsPlayer>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void ButtonClick(){
		
		// Clicks while tutoStop is false, or on steps not handled here such as 11, 12 or 20, do
		// nothing and leave the button visible.
		if(uiManager.tutoStop){
			// Every step below 10 is a jump. Step 7 leaves tutoStop set, and so does step 19
			// further down.
			if(uiManager.tutoCount < 10){
			csPlayer.PausenResume();
			csPlayer.Jump();
			if(uiManager.tutoCount != 7){
				uiManager.tutoStop = false;
			}
			
			this.gameObject.SetActive(false);
			}else if(uiManager.tutoCount== 10){

				csPlayer.PausenResume();
				csPlayer.StartCoroutine("Attack");


				uiManager.tutoStop = false;
				this.gameObject.SetActive(false);
				
			}else if(uiManager.tutoCount == 13){

				csPlayer.PausenResume();
				csPlayer.StartCoroutine("AttackGun");

				uiManager.tutoStop = false;
				this.gameObject.SetActive(false);
				
			}else if(uiManager.tutoCount == 15){
			
				csPlayer.PausenResume();
				// The speed jump starts with 1.5 and true, and boostitem is then set to -1 before
				// the tutorial continues.
				csPlayer.SpeedJumpStart(1.5f, true);
				csInGamePlayerData.classPlayer.boostitem = -1;
				
				uiManager.tutoStop = false;
				this.gameObject.SetActive(false);
				
				
			}else if(uiManager.tutoCount == 18){
			
				csPlayer.PausenResume();
				csPlayer.Jump();


				uiManager.tutoStop = false;
				this.gameObject.SetActive(false);

			}else if(uiManager.tutoCount == 19){

			csPlayer.PausenResume();
			csPlayer.StartCoroutine("AttackGun");

			this.gameObject.SetActive(false);
			}else if(uiManager.tutoCount == 21){

			
			csPlayer.PausenResume();
			csPlayer.CharacterChange(csInGamePlayerData.classPlayer.friendChar, false, false);
			csPlayer.TagEffect( true);

			
			uiManager.tutoStop = false;
			this.gameObject.SetActive(false);
			}
			
			
		}
	
	}
}
