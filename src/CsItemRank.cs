/*
 * Fills one row of the global ranking for a user ID. SetData first hides every sprite, marker and
 * label through Init, then looks the ID up in listGlobalRank. It shows the name, the score with
 * digit grouping, and either a sprite for ranks 1 to 3 or the rank number.
 */
using UnityEngine;
using mcs;

public class CsItemRank : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData;
	
	public UISprite m_spRank1;
	public UISprite m_spRank2;
	public UISprite m_spRank3;
	
	public GameObject m_obOffMe;
	public GameObject m_obOnMe;
	
	public GameObject m_obChargeTime;
	public GameObject m_obChargeTime2;
	
	public GameObject m_obBlockFriend;
	public GameObject m_obBlockPester;
	public GameObject m_obPesterFriend;
	public GameObject m_obRecieveFriend;
	
	public UILabel m_labelRank;
	public UILabel m_labelName;
	public UILabel m_labelScore;
	
	public UILabel m_labelChargeTime;
	public UILabel m_labelChargeTime2;
	
	bool m_bBlockPoset;
	
	[HideInInspector]
	public long m_strID;
	
	[HideInInspector]
	public int m_iArray = -1;
	[HideInInspector]
	public long m_longUserID = -1;
	
	// Use this for initialization
	void Awake()
	{
		if(csInGamePlayerData == null)
		{
			csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		}
	}

	void Init()
	{
		m_spRank1.enabled = false;
		m_spRank2.enabled = false;
		m_spRank3.enabled = false;
		
		m_obOffMe.SetActive(false);
		m_obOnMe.SetActive(false);
		
		m_obBlockFriend.SetActive(false);
		m_obBlockPester.SetActive(false);
		m_obPesterFriend.SetActive(false);
		m_obRecieveFriend.SetActive(false);
		
		m_labelName.enabled = false;
		m_labelScore.enabled = false;
		m_labelRank.enabled = false;
		
		
		m_obChargeTime.SetActive(false);
		m_labelChargeTime.enabled = false;
		
		m_obChargeTime2.SetActive(false);
		m_labelChargeTime2.enabled = false;
	}
	
	public void SetData( string _strUserID)
	{	
		// Init runs first, so a reused row shows nothing left over from its previous entry.
		Init();
		m_labelName.enabled = true;
		
		if(csInGamePlayerData == null)
		{
			csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		}
		// long.Parse throws on an ID that is not a whole number.
		long lUserID =  long.Parse(_strUserID);
		var buf = csInGamePlayerData.listGlobalRank.Find(rhs => rhs.userid == lUserID);
		// When no entry matches, only the name label is visible and it keeps its old text.
		// m_iArray and m_longUserID are left unchanged.
		if(buf == null)
		{
			return;
		}
		m_labelName.text = buf.userName;
		m_iArray = buf.rank -1;
		m_longUserID = buf.userid;
		m_labelScore.enabled = true;
		// "N0" groups digits by the current culture, for example 1234567 becomes "1,234,567" in
		// English.
		m_labelScore.text = buf.score.ToString("N0");
		
		switch(buf.rank)
		{
		case 1:
				m_spRank1.enabled = true; 
			break;
			
		case 2:
				m_spRank2.enabled = true; 
			break;
			
		case 3: 
				m_spRank3.enabled = true; 
			break;
		
		default:
				m_labelRank.enabled = true;
				m_labelRank.text = buf.rank.ToString();
			break;
        }
    }
}
