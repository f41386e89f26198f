/*
 * ButtonClick starts a coroutine that plays prolog.mp4 full screen on black, aspect-fit and
 * cancellable by input.
 */
using UnityEngine;
using System.Collections;

public class CsMoviePlayButton : MonoBehaviour 
{
	void ButtonClick ()
	{
		StartCoroutine( MoiePlay () );
	}
	
	IEnumerator MoiePlay()
	{
		Handheld.PlayFullScreenMovie( "prolog.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit );
		yield return new WaitForEndOfFrame();
	}
}
