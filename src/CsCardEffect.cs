/*
 * Briefly shows the card child whose name is the player's saname: it fades in over 0.4 seconds,
 * fades out starting one second after Start, and the object destroys itself at 1.7 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CsCardEffect : MonoBehaviour {

	/*------------------------------*
	    * 변수.
	    *------------------------------*/
	CsPlayer csPlayer;
	
	/*------------------------------*
	    * Start().
	    *------------------------------*/
	void Start () {
		csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();

		StartCoroutine(Hide (csPlayer.saname));
	}
	
	void Update () {

	}
	/*------------------------------*
	    * 사라지는 함수.
	    *------------------------------*/
	IEnumerator Hide(string card)
    {
		//나타나며 진해지는 효과.
		TweenAlpha.Begin(gameObject.transform.FindChild(card).gameObject, 0.4f, 1);
		// These two waits put one second between starting the fade-in and starting the fade-out.
		yield return new WaitForSeconds(0.2f);

		yield return new WaitForSeconds(0.8f);

		//사라지는 효과.
		TweenAlpha.Begin(gameObject.transform.FindChild(card).gameObject, 0.4f, 0);
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(0.5f);

		Destroy(gameObject);
	}
}
