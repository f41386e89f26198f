/*
 * Fades the alpha of the material color on the "Fade" or "SkillFade" object, which is found by
 * name in Start. Each coroutine steps alpha once per fixed update, and flag chooses the direction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsFade : MonoBehaviour {
	
	private GameObject fade;
	private GameObject skillfade;
	
	// Use this for initialization
	void Start () {
		
		fade = GameObject.Find("Fade");
		skillfade = GameObject.Find("SkillFade");
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	IEnumerator FadeIn(bool flag) {
		
		fade.SetActive(true);
		Color color = fade.renderer.material.color;
        float a = 1.0f;

        // a drops from 1.0 by 0.08 while it stays at or above -1.0, which gives about 26 steps.
        // With flag true, alpha runs from 1 down to about -1. With flag false, 1 - a runs from 0
        // up to about 2.
        while (a >= -1.0f) 
        {
			if(flag) {
            	color.a = a;
			} else {
				color.a = 1.0f - a;
			}
            fade.renderer.material.color = color;
            yield return new WaitForFixedUpdate();
            a -= 0.08f;
        }
		
	}
	
	IEnumerator SkillFadeIn(bool flag) {
		
		skillfade.SetActive(true);
		Color color = skillfade.renderer.material.color;
        float a = 1.0f;

        while (a >= -1.0f) 
        {
			if(flag) {
            	color.a = a;
			} else {
				color.a = 1.0f - a;
			}
            skillfade.renderer.material.color = color;
            yield return new WaitForFixedUpdate();
            a -= 0.08f;
        }
		
	}
	
}
