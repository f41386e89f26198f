/*
 * Shows the current stage number in the top-centre label every frame. Start sets that shared stage
 * value to 1, so each load begins counting at stage 1.
 */
using UnityEngine;

public class UIStage : MonoBehaviour {
  CsInGamePlayerData csInGamePlayerData;
  GameObject currentStage;
  UILabel currentStageLabel;
  
  void Start () {
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
    currentStage = GameObject.Find("/UI Root (2D)/Camera/Anchor_TopCenter/StageLabel");
    currentStageLabel = currentStage.GetComponent<UILabel>();
    csInGamePlayerData.classPlayer.currentstage = 1;
  }
  
  void Update () {
	  UICurrentStage();
  }

  void UICurrentStage()
  {
    currentStageLabel.text = csInGamePlayerData.classPlayer.currentstage.ToString();
  }
}
