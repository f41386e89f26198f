/*
 * Vibrates Android or iPhone devices while the vibrate option reads "On" and the player's
 * characterStatus is 5, at most about once per second while that status lasts.
 */
using UnityEngine;

public class CsVibrate :MonoBehaviour {

	private CsPlayer csPlayer;
	private CsOptionSetting csOptionSetting;

	private float vibTime;
	private bool oneTime = true;

	// Use this for initialization
	void Start( ) {

		csPlayer = GameObject.Find( "Player" ).GetComponent<CsPlayer>( );
		csOptionSetting = GameObject.Find( "Option" ).GetComponent<CsOptionSetting>( );

	}
	
	// Update is called once per frame
	void Update( ) {
		if ( csOptionSetting.option.vibrateonoff == "On" ) {

			if ( csPlayer.characterStatus==5 && oneTime ) {

				Vibrate( );
				oneTime = false;
				vibTime = Time.time;
			}

			// Re-arms the flag more than one second after the last vibration, so a status 5 that
			// is still held vibrates again.
			if ( Time.time - vibTime > 1.0f )
				oneTime = true;
		}
	}

	private void Vibrate( ) {
		if ( Application.platform == RuntimePlatform.Android ) {

			Handheld.Vibrate( );

		} else if ( Application.platform == RuntimePlatform.IPhonePlayer ) {

			iPhoneUtils.Vibrate( );
		}
	}
}
