/*
 * Drives the booster button and its count in DOG.boostercount. Init grants one charge when
 * boostitem is 0, which the tutorial forces; otherwise it hides the button with a count of 0.
 * Update hides the button once the count reaches 0. Otherwise it shows the count and covers the
 * button during boss or fever mode, midMode or characterStatus 7. ButtonClick spends a charge on a
 * booster jump only when every gate passes.
 */
using UnityEngine;

public class UIBooster : MonoBehaviour 
{
	CsPlayer csPlayer;
	CsInGamePlayerData csInGamePlayerData;
	CsLand csLand;
    
    public GameObject cover;
	
	UILabel boosterLabel;
    
	public bool load;

    void Start()
    {
        csPlayer = GameObject.Find("Player").GetComponent<CsPlayer>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csLand = GameObject.Find("LandManager").GetComponent<CsLand>();

		boosterLabel = gameObject.transform.FindChild("BoosterLabel").gameObject.GetComponent<UILabel>();

        Init();

        load = false;
    }
	
	void Update()
	{
		// Init sets boostitem to 0 in the tutorial, so this branch applies only if boostitem
		// changes later in a tutorial run. It then spends a charge and hides the button.
		if(csInGamePlayerData.classPlayer.isTuto && csInGamePlayerData.classPlayer.boostitem != 0)
		{
            DOG.boostercount.Value--;
			gameObject.SetActive(false);
			boosterLabel.text = string.Empty;
		}
		
		if(DOG.boostercount.Value <= 0)
		{
			// Once the object is inactive, Unity stops calling Update, so the button stays hidden
			// until something reactivates it.
			gameObject.SetActive(false);
			boosterLabel.text = string.Empty;
		}
		else
		{
            if (csInGamePlayerData.classPlayer.mode != 0 || csLand.midMode || csPlayer.characterStatus == 7) // boss나 fever or land or 멈춰 
			{
				cover.SetActive(true);
			}
			else
			{
				cover.SetActive(false);
			}

            boosterLabel.text = DOG.boostercount.Value.ToString();
		}
	}
		
	void Init()
	{
		if(csInGamePlayerData.classPlayer.isTuto)
		{
			csInGamePlayerData.classPlayer.boostitem = 0;	
		}
		
		if(csInGamePlayerData.classPlayer.boostitem == 0)
		{
			DOG.boostercount.Value = 1;
		}
        else
        {
            DOG.boostercount.Value = 0;
            gameObject.SetActive(false);
            boosterLabel.text = string.Empty;
        }
	}
		
	void ButtonClick()
	{
        // The gates, in order: game time running, run started, startBackground positive, mode 0,
        // no midMode, characterStatus not 7, and no booster already active.
        if (Time.timeScale != 0)
		{
			if(csPlayer.startRun)
			{
				if(csPlayer.startBackground > 0)
				{
					if(csInGamePlayerData.classPlayer.mode == 0)
					{
						if(!csLand.midMode)
						{
                            if (csPlayer.characterStatus != 7)
                            {
                                if (!csPlayer.goBooster)
                                {
                                    csPlayer.boosterType = true;
                                    csPlayer.SpeedJumpStart(4.9f, csPlayer.boosterType);
                                    DOG.boostercount.Value--;
                                }
                            }
						}
					}
				}
			}	
		}        
	}    
}
