/*
 * Shows the current combo on the ComboLabel, found by its absolute scene path. The value is padded
 * with leading zeros to five characters and refreshed every frame. Start resets combo to 0.
 */
using UnityEngine;

public class UICombo : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData;
	GameObject currentCombo;
	UILabel currentComboLabel;
		
	void Start()
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		// The leading slash matches only a root object at exactly this path. If it is absent, Find
		// returns null and the next line throws.
		currentCombo = GameObject.Find("/UI Root (2D)/Camera/Anchor_TopRight/ComboLabel");
		currentComboLabel = currentCombo.GetComponent<UILabel>();
		
		csInGamePlayerData.classPlayer.combo = 0;
	}

	void Update()
	{
		UICurrentCombo();
	}
	
	void UICurrentCombo()
	{
		// For example, 7 gives "00007" and 42 gives "00042", while 10000 and above print as is. A
		// negative value falls into this first branch and gives, for example, "0000-3".
		if(csInGamePlayerData.classPlayer.combo < 10)
		{
			currentComboLabel.text = "0000" + csInGamePlayerData.classPlayer.combo.ToString();
		}
		else if(csInGamePlayerData.classPlayer.combo < 100)
		{
			currentComboLabel.text = "000" + csInGamePlayerData.classPlayer.combo.ToString();
		}
		else if(csInGamePlayerData.classPlayer.combo < 1000)
		{
			currentComboLabel.text = "00" + csInGamePlayerData.classPlayer.combo.ToString();
		}
		else if(csInGamePlayerData.classPlayer.combo < 10000)
		{
			currentComboLabel.text = "0" + csInGamePlayerData.classPlayer.combo.ToString();
		}
		else
		{
			currentComboLabel.text = csInGamePlayerData.classPlayer.combo.ToString();
		}
	}
}
