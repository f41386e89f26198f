/*
 * Fills the lobby's daily mission panel from classMission in the shared player data and tracks a
 * menuTuto flag on the player. In the Lobby(Main) scene, Start sizes the per-mission arrays
 * through Init and then calls ShowMission, which depends on those arrays. ShowMission writes
 * titles, progress and rewards and chooses which complete and reward icons show. OnDestroy moves
 * menuTuto from 1 to 2 when the object is destroyed in the lobby and resets it to 0 in every other
 * case.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    private	CsInGamePlayerData	csInGamePlayerData;
    private GameObject[]	missionTitle;
    private UILabel[]		missionTitleLabel;
    private GameObject[]	missionCount;
    private UILabel[]		missionCountLabel;
    private GameObject[]	missionTotalCount;
    private UILabel[]		missionTotalCountLabel;
    private GameObject[]	missionRewardCount;
    private UILabel[]		missionRewardCountLabel;
    private int[]			missionComplete;
    /// <summary>
    /// Optional labels; each one gets fixed text in Start only if it is assigned.
    /// </summary>
    public  UILabel ok_btn;
    public UILabel title;
    public UILabel content;

    // Use this for initialization
    void Start()
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();

        if (ok_btn != null)
        {
            ok_btn.text = "确认";
        }

        if (title != null)
        {
            title.text = "确认今天任务";
        }

        if (content != null)
        {
            content.text = string.Empty;
        }
        // Missions are only built and shown in the lobby scene. Elsewhere the arrays stay null and
        // only the fixed labels are set.
        if (Application.loadedLevelName.Equals("Lobby(Main)"))
        {
            this.Init();
            this.ShowMission();
            // Marks that the mission panel was shown in the lobby; OnDestroy reads this value to
            // choose the next state.
            csInGamePlayerData.classPlayer.menuTuto = 1;
        }
    }

    void OnDestroy()
    {
        // Only a value of 1 advances to 2. Any other value, including an existing 2, is reset to
        // 0, and so is every destroy outside Lobby(Main).
        if (Application.loadedLevelName.Equals("Lobby(Main)"))
        {
            if (csInGamePlayerData.classPlayer.menuTuto == 1)
            {
                csInGamePlayerData.classPlayer.menuTuto = 2;
            }
            else
            {
                csInGamePlayerData.classPlayer.menuTuto = 0;
            }
        }
        else
        {
            csInGamePlayerData.classPlayer.menuTuto = 0;
        }
    }

    /// <summary>
    /// Sizes every per-mission array to classMission.Count. It must run before ShowMission, which
    /// writes into these arrays.
    /// </summary>
    public void Init()
    {
        missionTitle =new GameObject[csInGamePlayerData.classMission.Count];
        missionTitleLabel = new UILabel[csInGamePlayerData.classMission.Count];
        missionCount = new GameObject[csInGamePlayerData.classMission.Count];
        missionCountLabel = new UILabel[csInGamePlayerData.classMission.Count];
        missionTotalCount = new GameObject[csInGamePlayerData.classMission.Count];
        missionTotalCountLabel = new UILabel[csInGamePlayerData.classMission.Count];
        missionRewardCount = new GameObject[csInGamePlayerData.classMission.Count];
        missionRewardCountLabel = new UILabel[csInGamePlayerData.classMission.Count];
        missionComplete = new int[csInGamePlayerData.classMission.Count];
    }

    public void ShowMission()
    {
		// Labels are bound to three fixed slots, A, B and C, at indices 0 to 2. So classMission
		// must hold at least three entries, and a mission beyond the third has no label to write
		// to.
		missionTitleLabel[0] = this.gameObject.transform.FindChild("Panel2/A/MissionLabel").GetComponent<UILabel>();
        missionTitleLabel[1] = this.gameObject.transform.FindChild("Panel2/B/MissionLabel").GetComponent<UILabel>();
        missionTitleLabel[2] = this.gameObject.transform.FindChild("Panel2/C/MissionLabel").GetComponent<UILabel>();
		missionRewardCountLabel[0] = this.gameObject.transform.FindChild("Panel2/A/PriceLabel").GetComponent<UILabel>();
        missionRewardCountLabel[1] = this.gameObject.transform.FindChild("Panel2/B/PriceLabel").GetComponent<UILabel>();
        missionRewardCountLabel[2] = this.gameObject.transform.FindChild("Panel2/C/PriceLabel").GetComponent<UILabel>();
		missionCountLabel[0] = this.gameObject.transform.FindChild("Panel2/AScore/MyScore").GetComponent<UILabel>();
        missionCountLabel[1] = this.gameObject.transform.FindChild("Panel2/BScore/MyScore").GetComponent<UILabel>();
        missionCountLabel[2] = this.gameObject.transform.FindChild("Panel2/CScore/MyScore").GetComponent<UILabel>();
		missionTotalCountLabel[0] = this.gameObject.transform.FindChild("Panel2/AScore/MissionScore").GetComponent<UILabel>();
        missionTotalCountLabel[1] = this.gameObject.transform.FindChild("Panel2/BScore/MissionScore").GetComponent<UILabel>();
        missionTotalCountLabel[2] = this.gameObject.transform.FindChild("Panel2/CScore/MissionScore").GetComponent<UILabel>();
		
        for (int i = 0; i < csInGamePlayerData.classMission.Count; i++)
        {
            missionTitleLabel[i].text = csInGamePlayerData.classMission[i].missiontitle;
            // Counts use the "N0" format, which groups thousands with no decimals; for example,
            // 12345 shows as 12,345 under a culture that uses commas.
            missionCountLabel[i].text = csInGamePlayerData.classMission[i].userAchieveCount.ToString("N0");
            missionTotalCountLabel[i].text = csInGamePlayerData.classMission[i].totalachievecount.ToString("N0");

            // A mission whose code has 'A' as its second character shows a fixed 0 / 1 instead of
            // its counts. The code must be at least two characters long for Substring(1,1).
            if (csInGamePlayerData.classMission[i].missioncode.Substring(1,1).Equals("A"))
            {
                missionCountLabel[i].text = "0";
                missionTotalCountLabel[i].text = "1";
            }
            
            // An isachieve above zero shows the slot's complete marker and hides its score row;
            // zero or less does the reverse. Index i picks slot A, B or C.
            if (csInGamePlayerData.classMission[i].isachieve > 0)
            {
                if (i == 0)
                {
                    this.gameObject.transform.FindChild("Panel1/AComplete").gameObject.SetActive(true);
                    this.gameObject.transform.FindChild("Panel2/AScore").gameObject.SetActive(false);
                }
                else if (i == 1)
                {
                    this.gameObject.transform.FindChild("Panel1/BComplete").gameObject.SetActive(true);
                    this.gameObject.transform.FindChild("Panel2/BScore").gameObject.SetActive(false);
                }
                else if (i == 2)
                {
                    this.gameObject.transform.FindChild("Panel1/CComplete").gameObject.SetActive(true);
                    this.gameObject.transform.FindChild("Panel2/CScore").gameObject.SetActive(false);
                }
            }
            else
            {
                if (i == 0)
                {
                    this.gameObject.transform.FindChild("Panel1/AComplete").gameObject.SetActive(false);
                    this.gameObject.transform.FindChild("Panel2/AScore").gameObject.SetActive(true);
                }
                else if (i == 1)
                {
                    this.gameObject.transform.FindChild("Panel1/BComplete").gameObject.SetActive(false);
                    this.gameObject.transform.FindChild("Panel2/BScore").gameObject.SetActive(true);
                }
                else if (i == 2)
                {
                    this.gameObject.transform.FindChild("Panel1/CComplete").gameObject.SetActive(false);
                    this.gameObject.transform.FindChild("Panel2/CScore").gameObject.SetActive(true);
                }
            }
			
			// The reward count is written for every slot, whether or not the mission is complete.
			missionRewardCountLabel[i].text = csInGamePlayerData.classMission[i].rewardcount.ToString("N0");
			
			// A reward type of exactly "A" shows the garnet icon; any other value, including null,
			// shows the gold icon.
			if (csInGamePlayerData.classMission[i].rewardtype == "A")
			{
				if (i == 0)
				{
					this.gameObject.transform.FindChild("Panel1/A/PresentGarnet").gameObject.SetActive(true);
					this.gameObject.transform.FindChild("Panel1/A/PresentGold").gameObject.SetActive(false);
				}
				else if (i == 1)
				{
					this.gameObject.transform.FindChild("Panel1/B/PresentGarnet").gameObject.SetActive(true);
					this.gameObject.transform.FindChild("Panel1/B/PresentGold").gameObject.SetActive(false);
				}
				else if (i == 2)
				{
					this.gameObject.transform.FindChild("Panel1/C/PresentGarnet").gameObject.SetActive(true);
					this.gameObject.transform.FindChild("Panel1/C/PresentGold").gameObject.SetActive(false);
				}
			}
			else
			{
				if (i == 0)
				{
					this.gameObject.transform.FindChild("Panel1/A/PresentGarnet").gameObject.SetActive(false);
					this.gameObject.transform.FindChild("Panel1/A/PresentGold").gameObject.SetActive(true);
				}
				else if (i == 1)
				{
					this.gameObject.transform.FindChild("Panel1/B/PresentGarnet").gameObject.SetActive(false);
					this.gameObject.transform.FindChild("Panel1/B/PresentGold").gameObject.SetActive(true);
				}
				else if (i == 2)
				{
					this.gameObject.transform.FindChild("Panel1/C/PresentGarnet").gameObject.SetActive(false);
					this.gameObject.transform.FindChild("Panel1/C/PresentGold").gameObject.SetActive(true);
				}
			}
        }
    }
}
