/*
 * Plays a 2D sprite attack effect and hides its GameObject when the effect ends. AnimationSpeed
 * first calls Init, which picks the clip and combo flag from the object name, then restarts the
 * clip from frame 0. Combo effects are hidden after a delay equal to the speed argument. Plain
 * effects scale their frame rate by it and hide on the clip-complete callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsAttackEffect : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	CsPlayer csPlayer;
	
	string clip = string.Empty;
    string clipname = "Sword";
    tk2dAnimatedSprite animatedSprite;
	
	bool combo = false;
	public bool oneTimeCheck = false;
    
	// Use this for initialization
	void Start () {

        csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData> ();
        csPlayer = GameObject.Find ("Player").GetComponent<CsPlayer> ();
    }

    private void Init()
    {
        animatedSprite =  this.GetComponent<tk2dAnimatedSprite>();
		// Names outside this list keep the previous clip, "Sword" by default, and the previous
		// combo flag.
		switch(this.gameObject.name)
        {
			case "SwordEffect": clipname = "Sword"; combo = false;
                break;
			case "SwordComboEffect": clipname = "SwordCombo"; combo = true;
                break;
			case "DaggerEffect": clipname = "Dagger"; combo = false;
                break;
			case "DaggerComboEffect": clipname = "DaggerCombo"; combo = true;
			break;
			case "FistEffect": clipname = "Fist"; combo = false;
	            break;
		    case "FistComboEffect": clipname = "FistCombo"; combo = true;
		        break;
			case "ClawEffect": clipname = "Claw"; combo = false;
	            break;
		    case "ClawComboEffect": clipname = "ClawCombo"; combo = true;
	            break;
        }
    }
	
    public void AnimationSpeed(float speed)
    {
        Init ();

        #region Sprite variable 
        animatedSprite.SetFrame(0);
        animatedSprite.Play (clipname, 0);

        if (combo) {
		
			StartCoroutine (DeleteEffect (speed));
		} else {

			if (name.Equals ("FistEffect")) {
				// Fist frames run at 22 per unit of speed and the others at 20, so a speed of 1.5
				// gives 33 or 30 fps.
				animatedSprite.ClipFps = speed * 22;
			} else {
			
				animatedSprite.ClipFps = speed * 20;
			}

			animatedSprite.animationCompleteDelegate = AttackEffectComplete;
		}
        #endregion
    }

	IEnumerator DeleteEffect(float time)
	{
		yield return new WaitForSeconds(time);
        this.gameObject.SetActive(false);
	}
	
	void AttackEffectComplete(tk2dAnimatedSprite sprite, int clipId)
    {
        this.gameObject.SetActive(false);
    }
}
