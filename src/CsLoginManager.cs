/*
 * Keeps one shared CsLoginManager along with the login and guest buttons. CsLogIn registers the
 * buttons with SetButtonObject, then CheckAutoLogin shows both unless m_bAuthorized or
 * m_bTokenCheck is set.
 */
using UnityEngine;

public class CsLoginManager : MonoBehaviour 
{
	private static CsLoginManager m_Instance;                               // 인스턴스
	private static bool m_bAuthorized;										// 인증 유무
	private static bool m_bTokenCheck;										// 인증 체크 유무
	[HideInInspector]
	static GameObject ButtonGuest;											// 게스트 버튼
	[HideInInspector]                                                      
	public static GameObject ButtonLogin;									// 로그인 버튼

	public static GameObject m_obTarget;									// 메시지 받을 대상 오브젝트

	[HideInInspector]
	static bool m_bEventCheck = true;
	public bool EventCheck
	{
		get
		{
			return m_bEventCheck;
		}
		set
		{
			 m_bEventCheck = value;
		}
	}

	// 외부 참조 클래스
	public static CsLoginManager Instance
	{
		get
		{
			if(m_Instance == null)
			{
				// Looks for an existing component first and creates a new GameObject carrying one
				// only if none is found.
				m_Instance = FindObjectOfType(typeof(CsLoginManager)) as CsLoginManager;
				
				if(m_Instance == null)
				{
					m_Instance = new GameObject("Temp Instance of " + typeof(CsLoginManager).ToString(), typeof(CsLoginManager)).GetComponent<CsLoginManager>();
					
					if(m_Instance == null)
					{
						Debug.LogError("CsLoginManager is null");
						return null;
					}
				}
			}
			return m_Instance;
		}
	}
	
	void Awake()
	{
		// Keeps whichever instance registered first; later ones do not replace it.
		if(m_Instance == null)
		{
			m_Instance = this;
		}
	}
	
	// 초기화
	public void Init()
	{
		
	}
	
	public void CheckAutoLogin()
	{
		// If either flag is set both buttons are hidden, otherwise both are shown; null buttons
		// are skipped.
		if(m_bAuthorized || m_bTokenCheck)
		{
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
			if(ButtonGuest != null)
			{
				ButtonGuest.SetActive(true);
			}

			if(ButtonLogin != null)
			{
				ButtonLogin.SetActive(true);
			}
		}
	}
	
	public void Login()
	{

	}

	/// <summary>
	/// The login button comes first, then the guest button.
	/// </summary>
	public void SetButtonObject(GameObject _obLogin, GameObject _obGuest)
	{
		ButtonGuest = _obGuest;
		ButtonLogin = _obLogin;
	}
}
