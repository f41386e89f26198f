/*
 * Prepares the settings screen. Start records scene 8 as the current scene and shows or hides each
 * option indicator (BGM, SE, vibration, push, hit) from CsOptionSetting.option. It then fills the
 * version label, the user-id label and the fixed captions of the la labels. The indicators and
 * couponcode are public because the toggle buttons and CsCouponNum change them while the screen is
 * open.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour {

	private CsInGamePlayerData csInGamePlayerData;
	private CsOptionSetting csOptionSetting;
	private CsGlobalData csGlobalData;
	
	//옵션 조절 UI
	//Option control UI
	public GameObject BGMonoff;
	/// <summary>
	/// Each indicator is shown for "On" and hidden for "Off", and its matching toggle keeps it in
	/// step after clicks.
	/// </summary>
	public GameObject SEonoff;
	public GameObject Vibeonoff;
	public GameObject Pushonoff;
	public GameObject Hitonoff;

	//버전 정보 보여주기
	//View the version information
	public GameObject version;
	private UILabel versionLabel;

	/// <summary>
	/// Overwritten every frame by CsCouponNum with its label text.
	/// </summary>
	public string couponcode;


	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		csOptionSetting = GameObject.Find("Option").GetComponent<CsOptionSetting>();
		csGlobalData = GameObject.Find ("GlobalData").GetComponent<CsGlobalData>();
		
		//현재 씬의 num을 저장. 세팅 화면은 8번. BGM을 세팅 상황에 맞춰 틀기 위함.
		//Save the num of the current scene. Setting the screen 8 times. To make BGM of settings.
		csInGamePlayerData.classPlayer.prevscenenum = csInGamePlayerData.classPlayer.currentscenenum;
		// The previous scene number is saved before it is overwritten, so prevscenenum keeps the
		// scene the player came from.
		csInGamePlayerData.classPlayer.currentscenenum = 8;

		//켜고 끄기 정보 체크하여 켜고 끄기 이미지 on 처리
		//Turn on on information and check the turn on the image on the turn off
		if(csOptionSetting.option.bgmonoff.Equals("On")) {
			// A value other than "On" or "Off" leaves the indicator as it was placed in the scene.
			BGMonoff.SetActive(true);
		} else if(csOptionSetting.option.bgmonoff.Equals("Off")) {
			BGMonoff.SetActive(false);
		}

		if(csOptionSetting.option.seonoff.Equals("On")) {
			SEonoff.SetActive(true);
		} else if(csOptionSetting.option.seonoff.Equals("Off")) {
			SEonoff.SetActive(false);
		}

		if(csOptionSetting.option.vibrateonoff.Equals("On")) {
			Vibeonoff.SetActive(true);
		} else if(csOptionSetting.option.vibrateonoff.Equals("Off")) {
			Vibeonoff.SetActive(false);
		}

		if(csOptionSetting.option.pushonoff.Equals("On")) {
			Pushonoff.SetActive(true);
		} else if(csOptionSetting.option.pushonoff.Equals("Off")) {
			Pushonoff.SetActive(false);
		}

		if(csOptionSetting.option.earthquakeonoff.Equals("On")) {
			Hitonoff.SetActive(true);
		} else if(csOptionSetting.option.earthquakeonoff.Equals("Off")) {
			Hitonoff.SetActive(false);
		}

		versionLabel = version.GetComponent<UILabel>();
		versionLabel.text = csGlobalData.globalData.version;
		m_labelUserID.text = csInGamePlayerData.classPlayer.me;
		TextSet ();
		
	}
	public UILabel m_labelUserID;
	/// <summary>
	/// Writes fixed captions into la[0] to la[18], so the la array must hold at least 19 labels.
	/// </summary>
	private void TextSet() {
		la[0].text = "使用者设置";
		la[1].text = "背景音乐";
		la[2].text = "效果音";
		la[3].text = "震动效果";
		la[4].text = "推送通知";
		la[5].text = "打击效果";
		la[6].text = "游戏版本";
		la[7].text = "kakao会员号";
		la[8].text = "永久退出游戏";
		la[9].text = "退出";
		la[10].text ="我的记录";
		la[11].text ="客服中心";
		la[12].text ="社区";
		la[13].text ="使用向导";
		la[14].text ="序言";
		la[15].text ="优惠券登录";
		la[16].text ="大厅";
		la[17].text ="通知栏";	
		la[18].text = "关闭";
	}
	public UILabel[] la;
	// Update is called once per frame
	void Update () 
	{
			
	}
}
