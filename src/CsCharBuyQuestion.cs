/*
 * On click, builds a purchase confirmation for the character at classPlayer.selectingChar and
 * hands it to the CsTextPopup on the object named Crayg. The price comes from the shared player
 * data, which Start finds on GlobalData.
 */
using UnityEngine;

public class CsCharBuyQuestion : MonoBehaviour {
	private CsInGamePlayerData csInGamePlayerData;
	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent <CsInGamePlayerData>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void ButtonClick(){
		string character1Name = "";
		CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		// Indices 0 to 3 each map to a fixed display name. Any other index leaves the name empty,
		// but moneyprice is still indexed with it.
		if (csInGamePlayerData.classPlayer.selectingChar == 0)
		{
			character1Name = "埃利亚斯";
		}
		else if (csInGamePlayerData.classPlayer.selectingChar == 1)
		{
			character1Name = "雷拉";
		}
		
		else if (csInGamePlayerData.classPlayer.selectingChar == 2)
		{
			character1Name = "万斯";
		}
		
		else if (csInGamePlayerData.classPlayer.selectingChar == 3)
		{
			character1Name = "诺瓦";
		}
		
		csTextPopup.Popup(csInGamePlayerData.classPlayer.moneyprice[csInGamePlayerData.classPlayer.selectingChar].ToString() + string.Format("以石榴石购买{0}机器人。\n\n确定购买吗", character1Name), "CsCharBuyButton", true);
		
	}
}
