/*
 * Shows the post count on a badge each frame. A positive count turns on "PostSprite" and writes
 * the number, capped so that 150 shows "99". Zero or less hides the sprite and clears the label.
 */
using UnityEngine;

public class CsPostCount : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	UILabel postcountLabel;
	
	// Use this for initialization
	void Start () {
	
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		postcountLabel = this.gameObject.transform.FindChild("PostCountLabel").GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		PostCount();
	}
	
	void PostCount()
	{
		if(csInGamePlayerData.classPlayer.postcount > 0)
		{
			this.gameObject.transform.FindChild("PostSprite").gameObject.SetActive(true);
			
			if(csInGamePlayerData.classPlayer.postcount > 99)
			{
				postcountLabel.text = "99";
			}
			else
			{
				postcountLabel.text = csInGamePlayerData.classPlayer.postcount.ToString();
			}
		}
		else
		{
			this.gameObject.transform.FindChild("PostSprite").gameObject.SetActive(false);
			postcountLabel.text = string.Empty;
		}
	}
}
