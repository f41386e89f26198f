/*
 * Fills a character and part info panel made of UILabel components. Awake caches the player-data
 * and part-display components, found by object name, and calls CharLabel. CharLabel writes the
 * selected character's base stats and caches the stat labels. LabelChange describes the part
 * currently picked in csShowPart. It adds the part's table-level bonus to the part's own stats,
 * compares the result with the character's current slot values, and appends a signed delta to the
 * matching stat labels. It then refills six ability slots through Init and the part's two
 * abilities, and moves some labels vertically so no blank rows sit between filled ones.
 * LabelChange writes stat labels that only CharLabel fetches, so CharLabel must run first.
 */
using UnityEngine;

/// <summary>
/// Each public GameObject except the three medals is read with GetComponent&lt;UILabel&gt;, so each
/// must carry that component. The private UILabel beside it caches the result.
/// </summary>
public class UITextLabel : MonoBehaviour {
	/// <summary>
	/// Found once in Awake from the object named GlobalData. Every method reads iShowChaIndex and
	/// classPlayer from it, so all texts follow whichever character index it holds when the method
	/// runs.
	/// </summary>
	private CsInGamePlayerData csInGamePlayerData;
	/// <summary>
	/// Found once in Awake from the object named PartSettingManager. LabelChange reads partType,
	/// itemcount and PI from it, always indexing PI with itemcount.
	/// </summary>
	private CsShowPart csShowPart;
	
	public GameObject charName;
	private UILabel charNameLabel;
	
	public GameObject hp;		//체력
	/// <summary>
	/// hpLabel through bonusScoreLabel are fetched only in CharLabel. LabelChange writes them
	/// without fetching them, which is why Awake calls CharLabel before LabelChange can run.
	/// </summary>
	private UILabel hpLabel;
	public GameObject dex;		//민첩
	private UILabel dexLabel;
	public GameObject att;	//공격력
	private UILabel attLabel;
	public GameObject attSpeed;	//공격속도
	private UILabel attSpeedLabel;
	public GameObject cri;		//치명타
	private UILabel criLabel;
	public GameObject bonusGold;
	private UILabel bonusGoldLabel;
	public GameObject bonusScore;
	private UILabel bonusScoreLabel;
	
	public GameObject charSkill;	//캐릭터 고유 스킬
	/// <summary>
	/// Fetched and written only in LabelChange, after the part's abilities have been placed in the
	/// slots.
	/// </summary>
	private UILabel charSkillLabel;
	public GameObject special1Skill; //무기 특수능력 
	/// <summary>
	/// special1SkillLabel to special6SkillLabel form six ordered slots. LabelChange fetches and
	/// clears them, and Init fills them from the character's codes. The part's two abilities then
	/// go into the first empty slots, scanned from slot 1 upward.
	/// </summary>
	private UILabel special1SkillLabel;
	public GameObject special2Skill;
	private UILabel special2SkillLabel;
	public GameObject special3Skill;
	private UILabel special3SkillLabel;
	public GameObject special4Skill;
	private UILabel special4SkillLabel;
	public GameObject special5Skill;
	private UILabel special5SkillLabel;
	public GameObject special6Skill;
	private UILabel special6SkillLabel;
	
	/// <summary>
	/// These three objects have no label. LabelChange switches them so exactly one is active for
	/// any positive part level.
	/// </summary>
	public GameObject medalgold;  //메달
	public GameObject medalsilver;
	public GameObject medalbronze;
	
	public GameObject partlevel;  //부품 레벨
	/// <summary>
	/// partlevelLabel, partnameLabel, levellimitLabel and parttypeLabel are fetched again on every
	/// LabelChange.
	/// </summary>
	private UILabel partlevelLabel;
	public GameObject partname;   //부품 이름
	private UILabel partnameLabel;
	public GameObject levellimit;  //부품 제한레벨
	private UILabel levellimitLabel;
	public GameObject parttype;    // 부품종류
	private UILabel parttypeLabel;
	
	public GameObject status1;   //부품 능력치
	/// <summary>
	/// Four description rows for the shown part. They are cleared on each LabelChange and filled
	/// from the top. Their world positions are the anchors for placing special1 and special2.
	/// </summary>
	private UILabel status1Label;
	public GameObject status2;
	private UILabel status2Label;
	public GameObject status3;
	private UILabel status3Label;
	public GameObject status4;
	private UILabel status4Label;
	
	public GameObject special1;   //부품 특수능력치
	/// <summary>
	/// Hold the shown part's two ability texts. LabelChange positions them under the last filled
	/// status row and also copies their text into the skill slots.
	/// </summary>
	private UILabel special1Label;
	public GameObject special2;
	private UILabel special2Label;
	
