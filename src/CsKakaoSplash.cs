/*
 * When the tween finishes, starts loading the Prologue scene asynchronously.
 */
using UnityEngine;

public class CsKakaoSplash : MonoBehaviour {
	
	void OnFinish(UITweener tw)
	{
		Application.LoadLevelAsync("Prologue");
	}
}
