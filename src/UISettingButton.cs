/*
 * Loads the settings scene 0.3 s after a click, then requests a garbage collection.
 */
using UnityEngine;
using System.Collections;

public class UISettingButton : MonoBehaviour {
	
    void Start() {
	}
    
    void Update () {
	}

    void ButtonClick()
    {
        StartCoroutine("Go");
    }
	
	IEnumerator Go() {
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel("Lobby(Setting)");
		
		System.GC.Collect();
	}
}
