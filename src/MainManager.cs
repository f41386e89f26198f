/*
 * Runs the lobby scene. Awake wires the scroll-view bar manager's load and setup callbacks to the
 * global rank list and sets the button captions. Start reads the shared data on the GlobalData
 * object, marks this scene as number 1, and spawns the current character, pet and card. It then
 * handles the daily login popup and starts the league countdown. Update launches the tutorial
 * operator coroutine once when the tutorial flags match. The remaining public methods open the
 * profile and weekly-rank popups and refresh rank rows.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class MainManager : MonoBehaviour
{
	#region Private Fields

	//데이타 저장소
	CsInGamePlayerData csInGamePlayerData;
	/// <summary>
	/// Supplies todaylogin, missonpopup and leagueremaintime, which Start and LeagueTime read.
	/// </summary>
	CsGlobalData csGlobalData;
	Transform globalData;

	//캐릭터 뜨게 하는곳
	GameObject player;
	public GameObject playerText;
	GameObject pet;
	GameObject card;
	GameObject user;

	//Tuto 처음 시작
	public GameObject operatortag;
	/// <summary>
	/// While false, Operator advances one tutorial line every 2.9 seconds. Operator itself sets it
	/// true at the last line.
	/// </summary>
	public bool tutoStop;
	int tutoCount;
	UILabel operatorTalk;
	public GameObject startbt;
	public GameObject touch;

	public GameObject info_MainObject;

	#endregion

	private UISlider charExpFrame;
	/// <summary>
	/// Number of scale units per percent of experience used by UpdateCharExp.
	/// </summary>
	private float minExpFrameWidth;

	private UILabel nameLabel;
	private UILabel expLabel;
	private UILabel barLabel;
	public UILabel startLabel;

	public GameObject leagueTime;
	private UILabel leagueTimeLabel;

	private int day;
	private int nextpopup = 0;
	/// <summary>
	/// Stays false until Start has finished so Update cannot start Operator earlier. It is cleared
	/// again as soon as Operator starts.
	/// </summary>
	private bool oneTimeCheck = false;

	#region Rank

	GameObject userid;
	UILabel useridLabel;
	GameObject userlevelname;
	UILabel userlevelnameLabel;
	GameObject userstatus;
	UILabel userstatusLabel;
	GameObject userscore;
	UILabel userscoreLabel;
	GameObject userrank;
	UILabel userrankLabel;
	GameObject weekscoreobj;
	UILabel weekscoretitle;
	GameObject weekrankobj;
	UILabel weekranktitle;

	#endregion
	
	UIScrollViewBarManager mUIScrollViewBarManager;

	public UILabel start_btn;
	public UILabel market_btn;

	void Awake() 
	{
		mUIScrollViewBarManager = GetComponent<UIScrollViewBarManager>();
		if (mUIScrollViewBarManager == null)
		{
			// Without the bar manager this script disables itself, so neither Start nor Update
			// runs.
			Debug.LogError("UIStageBarList, Awake failed - mUIWinCamView is null");
			enabled = false;
			return;
		}
		
		mUIScrollViewBarManager.onLoad = Load;
		mUIScrollViewBarManager.onSetUpScrollViewBar = SetUpScrollViewBar;
		// RankLoad is the method here that switches it back on.
		mUIScrollViewBarManager.enabled = false;	//Load에서 True처리를 한다

		if (startLabel != null)
		{
			startLabel.text = "进入";
		}

		if (start_btn != null)
		{
			start_btn.text = "进入游戏";
		}

		if (market_btn != null)
		{
			market_btn.text = "机甲库";
		}

	}
	// Use this for initialization
	void Start ()
	{
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();

		// Moves the scene number into prevscenenum before marking this lobby as scene 1.
		csInGamePlayerData.classPlayer.prevscenenum = csInGamePlayerData.classPlayer.currentscenenum;
		csInGamePlayerData.classPlayer.currentscenenum = 1;

		CharacterLoad();
		PetLoad();
		CardLoad();

		// Clears any selected boost item on entering the lobby.
		csInGamePlayerData.classPlayer.boostitem = -1;

		//날짜에 따른 팝업 분류
		if (csGlobalData.globalData.todaylogin != 1)
		{
			CsTextPopup CsTextPopup;
			CsTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
			// A todaylogin other than 1 shows the calendar gift popup and sets it to 1, so later
			// lobby visits take the else branch. missonpopup records which way this went.
			CsTextPopup.CalendarPopup("CsGiftPopup");
			csGlobalData.globalData.missonpopup = true;
			csGlobalData.globalData.todaylogin = 1;
		} else
		{
			csGlobalData.globalData.missonpopup = false;
		}

		//리그
		StartCoroutine("LeagueTime");

		// info_main is a one-shot request: the info panel opens once and the flag is cleared.
		if (csInGamePlayerData.classPlayer.info_main)
		{
			info_MainObject.SetActive(true);
			csInGamePlayerData.classPlayer.info_main = false;
		}

		oneTimeCheck = true;
	}

	void Update()
	{
		// Checked every frame. oneTimeCheck makes the coroutine start only once per Start.
		if ( csInGamePlayerData.classPlayer.isTuto == true && csInGamePlayerData.classPlayer.menuTuto == 2
		    && oneTimeCheck == true)
		{
			oneTimeCheck = false;
			StartCoroutine("Operator");
		}
	}

	#region Player Asset Load

	void CharacterLoad()
	{
		// currentChar 0 to 3 selects the lobby prefab and display name. level, exp and maxexp are
		// arrays indexed by the same value.
		StringBuilder t = new StringBuilder ();
		
		nameLabel = playerText.transform.FindChild("NameLabel").GetComponent<UILabel>();
		expLabel = playerText.transform.FindChild("ExpLabel").GetComponent<UILabel>();
		
		if (csInGamePlayerData.classPlayer.currentChar == 0) {
			player = Resources.Load ("Prefabs/Lobby/elias") as GameObject;
			// For example, level 7 gives "Lv. 7 " followed by the character name.
			t.AppendFormat ("{0} {1} {2}", "Lv.", csInGamePlayerData.classPlayer.level [csInGamePlayerData.classPlayer.currentChar].ToString (), "埃利亚斯");
			nameLabel.text = t.ToString ();
		} else if (csInGamePlayerData.classPlayer.currentChar == 1) {
			player = Resources.Load ("Prefabs/Lobby/leira") as GameObject;
			t.AppendFormat ("{0} {1} {2}", "Lv.", csInGamePlayerData.classPlayer.level [csInGamePlayerData.classPlayer.currentChar].ToString (), "雷拉");
			nameLabel.text = t.ToString ();
		} else if (csInGamePlayerData.classPlayer.currentChar == 2) {
			player = Resources.Load ("Prefabs/Lobby/varns") as GameObject;
			t.AppendFormat ("{0} {1} {2}", "Lv.", csInGamePlayerData.classPlayer.level [csInGamePlayerData.classPlayer.currentChar].ToString (), "万斯");
			nameLabel.text = t.ToString ();
		} else if (csInGamePlayerData.classPlayer.currentChar == 3) {
			player = Resources.Load ("Prefabs/Lobby/nova") as GameObject;
			t.AppendFormat ("{0} {1} {2}", "Lv.", csInGamePlayerData.classPlayer.level [csInGamePlayerData.classPlayer.currentChar].ToString (), "诺瓦");
			nameLabel.text = t.ToString ();
		}
		
		// Shows raw values such as "120 / 300". The bar scale is set separately in UpdateCharExp.
		expLabel.text = csInGamePlayerData.classPlayer.exp[csInGamePlayerData.classPlayer.currentChar].ToString() + " / "
			+ csInGamePlayerData.classPlayer.maxexp[ csInGamePlayerData.classPlayer.currentChar ].ToString();

		charExpFrame = playerText.transform.FindChild("ExpSlider").GetComponent<UISlider>();
		charExpFrame.transform.gameObject.SetActive(true);
		
		minExpFrameWidth = 1.8f;
		
		// Spawned at a fixed lobby position. The instance is not kept in a field.
		Instantiate(player, new Vector3(2, -3, 8), Quaternion.identity);
		
		// Guests never start the bar update, so their bar keeps its prefab scale.
		if (csInGamePlayerData.classPlayer.bGuest == false)
			{
				StartCoroutine(UpdateCharExp());
			}
	}
	
	void PetLoad()
	{
		// An empty pet name means no pet. Any earlier instance is destroyed first so at most one
		// stays referenced.
		if (csInGamePlayerData.classPlayer.pet != string.Empty)
		{
			if (pet != null)
				Destroy(pet);

			pet = Instantiate(Resources.Load("Prefabs/Lobby/" + csInGamePlayerData.classPlayer.pet), new Vector3(1.2f, -1, 0.5f), Quaternion.identity) as GameObject;
		}
	}
	
	void CardLoad()
	{
		if (csInGamePlayerData.classPlayer.card != string.Empty)
		{
			if (card != null)
				Destroy(card);

			// The card is an icon prefab shrunk to 0.0038 scale, with its four star children
			// hidden.
			card = Instantiate(Resources.Load("Prefabs/PartIcon/" + csInGamePlayerData.classPlayer.card), new Vector3(2f, 0.8f, 0), Quaternion.identity) as GameObject;
			card.transform.localScale = new Vector3(0.0038f, 0.0038f, 0.0038f);
			card.transform.FindChild("Star1").gameObject.SetActive(false);
			card.transform.FindChild("Star2").gameObject.SetActive(false);
			card.transform.FindChild("Star3").gameObject.SetActive(false);
			card.transform.FindChild("Star4").gameObject.SetActive(false);
		}
	}
	#endregion
	
	IEnumerator UpdateCharExp()
	{
		// Waits at least one frame, then keeps waiting until the character data reports its update
		// is complete.
		do
		{
			yield return null;
		} while (csInGamePlayerData.m_bChaUpdateComplete == false);
		
		float exp = csInGamePlayerData.classPlayer.exp[csInGamePlayerData.classPlayer.currentChar];
		float maxexp = csInGamePlayerData.classPlayer.maxexp[csInGamePlayerData.classPlayer.currentChar];

		// The x scale is 1.8 times the percentage. For example, exp 150 of maxexp 300 is 50
		// percent, giving an x scale of 90. Both values are floats, so the ratio is not truncated.
		charExpFrame.foreground.localScale = new Vector3(minExpFrameWidth * ((exp / maxexp) * 100), charExpFrame.foreground.localScale.y, charExpFrame.foreground.localScale.z);
	}
	
	#region Rank

	public void RankLoad()
	{
		mUIScrollViewBarManager.enabled = true;
	}

	public void OnOffOnlyOne( int num )
	{
		// Looks up the row by the same userid string that Load uses as each item's strID.
		mUIScrollViewBarManager.RefreshItemByStringID(csInGamePlayerData.listGlobalRank[num].userid.ToString());
	}
	#endregion

	#region League
	IEnumerator LeagueTime()
	{
		// The label is fetched before the first yield. The loop begins one frame later.
		leagueTimeLabel = leagueTime.GetComponent<UILabel>();
		yield return null;
		
		while (true)
		{
			StringBuilder leagueBuilder = new StringBuilder ();
			leagueBuilder.Append ("剩余时间 ");

			// leagueremaintime is in seconds. For 90061 the day branch gives "1日 :01时间 :". The
			// other branch writes hours, minutes and seconds as two digits each.
			if ((csGlobalData.globalData.leagueremaintime / 86400) > 0) {
				leagueBuilder.Append (((int)(csGlobalData.globalData.leagueremaintime / 86400)));
				leagueBuilder.Append ("日 :");
				leagueBuilder.Append (((int)(csGlobalData.globalData.leagueremaintime % 86400 / 3600)).ToString ("00"));
				leagueBuilder.Append ("时间 :");
			} else {
				leagueBuilder.Append (((int)(csGlobalData.globalData.leagueremaintime % 86400 / 3600)).ToString ("00"));
				leagueBuilder.Append (":");
				leagueBuilder.Append (((int)(csGlobalData.globalData.leagueremaintime % 86400 % 3600 / 60)).ToString ("00"));
				leagueBuilder.Append (":");
				leagueBuilder.Append (((int)(csGlobalData.globalData.leagueremaintime % 86400 % 3600 % 60)).ToString ("00"));
			}
			
			leagueTimeLabel.text = leagueBuilder.ToString ();
			
			// Only redraws from csGlobalData once per second. This coroutine never changes the
			// remaining time itself.
			yield return new WaitForSeconds(1);
		}
	}

	#endregion

	public void UserProfile()
	{
		Instantiate(Resources.Load("Prefabs/Lobby/ProfilePopup"), 
		            new Vector3(0, -0.5f, -1), Quaternion.identity);

		// Each Find uses an absolute path beginning with the clone's automatic "(Clone)" name, so
		// it depends on the Instantiate call above.
		userid = GameObject.Find("ProfilePopup(Clone)/Panel2/TitleLabel");
		useridLabel = userid.GetComponent<UILabel>();
		userlevelname = GameObject.Find("ProfilePopup(Clone)/Panel2/Text/CharLabel");
		userlevelnameLabel = userlevelname.GetComponent<UILabel>();
		userstatus = GameObject.Find("ProfilePopup(Clone)/Panel2/Text/CharStatusLabel");
		userstatusLabel = userstatus.GetComponent<UILabel>();
		userscore = GameObject.Find("ProfilePopup(Clone)/Panel2/Text/ScoreLabel");
		userscoreLabel = userscore.GetComponent<UILabel>();
		userrank = GameObject.Find("ProfilePopup(Clone)/Panel2/Text/RankLabel");
		userrankLabel = userrank.GetComponent<UILabel>();
		weekscoreobj = GameObject.Find("ProfilePopup(Clone)/Panel2/Text/ScoreTitleLabel");
		weekscoretitle = weekscoreobj.GetComponent<UILabel>();
		weekrankobj = GameObject.Find("ProfilePopup(Clone)/Panel2/Text/RankTitleLabel");
		weekranktitle = weekrankobj.GetComponent<UILabel>();

		string name = string.Empty;
		name = csInGamePlayerData.classUserInfo.username;

		StringBuilder sb = new StringBuilder();

		// Guests see "Guest" in the title instead of their username.
		useridLabel.text = csInGamePlayerData.classPlayer.bGuest == true ? string.Format("{0} 简介", "Guest") : string.Format("{0} 简介", name);
		userlevelnameLabel.text = "Lv." + csInGamePlayerData.classUserInfo.userlevel + " " + csInGamePlayerData.classUserInfo.username;
		userscoreLabel.text = csInGamePlayerData.classUserInfo.userscore.ToString();
		weekscoretitle.text = "周最高分";
		weekranktitle.text = "周累计排名";
		// N0 adds group separators and drops decimals, so 12345 becomes "12,345" in cultures that
		// use a comma separator. The third line ends without a newline.
		sb.AppendFormat("第一名: {0} {1}", csInGamePlayerData.classUserInfo.userrank1.ToString("N0"), "\n");
		sb.AppendFormat("第二名 : {0} {1}", csInGamePlayerData.classUserInfo.userrank2.ToString("N0"), "\n");
		sb.AppendFormat("第三名 : {0} {1}", csInGamePlayerData.classUserInfo.userrank3.ToString("N0"), string.Empty);
		userrankLabel.text = sb.ToString();

		// Empties the builder so the status block can reuse it.
		sb.Remove(0, sb.Length);

		sb.AppendFormat("体力 :  {0} {1}", csInGamePlayerData.classUserInfo.hp.ToString("N0"), "\n");
		sb.AppendFormat("敏捷 : {0} {1}", csInGamePlayerData.classUserInfo.dex.ToString("N0"), "\n");
		sb.AppendFormat("攻击力 :  {0} {1}", csInGamePlayerData.classUserInfo.attack.ToString("N0"), "\n");
		sb.AppendFormat("攻击速度 : {0} {1}", csInGamePlayerData.classUserInfo.attackspeed.ToString(), "\n");
		sb.AppendFormat("致命打击 : {0} {1}", csInGamePlayerData.classUserInfo.critical.ToString("N0"), "\n");
		sb.AppendFormat("奖励金币 : {0} {1}", csInGamePlayerData.classUserInfo.bonusgold.ToString("N0"), "\n");
		sb.AppendFormat("奖励分数 : {0} {1}", csInGamePlayerData.classUserInfo.bonusscore.ToString("N0"), "\n");
		userstatusLabel.text = sb.ToString();
		
		UserCharacterLoad();
	}

	private void UserCharacterLoad()
	{
		// Each of the four chaCode values maps to its own prefab and position. The matched model
		// is then turned 330 degrees about Y.
		if (csInGamePlayerData.classUserInfo.chaCode.Equals("A0000"))
			{
			user = Instantiate(Resources.Load("Prefabs/Lobby/userelias"),
			                   new Vector3(-5, -2.2f, 13), Quaternion.identity) as GameObject;
			} else if (csInGamePlayerData.classUserInfo.chaCode.Equals("B0000"))
			{
			user = Instantiate(Resources.Load("Prefabs/Lobby/userleira"),
			                   new Vector3(-5.05f, -2.2f, 13), Quaternion.identity) as GameObject;
			} else if (csInGamePlayerData.classUserInfo.chaCode.Equals("C0000"))
			{
			user = Instantiate(Resources.Load("Prefabs/Lobby/uservarns"),
			                   new Vector3(-5.5f, -2.2f, 14), Quaternion.identity) as GameObject;
			} else if (csInGamePlayerData.classUserInfo.chaCode.Equals("D0000"))
			{
			user = Instantiate(Resources.Load("Prefabs/Lobby/usernova"),
			                   new Vector3(-5.5f, -2.2f, 14), Quaternion.identity) as GameObject;
			}
		user.transform.rotation = Quaternion.Euler(0, 330, 0);
	}

	public void UserCharacterDelete()
	{
	  // Calls PartsRemove(6) on the character child first, then destroys the clone found by its
	  // "(Clone)" name.
	  if (csInGamePlayerData.classUserInfo.chaCode.Equals("A0000"))
		{
			user.transform.FindChild("elias").GetComponent<CsPartsChangeGarage>().PartsRemove(6);
			Destroy(GameObject.Find("userelias(Clone)"));
		} else if (csInGamePlayerData.classUserInfo.chaCode.Equals("B0000"))
		{
			user.transform.FindChild("leira").GetComponent<CsPartsChangeGarage>().PartsRemove(6);
			Destroy(GameObject.Find("userleira(Clone)"));
		} else if (csInGamePlayerData.classUserInfo.chaCode.Equals("C0000"))
		{
			user.transform.FindChild("varns").GetComponent<CsPartsChangeGarage>().PartsRemove(6);
			Destroy(GameObject.Find("uservarns(Clone)"));
		} else if (csInGamePlayerData.classUserInfo.chaCode.Equals("D0000"))
		{
			user.transform.FindChild("nova").GetComponent<CsPartsChangeGarage>().PartsRemove(6);
			Destroy(GameObject.Find("usernova(Clone)"));
		}

	}

	public void WeekendRank()
	{
		// Spawned at y 99. The name and point labels for the top three rows are collected below.
		GameObject weekRankPopup = Instantiate(Resources.Load("Prefabs/Lobby/WeekRankPopup"), 
		            new Vector3(0, 99, -1), Quaternion.identity) as GameObject;
		// Even indices hold the name labels and odd indices the point labels, for rows 1 to 3.
		GameObject[] username = new GameObject[6];
		UILabel[] userinfo = new UILabel[6];
		
		UILabel rankfriendnum = weekRankPopup.transform.FindChild("Panel1/My/RankFriendNumLabel").gameObject.GetComponent<UILabel>();
		UILabel winfriendnum = weekRankPopup.transform.FindChild("Panel1/My/WinFriendNumLabel").gameObject.GetComponent<UILabel>();
		username[0] = weekRankPopup.transform.FindChild("Panel1/1/TextName").gameObject;
		username[1] = weekRankPopup.transform.FindChild("Panel1/1/TextPoint").gameObject;
		username[2] = weekRankPopup.transform.FindChild("Panel1/2/TextName").gameObject;
		username[3] = weekRankPopup.transform.FindChild("Panel1/2/TextPoint").gameObject;
		username[4] = weekRankPopup.transform.FindChild("Panel1/3/TextName").gameObject;
		username[5] = weekRankPopup.transform.FindChild("Panel1/3/TextPoint").gameObject;

		userinfo[0] = username[0].GetComponent<UILabel>();
		userinfo[1] = username[1].GetComponent<UILabel>();
		userinfo[2] = username[2].GetComponent<UILabel>();
		userinfo[3] = username[3].GetComponent<UILabel>();
		userinfo[4] = username[4].GetComponent<UILabel>();
		userinfo[5] = username[5].GetComponent<UILabel>();

		// The four "My" children start hidden. myChestBonusLabel refers to My/4, one of those
		// hidden here.
		weekRankPopup.transform.FindChild("Panel1/My/1").gameObject.SetActive(false);
		weekRankPopup.transform.FindChild("Panel1/My/2").gameObject.SetActive(false);
		weekRankPopup.transform.FindChild("Panel1/My/3").gameObject.SetActive(false);
		weekRankPopup.transform.FindChild("Panel1/My/4").gameObject.SetActive(false);

		UILabel myGoldLabel = weekRankPopup.transform.FindChild("Panel1/My/GoldLabel").gameObject.GetComponent<UILabel>();
		UILabel myChestBonusLabel = weekRankPopup.transform.FindChild("Panel1/My/4").gameObject.GetComponent<UILabel>();

		StringBuilder sb = new StringBuilder();
		StringBuilder sbb = new StringBuilder();

		// The friend league count is formatted with group separators.
		sb.Append(csInGamePlayerData.classFriendLeague.Count.ToString("N0"));
	}

	//튜토리얼 사령관
	IEnumerator Operator()
	{
		operatortag.SetActive(true);
		tutoCount = 1;
		operatorTalk = operatortag.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		operatorTalk.text = "欢迎来到地区防卫司令部。  \n我是新要员训练官 奥菲雷德 雷亚。";
		bool loop = true;
		tutoStop = false;

		yield return null;

		// loop is never set to false here, so the coroutine runs until stopped or its object is
		// destroyed.
		while (loop)
		{
			if (tutoStop == false)
			{
				++tutoCount;
				yield return new WaitForSeconds(2.9f);
			}
			
			switch (tutoCount)
			{
				case 2:
				
				operatorTalk.text = "现在起为了投入到实战中 \n要进入模拟战斗。";

				break;
			case 3:
				operatorTalk.text = "" +
					           "初次会有些紧张， \n不要慌张随着指令 \n" +
					           "给与外界机器人致命打击~结束！";
				break;
			case 4:
				operatorTalk.text = "怎么样？很容易吧。 \n现在开始请跟我来！";
				break;
			case 5:
				operatorTalk.text = "首先点击 [游戏开始]。";
				tutoStop = true;
				startbt.SetActive(true);
				touch.SetActive(true);
				break;
			}
			yield return new WaitForSeconds(0.01f);
		}
		yield return null;
	}

	#region UIScrollViewBarList

	bool Load(List<ScrollItem> _scrollList)
	{
		// Adds one item per global rank entry, each with parentID -1 and the userid as its string
		// ID. It always reports success.
		foreach( GlobalRanking item in csInGamePlayerData.listGlobalRank ) {
			ScrollItem				oneItem;
			
			oneItem					= new ScrollItem();
			oneItem.parentID		= -1;
			oneItem.strID			= item.userid.ToString();
			
			_scrollList.Add(oneItem);
		}
		return true;
	}
	
	void SetUpScrollViewBar(GameObject _scrollBar)
	{
		// A bar with no CsItemRank or no UIScrollViewBarMessage is left unset. Otherwise the
		// message's strID, which is the userid from Load, goes to SetData.
		if (_scrollBar == null)
		{
			Debug.LogError("UIStageBarAction : SetUpScrollViewBar - _scrollBar is null");
			return;
		}

		CsItemRank 								comItemRank;

		comItemRank = _scrollBar.GetComponent<CsItemRank>();
		if (comItemRank != null)
		{
			UIScrollViewBarMessage 				message;
			
			message = _scrollBar.GetComponent<UIScrollViewBarMessage>();
			if (message != null)
			{
				comItemRank.SetData(message.strID);
			}
		}
	}
	#endregion
}
