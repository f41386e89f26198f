/*
 * Holds the game's shared session data, covering account, league, purchase and plugin fields, in
 * one ClassGlobalData owned by a persistent CsGlobalData singleton. At Awake it takes the
 * AnyiPlugin created by CsGCMReciver, so the GCMReciver object must already exist. It then keeps
 * the first instance alive and counts the league timer down once a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClassGlobalData
{
    public string version;
    public int assetversion;
    public string acountKey;

    public int m_seq;
	
    public int todaylogin;
    public int attendancecount;

    public int leaguenum;
    public bool leaguechange;
    public string leaguestring;
	public int leagueremaintime;
	
    public int usergrade;
    public int buygarnetcount;
    public int calendarcount;

    public bool vipbutton;
    public bool missonpopup;

    // 결제시스템
    public string itemcode;
    public long UserId;
    public string uk;
    public string sk;
    public string temp;
    public string pl;
    public string serverpl;
    public string st;
    public string orderId;
    public string packageName;
    public string productId;
    public long purchaseTime;
    public byte purchaseState;
    public string developerPayLoad;
    public string purchaseToken;


    // 질라 정보
    public string young;
    public string ti;
    public string userName;

    // 튜토리얼
    public bool isTuto;

    // 로그인
    public string requestcode;

    // gcm
    public string uuid;
	public	AnyiPlugin	anyi;
		
	// 결제 인터페이스
	public	bool	isPayMode;
	public	string	payId;

    /// <summary>
    /// Logs every assignment to seq before storing it.
    /// </summary>
    public int seq
    {
        get
        {
            return m_seq;
        }
        set
        {
            Debug.Log("m_seq == " + value);
            m_seq = value;
        }
    }

}

public class CsGlobalData : MonoBehaviour
{
    public ClassGlobalData globalData = new ClassGlobalData();

    public GameObject uiFont;         // UI 폰트 프로파비

    public static CsGlobalData globalDataSelf = null;

    void Awake()
    {
        // These assignments run before the duplicate check, so they also happen on a copy that is
        // about to be destroyed.
        CsGCMReciver cgm = GameObject.Find("GCMReciver").GetComponent<CsGCMReciver>();
        Debug.Log("anyi start");
        globalData.anyi = cgm.anyi;
        Debug.Log("anyi : " + globalData.anyi);

        globalData.uk = DefineString.UK_KEY;

        if (globalDataSelf)
        {
            Destroy(this);
            Destroy(this.gameObject);
        }

        else
        {
            globalDataSelf = this;
            DontDestroyOnLoad(this.gameObject);

            Init();
            // Started by name, so StopCoroutine with the same string can end it.
            StartCoroutine("LeagueTimeCheck");
        }
    }

    void Init()
    {
        globalData.vipbutton = false;
        globalData.missonpopup = false;
    }

    IEnumerator LeagueTimeCheck()
    {
        yield return null;
        while (true)
        {
            // For example, 90 reaches 0 about 90 seconds later, and after that the value keeps
            // decreasing below zero.
            globalData.leagueremaintime--;

			yield return new WaitForSeconds(1.0f);
		}
	}
}
