/*
 * Each frame, shows the present-change button and hides the no-present notice when the player's
 * useractivecount is nonzero, and does the reverse when it is zero.
 */
using UnityEngine;

public class CsActivePresent : MonoBehaviour {
	private CsInGamePlayerData csInGamePlayerData;
	
	void Start () {
		// Player data comes from the CsInGamePlayerData component on the GlobalData object.
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
	}
	
	void Update () {
		if(csInGamePlayerData.classPlayer.useractivecount == 0) {
			gameObject.transform.FindChild("Panel1/PresentChangeButton").gameObject.SetActive(false);
			gameObject.transform.FindChild("Panel1/NoPresent").gameObject.SetActive(true);
		}
		else {
			gameObject.transform.FindChild("Panel1/PresentChangeButton").gameObject.SetActive(true);
			gameObject.transform.FindChild("Panel1/NoPresent").gameObject.SetActive(false);
		}
	}
}
