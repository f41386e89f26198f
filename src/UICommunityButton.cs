/*
 * Opens an external page in the browser when clicked. A click less than DELAY_TIME seconds after
 * the last accepted one is ignored.
 */
using UnityEngine;

public class UICommunityButton : MonoBehaviour {

	private float m_fOpenTime;
	public float DELAY_TIME = 1.0f;
	void ButtonClick()
	{
		float fCurTime = Time.time;
		float fDiffTime = fCurTime - m_fOpenTime;
		if(m_fOpenTime != 0 && fDiffTime < DELAY_TIME)
		{
			return;
		}
		m_fOpenTime = Time.time;
		//show official site
		Application.OpenURL("https://www.facebook.com/Zalromexstudio/");
	}
}
