using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Session state for one player, read and written as plain public fields; arrays are indexed by
/// character slot, so each one must be allocated to the slot count before use.
/// </summary>
public class ClassPlayer
{
	public bool bGuest = false;
	public string me;												//자신이 누구인지

	/// <summary>
	/// The existing comments are in Korean; 출석 counts attendance stamps, and islogin stays 0 until
	/// the player has checked in once.
	/// </summary>
	public int attendancecount = 0;				// 출석부 도장 수.
	public int islogin = 0;								// 출석 한 적 있는지. 0이면 한적 없음.
	// 씬 정보
	public int currentscenenum = 0;
	public int prevscenenum = 0;
	public int cuberemaintime = 0;							//큐브 남은시간
	// 유저 정보
	public int usermoneypoint = 0;
	public int usergold = 0;
	public int userplaypoint = 0;
	public int useractivepoint = 0;
	public int useractivecount = 0;
	public int postcount = 0;						// 우편 수.
	public int postblock = 0;

	public bool isTuto;										// 튜토리얼 중인지.
	public int menuTuto;									// 현재 몇 번째 튜토리얼인지.


	public int InviteCount = 0;						//초대한 횟수
	public bool bCompleteReview = false;		//리뷰 완료했는지
/// <summary>
/// Starts at 10; when the review tutorial shows it runs, after which the count goes back to 0 or 1
/// and rises with each game played.
/// </summary>
public int GameCompleteCount = 0;		//리뷰 튜토리얼 나왔을 때, 게임플레이 횟수 최초 값 10 이 나오면 튜토리얼실행 후, 0,1(+게임 플레이 횟수)

	// 캐릭터의 슬롯별 정보
	public float[] att;
	/// <summary>
	/// Kept beside att so the plain attack value can be restored after a temporary change.
	/// </summary>
	public float[] att_back;
	public float[] hp;
	public float[] dex;
	public float[] critical;
	public float[] character_gold_bonus;
	public float[] character_score_bonus;
	public float[] att_speed;
	public float[] att_delay;
	public float[] maxhp;

	public string[] parttype;
	public string selectingParts;

	/// <summary>
	/// These slot indices select entries in the per-slot arrays below, so each one must stay below
	/// the array length.
	/// </summary>
	public int selectingChar;								// 현재 선택중인 캐릭터 슬롯
	public int selectedChar;								// 로비에서 선택된 캐릭터 슬롯
	public int currentChar;									// 게임중인 캐릭터 슬롯
	public int playChar;									// 자신의 캐릭터 슬롯
	public int relayChar;									// 릴레이 캐릭터 슬롯
	public int friendChar;									// 친구 캐릭터 슬롯
	public string mainchacode;							//착용중인 캐릭터 코드

	//캐릭터 구매 가격
	public int[] moneyprice;
	public int[] goldprice;
	// 캐릭터 정보
	public string[] chacode;					// 캐릭터 코드 ch00, ch01, ....
	public string[] chaname;					// 캐릭터 이름 센트롤
	public string charactername;					// 게임중인 캐릭터 이름, 소환할 때 이 이름을 넣어줌

	//친구 캐릭터의 정보
	public int friendnum;									// 친구 숫자
	public string friendcode;										// 친구 코드(사용X)
	/// <summary>
	/// A social network ID, passed in when a friend's character is summoned.
	/// </summary>
	public string strFiendID;								// 페이스북 ID, 소환할 때 이 값을 넣어줌

	// 슬롯별 레벨
	public int[] level;
	public float[] exp;
	public float[] maxexp;

	public int[] sa1;
	public int[] sa2;
	public int[] sa3;
	public int[] sa4;
	public int[] sa5;
	public int[] sa6;

	public float[] bossbonusattack;

	/// <summary>
	/// The tuto_ fields hold a fixed loadout used while isTuto is true, apart from the slot arrays.
	/// </summary>
	public string tuto_chacode;
	public float tuto_att;
	public float tuto_gunattack;
	public int tuto_guncount;
	public float tuto_hp;
	public float tuto_maxhp;
	public float tuto_critical;
	public string tuto_weapon;
	public string tuto_gun;
	public string tuto_head;
	public string tuto_body;
	public string tuto_arms;
	public string tuto_legs;
	public float tuto_att_speed;
	public float tuto_att_delay;
	public string tuto_card;
	public int tuto_character;