	// Use this for initialization
	void Awake() {
		// GameObject.Find returns null when no object has that name, so GetComponent would then
		// throw. Both objects must exist, and be active, when this component wakes.
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csShowPart = GameObject.Find("PartSettingManager").GetComponent<CsShowPart>();
		
		
		// Runs here so the stat labels are cached before any LabelChange call writes to them.
		CharLabel();
		}
	/// <summary>
	/// Maps the shown character's six ability codes, sa1 to sa6, into the six skill slots. Only
	/// LabelChange calls it, after it has fetched and emptied those slots. Without that step the
	/// slot fields would still be null.
	/// </summary>
	void Init()
	{
		// The same character index selects the element of each of sa1 to sa6.
		int iChaNum = csInGamePlayerData.iShowChaIndex;
		// Known codes are 0 to 5, 11 and 21 to 24, and 0 writes an empty text. Any other code
		// matches no case, so the slot keeps the empty text LabelChange gave it. This code-to-text
		// table is repeated in eight switches, six here and two in LabelChange, so a new code
		// needs all eight edited.
		switch(csInGamePlayerData.classPlayer.sa1[iChaNum])
		{
		case 0:
			special1SkillLabel.text = "" ;
			break;
		case 1:
			special1SkillLabel.text = "摧毁陷阱" ;
			break;
		case 2:
			special1SkillLabel.text = "体力恢复 30%" ;
			break;
		case 3:
			special1SkillLabel.text = "致命打击上升 5%" ;
			break;
		case 4:
			special1SkillLabel.text = "攻击力上升 10%" ;
			break;
		case 5:
			special1SkillLabel.text = "boss 战 攻击力上升 20%" ;
			break;
		case 11:
			special1SkillLabel.text = "宠物 专用磁石" ;
			break;
		case 21:
			special1SkillLabel.text = "增加5发子弹" ;
			break;
		case 22:
			special1SkillLabel.text = "超音速启动" ;
			break;
		case 23:
			special1SkillLabel.text = "防止机器人坠落" ;
			break;
		case 24:
			special1SkillLabel.text = "机器人复活" ;
			break;
		}
		
		// Each slot is filled independently. For example, sa2 = 0 with sa3 = 4 leaves slot 2 empty
		// while slot 3 has text. LabelChange's first-empty scans later fill such gaps with the
		// part's abilities.
		switch(csInGamePlayerData.classPlayer.sa2[iChaNum])
		{
		case 0:
			special2SkillLabel.text = "" ;
			break;
		case 1:
			special2SkillLabel.text = "摧毁陷阱" ;
			break;
		case 2:
			special2SkillLabel.text = "体力恢复 30%" ;
			break;
		case 3:
			special2SkillLabel.text = "致命打击上升 5%" ;
			break;
		case 4:
			special2SkillLabel.text = "攻击力上升 10%" ;
			break;
		case 5:
			special2SkillLabel.text = "boss 战 攻击力上升 20%" ;
			break;
		case 11:
			special2SkillLabel.text = "宠物 专用磁石" ;
			break;
		case 21:
			special2SkillLabel.text = "增加5发子弹" ;
			break;
		case 22:
			special2SkillLabel.text = "超音速启动" ;
			break;
		case 23:
			special2SkillLabel.text = "防止机器人坠落" ;
			break;
		case 24:
			special2SkillLabel.text = "机器人复活" ;
			break;
		}
		
		switch(csInGamePlayerData.classPlayer.sa3[iChaNum])
		{
		case 0:
			special3SkillLabel.text = "" ;
			break;
		case 1:
			special3SkillLabel.text = "摧毁陷阱" ;
			break;
		case 2:
			special3SkillLabel.text = "体力恢复 30%" ;
			break;
		case 3:
			special3SkillLabel.text = "致命打击上升 5%" ;
			break;
		case 4:
			special3SkillLabel.text = "攻击力上升 10%" ;
			break;
		case 5:
			special3SkillLabel.text = "boss 战 攻击力上升 20%" ;
			break;
		case 11:
			special3SkillLabel.text = "宠物 专用磁石" ;
			break;
		case 21:
			special3SkillLabel.text = "增加5发子弹" ;
			break;
		case 22:
			special3SkillLabel.text = "超音速启动" ;
			break;
		case 23:
			special3SkillLabel.text = "防止机器人坠落" ;
			break;
		case 24:
			special3SkillLabel.text = "机器人复活" ;
			break;
		}
		
		switch(csInGamePlayerData.classPlayer.sa4[iChaNum])
		{
		case 0:
			special4SkillLabel.text = "" ;
			break;
		case 1:
			special4SkillLabel.text = "摧毁陷阱" ;
			break;
		case 2:
			special4SkillLabel.text = "体力恢复 30%" ;
			break;
		case 3:
			special4SkillLabel.text = "致命打击上升 5%" ;
			break;
		case 4:
			special4SkillLabel.text = "攻击力上升 10%" ;
			break;
		case 5:
			special4SkillLabel.text = "boss 战 攻击力上升 20%" ;
			break;
		case 11:
			special4SkillLabel.text = "宠物 专用磁石" ;
			break;
		case 21:
			special4SkillLabel.text = "增加5发子弹" ;
			break;
		case 22:
			special4SkillLabel.text = "超音速启动" ;
			break;
		case 23:
			special4SkillLabel.text = "防止机器人坠落" ;
			break;
		case 24:
			special4SkillLabel.text = "机器人复活" ;
			break;
		}
		
		switch(csInGamePlayerData.classPlayer.sa5[iChaNum])
		{
		case 0:
			special5SkillLabel.text = "" ;
			break;
		case 1:
			special5SkillLabel.text = "摧毁陷阱" ;
			break;
		case 2:
			special5SkillLabel.text = "体力恢复 30%" ;
			break;
		case 3:
			special5SkillLabel.text = "致命打击上升 5%" ;
			break;
		case 4:
			special5SkillLabel.text = "攻击力上升 10%" ;
			break;
		case 5:
			special5SkillLabel.text = "boss 战 攻击力上升 20%" ;
			break;
		case 11:
			special5SkillLabel.text = "宠物 专用磁石" ;
			break;
		case 21:
			special5SkillLabel.text = "增加5发子弹" ;
			break;
		case 22:
			special5SkillLabel.text = "超音速启动" ;
			break;
		case 23:
			special5SkillLabel.text = "防止机器人坠落" ;
			break;
		case 24:
			special5SkillLabel.text = "机器人复活" ;
			break;
		}
		
		switch(csInGamePlayerData.classPlayer.sa6[iChaNum])
		{
		case 0:
			special6SkillLabel.text = "" ;
			break;
		case 1:
			special6SkillLabel.text = "摧毁陷阱" ;
			break;
		case 2:
			special6SkillLabel.text = "体力恢复 30%" ;
			break;
		case 3:
			special6SkillLabel.text = "致命打击上升 5%" ;
			break;
		case 4:
			special6SkillLabel.text = "攻击力上升 10%" ;
			break;
		case 5:
			special6SkillLabel.text = "boss 战 攻击力上升 20%" ;
			break;
		case 11:
			special6SkillLabel.text = "宠物 专用磁石" ;
			break;
		case 21:
			special6SkillLabel.text = "增加5发子弹" ;
			break;
		case 22:
			special6SkillLabel.text = "超音速启动" ;
			break;
		case 23:
			special6SkillLabel.text = "防止机器人坠落" ;
			break;
		case 24:
			special6SkillLabel.text = "机器人复活" ;
			break;
		}
	}
	
