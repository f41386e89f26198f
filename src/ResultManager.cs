/*
 * Builds the result screen. Start writes fixed captions into the inspector labels, sets
 * currentChar back to playChar and calls Init. Init finds the value labels under the text object
 * by child name and spawns the played character's lobby model. Once the GameEnd component on this
 * object reports loaded, Update rewrites every value label each frame. The values come from
 * classPlayer's end-of-game totals, the DOG run values and the bests in playerInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultManager : MonoBehaviour
{	
	CsInGamePlayerData csInGamePlayerData;
    CsGlobalData csGlobalData;
	
	GameObject player;
	public GameObject text;
	
	UILabel totalscoreLabel;
    UILabel totalscorebonusLabel;
	UILabel besttotalscoreLabel;
	
	UILabel normalscoreLabel;
	UILabel bestnormalscoreLabel;
	
	UILabel maxcomboLabel;
	UILabel bestmaxcomboLabel;
	
	UILabel movedistanceLabel;
	UILabel bestmovedistanceLabel;
		
	UILabel getexpLabel;
	UILabel bestgetexpLabel;
	
	UILabel getgoldLabel;
    UILabel getgoldbonusLabel;
	UILabel bestgetgoldLabel;
	
	public GameObject lvlup;
	[HideInInspector]
	public UILabel lvlupLabel;
	
	public UILabel m_labelTitle;
	public UILabel m_labelTotalScore;
	public UILabel m_labelWeekBestScore;
	public UILabel m_labelScore;
	public UILabel m_labelMaxCombo;
	public UILabel m_labelDistance;
	public UILabel m_labelExp;
	public UILabel m_labelGold;
	public UILabel m_labelScoreBest;
	public UILabel m_labelMaxComboBest;
	public UILabel m_labelDistanceBest;
	public UILabel m_labelExpBest;
	public UILabel m_labelGoldBest;
	
	
	/// <summary>
	/// This field hides the inherited Object.name. CharacterLoad keeps the prefab name here, so
	/// setting it does not rename this object.
	/// </summary>
	string name;
	
	static Dictionary<string, int> ja;
	
	// Use this for initialization
	void Start () 
	{
		m_labelTitle.text = "挑战结果";
		m_labelTotalScore.text = "最终得分";
		m_labelWeekBestScore.text = "周最高分";
		m_labelScore.text = "一般得分";
		m_labelMaxCombo.text = "最大 combo";
		m_labelDistance.text = "前进距离";
		m_labelExp.text = "获得经验值";
		m_labelGold.text = "获得金币";
		m_labelScoreBest.text = "最高";
		m_labelMaxComboBest.text = "最高";
		m_labelDistanceBest.text = "最高";
		m_labelExpBest.text = "最高";
		m_labelGoldBest.text = "最高";
		

		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		
		// The results show the character chosen for the run, so currentChar is set back to
		// playChar.
		csInGamePlayerData.classPlayer.currentChar = csInGamePlayerData.classPlayer.playChar;
		
		Debug.Log("MaxHp : " + csInGamePlayerData.classPlayer.maxhp[0]);
		Debug.Log("Hp : " + csInGamePlayerData.classPlayer.hp[0]);
		Debug.Log("player : " + csInGamePlayerData.classPlayer.playChar);
		Debug.Log("currentplayer : " + csInGamePlayerData.classPlayer.currentChar);

		
		Init();
	}
	
	void Update()
	{
		// The GameEnd check runs every frame, and TextLoad keeps running on each frame after it
		// passes, so the labels follow any later change in the values.
		if(gameObject.GetComponent<GameEnd>().GetIsLoad())
		{
			TextLoad();
		}
	}
	
	void Init()
	{
		// Each child must exist under text with exactly these names. FindChild returns null
		// otherwise, and the GetComponent call on it throws.
		totalscoreLabel = text.transform.FindChild("TotalScoreLabel").gameObject.GetComponent<UILabel>();
        totalscorebonusLabel = text.transform.FindChild("TotalScoreBonusLabel").gameObject.GetComponent<UILabel>();
		besttotalscoreLabel = text.transform.FindChild("BestTotalScoreLabel").gameObject.GetComponent<UILabel>();
		
		normalscoreLabel = text.transform.FindChild("NormalScoreLabel").gameObject.GetComponent<UILabel>();
		bestnormalscoreLabel = text.transform.FindChild("BestNormalScoreLabel").gameObject.GetComponent<UILabel>();
		
		maxcomboLabel = text.transform.FindChild("MaxCombo").gameObject.GetComponent<UILabel>();
		bestmaxcomboLabel = text.transform.FindChild("BestMaxCombo").gameObject.GetComponent<UILabel>();
		
		movedistanceLabel  = text.transform.FindChild("MoveDistance").gameObject.GetComponent<UILabel>();
		bestmovedistanceLabel = text.transform.FindChild("BestMoveDistance").gameObject.GetComponent<UILabel>();
		
		getexpLabel = text.transform.FindChild("GetExp").gameObject.GetComponent<UILabel>();
		bestgetexpLabel = text.transform.FindChild("BestGetExp").gameObject.GetComponent<UILabel>();
		
		getgoldLabel = text.transform.FindChild("GetGoldLabel").gameObject.GetComponent<UILabel>();
        getgoldbonusLabel = text.transform.FindChild("GetGoldBonusLabel").gameObject.GetComponent<UILabel>();
		bestgetgoldLabel = text.transform.FindChild("BestGetGoldLabel").gameObject.GetComponent<UILabel>();
		
		lvlupLabel = lvlup.GetComponent<UILabel>();
		// The level-up label is cleared here, and nothing in this class writes it again.
		lvlupLabel.text = string.Empty;
		
		CharacterLoad();
	}
	
	void CharacterLoad()
	{
		// Maps the played character's code to its lobby prefab name. A code matching none of the
		// four cases leaves name unchanged, which is null on first use.
		switch(csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.playChar])
		{
			case "A0000" : name = "elias"; break;
			case "B0000" : name = "leira"; break;
			case "C0000" : name = "varns"; break;
			case "D0000" : name = "nova"; break;
		}
		
		// The model spawns at a fixed spot, turned 80 degrees around the vertical axis, at unit
		// scale.
		player = Instantiate(Resources.Load("Prefabs/Lobby/" + name), new Vector3(2.0f, -1.1f, 3.0f), Quaternion.identity) as GameObject;
        player.transform.rotation = Quaternion.Euler(0f, 80f, 0f);
        player.transform.localScale = new Vector3(1f, 1f, 1f);
	}			
	
	void TextLoad()
	{
		// The end-of-game totals use plain ToString with no digit grouping. The other values use
		// "N0", which groups digits for the current culture with no decimal places; for example,
		// 12345 shows as 12,345 with comma grouping.
		totalscoreLabel.text = csInGamePlayerData.classPlayer.GameEndTakeScore.ToString();
        // The bonus is shown as a percentage suffix; for example, a bonus of 15 gives "(+15%)".
        totalscorebonusLabel.text = "(+" + csInGamePlayerData.classPlayer.character_score_bonus[csInGamePlayerData.classPlayer.playChar].ToString("N0") + "%)";
        besttotalscoreLabel.text = csInGamePlayerData.playerInfo.besttotalscore.ToString("N0");
		
		normalscoreLabel.text = DOG.score.Value.ToString("N0");
		bestnormalscoreLabel.text = csInGamePlayerData.playerInfo.bestscore.ToString("N0");
		
		maxcomboLabel.text = DOG.maxcombo.Value.ToString("N0");
		bestmaxcomboLabel.text = csInGamePlayerData.playerInfo.bestcombo.ToString("N0");
		
		movedistanceLabel.text = DOG.rundistance.Value.ToString("N0");
		bestmovedistanceLabel.text = csInGamePlayerData.playerInfo.bestrunmeter.ToString("N0");
		
		getexpLabel.text = csInGamePlayerData.classPlayer.GameEndTakeExp.ToString();
		bestgetexpLabel.text = csInGamePlayerData.playerInfo.bestgetexp.ToString("N0");
		
		getgoldLabel.text = csInGamePlayerData.classPlayer.GameEndTakeGold.ToString();
		// The grade part of the gold bonus is (grade - 1) * 5 below grade 6 and grade * 5 from
		// grade 6 up. With a character bonus of 10, grade 3 gives 10 + 10 = 20, grade 5 gives 30
		// and grade 6 gives 40, so the step from 5 to 6 adds 10 rather than 5.
		if (csGlobalData.globalData.usergrade < 6)
        {
            getgoldbonusLabel.text = "(+" + (csInGamePlayerData.classPlayer.character_gold_bonus[csInGamePlayerData.classPlayer.playChar] + (csGlobalData.globalData.usergrade - 1) * 5).ToString("N0") + "%)";
        }
        else
        {
            getgoldbonusLabel.text = "(+" + (csInGamePlayerData.classPlayer.character_gold_bonus[csInGamePlayerData.classPlayer.playChar] + csGlobalData.globalData.usergrade * 5).ToString("N0") + "%)";
        }
        bestgetgoldLabel.text = csInGamePlayerData.playerInfo.bestgetgold.ToString("N0");
	}
}
