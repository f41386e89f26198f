/*
 * Controls the login screen's terms panel and its guest and login buttons. Awake checks the
 * CONDITION_APPLY preference and finds the Auth component, and Start hands the buttons to
 * CsLoginManager. The On* methods react to button and popup messages; a guest login sets
 * auth.stringID to "Guest" and starts auth.Work.
 */
using UnityEngine;

public class CsLogIn : MonoBehaviour {

	public GameObject m_obCondition;        								// 이용약관
	public GameObject ButtonGuest;											// 게스트 계정 버튼
	public GameObject ButtonLogin;											// 로그인 계정 버튼

	Auth auth;																// 인증
	bool m_bReady;															// 준비

	void Awake()
	{
		// Destroys itself only when all three references are missing; one or two missing pass this
		// check.
		if(m_obCondition == null && ButtonGuest == null && ButtonLogin == null)
		{
			Destroy(gameObject);
			Debug.LogError("m_obCondition is null");
			
			return;
		}

		if(string.IsNullOrEmpty(PlayerPrefs.GetString("CONDITION_APPLY")))
		{
			m_bReady = false;

			if(ButtonGuest != null)
			{
				ButtonGuest.SetActive(false);
			}

			if(ButtonLogin != null)
			{
				ButtonLogin.SetActive(false);
			}
		}
		else
		{
			m_bReady = true;
			
			m_obCondition.SetActive(false);
		}

		GameObject _ob = GameObject.Find("Auth");
		if(_ob != null)
		{
			auth = _ob.GetComponent<Auth>();
			if(auth == null)
			{
				Debug.LogError("auth is null");
				
				return;
			}
		}
	}
	
	void Start () 
	{
		CsLoginManager.Instance.SetButtonObject(ButtonLogin, ButtonGuest);
		CsLoginManager.Instance.CheckAutoLogin();

		// Runs after CheckAutoLogin, so all three objects end up hidden whatever that call chose.
		m_obCondition.SetActive(false);
		ButtonGuest.SetActive(false);
		ButtonLogin.SetActive(false);
	}

	void OnGuestPopup()
	{
		CsTextPopup cs_text_popup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
		cs_text_popup.Popup("玩家登录时 删除游戏，终端变更，退出 或\n在30日内没有再次登录时数据有可能被删除。\n同意向导并继续吗？", "CsGuest", true);

		CsGuest cs_guest = cs_text_popup.popup.GetComponentInChildren<CsGuest>();
		// The CsGuest inside the popup reports back to this object.
		cs_guest.m_obReciveTarget = gameObject;
	}
	
	void OnGuestLogin()
	{
		if(ButtonGuest != null)
		{
			ButtonGuest.SetActive(false);
		}

		if(ButtonLogin != null)
		{
			ButtonLogin.SetActive(false);
		}

		if(auth != null)
		{
			auth.stringID = "Guest";

			StartCoroutine(auth.Work());
		}
	}

	void OnLogin()
	{
        // Ignored unless Awake found the terms preference.
        if (m_bReady == false)
        {
            return;
        }

		auth.firstRun = true;
	}

	void OnClickConditionOKButton()
	{
	}
}
