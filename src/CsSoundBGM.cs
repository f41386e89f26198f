/*
 * Picks background music by game mode and fades it out while the land manager is in midMode,
 * checked every frame from Update. oneTimeCheck starts a track once per stretch outside midMode.
 * It is set again during midMode so that the next stretch picks a fresh track.
 */
using UnityEngine;

public class CsSoundBGM : MonoBehaviour {
	
	private CsInGamePlayerData csInGamePlayerData;
	private CsLand csLand;
	private CsOptionSetting csOptionSetting;
	
	public AudioClip normal1;
	public AudioClip normal2;
	public AudioClip normal3;
	public AudioClip fiver;
	public AudioClip boss;
	
	private int volFlag;
	private float volBack;
	private bool oneTimeCheck;
	private int rand;
	
	void Start () {
		csInGamePlayerData = GameObject.Find( "GlobalData" ).GetComponent<CsInGamePlayerData>();
		csLand = GameObject.Find( "LandManager" ).GetComponent<CsLand>();
		csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();
		
		// AudioListener.volume is the global master volume, so this setting also scales every
		// sound effect.
		AudioListener.volume = 0.6f;
		volFlag = -1;
		volBack = 1;
		oneTimeCheck = true;
		
	}
	
	void Update () {
	
		PlayBGM();
	}
	
	
	void PlayBGM(){
		if(csOptionSetting.option.bgmonoff.Equals("On")){
		if(oneTimeCheck){
			if(!csLand.midMode){
				oneTimeCheck = false;
				volFlag = -1;
				audio.volume = volBack;
			}
			if(csInGamePlayerData.classPlayer.mode == 0 && !csLand.midMode){	
				
				// Integer Random.Range excludes its upper bound, giving 0, 1 or 2.
				rand = Random.Range(0,3);
				switch(rand){
				case 0:
					audio.clip = normal1;
					break;
				case 1:
					audio.clip = normal2;
					break;
				case 2:
					audio.clip = normal3;
					break;
				}
				audio.Play();
			}
			if(csInGamePlayerData.classPlayer.mode == 1 && !csLand.midMode){
				audio.clip = boss;
				audio.Play();
			}
			if(csInGamePlayerData.classPlayer.mode == 2 && !csLand.midMode){
				audio.clip = fiver;
				audio.Play();
			}
			
		}
		
		
		//페이드 아웃
		if(csLand.midMode){
			oneTimeCheck = true;
		

			// With volFlag at -1 the volume loses volume*deltaTime each frame, an exponential
			// fade. At 60 fps that is about 1.7% per frame, so a volume of 1 reaches the 0.01
			// floor after roughly 4.6 seconds.
			audio.volume += volFlag*audio.volume * Time.deltaTime;
			
			if(audio.volume <= 0.01f){
				audio.volume = 0;
			}
		}
		}
		
	
	}
	
	
}
