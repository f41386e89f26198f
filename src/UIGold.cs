/*
 * Displays the shared gold counter in the top-right label, zero-padded to five digits, and resets
 * that counter to 0 when it starts.
 */
using UnityEngine;

/// <summary>
/// UI gold 점수 보여주기 
/// </summary>
public class UIGold : MonoBehaviour {
	CsInGamePlayerData csInGamePlayerData;
	GameObject currentGold;
	UILabel currentGoldLabel;
	
	void Start () 
	{
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		currentGold = GameObject.Find("/UI Root (2D)/Camera/Anchor_TopRight/GoldLabel");
		currentGoldLabel = currentGold.GetComponent<UILabel> ();
		// Because of this reset, each scene that holds this component begins with no gathered
		// gold.
		csInGamePlayerData.classPlayer.getgold = 0;
	}
	
	void Update () 
	{
		UICurrentGold();
	}
	
	void UICurrentGold()
	{
		// Each branch adds zeros for the missing digits. For example, 42 reaches the below-100
		// branch and shows as 00042, while 10000 or more is shown unpadded.
		if(csInGamePlayerData.classPlayer.getgold < 10.0f)
		{
			currentGoldLabel.text = "0000" + csInGamePlayerData.classPlayer.getgold.ToString();
		}
		else if(csInGamePlayerData.classPlayer.getgold < 100.0f)
		{
			currentGoldLabel.text = "000" + csInGamePlayerData.classPlayer.getgold.ToString();
		}
		else if(csInGamePlayerData.classPlayer.getgold < 1000.0f)
		{
			currentGoldLabel.text = "00" + csInGamePlayerData.classPlayer.getgold.ToString();
		}
		else if(csInGamePlayerData.classPlayer.getgold < 10000.0f)
		{
			currentGoldLabel.text = "0" + csInGamePlayerData.classPlayer.getgold.ToString();
		}
		else 
		{
			currentGoldLabel.text = csInGamePlayerData.classPlayer.getgold.ToString();
		}
	}
}
