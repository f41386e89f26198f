/*
 * Shows a hint label, then after 3 seconds starts blinking it, one second on and half a second
 * off, and lets a click hide root.
 */
using UnityEngine;
using System.Collections;

public class CsUITuto : MonoBehaviour {

	public GameObject root;
	public GameObject text;
	bool click;

	UILabel la;

	void Start ()
	{
		click = false;
		la = this.text.GetComponent<UILabel>();
		la.text = "点击画面可使用菜单.";
		StartCoroutine(UITuto());
	}

	IEnumerator UITuto()
	{
		yield return new WaitForSeconds(3.0f);
		StartCoroutine(TextFlash());
	}

	IEnumerator TextFlash()
	{
		bool loop = true;
		text.SetActive(true);
		click = true;
		yield return null;
		while(loop)
		{
			yield return new WaitForSeconds(1.0f);
			text.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			text.SetActive(true);
		}
	}

	void OnClick()
	{
		// Clicks during the first 3 seconds are ignored, since click becomes true only when the
		// blinking starts.
		if(click)
		{
			root.SetActive(false);
		}
	}
}
