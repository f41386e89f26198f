/*
 * Drives a character's legacy Animation clips from numeric state codes. Start caches the global
 * player data and the player component. Init must run before CharAnimation, because it picks the
 * weapon suffix from the GameObject name that clip names are built from; an object named "elias"
 * runs "elias_run_sword". Attack, shoot and damage clips go on layer 1 and mix only from the spine
 * bone down its hierarchy, so they play over the running base layer.
 */
using UnityEngine;

public class CsAnimation : MonoBehaviour {
	
	CsInGamePlayerData csInGamePlayerData;
	CsPlayer csPlayer;
	
	string weapon;
	/// <summary>
	/// Lets the run state fire only once in a row; each other handled state sets it back to true.
	/// </summary>
	bool oneTime = true;
	/// <summary>
	/// Holds the last code passed in, even codes with no case. It is read only to choose the run
	/// fade.
	/// </summary>
	int m_iPrevAni = 0;

    // Use this for initialization
    void Start () {

		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
		
	}

	/// <summary>
	/// 角色动画的初始化.
	/// </summary>
	public void Init(){

		// An unlisted name leaves weapon unchanged, which is null on the first call.
		switch (this.gameObject.name) {
		case "elias":
			weapon = "sword";
			break;
		case "leira":
			weapon = "dagger";
			break;
		case "varns":
			weapon = "fist";
			break;
		case "nova":
			weapon = "claw";
			break;
		}
		
		animation[name+"_run_"+weapon].wrapMode = WrapMode.Loop;
		animation[name+"_attack_"+weapon].wrapMode = WrapMode.Once;
		animation[name+"_jump"].wrapMode = WrapMode.Once;
		animation[name+"_drop"].wrapMode = WrapMode.Once;
		animation[name+"_attack_gun"].wrapMode = WrapMode.Once;
		animation[name+"_damage"].wrapMode = WrapMode.Once;
		animation[name+"_booster"].wrapMode = WrapMode.Loop;
	}

	/// <summary>
	/// 角色动画
	/// ani : 1 跑, 2 跳, 3 落, 4 斩, 5 受伤, 6 射击, 7 加速
	/// </summary>
	public void CharAnimation(int ani)
    {
        switch (ani)
        {
	
				case 1:

						if (oneTime) {
								// After an attack (code 4), run fades in over the default time;
								// after any other state it switches with a zero fade.
								if (m_iPrevAni == 4) {
										animation.CrossFade (name + "_run_" + weapon);
								} else {
										animation.CrossFade (name + "_run_" + weapon, 0.0f);
								}
								oneTime = false;
						}

						break;

				case 2:
					
						animation.CrossFade(name + "_jump");
						oneTime = true;

						break;

				case 3:
					
						// Rewinding first makes the drop clip restart from the beginning even if
						// it stopped part-way.
						animation[name + "_drop"].normalizedTime = 0;
						animation.CrossFade(name + "_drop");
						oneTime = true;
					
						break;

				case 4:
					
						csPlayer.animationTime = animation[name + "_attack_" + weapon].length;
						
						animation[name + "_attack_"+weapon].normalizedTime = 0f;
						// Attack speed is read from a per-character array indexed by the current
						// character.
						animation[name + "_attack_"+weapon].normalizedSpeed = csInGamePlayerData.classPlayer.att_speed[csInGamePlayerData.classPlayer.currentChar];
						animation[name + "_attack_"+weapon].layer = 1; 
						animation[name + "_attack_"+weapon].blendMode = AnimationBlendMode.Blend; 
						animation[name + "_attack_"+weapon].AddMixingTransform(transform.Find("Bip/Bip Pelvis/Bip Spine")); 
						animation[name + "_attack_"+weapon].enabled = true; 
						animation.CrossFade(name + "_attack_"+weapon);
					
						// The attack sits on layer 1, so fading the layer-0 run clip back in does
						// not stop it.
						animation.CrossFade(name + "_run_"+weapon);
					
						oneTime = true;

						break;

				case 6:
					
						csPlayer.animationTime = animation[name + "_attack_gun"].length;
						
						animation[name + "_attack_gun"].normalizedTime = 0f;
						animation[name + "_attack_gun"].normalizedSpeed = csInGamePlayerData.classPlayer.att_speed[csInGamePlayerData.classPlayer.currentChar];
						animation[name + "_attack_gun"].layer = 1; 
						animation[name + "_attack_gun"].blendMode = AnimationBlendMode.Blend; 
						animation[name + "_attack_gun"].AddMixingTransform(transform.Find("Bip/Bip Pelvis/Bip Spine")); 
						animation[name + "_attack_gun"].enabled = true; 
						animation.CrossFade(name + "_attack_gun");
					
						animation.CrossFade(name + "_run_"+weapon);
					
						oneTime = true;
					
						break;

				case 5:
					
						csPlayer.animationTime = animation[name + "_damage"].length;
						animation[name + "_damage"].normalizedTime = 0f;
						animation[name + "_damage"].layer = 1; 
						animation[name + "_damage"].blendMode = AnimationBlendMode.Blend; 
						animation[name + "_damage"].AddMixingTransform(transform.Find("Bip/Bip Pelvis/Bip Spine")); 
						animation[name + "_damage"].enabled = true; 
						// Play is used here instead of CrossFade, so damage and run start with no
						// blend.
						animation.Play(name + "_damage");
						
						animation.Play(name + "_run_"+weapon);
						
						oneTime = true;
					
						break;

				case 7:
					
						animation[name + "_booster"].normalizedTime = 0f;
						animation.CrossFade(name + "_booster");
						
						oneTime = true;
					
						break;

        }
        m_iPrevAni = ani;
    }
	

	public void CharAnimationPause(){

		animation.enabled = false;
	}

	public void CharAnimationResume(){

		animation.enabled = true;
	}
}
