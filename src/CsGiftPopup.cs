/*
 * Handles a click on a gift button. It removes the button's whole popup hierarchy, asks the text
 * popup on "Crayg" to open "GiftPopup", and marks the attendance day on the new
 * "GiftPopup(Clone)". The day comes from attendancecount in the shared global data.
 */
using UnityEngine;

public class CsGiftPopup : MonoBehaviour {

	Transform globalData;

	// Use this for initialization
	void Start () {
		globalData = GameObject.Find("GlobalData").transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ButtonClick()
	{
		Destroy(this.gameObject.transform.root.gameObject);

		CsTextPopup textPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		textPopup.NonTextPopup("GiftPopup", "CsMissionButton", true);
		DayGift(globalData.GetComponent<CsGlobalData>().globalData.attendancecount);
	}
	/// <summary>
	/// Clears every Today and YesterDay marker, then sets them from the day. With day 3,
	/// "Panel1/3/Today" is shown and the YesterDay markers under "Panel3/1" and "Panel3/2" are
	/// turned on. Children named 1 through 7 must exist, so day is expected in 1..7.
	/// </summary>
	void DayGift(int day)
	{
		GameObject giftPopup = GameObject.Find ("GiftPopup(Clone)");
		for (int i = 0; i < 7; i++) {
			giftPopup.transform.FindChild ("Panel1/" + (i + 1).ToString () + "/Today").gameObject.SetActive (false);
			giftPopup.transform.FindChild ("Panel3/" + (i + 1).ToString () + "/YesterDay").gameObject.SetActive (false);
		}
		giftPopup.transform.FindChild ("Panel1/" + day + "/Today").gameObject.SetActive (true);
		giftPopup.transform.FindChild ("Panel3/" + day + "/YesterDay").gameObject.SetActive (false);
		for (int i = 0; i < 7; i++) {
			if (day - (i + 1) > 0) {
				giftPopup.transform.FindChild ("Panel1/" + (day - (i + 1)).ToString () + "/Today").gameObject.SetActive (false);
				giftPopup.transform.FindChild ("Panel3/" + (day - (i + 1)).ToString () + "/YesterDay").gameObject.SetActive (true);
			}
		}
	}
}