	/// <summary>
	/// Writes the character's name, level and seven base stats, with no delta, and caches each stat
	/// label. Because it resets these texts and colors, calling it again clears every delta shown
	/// by an earlier LabelChange.
	/// </summary>
	public void CharLabel() {
		// Stays null for any index outside 0 to 3. String concatenation treats null as empty, so
		// the name label then reads only "Lv.N " with a trailing space.
		string strName = null;
		
		int indexCha = csInGamePlayerData.iShowChaIndex;
		switch(indexCha)
		{
		case 0:	strName = "埃利亚斯"; break;
		case 1: strName = "雷拉"; break;
		case 2: strName = "万斯"; break;
		case 3: strName = "诺瓦"; break;
		}
		
		charNameLabel = charName.GetComponent<UILabel>();
		// For example, level 7 at index 1 gives "Lv.7 " followed by that character's name.
		charNameLabel.text = "Lv." + csInGamePlayerData.classPlayer.level[indexCha] + " " + strName;
		
		hpLabel = hp.GetComponent<UILabel>();
		hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString();
		// Each stat label gets the same neutral color that LabelChange uses when a delta is zero.
		hpLabel.color = new Color(255, 255, 255);
		
		dexLabel = dex.GetComponent<UILabel>();
		dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString();
		dexLabel.color = new Color(255, 255, 255);
		
		attLabel = att.GetComponent<UILabel>();
		attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString();
		attLabel.color = new Color(255, 255, 255);
		
		attSpeedLabel = attSpeed.GetComponent<UILabel>();
		attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString();
		attSpeedLabel.color = new Color(255, 255, 255);
		
		criLabel = cri.GetComponent<UILabel>();
		criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString();
		criLabel.color = new Color(255, 255, 255);
		
		bonusGoldLabel = bonusGold.GetComponent<UILabel>();
		// The two bonus stats are shown with a trailing percent sign, for example 15 becomes
		// "15%". LabelChange keeps this form and puts its delta after the percent sign.
		bonusGoldLabel.text = "奖励金币 : " + csInGamePlayerData.classPlayer.character_gold_bonus[indexCha].ToString() + "%";
		bonusGoldLabel.color = new Color(255, 255, 255);
		
		bonusScoreLabel = bonusScore.GetComponent<UILabel>();
		bonusScoreLabel.text = "奖励分数 : " + csInGamePlayerData.classPlayer.character_score_bonus[indexCha].ToString() + "%";
		bonusScoreLabel.color = new Color(255, 255, 255);
	}
	
	/// <summary>
	/// Describes the part at PI[itemcount] and shows how equipping it would change the character's
	/// stats. Stat labels for stats that the part type does not touch keep the text and color from
	/// the last CharLabel or LabelChange call. Ends by refilling the ability slots and
	/// repositioning labels by which rows have text.
	/// </summary>
	public void LabelChange() {
		
		partlevelLabel = partlevel.GetComponent<UILabel>();
		// "N0" prints the number with culture-dependent group separators and no decimals, for
		// example 1234 becomes "1,234".
		partlevelLabel.text = csShowPart.PI[csShowPart.itemcount].partlevel.ToString("N0");
		// Levels 1 to 10 show the bronze medal, 11 to 20 silver, and 21 or more gold. For example,
		// level 15 takes the middle branch.
		if(csShowPart.PI[csShowPart.itemcount].partlevel>0 && csShowPart.PI[csShowPart.itemcount].partlevel<=10)
		{
			medalgold.SetActive(false);
			medalsilver.SetActive(false);
			medalbronze.SetActive(true);
			partlevelLabel.color = new Color32(215, 137, 1, 255);
		}
		else if(csShowPart.PI[csShowPart.itemcount].partlevel>10 && csShowPart.PI[csShowPart.itemcount].partlevel<=20)
		{
			medalgold.SetActive(false);
			medalsilver.SetActive(true);
			medalbronze.SetActive(false);
			partlevelLabel.color = new Color32(249, 248, 248, 255);
		}
		else if(csShowPart.PI[csShowPart.itemcount].partlevel > 20)
		{
			medalgold.SetActive(true);
			medalsilver.SetActive(false);
			medalbronze.SetActive(false);
			partlevelLabel.color = new Color32(255, 240, 142, 255);
		}

		partnameLabel = partname.GetComponent<UILabel>();
		partnameLabel.text = csShowPart.PI[csShowPart.itemcount].partname;
		
		levellimitLabel = levellimit.GetComponent<UILabel>();
		levellimitLabel.text = "级别限制 : " + csShowPart.PI[csShowPart.itemcount].levellimit.ToString();
		// The limit turns red only when the character's level is strictly below it. For example,
		// level 5 against limit 8 is red, and level 8 against limit 8 is not.
		if(csInGamePlayerData.classPlayer.level[csInGamePlayerData.iShowChaIndex] < csShowPart.PI[csShowPart.itemcount].levellimit)
		{
			levellimitLabel.color = new Color(255,0,0);
		}
		else
		{
			levellimitLabel.color = new Color(255,255,255);
		}
		
		// Its text is set only inside the partType switch below. An unknown type keeps the
		// previous text.
		parttypeLabel = parttype.GetComponent<UILabel>();
		
		status1Label = status1.GetComponent<UILabel>();
		status2Label = status2.GetComponent<UILabel>();
		status3Label = status3.GetComponent<UILabel>();
		status4Label = status4.GetComponent<UILabel>();
		
		special1SkillLabel = special1Skill.GetComponent<UILabel>();
		special2SkillLabel = special2Skill.GetComponent<UILabel>();
		special3SkillLabel = special3Skill.GetComponent<UILabel>();
		special4SkillLabel = special4Skill.GetComponent<UILabel>();
		special5SkillLabel = special5Skill.GetComponent<UILabel>();
		special6SkillLabel = special6Skill.GetComponent<UILabel>();
		
		// Emptying every row and slot first matters. The layout code below finds the first free
		// row or slot by testing for "", and rows a part type never writes must not keep text from
		// the previously shown part.
		status1Label.text = "";
		status2Label.text = "";
		status3Label.text = "";
		status4Label.text = "";
		special1SkillLabel.text = "";
		special2SkillLabel.text = "";
		special3SkillLabel.text = "";
		special4SkillLabel.text = "";
		special5SkillLabel.text = "";
		special6SkillLabel.text = "";
		
		// The level table is looked up by object name on every call, not cached.
		CsLoadingTablePartLevel csLoadingTablePartLevel = GameObject.Find("TableData").GetComponent<CsLoadingTablePartLevel>();
		PartLevelInfo partLevelInfo = new PartLevelInfo();
		// List.Find returns the first purchase entry with the same part code, or null when the
		// part was never bought.
		PurchasePartInfo purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => 
				rhs.PartCode.Equals(csShowPart.PI[csShowPart.itemcount].partcode)
			);
		// A part that was never bought is previewed at level 1.
		int partLevel = (purchasePartInfo != null) ? purchasePartInfo.PartLevel : 1 ;
		// The table lookup replaces the blank PartLevelInfo made just above, so only the lookup's
		// level bonuses are used below.
		partLevelInfo = csLoadingTablePartLevel.GetPartLevelInfo(csShowPart.PI[csShowPart.itemcount].partcode, partLevel);	
		
