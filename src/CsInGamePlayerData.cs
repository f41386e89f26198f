/*
 * Builds and holds the local player's in-game data for a Unity scene: per-character stats,
 * equipped part codes, records, missions and another user's info. Start caches the table
 * components found on the "TableData" object, then Init resets every ClassPlayer field and either
 * copies an already loaded PlayerInfo or creates an empty one. UpdatePartCode fills each character
 * slot from the character and level tables and picks a default card, pet and parts where a slot is
 * empty. It then calls StatsCalculation, which uses StatsCalculationByCha to price each part and
 * adds those values into the slot's totals. StatsCalculationUserInfo runs the same table sums for
 * classUserInfo, and UpdateMissionData copies mission text and rewards from the mission table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class CsInGamePlayerData : MonoBehaviour {

	/// <summary>
	/// Cleared at the start of UpdatePartCode and set again once a character row with a valid level
	/// has been processed, so it stays false if every row is skipped or the tables are missing.
	/// </summary>
	[HideInInspector]
	public bool m_bChaUpdateComplete = false;
	/// <summary>
	/// Holds the working data for all character slots; most of its arrays are sized 5 in Init and
	/// indexed by a character's table Index.
	/// </summary>
	public ClassPlayer classPlayer = new ClassPlayer();
	public ClassPlayerRecord classPlayerRecord = new ClassPlayerRecord();
	public ClassUserInfo classUserInfo = new ClassUserInfo();
	public List<ClassPlayerItem> classPlayerItem = new List<ClassPlayerItem>();
	public List<GlobalRanking> listGlobalRank = new List<GlobalRanking>();
	public List<ClassMission> classMission = new List<ClassMission>();
	public List<ClassFriendLeague> classFriendLeague = new List<ClassFriendLeague>();
	[HideInInspector]
	public List<GameObject> roboParts = new List<GameObject>();

	[HideInInspector]
	public int iShowChaIndex;
	public PlayerInfo playerInfo { get; set; }

	/// <summary>
	/// Read-once flag: the getter returns true only on the first read after it is set to true and
	/// clears the flag in the same call. For example, after setting it true, the first read gives
	/// true and a second read gives false.
	/// </summary>
	bool isLoadData = false;
	public bool IsLoadData
	{
		get
		{
			if (isLoadData)
			{
				isLoadData = false;
				return true;
			}
			// Reached only when the flag is already false, so this always returns false.
			return isLoadData;
		}

		set { isLoadData = value; }
	}

	/// <summary>
	/// Set in Start to true when CsUserDataManager has not finished loading; Init reads it to
	/// decide whether playerInfo can be copied or must be created empty.
	/// </summary>
	bool m_bReqServerData;
	public bool IsReqServerData
	{
		get { return m_bReqServerData; }
		set { m_bReqServerData = value; }
	}

	//------------------------- DB Table 
	GameObject obTable;
	/// <summary>
	/// These table components stay null when no "TableData" object exists, and obTable is checked
	/// before they are used in UpdatePartCode and StatsCalculationByCha.
	/// </summary>
	CsLoadingTableCharacterInfo characterInfoTable;
	CsLoadingTableCharacterLevel characterLevelTable;
	CsLoadingTablePart classPartTable;
	CsLoadingTablePartLevel classPartLevel;
	//------------------------- DB Table 

	[HideInInspector]
	public bool m_bReqBaseInfo = true;
	[HideInInspector]
	public bool load = false;

	/// <summary>
	/// The tables are cached before Init runs because Init can call UpdatePartCode, which reads
	/// them.
	/// </summary>
	void Start()
	{
		//------------------------- DB Table 
		obTable = GameObject.Find("TableData");
		// Without the table object, the cached table fields remain null, and the later stat code
		// logs an error or skips the table work.
		if (obTable != null)
		{
			characterInfoTable = obTable.GetComponent<CsLoadingTableCharacterInfo>();
			characterLevelTable = obTable.GetComponent<CsLoadingTableCharacterLevel>();
			classPartTable = obTable.GetComponent<CsLoadingTablePart>();
			classPartLevel = obTable.GetComponent<CsLoadingTablePartLevel>();
		}
		//------------------------- DB Table 
		m_bReqServerData = !GnUnitySingleton<CsUserDataManager>.instance.isLoad;
		load = false;
		Init();
	}

	/// <summary>
	/// Reports whether Init has finished; load is false from the start of Start until the end of
	/// Init.
	/// </summary>
	public bool GetIsLoad()
	{
		return load;
	}

	// DB 다 불러 오고 난 다음.
	void Init()
	{
		//------------------------
		classPlayer.me = string.Empty;
		// Resets every ClassPlayer field. Per-slot arrays get length 5, so every index that
		// UpdatePartCode writes through data.Index has to be between 0 and 4.
		classPlayer.attendancecount = 0;
		classPlayer.islogin = 0;
		classPlayer.currentscenenum = 0;
		classPlayer.prevscenenum = 0;
		classPlayer.usermoneypoint = 0;
		classPlayer.usergold = 0;
		classPlayer.userplaypoint = 0;
		classPlayer.useractivepoint = 0;
		classPlayer.useractivecount = 0;
		classPlayer.postcount = 0;
		classPlayer.postblock = 0;
		classPlayer.att = new float[5];
		classPlayer.att_back = new float[5];
		classPlayer.hp = new float[5];
		classPlayer.dex = new float[5];
		classPlayer.critical = new float[5];
		classPlayer.character_gold_bonus = new float[5];
		classPlayer.character_score_bonus = new float[5];
		classPlayer.att_speed = new float[5];
		classPlayer.att_delay = new float[5];
		classPlayer.maxhp = new float[5];
		classPlayer.parttype = new string[5];
		classPlayer.chacode = new string[5];
		classPlayer.selectingChar = 0;
		classPlayer.selectedChar = 0;
		classPlayer.playChar = 0;
		classPlayer.relayChar = 0;
		classPlayer.mainchacode = string.Empty;
		classPlayer.chaname = new string[5];
		classPlayer.moneyprice = new int[5];
		classPlayer.goldprice = new int[5];
		classPlayer.chacode = new string[5];
		classPlayer.friendnum = 0;
		classPlayer.level = new int[5];
		classPlayer.exp = new float[5];
		classPlayer.maxexp = new float[5];
		classPlayer.sa1 = new int[5];
		classPlayer.sa2 = new int[5];
		classPlayer.sa3 = new int[5];
		classPlayer.sa4 = new int[5];
		classPlayer.sa5 = new int[5];
		classPlayer.sa6 = new int[5];
		classPlayer.bossbonusattack = new float[5];
		// This later assignment wins, so friendnum starts at -1 after Init.
		classPlayer.friendnum = -1;
		classPlayer.headpartnum = new int[5];
		classPlayer.head = new string[5];
		classPlayer.headlevel = new int[5];
		classPlayer.headattack = new float[5];
		classPlayer.headhp = new float[5];
		classPlayer.headdex = new float[5];
		classPlayer.headcritical = new float[5];
		classPlayer.headbonusgold = new float[5];
		classPlayer.headbonusscore = new float[5];
		classPlayer.armspartnum = new int[5];
		classPlayer.arms = new string[5];
		classPlayer.armslevel = new int[5];
		classPlayer.armsattack = new float[5];
		classPlayer.armshp = new float[5];
		classPlayer.armsdex = new float[5];
		classPlayer.armscritical = new float[5];
		classPlayer.armsbonusgold = new float[5];
		classPlayer.armsbonusscore = new float[5];
		classPlayer.bodypartnum = new int[5];
		classPlayer.body = new string[5];
		classPlayer.bodylevel = new int[5];
		classPlayer.bodyattack = new float[5];
		classPlayer.bodyhp = new float[5];
		classPlayer.bodydex = new float[5];
		classPlayer.bodycritical = new float[5];
		classPlayer.bodybonusgold = new float[5];
		classPlayer.bodybonusscore = new float[5];
		classPlayer.legspartnum = new int[5];
		classPlayer.legs = new string[5];
		classPlayer.legslevel = new int[5];
		classPlayer.legsattack = new float[5];
		classPlayer.legshp = new float[5];
		classPlayer.legsdex = new float[5];
		classPlayer.legscritical = new float[5];
		classPlayer.legsbonusgold = new float[5];
		classPlayer.legsbonusscore = new float[5];
		classPlayer.weaponpartnum = new int[5];
		classPlayer.weapon = new string[5];
		classPlayer.weaponlevel = new int[5];
		classPlayer.weaponattack = new float[5];
		classPlayer.weaponhp = new float[5];
		classPlayer.weapondex = new float[5];
		classPlayer.weaponcritical = new float[5];
		classPlayer.weaponbonusgold = new float[5];
		classPlayer.weaponbonusscore = new float[5];
		classPlayer.gunpartnum = new int[5];
		classPlayer.gun = new string[5];
		classPlayer.gunlevel = new int[5];
		classPlayer.gunattack = new float[5];
		classPlayer.guncount = new int[5];
		classPlayer.gunhp = new float[5];
		classPlayer.gundex = new float[5];
		classPlayer.guncritical = new float[5];
		classPlayer.gunbonusgold = new float[5];
		classPlayer.gunbonusscore = new float[5];
		classPlayer.cardpartnum = 0;
		// The -1 set here is the value kept, so cardpartnum starts at -1; petpartnum and boostitem
		// below also end at -1.
		classPlayer.cardpartnum = -1;
		classPlayer.card = string.Empty;
		classPlayer.cardname = string.Empty;
		classPlayer.cardlevel = 0;
		classPlayer.cardattack = 0.0f;
		classPlayer.cardhp = 0.0f;
		classPlayer.carddex = 0.0f;
		classPlayer.cardcritical = 0.0f;
		classPlayer.petpartnum = 0;
		classPlayer.petpartnum = -1;
		classPlayer.pet = string.Empty;
		classPlayer.petname = string.Empty;
		classPlayer.petlevel = 0;
		classPlayer.petattack = 0.0f;
		classPlayer.pethp = 0.0f;
		classPlayer.petdex = 0.0f;
		classPlayer.petcritical = 0.0f;
		classPlayer.petbonusgold = 0.0f;
		classPlayer.petbonusscore = 0.0f;
		classPlayer.boostitem = 0;
		classPlayer.boostitem = -1;
		classPlayer.mode = 0;
		classPlayer.bossclear = false;
		classPlayer.fiverclear = false;
		classPlayer.fiverscore = 0;
		classPlayer.enableCombo = false;
		classPlayer.combo = 0;
		classPlayer.maxcombo = 0;
		classPlayer.runmeter = 0;
		classPlayer.getexp = 0;
		classPlayer.score = 0;
		classPlayer.getgold = 0;

		//-----
		classPlayer.relayChar = 0;
		// This second block sets the per-run values. Because it comes last, these are the values
		// in effect after Init: combo counting on, stage 1, and the run counters at zero.
		classPlayer.mode = 0;
		classPlayer.bossclear = false;
		classPlayer.fiverclear = false;
		classPlayer.fiverscore = 0.0f;
		classPlayer.enableCombo = true;
		classPlayer.combo = 0;
		classPlayer.maxcombo = 0;
		classPlayer.currentstage = 1;
		classPlayer.runmeter = 0;
		classPlayer.getexp = 0.0f;
		classPlayer.score = 0;
		classPlayer.getgold = 0;

		classPlayer.info_main = false;
		classPlayer.info_shop = false;
		classPlayer.info_garage = false;
		classPlayer.info_partsetting = false;
		classPlayer.info_gamestart = false;

		// 조력캐릭터 선택 안됨
		classPlayer.friendChar = 4;

		// Copy path, used when user data was already loaded. It expects playerInfo to have been
		// assigned before Start runs and dereferences it without a check.
		if (!m_bReqServerData)
		{
			classPlayer.me = this.playerInfo.UserName;
			classPlayer.mainchacode = playerInfo.mainchacode;
			classPlayer.playChar = playerInfo.playChar;
			classPlayer.relayChar = playerInfo.relayChar;


			// Loops over playerInfo.weapon's length and indexes the other five part arrays with
			// the same index. Those arrays therefore need at least that many entries, and the
			// count must not exceed the 5 slots allocated above.
			for (int i = 0; i < playerInfo.weapon.Length; i++)
			{
				classPlayer.weapon[i] = playerInfo.weapon[i];
				classPlayer.gun[i] = playerInfo.gun[i];
				classPlayer.head[i] = playerInfo.head[i];
				classPlayer.arms[i] = playerInfo.arms[i];
				classPlayer.body[i] = playerInfo.body[i];
				classPlayer.legs[i] = playerInfo.legs[i];
			}
			classPlayer.card = playerInfo.card;
			classPlayer.pet = playerInfo.pet;

			// Must follow the part-code copy because UpdatePartCode fills only the empty slots and
			// then computes stats from the codes now present.
			UpdatePartCode();

			classPlayerRecord.bestcombo = playerInfo.bestcombo;
			classPlayerRecord.bestnormalscore = playerInfo.bestscore;
			classPlayerRecord.bestmoveinstance = playerInfo.bestrunmeter;
			classPlayerRecord.bestgetgold = playerInfo.bestgetgold;
			classPlayerRecord.bestgetexp = playerInfo.bestgetexp;
			classPlayerRecord.gameplaycount = playerInfo.gameplaycount;
			classPlayerRecord.totalgetgold = playerInfo.totalgetgold;
			classPlayerRecord.savestage = playerInfo.savestage;
		}
		else
		{
			// Server-data path: builds an empty PlayerInfo whose part arrays match the 5
			// ClassPlayer slots, so later code can index them by slot.
			playerInfo = new PlayerInfo();
			playerInfo.weapon = new string[classPlayer.weapon.Length];
			playerInfo.gun = new string[classPlayer.gun.Length];
			playerInfo.head = new string[classPlayer.head.Length];
			playerInfo.arms = new string[classPlayer.arms.Length];
			playerInfo.body = new string[classPlayer.body.Length];
			playerInfo.legs = new string[classPlayer.legs.Length];

			// Both purchase lists must exist because UpdatePartCode and StatsCalculationByCha call
			// Find on them.
			if (playerInfo.listPurchaseInfo == null)
				playerInfo.listPurchaseInfo = new List<PurchasePartInfo>();

			if (playerInfo.listPurchaseChaCode == null)
				playerInfo.listPurchaseChaCode = new List<PurchaseChaInfo>();
		}

		// Marks Init complete for GetIsLoad.
		load = true;
	}

	/// <summary>
	/// Returns the equipped part code for a character and a part type letter. Card "Y" and pet "Z"
	/// are single shared values, so no character lookup is done for them. For other types, the slot
	/// index is the first chacode entry equal to _strChaCode; if none matches, selectedCha stays 0
	/// and slot 0's part is returned. An unknown type letter returns an empty string.
	/// </summary>
	public string SelectedPartsCode(string _strChaCode, string _strPartType)
	{
		int selectedCha = 0;
		if (!_strPartType.Equals("Y") && !_strPartType.Equals("Z"))
		{
			for (int i = 0; i < classPlayer.chacode.Length; i++)
			{
				string chaCode = classPlayer.chacode[i];
				if (chaCode.Equals(_strChaCode))
				{
					selectedCha = i;
					break;
				}
			}
		}

		string code = string.Empty;
		switch (_strPartType)
		{
			case "A":
				code = classPlayer.weapon[selectedCha];
				break;

			case "B":
				code = classPlayer.gun[selectedCha];
				break;

			case "C":
				code = classPlayer.head[selectedCha];
				break;

			case "D":
				code = classPlayer.body[selectedCha];
				break;

			case "E":
				code = classPlayer.arms[selectedCha];
				break;

			case "F":
				code = classPlayer.legs[selectedCha];
				break;

			case "Y":
				code = classPlayer.card;
				break;

			case "Z":
				code = classPlayer.pet;
				break;
		}

		return code;
	}

	public void UpdatePartCode()
	{
		m_bChaUpdateComplete = false;

		// An empty main character code defaults to "A0000", which maps to slot 0.
		classPlayer.mainchacode = string.IsNullOrEmpty(classPlayer.mainchacode) ? "A0000" : classPlayer.mainchacode;

		// Maps the four known main codes to slots 0–3. Any other code leaves currentChar
		// unchanged.
		if (classPlayer.mainchacode.Equals("A0000"))
			classPlayer.currentChar = 0;
		else if (classPlayer.mainchacode.Equals("B0000"))
			classPlayer.currentChar = 1;
		else if (classPlayer.mainchacode.Equals("C0000"))
			classPlayer.currentChar = 2;
		else if (classPlayer.mainchacode.Equals("D0000"))
			classPlayer.currentChar = 3;

		// All table work is skipped when there is no table object. StatsCalculation still runs,
		// but it then skips slots with an empty chacode and logs for the rest.
		if (obTable != null)
		{
			CharacterLevelInfo levelInfo = new CharacterLevelInfo();
			int iChaLevel = 1;
			int iChaExp = 0;

			foreach (ChaInfo data in characterInfoTable.ChaInfoTable.list)
			{
				// 캐릭터 상세 정보.
				PurchaseChaInfo purchaseChaInfo = playerInfo.listPurchaseChaCode.Find(rhs => rhs.ChaCode.Equals(data.ChaCode));
				// A character with no purchase record is treated as level 1 with 0 exp. A stored
				// level of 0 or below skips the row and leaves that slot's values untouched.
				iChaLevel = (purchaseChaInfo != null) ? purchaseChaInfo.ChaLevel : 1;
				iChaExp = (purchaseChaInfo != null) ? purchaseChaInfo.ChaExp : 0;
				if (iChaLevel <= 0)
				{
					Debug.LogError("Wrong ChaLevel!!!");
					continue;
				}

				levelInfo = characterLevelTable.GetCharacterLevelInfo(data.ChaCode, iChaLevel);
				// Each slot's stats are base table values plus the level row. For example, base
				// attack 10 with a level bonus of 2 gives att 12, before StatsCalculation adds the
				// part values. att_speed holds the raw table value here and is converted later in
				// StatsCalculation.
				classPlayer.chacode[data.Index] = data.ChaCode;
				classPlayer.chaname[data.Index] = data.ChaName;
				classPlayer.level[data.Index] = iChaLevel;
				classPlayer.exp[data.Index] = iChaExp;
				classPlayer.att_speed[data.Index] = data.ChaAttackSpeed;
				classPlayer.att[data.Index] = data.ChaAttackPower;
				classPlayer.hp[data.Index] = data.ChaHP;
				classPlayer.dex[data.Index] = data.ChaQuick;
				classPlayer.critical[data.Index] = data.ChaCritical;
				classPlayer.character_gold_bonus[data.Index] = data.ChaBonusGold;
				classPlayer.character_score_bonus[data.Index] = data.ChaBonusScore;
				classPlayer.maxexp[data.Index] = levelInfo.ChaLevelExp;

				classPlayer.att[data.Index] += levelInfo.LevelAttackPower;
				classPlayer.hp[data.Index] += levelInfo.LevelHP;
				classPlayer.dex[data.Index] += levelInfo.LevelQuick;
				classPlayer.critical[data.Index] += levelInfo.LevelCritical;
				classPlayer.character_gold_bonus[data.Index] += levelInfo.LevelBonusGold;
				classPlayer.character_score_bonus[data.Index] += levelInfo.LevelBonusScore;

				classPlayer.moneyprice[data.Index] = data.MoneyPointPrice;
				// Gold price is always set to 0; only the money price comes from the table.
				classPlayer.goldprice[data.Index] = 0;

				// 카드, 펫 정보 ( 공용 템 )
				CsLoadingTablePart CLTPart = obTable.GetComponent<CsLoadingTablePart>();
				// When no card is equipped, the first part of type "Y" with a nonzero IsGive in
				// the shared "Z0000" list becomes the card. The empty check inside the loop keeps
				// that first match once it is set.
				if (string.IsNullOrEmpty(classPlayer.card))
				{
					PartItemList partList = CLTPart.PartTable.dicPartItemTable["Z0000"];
					foreach (PartItem partData in partList.ListPartItem)
					{
						if (partData.PartType.Equals("Y"))
						{
							if (string.IsNullOrEmpty(classPlayer.card) && partData.IsGive != 0)
								classPlayer.card = partData.PartCode;
						}
					}
				}
				// When no pet is equipped, the first owned purchase of type "Z" becomes the pet;
				// the default comes from purchases, not from the part table.
				if (string.IsNullOrEmpty(classPlayer.pet))
				{
					foreach (PurchasePartInfo partData in playerInfo.listPurchaseInfo)
					{
						if (partData.PartType.Equals("Z"))
						{
							classPlayer.pet = partData.PartCode;
							break;
						}
					}
				}

				// Set once a character row gets past the level check, so a single valid row marks
				// the update complete.
				m_bChaUpdateComplete = true;

				// 파츠 정보
				if (string.IsNullOrEmpty(classPlayer.head[data.Index])
				|| string.IsNullOrEmpty(classPlayer.body[data.Index])
				|| string.IsNullOrEmpty(classPlayer.legs[data.Index])
				|| string.IsNullOrEmpty(classPlayer.arms[data.Index])
				|| string.IsNullOrEmpty(classPlayer.weapon[data.Index])
				|| string.IsNullOrEmpty(classPlayer.gun[data.Index]))
				{
					// Runs when any of the six part slots for this character is empty. Each given
					// part (IsGive above 0) is added to the purchase list at level 1 if not owned
					// yet, and then fills its type's slot only if that slot is still empty. The
					// first given part of each type therefore wins, and parts already equipped are
					// kept.
					PartItemList partList = CLTPart.PartTable.dicPartItemTable[data.ChaCode];
					foreach (PartItem partData in partList.ListPartItem)
					{
						if (partData.IsGive <= 0)
							continue;

						// 획득한 아이템인지 확인한다.
						PurchasePartInfo purchasePartInfo = playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(partData.PartCode));
						if (purchasePartInfo == null)
						{
							Debug.Log("ADD Base Part");
							purchasePartInfo = new PurchasePartInfo();
							purchasePartInfo.PartCode = partData.PartCode;
							purchasePartInfo.PartLevel = 1;
							purchasePartInfo.PartType = partData.PartType;
							playerInfo.listPurchaseInfo.Add(purchasePartInfo);
						}

						switch (partData.PartType)
						{
							case "A":
								if (string.IsNullOrEmpty(classPlayer.weapon[data.Index])) classPlayer.weapon[data.Index] = partData.PartCode;
							break;

							case "B":
								if (string.IsNullOrEmpty(classPlayer.gun[data.Index])) classPlayer.gun[data.Index] = partData.PartCode;
							break;

							case "C":
								if (string.IsNullOrEmpty(classPlayer.head[data.Index])) classPlayer.head[data.Index] = partData.PartCode;
							break;

							case "D":
								if (string.IsNullOrEmpty(classPlayer.body[data.Index])) classPlayer.body[data.Index] = partData.PartCode;
							break;

							case "E":
								if (string.IsNullOrEmpty(classPlayer.arms[data.Index])) classPlayer.arms[data.Index] = partData.PartCode;
							break;

							case "F":
								if (string.IsNullOrEmpty(classPlayer.legs[data.Index])) classPlayer.legs[data.Index] = partData.PartCode;
							break;
						}
					}
				}
			}
		}
		// StatsCalculation adds onto the att, hp and other values just written above, so it has to
		// run after them; att_speed is also re-read from the table above before being converted
		// again.
		StatsCalculation();
	}

	/// <summary>
	/// For each slot with a character code, this prices the six body parts, the card and, if one is
	/// set, the pet through StatsCalculationByCha. It then adds all part values onto the base and
	/// level totals. Card and pet values are shared fields, so every slot gets the same card and
	/// pet bonus.
	/// </summary>
	private void StatsCalculation()
	{
		string strChaCode = string.Empty;
		string strPetCode = string.Empty;
		for (int i = 0; i < classPlayer.chacode.Length; i++)
		{
			strChaCode = classPlayer.chacode[i];
			if (string.IsNullOrEmpty(strChaCode)) continue;
			StatsCalculationByCha(strChaCode, "A", i);
			StatsCalculationByCha(strChaCode, "B", i);
			StatsCalculationByCha(strChaCode, "C", i);
			StatsCalculationByCha(strChaCode, "D", i);
			StatsCalculationByCha(strChaCode, "E", i);
			StatsCalculationByCha(strChaCode, "F", i);
			StatsCalculationByCha("Z0000", "Y", i);
			strPetCode = classPlayer.pet;
			// With no pet equipped, StatsCalculationByCha is not called for "Z", and the pet
			// fields keep whatever they held before; after Init alone, that is zero.
			if (!string.IsNullOrEmpty(strPetCode)) StatsCalculationByCha("Z0000", "Z", i);

			// The weapon's attack is added to both the gun's attack and the character's attack.
			// Gun attack itself is not added to att, while the gun's hp, dex, critical and bonuses
			// are.
			classPlayer.gunattack[i] += classPlayer.weaponattack[i];
			classPlayer.att[i] += classPlayer.weaponattack[i];
			classPlayer.hp[i] += classPlayer.weaponhp[i];
			classPlayer.dex[i] += classPlayer.weapondex[i];
			classPlayer.critical[i] += classPlayer.weaponcritical[i];
			classPlayer.character_gold_bonus[i] += classPlayer.weaponbonusgold[i];
			classPlayer.character_score_bonus[i] += classPlayer.weaponbonusscore[i];
			classPlayer.hp[i] += classPlayer.gunhp[i];
			classPlayer.dex[i] += classPlayer.gundex[i];
			classPlayer.critical[i] += classPlayer.guncritical[i];
			classPlayer.character_gold_bonus[i] += classPlayer.gunbonusgold[i];
			classPlayer.character_score_bonus[i] += classPlayer.gunbonusscore[i];

			classPlayer.att[i] += classPlayer.headattack[i];
			classPlayer.hp[i] += classPlayer.headhp[i];
			classPlayer.dex[i] += classPlayer.headdex[i];
			classPlayer.critical[i] += classPlayer.headcritical[i];
			classPlayer.character_gold_bonus[i] += classPlayer.headbonusgold[i];
			classPlayer.character_score_bonus[i] += classPlayer.headbonusscore[i];

			classPlayer.att[i] += classPlayer.bodyattack[i];
			classPlayer.hp[i] += classPlayer.bodyhp[i];
			classPlayer.dex[i] += classPlayer.bodydex[i];
			classPlayer.critical[i] += classPlayer.bodycritical[i];
			classPlayer.character_gold_bonus[i] += classPlayer.bodybonusgold[i];
			classPlayer.character_score_bonus[i] += classPlayer.bodybonusscore[i];

			classPlayer.att[i] += classPlayer.armsattack[i];
			classPlayer.hp[i] += classPlayer.armshp[i];
			classPlayer.dex[i] += classPlayer.armsdex[i];
			classPlayer.critical[i] += classPlayer.armscritical[i];
			classPlayer.character_gold_bonus[i] += classPlayer.armsbonusgold[i];
			classPlayer.character_score_bonus[i] += classPlayer.armsbonusscore[i];

			classPlayer.att[i] += classPlayer.legsattack[i];
			classPlayer.hp[i] += classPlayer.legshp[i];
			classPlayer.dex[i] += classPlayer.legsdex[i];
			classPlayer.critical[i] += classPlayer.legscritical[i];
			classPlayer.character_gold_bonus[i] += classPlayer.legsbonusgold[i];
			classPlayer.character_score_bonus[i] += classPlayer.legsbonusscore[i];

			classPlayer.att[i] += classPlayer.cardattack;
			classPlayer.hp[i] += classPlayer.cardhp;
			classPlayer.dex[i] += classPlayer.carddex;
			classPlayer.critical[i] += classPlayer.cardcritical;

			classPlayer.att[i] += classPlayer.petattack;
			classPlayer.hp[i] += classPlayer.pethp;
			classPlayer.dex[i] += classPlayer.petdex;
			classPlayer.critical[i] += classPlayer.petcritical;
			classPlayer.character_gold_bonus[i] += classPlayer.petbonusgold;
			classPlayer.character_score_bonus[i] += classPlayer.petbonusscore;

			// Converts the raw attack speed and adds a dex share. For example, a table speed of 10
			// and dex of 20 give 10×0.1 + 20×0.01 = 1.2. The delay below is then 60 / (1.2×100) =
			// 0.5.
			classPlayer.att_speed[i] = (classPlayer.att_speed[i] * 0.1f) + (classPlayer.dex[i] * 0.01f);
			classPlayer.att_delay[i] = 60 / (classPlayer.att_speed[i] * 100);
			// Max HP and the att_back copy take the final totals, so they include every part, card
			// and pet bonus.
			classPlayer.maxhp[i] = classPlayer.hp[i];
			classPlayer.att_back[i] = classPlayer.att[i];
		}
	}

	/// <summary>
	/// Writes one part's stats for one slot: the part table values plus the level row for the owned
	/// level. Parts with no purchase record count as level 1. A level of 0 or below logs an error
	/// and returns, leaving that part's previous values in place.
	/// </summary>
	private void StatsCalculationByCha(string _strChaCode, string _strPartType, int _iChaIndex)
	{
		if (obTable == null)
		{
			Debug.LogError("Not Found Table object");
			return;
		}

		string strPartCode = string.Empty;
		switch (_strPartType)
		{
			// Card and pet codes are shared values, so the same code is used for every slot index.
			case "A": strPartCode = classPlayer.weapon[_iChaIndex]; break;
			case "B": strPartCode = classPlayer.gun[_iChaIndex]; break;
			case "C": strPartCode = classPlayer.head[_iChaIndex]; break;
			case "D": strPartCode = classPlayer.body[_iChaIndex]; break;
			case "E": strPartCode = classPlayer.arms[_iChaIndex]; break;
			case "F": strPartCode = classPlayer.legs[_iChaIndex]; break;
			case "Y": strPartCode = classPlayer.card; break;
			case "Z": strPartCode = classPlayer.pet; break;
		}

		// 파트 상세 정보

		PurchasePartInfo purchasePartInfo = playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(strPartCode));
		int iPartLevel = (purchasePartInfo != null) ? purchasePartInfo.PartLevel : 1;

		if (iPartLevel <= 0)
		{
			Debug.LogError("Wrong PartLevel");
			return;
		}

		// Card and pet are looked up under "Z0000", as StatsCalculation passes; body parts use the
		// character's own code.
		PartItem partInfo = classPartTable.GetPartInfo(_strChaCode, strPartCode);
		PartLevelInfo levelInfo = classPartLevel.GetPartLevelInfo(strPartCode, iPartLevel);

		switch (_strPartType)
		{
			case "A":
			{
				// Only the weapon writes sa1 and sa2; the card writes sa3 and sa4, and the pet
				// writes sa5 and sa6, each at this slot's index.
				classPlayer.weaponlevel[_iChaIndex] = iPartLevel;
				classPlayer.weaponattack[_iChaIndex] = partInfo.AttackPower;
				classPlayer.weaponhp[_iChaIndex] = partInfo.HP;
				classPlayer.weapondex[_iChaIndex] = partInfo.Quick;
				classPlayer.weaponcritical[_iChaIndex] = partInfo.Critical;
				classPlayer.weaponbonusgold[_iChaIndex] = partInfo.BonusGold;
				classPlayer.weaponbonusscore[_iChaIndex] = partInfo.BonusScore;
				classPlayer.sa1[_iChaIndex] = partInfo.SpecailAbility1;
				classPlayer.sa2[_iChaIndex] = partInfo.SpecailAbility2;

				classPlayer.weaponattack[_iChaIndex] += levelInfo.LevelAttackPower;
				classPlayer.weaponhp[_iChaIndex] += levelInfo.LevelHP;
				classPlayer.weapondex[_iChaIndex] += levelInfo.LevelQuick;
				classPlayer.weaponcritical[_iChaIndex] += levelInfo.LevelCritical;
				classPlayer.weaponbonusgold[_iChaIndex] += levelInfo.LevelBonusGold;
				classPlayer.weaponbonusscore[_iChaIndex] += levelInfo.LevelBonusScore;
				break;
			}

			case "B":
			{
				classPlayer.gunlevel[_iChaIndex] = iPartLevel;
				classPlayer.gunattack[_iChaIndex] = partInfo.AttackPower;
				classPlayer.gunhp[_iChaIndex] = partInfo.HP;
				classPlayer.gundex[_iChaIndex] = partInfo.Quick;
				classPlayer.guncritical[_iChaIndex] = partInfo.Critical;
				classPlayer.gunbonusgold[_iChaIndex] = partInfo.BonusGold;
				classPlayer.gunbonusscore[_iChaIndex] = partInfo.BonusScore;

				classPlayer.gunattack[_iChaIndex] += levelInfo.LevelAttackPower;
				classPlayer.gunhp[_iChaIndex] += levelInfo.LevelHP;
				classPlayer.gundex[_iChaIndex] += levelInfo.LevelQuick;
				classPlayer.guncritical[_iChaIndex] += levelInfo.LevelCritical;
				classPlayer.gunbonusgold[_iChaIndex] += levelInfo.LevelBonusGold;
				classPlayer.gunbonusscore[_iChaIndex] += levelInfo.LevelBonusScore;

				// The gun's UseCountLimit goes to DOG.guncount_current for the current character's
				// slot, otherwise to DOG.guncount_relay for the relay slot. If both indexes are
				// equal, only guncount_current is written.
				if (_iChaIndex == classPlayer.currentChar)
					DOG.guncount_current.Value = partInfo.UseCountLimit;
				else if (_iChaIndex == classPlayer.relayChar)
					DOG.guncount_relay.Value = partInfo.UseCountLimit;

				break;
			}

			case "C":
			{
				classPlayer.headlevel[_iChaIndex] = iPartLevel;
				classPlayer.headattack[_iChaIndex] = partInfo.AttackPower;
				classPlayer.headhp[_iChaIndex] = partInfo.HP;
				classPlayer.headdex[_iChaIndex] = partInfo.Quick;
				classPlayer.headcritical[_iChaIndex] = partInfo.Critical;
				classPlayer.headbonusgold[_iChaIndex] = partInfo.BonusGold;
				classPlayer.headbonusscore[_iChaIndex] = partInfo.BonusScore;

				classPlayer.headattack[_iChaIndex] += levelInfo.LevelAttackPower;
				classPlayer.headhp[_iChaIndex] += levelInfo.LevelHP;
				classPlayer.headdex[_iChaIndex] += levelInfo.LevelQuick;
				classPlayer.headcritical[_iChaIndex] += levelInfo.LevelCritical;
				classPlayer.headbonusgold[_iChaIndex] += levelInfo.LevelBonusGold;
				classPlayer.headbonusscore[_iChaIndex] += levelInfo.LevelBonusScore;
				break;
			}

			case "D":
			{
				classPlayer.bodylevel[_iChaIndex] = iPartLevel;
				classPlayer.bodyattack[_iChaIndex] = partInfo.AttackPower;
				classPlayer.bodyhp[_iChaIndex] = partInfo.HP;
				classPlayer.bodydex[_iChaIndex] = partInfo.Quick;
				classPlayer.bodycritical[_iChaIndex] = partInfo.Critical;
				classPlayer.bodybonusgold[_iChaIndex] = partInfo.BonusGold;
				classPlayer.bodybonusscore[_iChaIndex] = partInfo.BonusScore;

				classPlayer.bodyattack[_iChaIndex] += levelInfo.LevelAttackPower;
				classPlayer.bodyhp[_iChaIndex] += levelInfo.LevelHP;
				classPlayer.bodydex[_iChaIndex] += levelInfo.LevelQuick;
				classPlayer.bodycritical[_iChaIndex] += levelInfo.LevelCritical;
				classPlayer.bodybonusgold[_iChaIndex] += levelInfo.LevelBonusGold;
				classPlayer.bodybonusscore[_iChaIndex] += levelInfo.LevelBonusScore;
				break;
			}

			case "E":
			{
				classPlayer.armslevel[_iChaIndex] = iPartLevel;
				classPlayer.armsattack[_iChaIndex] = partInfo.AttackPower;
				classPlayer.armshp[_iChaIndex] = partInfo.HP;
				classPlayer.armsdex[_iChaIndex] = partInfo.Quick;
				classPlayer.armscritical[_iChaIndex] = partInfo.Critical;
				classPlayer.armsbonusgold[_iChaIndex] = partInfo.BonusGold;
				classPlayer.armsbonusscore[_iChaIndex] = partInfo.BonusScore;

				classPlayer.armsattack[_iChaIndex] += levelInfo.LevelAttackPower;
				classPlayer.armshp[_iChaIndex] += levelInfo.LevelHP;
				classPlayer.armsdex[_iChaIndex] += levelInfo.LevelQuick;
				classPlayer.armscritical[_iChaIndex] += levelInfo.LevelCritical;
				classPlayer.armsbonusgold[_iChaIndex] += levelInfo.LevelBonusGold;
				classPlayer.armsbonusscore[_iChaIndex] += levelInfo.LevelBonusScore;
				break;
			}

			case "F":
			{
				classPlayer.legslevel[_iChaIndex] = iPartLevel;
				classPlayer.legsattack[_iChaIndex] = partInfo.AttackPower;
				classPlayer.legshp[_iChaIndex] = partInfo.HP;
				classPlayer.legsdex[_iChaIndex] = partInfo.Quick;
				classPlayer.legscritical[_iChaIndex] = partInfo.Critical;
				classPlayer.legsbonusgold[_iChaIndex] = partInfo.BonusGold;
				classPlayer.legsbonusscore[_iChaIndex] = partInfo.BonusScore;

				classPlayer.legsattack[_iChaIndex] += levelInfo.LevelAttackPower;
				classPlayer.legshp[_iChaIndex] += levelInfo.LevelHP;
				classPlayer.legsdex[_iChaIndex] += levelInfo.LevelQuick;
				classPlayer.legscritical[_iChaIndex] += levelInfo.LevelCritical;
				classPlayer.legsbonusgold[_iChaIndex] += levelInfo.LevelBonusGold;
				classPlayer.legsbonusscore[_iChaIndex] += levelInfo.LevelBonusScore;
				break;
			}

			case "Y":
			{
				// Card fields are single values, so each slot's call rewrites the same fields with
				// the same part; only sa3 and sa4 are stored per slot.
				classPlayer.cardname = partInfo.PartName;
				classPlayer.cardlevel = iPartLevel;
				classPlayer.cardattack = partInfo.AttackPower;
				classPlayer.cardhp = partInfo.HP;
				classPlayer.carddex = partInfo.Quick;
				classPlayer.cardcritical = partInfo.Critical;
				classPlayer.sa3[_iChaIndex] = partInfo.SpecailAbility1;
				classPlayer.sa4[_iChaIndex] = partInfo.SpecailAbility2;

				classPlayer.cardattack += levelInfo.LevelAttackPower;
				classPlayer.cardhp += levelInfo.LevelHP;
				classPlayer.carddex += levelInfo.LevelQuick;
				classPlayer.cardcritical += levelInfo.LevelCritical;
				break;
			}

			case "Z":
			{
				// Pet fields are likewise shared, with only sa5 and sa6 kept per slot.
				classPlayer.petname = partInfo.PartName;
				classPlayer.petlevel = iPartLevel;
				classPlayer.petattack = partInfo.AttackPower;
				classPlayer.pethp = partInfo.HP;
				classPlayer.petdex = partInfo.Quick;
				classPlayer.petcritical = partInfo.Critical;
				classPlayer.petbonusgold = partInfo.BonusGold;
				classPlayer.petbonusscore = partInfo.BonusScore;
				classPlayer.sa5[_iChaIndex] = partInfo.SpecailAbility1;
				classPlayer.sa6[_iChaIndex] = partInfo.SpecailAbility2;

				classPlayer.petattack += levelInfo.LevelAttackPower;
				classPlayer.pethp += levelInfo.LevelHP;
				classPlayer.petdex += levelInfo.LevelQuick;
				classPlayer.petcritical += levelInfo.LevelCritical;
				classPlayer.petbonusgold += levelInfo.LevelBonusGold;
				classPlayer.petbonusscore += levelInfo.LevelBonusScore;
				break;
			}
		}
	}

	/// <summary>
	/// Fills each mission's title, target count and reward from the mission table by matching
	/// missioncode. It uses obTable directly, so it needs the "TableData" object to have been found
	/// in Start.
	/// </summary>
	public void UpdateMissionData()
	{
		// 미션 정보 얻어오자.
		CsLoadingTableMission missionInfo = obTable.GetComponent<CsLoadingTableMission>();
		foreach (ClassMission data in classMission)
		{
			MissionInfo info = missionInfo.MissionInfoListTable.list.Find(rhs => rhs.MissionCode.Equals(data.missioncode));
			data.missiontitle = info.MissionTitle;
			data.totalachievecount = info.AchieveCount;
			data.rewardtype = info.RewardType;
			data.rewardcount = info.RewardCount;
		}
	}

	/// <summary>
	/// Computes the stats shown for classUserInfo from its character code, level and part list,
	/// using the same base-plus-level sums as the player path.
	/// </summary>
	public void StatsCalculationUserInfo()
	{
		string strChaCode = classUserInfo.chaCode;
		int iChaLevel = classUserInfo.userlevel;
		ChaInfo chainfo = this.characterInfoTable.ChaInfoTable.list.Find(rhs => rhs.ChaCode.Equals(strChaCode));
		CharacterLevelInfo levelInfo = characterLevelTable.GetCharacterLevelInfo(strChaCode, iChaLevel);

		// 캐릭터 기본 수치
		classUserInfo.attack = chainfo.ChaAttackPower;
		// attackspeed holds the raw table value until the last line converts it with the dex
		// share.
		classUserInfo.attackspeed = chainfo.ChaAttackSpeed;
		classUserInfo.hp = chainfo.ChaHP;
		classUserInfo.dex = chainfo.ChaQuick;
		classUserInfo.critical = chainfo.ChaCritical;
		classUserInfo.bonusgold = chainfo.ChaBonusGold;
		classUserInfo.bonusscore = chainfo.ChaBonusScore;

		// 캐릭터 레벨별 수치
		classUserInfo.attack += levelInfo.LevelAttackPower;
		classUserInfo.hp += levelInfo.LevelHP;
		classUserInfo.dex += levelInfo.LevelQuick;
		classUserInfo.critical += levelInfo.LevelCritical;
		classUserInfo.bonusgold += levelInfo.LevelBonusGold;
		classUserInfo.bonusscore += levelInfo.LevelBonusScore;

		// Card "Y" and pet "Z" parts are looked up under "Z0000"; all other parts use the user's
		// character code. Each part's value is its table stats plus its level row.
		foreach (ClassUserPartInfo data in classUserInfo.classUserPartInfo)
		{
			string strPartChaCode = strChaCode;
			if (data.parttype.Equals("Z") || data.parttype.Equals("Y"))
				strPartChaCode = "Z0000";
			PartItem partInfo = classPartTable.GetPartInfo(strPartChaCode, data.partcode);
			PartLevelInfo partLevelInfo = classPartLevel.GetPartLevelInfo(data.partcode, data.partlevel);

			// If a part or level row is missing, this logs and returns at once. Totals from
			// earlier parts remain, and the attackspeed conversion at the end does not run.
			if (partInfo == null || partLevelInfo == null)
			{
				Debug.LogError("Wrong Data");
				Debug.LogError("PartChaCode === " + strPartChaCode);
				Debug.LogError("data.partcode === " + data.partcode);
				return;
			}

			data.partattack = partInfo.AttackPower;
			data.parthp = partInfo.HP;
			data.partdex = partInfo.Quick;
			data.partcritical = partInfo.Critical;
			data.partbonusgold = partInfo.BonusGold;
			data.partbonusscore = partInfo.BonusScore;

			data.partattack += partLevelInfo.LevelAttackPower;
			data.partdex += partLevelInfo.LevelQuick;
			data.parthp += partLevelInfo.LevelHP;
			data.partcritical += partLevelInfo.LevelCritical;
			data.partbonusgold += partLevelInfo.LevelBonusGold;
			data.partbonusscore += partLevelInfo.LevelBonusScore;

			// Gun parts ("B") get their own values stored but are not added to the user's totals,
			// unlike the player path, which adds the gun's hp, dex, critical and bonuses.
			if (!data.parttype.Equals("B"))
			{
				classUserInfo.attack += data.partattack;
				classUserInfo.hp += data.parthp;
				classUserInfo.dex += data.partdex;
				classUserInfo.critical += data.partcritical;

				classUserInfo.bonusgold += data.partbonusgold;
				classUserInfo.bonusscore += data.partbonusscore;
			}
		}
		// Same conversion as the player path. For example, a raw speed of 10 and total dex of 30
		// give 1.0 + 0.3 = 1.3.
		classUserInfo.attackspeed = (classUserInfo.attackspeed * 0.1f) + (classUserInfo.dex * 0.01f);
	}
}
