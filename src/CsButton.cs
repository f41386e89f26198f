/*
 * Waits 0.3 seconds in a coroutine after ButtonClick, then loads the Intro scene.
 */
using UnityEngine;
using System.Collections;

public class CsButton : MonoBehaviour
{
	void Start()
	{
	}
    void Update()
    {
    }
	void ButtonClick()
	{
		StartCoroutine("Go");

	}
	
	IEnumerator Go()
	{
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel("Intro");
	}
}