		// statusValue is reused for every delta below. Each delta is the part's stat plus the
		// level bonus, minus what the character currently gets from the same slot. A positive
		// delta appends "(+x)" in the (0,255,254) color, a negative one appends "(x)" in red, and
		// zero restores the plain neutral text.
		float statusValue = 0.0f;
		int indexCha = csInGamePlayerData.iShowChaIndex;
		// Letters A to F, Y and Z choose which stats are compared and which current slot value is
		// subtracted. Any other partType changes no stat label and leaves parttypeLabel as it was.
		switch(csShowPart.partType)
		{
		// status1 and status2 show the part's raw attack and dex without the level bonus, while
		// the deltas below include it.
		case "A":
			parttypeLabel.text = "主武器";
			status1Label.text = "攻击力 : " + csShowPart.PI[csShowPart.itemcount].partattack.ToString("N0");
			status2Label.text = "敏捷 : " + csShowPart.PI[csShowPart.itemcount].partdex.ToString("N0");
			
			// For example, partattack 30, LevelAttackPower 5 and weaponattack 20 give 15, so the
			// label reads "att (+15)". The base shown is still att and is not recomputed.
			statusValue = csShowPart.PI[csShowPart.itemcount].partattack + partLevelInfo.LevelAttackPower - csInGamePlayerData.classPlayer.weaponattack[indexCha];
			if(statusValue > 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				attLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				attLabel.color = new Color(255,0,0);
			}
			else
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString();
				attLabel.color = new Color(255,255,255);
			}
			
