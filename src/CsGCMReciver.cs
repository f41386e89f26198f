/*
 * A persistent singleton that creates the AnyiPlugin and initializes the login manager. Once the
 * game clock passes delayTime, it shows texture and downloads a title banner into persistent
 * storage. It also stores a registration ID and token passed to it as strings.
 */
using UnityEngine;
using System.Collections;

public class CsGCMReciver : MonoBehaviour
{
	[HideInInspector]
	public	string		m_recRegID;
	[HideInInspector]
	public	string		m_recRegToken;
			
			public	bool	IsPlayerInfoReset = false;
	
			public	AnyiPlugin				anyi;
	
	
	public static CsGCMReciver cgmSelf = null;
	public	GameObject		texture;

	bool	oneTimeCheck;
	public float		delayTime;
	
    void Awake()
    {
        // These steps run before the duplicate check, so a second copy also creates a plugin and
        // may clear the PlayerInfo preference before it is destroyed.
        CsLoginManager.Instance.Init();
		anyi = new AnyiPlugin();
		
		texture.SetActive(false);
		
		oneTimeCheck = true;
		
        if (IsPlayerInfoReset) PlayerPrefs.DeleteKey("PlayerInfo");

		if (cgmSelf)
		{
			Destroy(this);
			Destroy(this.gameObject);
		}
		else
		{
			cgmSelf = this;
			
			DontDestroyOnLoad(this.gameObject);
		}		
    }

	// Update is called once per frame
	void Update()
	{
		if(delayTime < Time.time && oneTimeCheck)
		{
			texture.SetActive(true);
			oneTimeCheck = false;

			StartCoroutine(LoadTitleBanner ());
		}
		
	}

    private void recRegID(string _arg)
    {
        m_recRegID = _arg;
    }

	
	public IEnumerator LoadTitleBanner()
	{					
		// 원격 데이터 저장
		WWW www = new WWW("http://robocdndev.evdevan.net/EventImages/robo_banner_1.png"); // z톡에 올라간 이미지 다운
		yield return www;
		
		if (www.error == null)
		{
            CsUtil.SaveFileToPersistentDataPath(www.bytes, "robo_banner_1.png");
        }
        else
        {
            Debug.LogError("ERROR: " + www.error);
        }
	}
	
    private void CallRegToken(string _arg)
    {			
  		m_recRegToken = _arg;
	}
}
