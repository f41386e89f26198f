/*
 * Fills a record popup with the player's stored records from CsInGamePlayerData on the GlobalData
 * object and sets its static captions. Start looks up the data first. ScoreLoad then writes values
 * into labels found under Panel1/Record, and TextSet writes the captions into the la array.
 */
using UnityEngine;

public class CsRecordLoad : MonoBehaviour {

	private CsInGamePlayerData csInGamePlayerData;

	private UILabel bestScore;
	private UILabel bestNormalScore;
	private UILabel bestMoveDistance;
	private UILabel bestCombo;
	private UILabel bestTakeGold;
	private UILabel bestTakeExp;
	private UILabel gamePlayCount;
	private UILabel totalTakeGold;
	private UILabel ranking;
	private UILabel saveStage;
	/// <summary>
	/// Must hold at least 10 labels, since TextSet writes indexes 0 to 9.
	/// </summary>
	public UILabel[] la;
	public UILabel ok_text;
	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		if (null != ok_text) {
			ok_text.text = "确认";
		}

		ScoreLoad ();
		TextSet ();
	}


	void TextSet(){
		la[0].text = "最远前进距离";
		la[1].text = "最高普通分数";
		la[2].text = "最高combo次数";
		la[3].text = "经验获得值最高纪录";
		la[4].text = "游戏总次数";
		la[5].text = "获得金币总数";
		la[6].text = "周排名成绩";
		la[7].text = "周保存游戏状态";
		la[8].text = "最高分数";
		// Indexes 8 and 9 receive the same caption.
		la[9].text = "最高分数";
	}
	
	/// <summary>
	/// Each path must exist under this object; otherwise FindChild returns null and the
	/// GetComponent call throws. Numbers use the N0 format, which groups thousands with no decimals
	/// by the current culture, so 1234567 shows as 1,234,567 in an English culture.
	/// </summary>
	void ScoreLoad () {
		bestScore = gameObject.transform.FindChild("Panel1/Record/BestScore").gameObject.GetComponent<UILabel>();
		bestScore.text = csInGamePlayerData.classPlayerRecord.bestscore.ToString("N0");
		
		bestMoveDistance = gameObject.transform.FindChild("Panel1/Record/BestMoveDistance").gameObject.GetComponent<UILabel>();
		// The distance gets an M suffix; the play count and saved stage below get a suffix and a
		// prefix in the same way.
		bestMoveDistance.text = csInGamePlayerData.classPlayerRecord.bestmoveinstance.ToString("N0")+"M";
		
		bestNormalScore = gameObject.transform.FindChild("Panel1/Record/BestNormalScore").gameObject.GetComponent<UILabel>();
		bestNormalScore.text = csInGamePlayerData.classPlayerRecord.bestnormalscore.ToString("N0");
		
		bestCombo = gameObject.transform.FindChild("Panel1/Record/BestCombo").gameObject.GetComponent<UILabel>();
		bestCombo.text = csInGamePlayerData.classPlayerRecord.bestcombo.ToString("N0");
		
		bestTakeGold = gameObject.transform.FindChild("Panel1/Record/BestTakeGold").gameObject.GetComponent<UILabel>();
		bestTakeGold.text = csInGamePlayerData.classPlayerRecord.bestgetgold.ToString("N0");
		
		bestTakeExp = gameObject.transform.FindChild("Panel1/Record/BestTakeExp").gameObject.GetComponent<UILabel>();
		bestTakeExp.text = csInGamePlayerData.classPlayerRecord.bestgetexp.ToString("N0");
		
		gamePlayCount = gameObject.transform.FindChild("Panel1/Record/GamePlayCount").gameObject.GetComponent<UILabel>();
		gamePlayCount.text = csInGamePlayerData.classPlayerRecord.gameplaycount.ToString("N0")+"회";
		
		totalTakeGold = gameObject.transform.FindChild("Panel1/Record/TotalTakeGold").gameObject.GetComponent<UILabel>();
		totalTakeGold.text = csInGamePlayerData.classPlayerRecord.totalgetgold.ToString("N0");
		
		saveStage = gameObject.transform.FindChild("Panel1/Record/SaveStage").gameObject.GetComponent<UILabel>();
		saveStage.text = ("스테이지 ")+csInGamePlayerData.classPlayerRecord.savestage.ToString("N0");
	}
}
