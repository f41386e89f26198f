/*
 * Shows the player's active points as a slider bar and a label, and switches a present icon by
 * active count, refreshing every frame from the shared player data. Start must run Init before the
 * first Update, because Init caches the child components that UpdateActivePoint reads.
 */
using UnityEngine;

public class CsLabelActive : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;

	UILabel activepoint;
	UILabel activecount;
	UISlider activeFrame;
	
	float minActiveFrameWidth;

	// Use this for initialization
	void Start () {
	
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateActivePoint();
	}
	
	void Init()
	{
		activepoint = this.gameObject.transform.FindChild("ActivePoint").GetComponent<UILabel>();
		activecount = this.gameObject.transform.FindChild("ActiveCount").GetComponent<UILabel>();
		activeFrame = this.gameObject.transform.FindChild("Slider").GetComponent<UISlider>();
		activeFrame.transform.gameObject.SetActive(true);

        // Bar scale per point: 10 points give a foreground x scale of 24.
        minActiveFrameWidth = 2.4f;
        UpdateActivePoint();
	}

	void UpdateActivePoint()
	{
        activeFrame.foreground.localScale = new Vector3(minActiveFrameWidth * csInGamePlayerData.classPlayer.useractivepoint, activeFrame.foreground.localScale.y, activeFrame.foreground.localScale.z);
        
		// Any positive count shows PresentOn and hides PresentOff; zero or less does the reverse.
		if(csInGamePlayerData.classPlayer.useractivecount > 0)
		{
			this.gameObject.transform.FindChild("PresentOn").gameObject.SetActive(true);
			this.gameObject.transform.FindChild("PresentOff").gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.transform.FindChild("PresentOn").gameObject.SetActive(false);
			this.gameObject.transform.FindChild("PresentOff").gameObject.SetActive(true);
			
		}
		
		// For example, 10 points and a count of 3 give "10P" and "X3".
		activepoint.text = csInGamePlayerData.classPlayer.useractivepoint.ToString() + "P";
		activecount.text = "X" + csInGamePlayerData.classPlayer.useractivecount.ToString();
	}
}
