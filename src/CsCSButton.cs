using UnityEngine;

public class CsCSButton : MonoBehaviour {
	
	public float 			DELAY_TIME = 1.0f;								// 딜레이타임
	private float 			m_fOpenTime;									// 팝업이 실행된 시간

    /// <summary>
    /// Opens the help page at most once per DELAY_TIME seconds. With 1.0, clicks at 5.0 and 5.4
    /// open it once, and a click at 6.1 opens it again.
    /// </summary>
    private void ButtonClick()
    {
        float fCurTime = Time.time - m_fOpenTime;

        if (m_fOpenTime != 0.0f && fCurTime < DELAY_TIME)
            return;

        m_fOpenTime = Time.time;

        Application.OpenURL("http://robowebhelpdev.evdevan.net");
    }
}
