/*
 * Shows the run distance from the shared player data in the top-left meter label every frame, and
 * resets that distance to 0 in Start.
 */
using UnityEngine;

/// <summary>
/// UI meter 점수 보여주기
/// </summary>
public class UIMeter : MonoBehaviour {
  CsInGamePlayerData csInGamePlayerData;
  GameObject currentMeter;
  UILabel currentMeterLabel;
  
  void Start () 
  {
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
    currentMeter = GameObject.Find("/UI Root (2D)/Camera/Anchor_TopLeft/MeterLabel");
    currentMeterLabel = currentMeter.GetComponent<UILabel>();
    
    csInGamePlayerData.classPlayer.runmeter = 0;
  }
  
  void Update () 
  {
	  UIPlayerMeter();
  }

  void UIPlayerMeter()
  {
    string str = "0";
    
    // Negative distances display as 0; zero and above show the value as it is.
    if(csInGamePlayerData.classPlayer.runmeter < 0)
    {
      currentMeterLabel.text = str;
    }
    else if(csInGamePlayerData.classPlayer.runmeter >= 0)
    {
      currentMeterLabel.text = csInGamePlayerData.classPlayer.runmeter.ToString();
    }
  }
}
