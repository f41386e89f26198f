/*
 * Applies the same display rule as the garnet label to usergold. Each frame the label gets "0" for
 * zero or less, the "N0" grouped value up to 9999999, and the fixed "9,999,999" above that.
 */
using UnityEngine;

public class CsLabelGold : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	UILabel text;
	
	// Use this for initialization
	void Start () {
		
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		text = this.gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(csInGamePlayerData.classPlayer.usergold <= 0)
		{
			text.text = "0";
		}
		else if(csInGamePlayerData.classPlayer.usergold > 0 && csInGamePlayerData.classPlayer.usergold <= 9999999)
		{
			text.text = csInGamePlayerData.classPlayer.usergold.ToString("N0");
		}
		else if(csInGamePlayerData.classPlayer.usergold > 9999999)
		{
			text.text = "9,999,999";
		}
	}
}