			// Same rule for dex against weapondex. A result of 0 means the part equals the current
			// weapon, and the label returns to its plain form.
			statusValue = csShowPart.PI[csShowPart.itemcount].partdex + partLevelInfo.LevelQuick - csInGamePlayerData.classPlayer.weapondex[indexCha];
			if(statusValue > 0)
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				dexLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				dexLabel.color = new Color(255,0,0);
			}
			else
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString();
				dexLabel.color = new Color(255,255,255);
			}
			
			// The speed delta is the dex delta scaled by 0.01 and printed with two decimals. For
			// example, a dex gain of 12 shows as "(+0.12)". Equal dex on both sides scales to the
			// same float, so the difference is exactly 0 and takes the neutral branch.
			statusValue = (csShowPart.PI[csShowPart.itemcount].partdex + partLevelInfo.LevelQuick) * 0.01f - csInGamePlayerData.classPlayer.weapondex[indexCha] * 0.01f;
			if(statusValue > 0)
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString() + " (+" + statusValue.ToString("N2") + ")";
				attSpeedLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString() + " (" + statusValue.ToString("N2") + ")";
				attSpeedLabel.color = new Color(255,0,0);
			}
			else
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString();
				attSpeedLabel.color = new Color(255,255,255);
			}
			break;
		// Unlike the other types, this type compares against gunattack and shows gunattack as the
		// base in the attack label. status1 shows the character's gunattack plus the part's raw
		// attack.
		case "B":
			parttypeLabel.text = "辅助武器";
			status1Label.text = "枪械攻击力 : " + (csInGamePlayerData.classPlayer.gunattack[indexCha] + csShowPart.PI[csShowPart.itemcount].partattack).ToString("N0");
			status2Label.text = "剩余子弹数量 : " + csShowPart.PI[csShowPart.itemcount].usecountlimit.ToString("N0");
			
			// The subtracted amount is gunattack minus weaponattack. For example, gunattack 50 and
			// weaponattack 20 give 30, and partattack 35 with LevelAttackPower 0 then gives
			// "(+5)".
			statusValue = csShowPart.PI[csShowPart.itemcount].partattack + partLevelInfo.LevelAttackPower - (csInGamePlayerData.classPlayer.gunattack[indexCha] - csInGamePlayerData.classPlayer.weaponattack[indexCha]);
			if(statusValue > 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.gunattack[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				attLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.gunattack[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				attLabel.color = new Color(255,0,0);
			}
			else
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.gunattack[indexCha].ToString();
				attLabel.color = new Color(255,255,255);
			}
			break;
		// Only critical is compared, against headcritical, so the other stat labels keep their
		// previous text.
		case "C":
			parttypeLabel.text = "头";
			status1Label.text = "致命打击 : " + csShowPart.PI[csShowPart.itemcount].partcritical.ToString("N0");
			
			statusValue = csShowPart.PI[csShowPart.itemcount].partcritical + partLevelInfo.LevelCritical - csInGamePlayerData.classPlayer.headcritical[indexCha];
			if(statusValue > 0)
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				criLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				criLabel.color = new Color(255,0,0);
			}
			else
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString();
				criLabel.color = new Color(255,255,255);
			}
			break;
		// Only hp is compared, against bodyhp, for example parthp 120, LevelHP 10 and bodyhp 100
		// give "(+30)".
		case "D":
			parttypeLabel.text = "身体";
			status1Label.text = "体力 : " + csShowPart.PI[csShowPart.itemcount].parthp.ToString("N0");
			
			statusValue = csShowPart.PI[csShowPart.itemcount].parthp + partLevelInfo.LevelHP - csInGamePlayerData.classPlayer.bodyhp[indexCha];
			if(statusValue > 0)
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				hpLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				hpLabel.color = new Color(255,0,0);
			}
			else
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString();
				hpLabel.color = new Color(255,255,255);
			}
			break;
		// Only attack is compared, against armsattack. The base shown is still att.
		case "E":
			parttypeLabel.text = "臂";
			status1Label.text = "攻击力 : " + csShowPart.PI[csShowPart.itemcount].partattack.ToString("N0");
			
			statusValue = csShowPart.PI[csShowPart.itemcount].partattack + partLevelInfo.LevelAttackPower - csInGamePlayerData.classPlayer.armsattack[indexCha];
			if(statusValue > 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				attLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				attLabel.color = new Color(255,0,0);
			}
			else
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString();
				attLabel.color = new Color(255,255,255);
			}
			break;
		// Dex and attack speed are compared against legsdex, with the same 0.01 speed scaling as
		// type A.
		case "F":
			parttypeLabel.text = "腿";
			status1Label.text = "敏捷 : " + csShowPart.PI[csShowPart.itemcount].partdex.ToString("N0");
			
			statusValue = (csShowPart.PI[csShowPart.itemcount].partdex + partLevelInfo.LevelQuick) - csInGamePlayerData.classPlayer.legsdex[indexCha];
			if(statusValue > 0)
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				dexLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				dexLabel.color = new Color(255,0,0);
			}
			else
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString();
				dexLabel.color = new Color(255,255,255);
			}
			
			statusValue = (csShowPart.PI[csShowPart.itemcount].partdex + partLevelInfo.LevelQuick) * 0.01f - csInGamePlayerData.classPlayer.legsdex[indexCha] * 0.01f;
			if(statusValue > 0)
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString() + " (+" + statusValue.ToString("N2") + ")";
				attSpeedLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString() + " (" + statusValue.ToString("N2") + ")";
				attSpeedLabel.color = new Color(255,0,0);
			}
			else
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString();
				attSpeedLabel.color = new Color(255,255,255);
			}
			break;
		// The status rows filled depend on the exact part code. An unlisted code leaves all four
		// rows empty, so the layout code below moves special1 and special2 up to the status1 and
		// status2 rows.
		case "Y":
			parttypeLabel.text = "机师";
			switch(csShowPart.PI[csShowPart.itemcount].partcode)
			{
			case "ZYA00":
				status1Label.text = "攻击力 : " + csShowPart.PI[csShowPart.itemcount].partattack.ToString("N0");
				break;
			case "ZYB00":
				status1Label.text = "体力 : " + csShowPart.PI[csShowPart.itemcount].parthp.ToString("N0");
				break;
			case "ZYC00":
				status1Label.text = "敏捷 : " + csShowPart.PI[csShowPart.itemcount].partdex.ToString("N0");
				status2Label.text = "致命打击 : " + csShowPart.PI[csShowPart.itemcount].partcritical.ToString("N0");
				break;
			case "ZYD00":
				status1Label.text = "攻击力 : " + csShowPart.PI[csShowPart.itemcount].partattack.ToString("N0");
				status2Label.text = "体力 : " + csShowPart.PI[csShowPart.itemcount].parthp.ToString("N0");
				status3Label.text = "敏捷 : " + csShowPart.PI[csShowPart.itemcount].partdex.ToString("N0");
				status4Label.text = "致命打击 : " + csShowPart.PI[csShowPart.itemcount].partcritical.ToString("N0");
				break;
			case "ZYE00":
				status1Label.text = "攻击力 : " + csShowPart.PI[csShowPart.itemcount].partattack.ToString("N0");
				break;
			case "ZYF00":
				status1Label.text = "体力 : " + csShowPart.PI[csShowPart.itemcount].parthp.ToString("N0");
				break;
			case "ZYG00":
				status1Label.text = "敏捷 : " + csShowPart.PI[csShowPart.itemcount].partdex.ToString("N0");
				status2Label.text = "致命打击 : " + csShowPart.PI[csShowPart.itemcount].partcritical.ToString("N0");
				break;
			case "ZYH00":
				status1Label.text = "攻击力 : " + csShowPart.PI[csShowPart.itemcount].partattack.ToString("N0");
				break;
			case "ZYI00":
				status1Label.text = "体力 : " + csShowPart.PI[csShowPart.itemcount].parthp.ToString("N0");
				break;
			case "ZYJ00":
				status1Label.text = "敏捷 : " + csShowPart.PI[csShowPart.itemcount].partdex.ToString("N0");
				status2Label.text = "致命打击 : " + csShowPart.PI[csShowPart.itemcount].partcritical.ToString("N0");
				break;
			}
			
			// The card values are read without the character index, unlike the slot values of
			// types A to F. All four stats and speed are compared whatever the part code.
			statusValue = csShowPart.PI[csShowPart.itemcount].partattack + partLevelInfo.LevelAttackPower - csInGamePlayerData.classPlayer.cardattack;
			if(statusValue > 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				attLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				attLabel.color = new Color(255,0,0);
			}
			else
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString();
				attLabel.color = new Color(255,255,255);
			}
			
			statusValue = csShowPart.PI[csShowPart.itemcount].partdex + partLevelInfo.LevelQuick - csInGamePlayerData.classPlayer.carddex;
			if(statusValue > 0)
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				dexLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				dexLabel.color = new Color(255,0,0);
			}
			else
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString();
				dexLabel.color = new Color(255,255,255);
			}
			
			statusValue = csShowPart.PI[csShowPart.itemcount].partcritical + partLevelInfo.LevelCritical - csInGamePlayerData.classPlayer.cardcritical;
			if(statusValue > 0)
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				criLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				criLabel.color = new Color(255,0,0);
			}
			else
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString();
				criLabel.color = new Color(255,255,255);
			}
			
			statusValue = csShowPart.PI[csShowPart.itemcount].parthp + partLevelInfo.LevelHP - csInGamePlayerData.classPlayer.cardhp;
			if(statusValue > 0)
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				hpLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				hpLabel.color = new Color(255,0,0);
			}
			else
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString();
				hpLabel.color = new Color(255,255,255);
			}
			
			// Same 0.01 speed scaling as type A, here against carddex.
			statusValue = (csShowPart.PI[csShowPart.itemcount].partdex + partLevelInfo.LevelQuick) * 0.01f - csInGamePlayerData.classPlayer.carddex * 0.01f;
			if(statusValue > 0)
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString() + " (+" + statusValue.ToString("N2") + ")";
				attSpeedLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString() + " (" + statusValue.ToString("N2") + ")";
				attSpeedLabel.color = new Color(255,0,0);
			}
			else
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString();
				attSpeedLabel.color = new Color(255,255,255);
			}
			break;
		// Pet parts compare six values: attack, dex, critical, hp, speed and both bonuses, against
		// the unindexed pet values.
		case "Z":
			parttypeLabel.text = "宠物";
			// status2 and status3 are set before the code switch. ZZE00 and ZZF00 overwrite them,
			// while other codes only add status1. An unlisted code therefore leaves status1 empty
			// with the bonuses below it.
			status2Label.text = "奖励金币 : " + csShowPart.PI[csShowPart.itemcount].partbonusgold.ToString("N0") + "%";
			status3Label.text = "奖励分数 : " + csShowPart.PI[csShowPart.itemcount].partbonusscore.ToString("N0") + "%";
			switch(csShowPart.PI[csShowPart.itemcount].partcode)
			{
			case "ZZA00":
				status1Label.text = "体力 : " + csShowPart.PI[csShowPart.itemcount].parthp.ToString("N0");
				break;
			case "ZZB00":
				status1Label.text = "攻击力 : " + csShowPart.PI[csShowPart.itemcount].partattack.ToString("N0");
				break;
			case "ZZC00":
				status1Label.text = "敏捷 : " + csShowPart.PI[csShowPart.itemcount].partdex.ToString("N0");
				break;
			case "ZZD00":
				status1Label.text = "致命打击 : " + csShowPart.PI[csShowPart.itemcount].partcritical.ToString("N0");
				break;
			// Moves both bonuses up one row and empties status3, so the layout code treats this
			// part as having two rows.
			case "ZZE00":
				status1Label.text = "奖励金币 : " + csShowPart.PI[csShowPart.itemcount].partbonusgold.ToString("N0") + "%";
				status2Label.text = "奖励分数 : " + csShowPart.PI[csShowPart.itemcount].partbonusscore.ToString("N0") + "%";
				status3Label.text = "";
				break;
			case "ZZF00":
				status1Label.text = "攻击力 : " + csShowPart.PI[csShowPart.itemcount].partattack.ToString("N0");
				status2Label.text = "体力 : " + csShowPart.PI[csShowPart.itemcount].parthp.ToString("N0");
				status3Label.text = "奖励金币 : " + csShowPart.PI[csShowPart.itemcount].partbonusgold.ToString("N0") + "%";
				status4Label.text = "奖励分数 : " + csShowPart.PI[csShowPart.itemcount].partbonusscore.ToString("N0") + "%";
				break;
			}
			
			
			// The pet deltas use the same sign and color rule as the other types.
			statusValue = csShowPart.PI[csShowPart.itemcount].partattack + partLevelInfo.LevelAttackPower - csInGamePlayerData.classPlayer.petattack;
			if(statusValue > 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				attLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				attLabel.color = new Color(255,0,0);
			}
			else
			{
				attLabel.text = "攻击力 : " + csInGamePlayerData.classPlayer.att[indexCha].ToString();
				attLabel.color = new Color(255,255,255);
			}
			
			statusValue = csShowPart.PI[csShowPart.itemcount].partdex + partLevelInfo.LevelQuick - csInGamePlayerData.classPlayer.petdex;
			if(statusValue > 0)
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				dexLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				dexLabel.color = new Color(255,0,0);
			}
			else
			{
				dexLabel.text = "敏捷 : " + csInGamePlayerData.classPlayer.dex[indexCha].ToString();
				dexLabel.color = new Color(255,255,255);
			}
			
			statusValue = csShowPart.PI[csShowPart.itemcount].partcritical + partLevelInfo.LevelCritical - csInGamePlayerData.classPlayer.petcritical;
			if(statusValue > 0)
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				criLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				criLabel.color = new Color(255,0,0);
			}
			else
			{
				criLabel.text = "致命打击 : " + csInGamePlayerData.classPlayer.critical[indexCha].ToString();
				criLabel.color = new Color(255,255,255);
			}
			
			statusValue = csShowPart.PI[csShowPart.itemcount].parthp + partLevelInfo.LevelHP - csInGamePlayerData.classPlayer.pethp;
			if(statusValue > 0)
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString() + " (+" + statusValue.ToString() + ")";
				hpLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString() + " (" + statusValue.ToString() + ")";
				hpLabel.color = new Color(255,0,0);
			}
			else
			{
				hpLabel.text = "体力 : " + csInGamePlayerData.classPlayer.hp[indexCha].ToString();
				hpLabel.color = new Color(255,255,255);
			}
			
			statusValue = (csShowPart.PI[csShowPart.itemcount].partdex + partLevelInfo.LevelQuick) * 0.01f - csInGamePlayerData.classPlayer.petdex * 0.01f;
			if(statusValue > 0)
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString() + " (+" + statusValue.ToString("N2") + ")";
				attSpeedLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString() + " (" + statusValue.ToString("N2") + ")";
				attSpeedLabel.color = new Color(255,0,0);
			}
			else
			{
				attSpeedLabel.text = "攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[indexCha].ToString();
				attSpeedLabel.color = new Color(255,255,255);
			}
			
			// The base keeps its percent sign and the delta follows it. For example, base 10,
			// partbonusgold 5, LevelBonusGold 0 and petbonusgold 2 give "10% (+3)".
			statusValue = csShowPart.PI[csShowPart.itemcount].partbonusgold + partLevelInfo.LevelBonusGold - csInGamePlayerData.classPlayer.petbonusgold;
			if(statusValue > 0)
			{
				bonusGoldLabel.text = "奖励金币 : " + csInGamePlayerData.classPlayer.character_gold_bonus[indexCha].ToString() + "% (+" + statusValue.ToString() + ")";
				bonusGoldLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				bonusGoldLabel.text = "奖励金币 : " + csInGamePlayerData.classPlayer.character_gold_bonus[indexCha].ToString() + "% (" + statusValue.ToString() + ")";
				bonusGoldLabel.color = new Color(255,0,0);
			}
			else
			{
				bonusGoldLabel.text = "奖励金币 : " + csInGamePlayerData.classPlayer.character_gold_bonus[indexCha].ToString() + "%";
				bonusGoldLabel.color = new Color(255,255,255);
			}
				
			statusValue = csShowPart.PI[csShowPart.itemcount].partbonusscore + partLevelInfo.LevelBonusScore - csInGamePlayerData.classPlayer.petbonusscore;
			if(statusValue > 0)
			{
				bonusScoreLabel.text = "奖励分数 : " + csInGamePlayerData.classPlayer.character_score_bonus[indexCha].ToString() + "% (+" + statusValue.ToString() + ")";
				bonusScoreLabel.color = new Color(0,255,254);
			}
			else if(statusValue < 0)
			{
				bonusScoreLabel.text = "奖励分数 : " + csInGamePlayerData.classPlayer.character_score_bonus[indexCha].ToString() + "% (" + statusValue.ToString() + ")";
				bonusScoreLabel.color = new Color(255,0,0);
			}
			else
			{
				bonusScoreLabel.text = "奖励分数 : " + csInGamePlayerData.classPlayer.character_score_bonus[indexCha].ToString() + "%";
				bonusScoreLabel.color = new Color(255,255,255);
			}
			break;
		}
		
		// Fetched and emptied here, so an unmatched ability code below leaves its label empty.
		special1Label = special1.GetComponent<UILabel>();
		special2Label = special2.GetComponent<UILabel>();
		special1Label.text = "";
		special2Label.text = "";
		
		int temp;
		// Uses the same code table as Init. Code 0, or any unlisted code, leaves special1Label
		// empty.
		temp = csShowPart.PI[csShowPart.itemcount].speceialAbility1;
		switch(temp)
		{
		case 0:
			special1Label.text = "";
			break;
		case 1:
			special1Label.text = "摧毁陷阱";
			break;
		case 2:
			special1Label.text = "体力恢复 30%";
			break;
		case 3:
			special1Label.text = "致命打击上升 5%";
			break;
		case 4:
			special1Label.text = "攻击力上升 10%";
			break;
		case 5:
			special1Label.text = "boss 战 攻击力上升 20%";
			break;
		case 11:
			special1Label.text = "宠物 专用磁石";
			break;
		case 21:
			special1Label.text = "增加5发子弹";
			break;
		case 22:
			special1Label.text = "超音速启动";
			break;
		case 23:
			special1Label.text = "防止机器人坠落";
			break;
		case 24:
			special1Label.text = "机器人复活";
			break;
		}
		
		temp = csShowPart.PI[csShowPart.itemcount].speceialAbility2;
		switch(temp)
		{
		case 0:
			special2Label.text = "";
			break;
		case 1:
			special2Label.text = "摧毁陷阱";
			break;
		case 2:
			special2Label.text = "体力恢复 30%";
			break;
		case 3:
			special2Label.text = "致命打击上升 5%";
			break;
		case 4:
			special2Label.text = "攻击力上升 10%";
			break;
		case 5:
			special2Label.text = "boss 战 攻击力上升 20%";
			break;
		case 11:
			special2Label.text = "宠物 专用磁石";
			break;
		case 21:
			special2Label.text = "增加5发子弹";
			break;
		case 22:
			special2Label.text = "超音速启动";
			break;
		case 23:
			special2Label.text = "防止机器人坠落";
			break;
		case 24:
			special2Label.text = "机器人复活";
			break;
		}
		
		// Init runs on every LabelChange, after the skill labels above were fetched and cleared,
		// so the character's own abilities come back before the shown part's two abilities.
		Init();
		// The part's first ability goes into the lowest-numbered empty slot, because each branch
		// runs only when all lower slots hold text. For example, if Init filled slots 1 and 2, it
		// goes to slot 3. With all six slots full it is not placed at all.
		if(special1SkillLabel.text == "")
		{
			special1SkillLabel.text = special1Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text == "")
		{
			special2SkillLabel.text = special1Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text == "")
		{
			special3SkillLabel.text = special1Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text == "")
		{
			special4SkillLabel.text = special1Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text != "" && special5SkillLabel.text == "")
		{
			special5SkillLabel.text = special1Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text != "" && special5SkillLabel.text != "" && special6SkillLabel.text == "")
		{
			special6SkillLabel.text = special1Label.text;
		}
		
		
		// This runs after the first ability is placed, so it takes the next free slot. If the
		// first ability's text was "", writing it changed nothing, and this ability takes the slot
		// the first one would have used.
		if(special1SkillLabel.text == "")
		{
			special1SkillLabel.text = special2Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text == "")
		{
			special2SkillLabel.text = special2Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text == "")
		{
			special3SkillLabel.text = special2Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text == "")
		{
			special4SkillLabel.text = special2Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text != "" && special5SkillLabel.text == "")
		{
			special5SkillLabel.text = special2Label.text;
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text != "" && special5SkillLabel.text != "" && special6SkillLabel.text == "")
		{
			special6SkillLabel.text = special2Label.text;
		}
		// special1 and special2 move to the heights of the two rows after the last filled status
		// row. For example, rows 1 and 2 filled put them at status3 and status4. Only y changes,
		// and it is copied from the status rows, so repeated calls do not drift.
		if(status1Label.text == "")
		{
			special1.transform.position = new Vector3(special1.transform.position.x, status1.transform.position.y, special1.transform.position.z);
			special2.transform.position = new Vector3(special2.transform.position.x, status2.transform.position.y, special2.transform.position.z);
		}
		else if(status1Label.text != "" && status2Label.text == "")
		{
			special1.transform.position = new Vector3(special1.transform.position.x, status2.transform.position.y, special1.transform.position.z);
			special2.transform.position = new Vector3(special2.transform.position.x, status3.transform.position.y, special2.transform.position.z);
		}
		else if(status1Label.text != "" && status2Label.text != "" && status3Label.text == "")
		{
			special1.transform.position = new Vector3(special1.transform.position.x, status3.transform.position.y, special1.transform.position.z);
			special2.transform.position = new Vector3(special2.transform.position.x, status4.transform.position.y, special2.transform.position.z);
		}
		else if(status1Label.text != "" && status2Label.text != "" && status3Label.text != "" && status4Label.text == "")
		{
			special1.transform.position = new Vector3(special1.transform.position.x, status4.transform.position.y, special1.transform.position.z);
			// There is no fifth row, so 0.09 world units below status4 stands in for the next row.
			// With four rows filled the two labels go 0.09 and 0.18 below.
			special2.transform.position = new Vector3(special2.transform.position.x, status4.transform.position.y-0.09f, special2.transform.position.z);
		}
		else if(status1Label.text != "" && status2Label.text != "" && status3Label.text != "" && status4Label.text != "")
		{
			special1.transform.position = new Vector3(special1.transform.position.x, status4.transform.position.y-0.09f, special1.transform.position.z);
			special2.transform.position = new Vector3(special2.transform.position.x, status4.transform.position.y-0.18f, special2.transform.position.z);
		}
		
		// Only indices 0 to 2 are handled, and 0 gets an empty text. Any other index keeps
		// whatever text the label had before.
		charSkillLabel = charSkill.GetComponent<UILabel>();
		if(indexCha == 0)
		{
			charSkillLabel.text = "";
		}
		else if(indexCha == 1)
		{
			charSkillLabel.text = "3段助推跳跃";
		}
		else if(indexCha == 2)
		{
			charSkillLabel.text = "滑翔助推";
		}
		
		
		// charSkill moves to the height of the first empty ability slot, just below the filled
		// ones. When all six slots hold text, the last branch keeps its current position.
		if(special1SkillLabel.text == "")
		{
			charSkill.transform.position = new Vector3(charSkill.transform.position.x, special1Skill.transform.position.y, charSkill.transform.position.z);
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text == "")
		{
			charSkill.transform.position = new Vector3(charSkill.transform.position.x, special2Skill.transform.position.y, charSkill.transform.position.z);
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text == "")
		{
			charSkill.transform.position = new Vector3(charSkill.transform.position.x, special3Skill.transform.position.y, charSkill.transform.position.z);
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text == "")
		{
			charSkill.transform.position = new Vector3(charSkill.transform.position.x, special4Skill.transform.position.y, charSkill.transform.position.z);
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text != "" && special5SkillLabel.text == "")
		{
			charSkill.transform.position = new Vector3(charSkill.transform.position.x, special5Skill.transform.position.y, charSkill.transform.position.z);
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text != "" && special5SkillLabel.text != "" && special6SkillLabel.text == "")
		{
			charSkill.transform.position = new Vector3(charSkill.transform.position.x, special6Skill.transform.position.y, charSkill.transform.position.z);
		}
		else if(special1SkillLabel.text != "" && special2SkillLabel.text != "" && special3SkillLabel.text != "" && special4SkillLabel.text != "" && special5SkillLabel.text != "" && special6SkillLabel.text != "")
		{
			charSkill.transform.position = new Vector3(charSkill.transform.position.x, charSkill.transform.position.y, charSkill.transform.position.z);
		}
	}
}
