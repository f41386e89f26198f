/*
 * Shows DOG.stageclearscore in the top-left goal label every frame. OnOff shows the object in mode
 * 0 and hides it in mode 1.
 */
using UnityEngine;

public class UIGoalScore : MonoBehaviour {
	CsInGamePlayerData csInGamePlayerData;
	GameObject currentScore;
	UILabel currentScoreLabel;

	void Start()
	{
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		
		currentScore = GameObject.Find("/UI Root (2D)/Camera/Anchor_TopLeft/GoalScoreLabel");
		currentScoreLabel = currentScore.GetComponent<UILabel>();
	}

	void Update ()
	{
		UIScore();
	}
	
	void UIScore()
	{
		currentScoreLabel.text = DOG.stageclearscore.Value.ToString();  
	}
	
	public void OnOff()
	{
		if(csInGamePlayerData.classPlayer.mode == 0)
		{
			// Any other mode leaves the current visibility unchanged.
			transform.gameObject.active = true;
		}
		else if(csInGamePlayerData.classPlayer.mode == 1)
		{
			transform.gameObject.active = false;
		}
	}
}
