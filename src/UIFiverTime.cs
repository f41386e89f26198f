/*
 * Renders fiverscore from the shared player data as a text bar of up to twenty equals signs in the
 * bottom-centre label, and rebuilds it every frame.
 */
using UnityEngine;

/// <summary>
/// UI time 점수 보여주기
/// </summary>
public class UIFiverTime : MonoBehaviour {
	CsInGamePlayerData csInGamePlayerData;
	GameObject currentTimeBar;
	UILabel currentTimeBarLabel;
	float time;
	float view;
	Color colorback;

	void Start () 
	{
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		
		// Find resolves the absolute hierarchy path once; if the path does not match, Start throws
		// when it reads the component.
		currentTimeBar = GameObject.Find("/UI Root (2D)/Camera/Anchor_BottomCenter/TimeBarLabel");
		currentTimeBarLabel = currentTimeBar.GetComponent<UILabel>();

		time = csInGamePlayerData.classPlayer.fiverscore;
	}
	
	void Update () 
	{
		UITimeBarView();
	}
	
	void UITimeBarView()
	{
		// The value is read again each frame; the one taken in Start only matters until the first
		// Update.
		time = csInGamePlayerData.classPlayer.fiverscore;

		// Most bands are five wide and each one drops one sign, but 85 to below 95 is a single
		// band. For example, 86 and 90 both show 18 signs, 95 shows 19, and 100 or more shows 20.
		if(time >= 100)
		{
			currentTimeBarLabel.text = "====================";		
		}
		else if(time < 100 && time >= 95)
		{
			currentTimeBarLabel.text = "===================";
		}
		else if(time < 95 && time >= 85)
		{
			currentTimeBarLabel.text = "==================";
		}
		else if(time < 85 && time >= 80)
		{
			currentTimeBarLabel.text = "=================";
		}
		else if(time < 80 && time >= 75)
		{
			currentTimeBarLabel.text = "================";
		}
        else if(time < 75 && time >= 70)
        {
            currentTimeBarLabel.text = "===============";
        }
        else if(time < 70 && time >= 65)
        {
            currentTimeBarLabel.text = "==============";
        }
        else if(time < 65 && time >= 60)
        {
            currentTimeBarLabel.text = "=============";
        }
        else if(time < 60 && time >= 55)
        {
            currentTimeBarLabel.text = "============";
        }
        else if(time < 55 && time >= 50)
        {
            currentTimeBarLabel.text = "===========";
        }
        else if(time < 50 && time >= 45)
        {
            currentTimeBarLabel.text = "==========";
        }
        else if(time < 45 && time >= 40)
        {
            currentTimeBarLabel.text = "=========";
        }
        else if(time < 40 && time >= 35)
        {
            currentTimeBarLabel.text = "========";
        }
        else if(time < 35 && time >= 30)
        {
            currentTimeBarLabel.text = "=======";
        }
        else if(time < 30 && time >= 25)
        {
            currentTimeBarLabel.text = "======";
        }
        else if(time < 25 && time >= 20)
        {
            currentTimeBarLabel.text = "=====";
        }
        else if(time < 20 && time >= 15)
        {
            currentTimeBarLabel.text = "====";
        }
        else if(time < 15 && time >= 10)
        {
            currentTimeBarLabel.text = "===";
        }
        else if(time < 10 && time >= 5)
        {
            currentTimeBarLabel.text = "==";			
        }
        else if(time < 5 && time > 0)
        {
            currentTimeBarLabel.text = "=";	
        }
        else if(time <= 0)
        {
			// Zero and negative scores clear the label. A NaN matches no branch at all and leaves
			// the previous text in place.
			currentTimeBarLabel.text = string.Empty;
        }
	}
}
