/*
 * Copies DOG.score into the top-left score label every frame. The label is found once in Start by
 * its absolute scene path; if that path does not match, Find returns null and Start throws.
 */
using UnityEngine;

public class UICurrentScore : MonoBehaviour {
  CsInGamePlayerData csInGamePlayerData;
  GameObject currentScore;
  UILabel currentScoreLabel;

  void Start()
  {
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();

    currentScore = GameObject.Find("/UI Root (2D)/Camera/Anchor_TopLeft/CurrentScoreLabel");
    currentScoreLabel = currentScore.GetComponent<UILabel>();
  }

  void Update ()
  {
    UIScore();
  }

  void UIScore()
  {
    currentScoreLabel.text = DOG.score.Value.ToString();  
  }
}
