/*
 * Shows a fever banner. Seek fades in the Fever, Stage and Deco children over half a second and
 * holds them about 7.2 seconds. It then fades them out and destroys this object 1.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class CsNameTagFever : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine("Seek");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Hide can be started from outside to fade this object out early. It destroys the whole root
	/// hierarchy, not just this object, 1.7 seconds after it starts.
	/// </summary>
	public IEnumerator Hide()
	{
		TweenAlpha.Begin (this.gameObject, 0.5f,0);
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject.transform.root.gameObject, 1.5f);
	}
	
	IEnumerator Seek () 
	{
		
		TweenAlpha.Begin (gameObject.transform.FindChild("Fever").gameObject, 0.5f, 1);
		TweenAlpha.Begin (gameObject.transform.FindChild("Stage").gameObject, 0.5f, 1);
		TweenAlpha.Begin (gameObject.transform.FindChild("Deco").gameObject, 0.5f, 1);
				
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(7.0f);
		
		TweenAlpha.Begin (gameObject.transform.FindChild("Fever").gameObject, 0.5f, 0);
		TweenAlpha.Begin (gameObject.transform.FindChild("Stage").gameObject, 0.5f, 0);
		TweenAlpha.Begin (gameObject.transform.FindChild("Deco").gameObject, 0.5f, 0);
		
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}
}
