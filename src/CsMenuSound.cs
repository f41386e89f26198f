/*
 * Runs the menu background music every frame from the shared option settings. The lobby clip
 * starts once each time oneTimeCheckBGM is armed. "GameLoad" fades the music out and re-arms the
 * flag, "GameResult" re-arms it, and the listed scenes stop it.
 */
using UnityEngine;

public class CsMenuSound : MonoBehaviour {

	CsOptionSetting csOptionSetting;
	
	public AudioClip lobby;

	int volFlag;
	float volBack;

	void Start () {
	
		csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();
		AudioListener.volume = 0.3f;

		// -1 makes the fade below shrink the volume; volBack is the level restored when the lobby
		// clip restarts.
		volFlag = -1;
		volBack = 1.0f;
	}
	
	void Update () {
	
		PlayBGM();
	}

	void PlayBGM()
	{
		if(csOptionSetting.option.bgmonoff.Equals("On"))
		{
			if(csOptionSetting.option.oneTimeCheckBGM)
			{
				string strSceneName = Application.loadedLevelName;
				if(strSceneName.Contains("Lobby"))
				{
					csOptionSetting.option.oneTimeCheckBGM = false;
					volFlag = -1;
					// 사운드 볼륨 초기화
					audio.volume = volBack;
					audio.clip =  lobby;
					audio.Play();
				}
			}
			
			if(Application.loadedLevelName.Equals("GameLoad"))
			{
				csOptionSetting.option.oneTimeCheckBGM = true;
				
				// 볼륨 천천히 내리기
				audio.volume += (volFlag * audio.volume * Time.deltaTime);
				if(audio.volume <= 0.01f)
				{
					audio.volume = 0;
				}
			}
		
			if(Application.loadedLevelName.Equals("MainGame")
			   || Application.loadedLevelName.Equals("Intro")
			   || Application.loadedLevelName.Equals("Prologue")
			   || Application.loadedLevelName.Equals("KakaoSplash"))
			{
				audio.Stop();
			}
			else if(Application.loadedLevelName.Equals("GameResult"))
			{
                csOptionSetting.option.oneTimeCheckBGM = true;
			}

		}
		else
		{
			audio.Stop();
		}
	}
}
