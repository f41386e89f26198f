/*
 * Refreshes the garage's character readout every frame from the shared player data. The selected
 * index picks a path segment and a display name, labels are looked up by scene path, and level,
 * experience and either a stat block or a short description are written to them.
 * GarageManager.openStatus decides which of those two texts shows.
 */
using UnityEngine;

public class CsCharLabel : MonoBehaviour {
	private CsInGamePlayerData csInGamePlayerData;
	private GarageManager garageManager;
	
	private GameObject charLevel;
	private UILabel charLevelLabel;
	
	private GameObject charExp;
	private UILabel charExpLabel;
	
	private GameObject charInfomation;
	private UILabel charInfomationLabel;
	
	private GameObject charStatus;
	private UILabel charStatusLabel;
	
	/// <summary>
	/// Path segment for the selected character. Because it is a field, it keeps its last value if
	/// selectingChar falls outside 0 to 3.
	/// </summary>
	private string text;
	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent <CsInGamePlayerData>();
		garageManager =	GameObject.Find ("GarageManager").GetComponent <GarageManager>();
		Text();
	}
	
	// Update is called once per frame
	void Update () {
		// Runs the whole lookup and write every frame, so the labels follow changes to
		// selectingChar, levels or openStatus without any notification.
		Text();
	}
	
	public void Text()
	{
		// The description label is only looked up while openStatus is true, and it is only written
		// under the same condition below.
		if(garageManager.openStatus)
		{
			charInfomation = GameObject.Find ("/UI Root (2D)/Camera/Anchor_BottomCenter/OpenButton/StatusText");
			charInfomationLabel = charInfomation.GetComponent<UILabel>();
		}
		
				
		if (csInGamePlayerData.classPlayer.selectingChar == 0)
		{
		 	text = "elias";
			if(garageManager.openStatus)
			{
				charInfomationLabel.text = "均衡型 \n2段助推跳跃";
			}
		}
		else if (csInGamePlayerData.classPlayer.selectingChar == 1)
		{
		 	text = "leira";
			if(garageManager.openStatus)
			{
				charInfomationLabel.text = "敏捷型 \n3段助推跳跃";
			}
		}
		else if (csInGamePlayerData.classPlayer.selectingChar == 2)
		{
		 	text = "varns";
			if(garageManager.openStatus)
			{
				charInfomationLabel.text = "力量型 \n3段滑翔助推";
			}
		}
		else if (csInGamePlayerData.classPlayer.selectingChar == 3)
		{
		 	text = "nova";
			if(garageManager.openStatus)
			{
				charInfomationLabel.text = "力量均衡型 \n3段助推疾跑";
			}
		}
		
		// For example, selectingChar 1 gives text "leira" and the path
		// .../Anchor_BottomCenter/leiraText/LevelLabel. GameObject.Find returns only active
		// objects, so when a lookup fails the label from an earlier call is kept.
		charLevel = GameObject.Find ("/UI Root (2D)/Camera/Anchor_BottomCenter/"+text+"Text/LevelLabel");	
		if(charLevel!=null)
		charLevelLabel = charLevel.GetComponent<UILabel>();
		
		charExp = GameObject.Find ("/UI Root (2D)/Camera/Anchor_BottomCenter/"+text+"Text/ExpLabel");
		if(charExp!=null)
		charExpLabel = charExp.GetComponent<UILabel>();
		
		charStatus = GameObject.Find ("/UI Root (2D)/Camera/Anchor_BottomCenter/"+text+"Text/StatusLabel");
		if(charStatus!=null)
		charStatusLabel = charStatus.GetComponent<UILabel>();
		
		string characterName = null;
		switch(csInGamePlayerData.classPlayer.selectingChar)
		{
			case 0:
				characterName = "埃利亚斯";
				break;
			case 1:
				characterName = "雷拉";
				break;
			case 2:
				characterName = "万斯";
				break;
			case 3:
				characterName = "诺瓦";
				break;
		}
		
		// Every per-character array in classPlayer is indexed by selectingChar, so each one must
		// hold an entry for that index.
		charLevelLabel.text = "Lv." + csInGamePlayerData.classPlayer.level[csInGamePlayerData.classPlayer.selectingChar].ToString()+" "+characterName;
		charExpLabel.text = csInGamePlayerData.classPlayer.exp[csInGamePlayerData.classPlayer.selectingChar].ToString()+" / "+csInGamePlayerData.classPlayer.maxexp[csInGamePlayerData.classPlayer.selectingChar].ToString();
		// When openStatus is false, the status label lists seven stats, with the two bonuses shown
		// as percentages. When it is true, the label is cleared and the description above takes
		// its place.
		if(!garageManager.openStatus)
		{	
			charStatusLabel.text = "体力 : " + csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.selectingChar].ToString() + "\n敏捷 : " + csInGamePlayerData.classPlayer.dex[csInGamePlayerData.classPlayer.selectingChar].ToString() 
				+ "\n攻击力 : " +csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.selectingChar].ToString()+"\n攻击速度 : " + csInGamePlayerData.classPlayer.att_speed[csInGamePlayerData.classPlayer.selectingChar].ToString() + "\n致命打击 : " + csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.selectingChar].ToString()+"\n奖励金币 : "+csInGamePlayerData.classPlayer.character_gold_bonus[csInGamePlayerData.classPlayer.selectingChar].ToString()+"%"+"\n奖励分数 : "+csInGamePlayerData.classPlayer.character_score_bonus[csInGamePlayerData.classPlayer.selectingChar].ToString()+"%";
		}
		else
		{
			charStatusLabel.text =string.Empty;
		}
	}
}
