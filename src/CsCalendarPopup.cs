/*
 * Sets up the calendar popup once at start from the global calendarcount, hiding later days and
 * choosing cover or back for each shown day.
 */
using UnityEngine;

public class CsCalendarPopup : MonoBehaviour {
	private CsGlobalData csGlobalData;

	void Start () {
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

		// For days 1 to 25 with calendarcount 3, days 4 to 25 are hidden, days 1 and 2 lose their
		// Cover, and day 3 loses its Back.
		for(int i = 1; i < 26; i++) {
			if(i > csGlobalData.globalData.calendarcount)
				gameObject.transform.FindChild("Panel2/" + i.ToString()).gameObject.SetActive(false);
			else if(i < csGlobalData.globalData.calendarcount)
				gameObject.transform.FindChild("Panel2/" + i.ToString() + "/Cover").gameObject.SetActive(false);
			else
				gameObject.transform.FindChild("Panel2/" + i.ToString() + "/Back").gameObject.SetActive(false);
		}
	}

	void Update () {

	}
}