	/// <summary>
	/// Each body slot uses parallel arrays that share one index: partnum, kind, level, then the
	/// stat and bonus values.
	/// </summary>
	public int[] headpartnum;					// 부품 번호
	public string[] head;							// 부품 종류
	public int[] headlevel;							// 부품 레벨
	public float[] headattack;
	public float[] headhp;
	public float[] headdex;
	public float[] headcritical;
	public float[] headbonusgold;					// 격파 시 골드 추가
	public float[] headbonusscore;				// 격파 시 점수 추가


	public int[] armspartnum;
	public string[] arms;
	public int[] armslevel;
	public float[] armsattack;
	public float[] armshp;
	public float[] armsdex;
	public float[] armscritical;
	public float[] armsbonusgold;					// 격파 시 골드 추가
	public float[] armsbonusscore;				// 격파 시 점수 추가


	public int[] bodypartnum;
	public string[] body;
	public int[] bodylevel;
	public float[] bodyattack;
	public float[] bodyhp;
	public float[] bodydex;
	public float[] bodycritical;
	public float[] bodybonusgold;					// 격파 시 골드 추가
	public float[] bodybonusscore;				// 격파 시 점수 추가


	public int[] legspartnum;
	public string[] legs;
	public int[] legslevel;
	public float[] legsattack;
	public float[] legshp;
	public float[] legsdex;
	public float[] legscritical;
	public float[] legsbonusgold;					// 격파 시 골드 추가
	public float[] legsbonusscore;				// 격파 시 점수 추가


	public int[] weaponpartnum;
	public string[] weapon;
	public int[] weaponlevel;
	public float[] weaponattack;
	public float[] weaponhp;
	public float[] weapondex;
	public float[] weaponcritical;
	public float[] weaponbonusgold;				// 격파 시 골드 추가
	public float[] weaponbonusscore;			// 격파 시 점수 추가

	public int[] gunpartnum;
	public string[] gun;
	public int[] gunlevel;
	public float[] gunattack;
	/// <summary>
	/// Only the gun slot has a count array, which makes it the one part with limited uses.
	/// </summary>
	public int[] guncount;
	public float[] gunhp;
	public float[] gundex;
	public float[] guncritical;
	public float[] gunbonusgold;	// 격파 시 골드 추가
	public float[] gunbonusscore;	// 격파 시 점수 추가

	public int cardpartnum = 0;
	public string card;
	public string cardname;
	public int cardlevel;
	public float cardattack;
	public float cardhp;
	public float carddex;
	public float cardcritical;

	public int petpartnum = 0;
	public string pet;
	public string petname;
	public int petlevel;
	public float petattack;
	public float pethp;
	public float petdex;
	public float petcritical;
	public float petbonusgold;				// 격파 시 골드 추가
	public float petbonusscore;				// 격파 시 점수 추가

	public int boostitem;

	//게임안  플레이어의 형태 변수들
	public int combo;
	public int maxcombo;
	public bool enableCombo;
	public int runmeter;
	public float getexp;
	public float score;
	public float stageclearscore;
	public int getgold;

	/// <summary>
	/// Text forms of combo, runmeter and getgold, kept for display and updated separately from the
	/// numbers.
	/// </summary>
	public string combostring;
	public string runmeterstring;
	public string getgoldstring;

	//게임 플레이 결과의 점수, 골드
	public int GameEndTakeScore;
	public int GameEndTakeGold;
	public int GameEndTakeExp;

	//튜토리얼 진행 중.
	public bool info_main = false;
	public bool info_shop = false;
	public bool info_garage = false;
	public bool info_partsetting = false;
	public bool info_gamestart = false;

	public List<string> listInvitesID = new List<string>();

	/// <summary>
	/// 0 is stage mode, 1 is boss mode and 2 is speed mode; the setter does not check the range.
	/// </summary>
	private int m_iMode;		//0: 스테이지, 1: 보스, 2: 스피드
	public bool bossclear = false;		//클리어한 보스모드 스테이지
	public bool bossdead = false;		//실패한 보스모드 스테이지
	public float fiverscore = 0.0f;		//5분 보스 모드 점수
	public bool fiverclear = false;		//5분 보스 모드 클리어 여부
	private int m_iCurrentStage;		//진행중인 스테이지

	public int mode	{
		set { this.m_iMode = value; }
		get { return this.m_iMode; }
	}

	public int currentstage	{
		set { this.m_iCurrentStage = value; }
		get { return this.m_iCurrentStage; }
	}
}
