/*
 * Writes the player's usermoneypoint to this object's UILabel every frame, clamped for display.
 * Zero or less shows "0", values up to 9999999 use "N0" grouping such as "1,234,567", and anything
 * larger shows the fixed "9,999,999".
 */
using UnityEngine;

public class CsLabelGarnet : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	UILabel text;
	
	// Use this for initialization
	void Start () {
	
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		text = this.gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(csInGamePlayerData.classPlayer.usermoneypoint <= 0)
		{
			text.text = "0";
		}
		else if(csInGamePlayerData.classPlayer.usermoneypoint > 0 && csInGamePlayerData.classPlayer.usermoneypoint <= 9999999)
		{
			text.text = csInGamePlayerData.classPlayer.usermoneypoint.ToString("N0");
		}
		else if(csInGamePlayerData.classPlayer.usermoneypoint > 9999999)
		{
			text.text = "9,999,999";
		}
	}
}
