/*
 * Reports a finished run to the server and applies the result. Start skips the report during the
 * tutorial; otherwise Update starts Work once on the first frame. Work shows a blocking overlay,
 * computes the total score, and collects the equipped parts with their purchased levels and the
 * progress of unfinished missions, then encrypts and posts the request. Parser decrypts the reply
 * with a key cut from the stored request code and updates the character's level and experience,
 * the best records, the balances and the run summary. It then advances seq and rotates sk for the
 * next request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GameUtils;
using UnityEngine.UI;
using SimpleJSON;
using JsonFx;

public class GameEnd : MonoBehaviour {
	private CsInGamePlayerData csInGamePlayerData;
	private CsBlocknText csBlocknText;
	private CsGlobalData csGlobalData;
	/// <summary>
	/// Keeps the total score computed in Work, so Parser can store it as GameEndTakeScore and
	/// compare it with besttotalscore.
	/// </summary>
	private MGint ReqScore = new MGint();

	ResultManager resultManager;
	public GameObject Levelup;
	string serverStatus;
    string serverRequestCode;

	bool load;
	/// <summary>
	/// One-shot flag: when true, Update starts Work on its next frame. Update clears it before
	/// starting the coroutine, so Work runs only once.
	/// </summary>
	bool oneTimeCheck = false;
	public GameObject m_obChangePopup;

	private static Dictionary<string, int> ob;
	// Use this for initialization
	void Start () 
    {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); 
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		resultManager = GameObject.Find("ResultManager").GetComponent<ResultManager>();
		m_obChangePopup.SetActive(false);
        load = false;

		// Tutorial runs never send a GameEnd request, so load stays false for them.
		if (csInGamePlayerData.classPlayer.isTuto == true)
		{
			oneTimeCheck = false;
		}
		else
		{
			oneTimeCheck = true;
		}
	}

	void Update()
	{
		if (oneTimeCheck == true)
		{
			oneTimeCheck = false;
			// The coroutine is started by name, so the method must stay named Work.
			StartCoroutine("Work");
		}
	}

	public bool GetIsLoad()
	{
		return load;
	}

    public IEnumerator Work()
    {
		// The overlay stays up until Parser or the network-error branch removes it.
		csBlocknText.BlocknText("Loading...", true, false);

		// Stored for Parser, which cuts the reply key from the first and last six characters of
		// this value.
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

		REQ_GameEnd req = new REQ_GameEnd
		{
			clientStatus = "BZC0000",
			requestDate = DateTime.Now.ToString("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
			userId = csGlobalData.globalData.UserId,

			normalScore = DOG.score.Value,
			combo = DOG.maxcombo.Value,
			distance = DOG.rundistance.Value,
			takeGold = DOG.getcoin.Value,

			saveStage = csInGamePlayerData.classPlayer.currentstage,
			chaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.playChar],
            chaLevel = csInGamePlayerData.classPlayer.level[csInGamePlayerData.classPlayer.playChar],
		};

		// Total = (normalScore + combo × 100 + distance) × (1 + bonus / 100), truncated to int.
		// For example, 5000 points, combo 20 and distance 1500 with a bonus of 10 give 8500 × 1.1
		// = 9350.
		req.score = (int)((req.normalScore + (req.combo*100) + req.distance) * (1+(csInGamePlayerData.classPlayer.character_score_bonus[csInGamePlayerData.classPlayer.currentChar]*0.01f)));
		ReqScore.Value = req.score;

		req.parts.Clear();

		// One REQ_Parts entry is added per equipped slot. Types A to F come from the per-character
		// equipment arrays indexed by playChar, Y is the card and Z is the pet. Each partLevel is
		// taken from the matching listPurchaseInfo entry, which must exist: List.Find returns null
		// when no code matches, and reading PartLevel then throws.
		REQ_Parts weaponpartinfo = new REQ_Parts();
		PurchasePartInfo purchasePartInfo = new PurchasePartInfo();

		weaponpartinfo.partType = "A";
		weaponpartinfo.partCode = csInGamePlayerData.classPlayer.weapon[csInGamePlayerData.classPlayer.playChar];
		purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(weaponpartinfo.partCode));
		weaponpartinfo.partLevel = purchasePartInfo.PartLevel;
		req.parts.Add(weaponpartinfo);

		REQ_Parts gunpartinfo = new REQ_Parts();
		gunpartinfo.partType = "B";
		gunpartinfo.partCode = csInGamePlayerData.classPlayer.gun[csInGamePlayerData.classPlayer.playChar];
		purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(gunpartinfo.partCode));
		gunpartinfo.partLevel = purchasePartInfo.PartLevel;
		req.parts.Add(gunpartinfo);

		REQ_Parts headpartinfo = new REQ_Parts();
		headpartinfo.partType = "C";
		headpartinfo.partCode = csInGamePlayerData.classPlayer.head[csInGamePlayerData.classPlayer.playChar];
		purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(headpartinfo.partCode));
		headpartinfo.partLevel = purchasePartInfo.PartLevel;
		req.parts.Add(headpartinfo);

		REQ_Parts bodypartinfo = new REQ_Parts();
		bodypartinfo.partType = "D";
		bodypartinfo.partCode = csInGamePlayerData.classPlayer.body[csInGamePlayerData.classPlayer.playChar];
		purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(bodypartinfo.partCode));
		bodypartinfo.partLevel = purchasePartInfo.PartLevel;
		req.parts.Add(bodypartinfo);

		REQ_Parts armspartinfo = new REQ_Parts();
		armspartinfo.partType = "E";
		armspartinfo.partCode = csInGamePlayerData.classPlayer.arms[csInGamePlayerData.classPlayer.playChar];
		purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(armspartinfo.partCode));
		armspartinfo.partLevel = purchasePartInfo.PartLevel;
		req.parts.Add(armspartinfo);

		REQ_Parts legspartinfo = new REQ_Parts();
		legspartinfo.partType = "F";
		legspartinfo.partCode = csInGamePlayerData.classPlayer.legs[csInGamePlayerData.classPlayer.playChar];
		purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(legspartinfo.partCode));
		legspartinfo.partLevel = purchasePartInfo.PartLevel;
		req.parts.Add(legspartinfo);

		REQ_Parts cardpartinfo = new REQ_Parts();
		cardpartinfo.partType = "Y";
		cardpartinfo.partCode = csInGamePlayerData.classPlayer.card;
		purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(cardpartinfo.partCode));
		cardpartinfo.partLevel = purchasePartInfo.PartLevel;
		req.parts.Add(cardpartinfo);

		// The pet entry is sent only when a pet is equipped, so parts ends with seven or eight
		// entries.
		if(!string.IsNullOrEmpty(csInGamePlayerData.classPlayer.pet))
		{
		    REQ_Parts petpartinfo = new REQ_Parts();
		    petpartinfo.partType = "Z";
		    petpartinfo.partCode = csInGamePlayerData.classPlayer.pet;
		    purchasePartInfo = csInGamePlayerData.playerInfo.listPurchaseInfo.Find(rhs => rhs.PartCode.Equals(petpartinfo.partCode));
		    petpartinfo.partLevel = purchasePartInfo.PartLevel;
		    req.parts.Add(petpartinfo);
		}

		req.MissionCode.Clear();
		req.userAchieveCount.Clear();

		req.missions.Clear();
		
		// count starts at zero for every mission, so codes not listed in the switch report 0.
		int[] count = new int[csInGamePlayerData.classMission.Count];
		for(int i=0;i<csInGamePlayerData.classMission.Count;i++)
		{
			// The first five characters select which run counter applies, and the two variants of
			// a code share one counter; for example, "AA001" and "AB001" both read
			// missionnormalmob.
			switch(csInGamePlayerData.classMission[i].missioncode.Substring(0,5))
			{
			case "AA001":
			case "AB001":
				count[i] = ClassMissionContents.missionnormalmob.Value;
				break;
			case "AA002":
			case "AB002":
				count[i] = ClassMissionContents.missionflyinglmob.Value;
				break;
			case "AA003":
			case "AB003":
				count[i] = ClassMissionContents.missionitembox.Value;
				break;
			case "AB004":
				count[i] = ClassMissionContents.missionbossmob.Value;
				break;
			case "BA005":
			case "BB005":
				count[i] = ClassMissionContents.missionjump.Value;
				break;
			case "BA006":
			case "BB006":
				count[i] = ClassMissionContents.missiontwojump.Value;
				break;
			case "BA007":
			case "BB007":
				count[i] = ClassMissionContents.missionjumpattack.Value;
				break;
			case "BA008":
				// Max combo is copied from DOG.maxcombo into the mission counter here before it is
				// reported.
				ClassMissionContents.missionmaxcombo.Value = DOG.maxcombo.Value;
				count[i] = ClassMissionContents.missionmaxcombo.Value;
				break;
			case "BA009":
			case "BB009":
				count[i] = ClassMissionContents.missioncritical.Value;
				break;
			case "CA010":
			case "CB010":
				count[i] = ClassMissionContents.missionitemmagnet.Value;
				break;
			case "CA011":
			case "CB011":
				count[i] = ClassMissionContents.missionitemspeed.Value;
				break;
			case "CA012":
			case "CB012":
				count[i] = ClassMissionContents.missionitempower.Value;
				break;
			case "CA013":
			case "CB013":
				count[i] = ClassMissionContents.missionitemhpup.Value;
				break;
			}

			// Only missions not yet achieved (isachieve 0 or below) are sent.
			if(csInGamePlayerData.classMission[i].isachieve <= 0)
			{
				missions mission = new missions();

				// For codes whose second character is "A", progress counts only when this run
				// alone reaches the target. With a totalachievecount of 50, a count of 30 is sent
				// as 0 and a count of 60 is sent as 60.
				if(csInGamePlayerData.classMission[i].missioncode.Substring(1,1).Equals("A"))
				{
					if(csInGamePlayerData.classMission[i].totalachievecount > count[i])
					{
						count[i] = 0;
					}
				}

				mission.missionCode = csInGamePlayerData.classMission[i].missioncode;
				mission.userAchieveCount = count[i];
                req.missions.Add(mission);
			}
		}


		StringBuilder output = new StringBuilder();
		JsonWriterSettings setting = new JsonWriterSettings();
		var write  = new JsonWriter(output, setting);
		write.Write(req);
		
		string message = write.TextWriter.ToString();     	
		Debug.Log("GameEnd message : " + message);

		csGlobalData.globalData.uk = DefineString.UK_KEY;
		// As in every request, the body is encrypted with the fixed UK_KEY; only the reply uses
		// the derived key.
		string datamessage = AESHelper.encrypt(message, csGlobalData.globalData.uk);


		WWWForm form = new WWWForm();
		form.AddField("data", datamessage);  
		StringBuilder sbURL = new StringBuilder();
		sbURL.Append(DefineString.URL_SERVER);
		sbURL.Append("Game/GameEnd");
		WWW www = new WWW(sbURL.ToString(), form);
		yield return www;
		while (!www.isDone)
		{
			yield return www;
		}
		
		if (www.isDone)
		{
			if (www.error == null)
			{

				string gameEnd = www.data;
				Parser(gameEnd);
			}
			else
			{
				csBlocknText.BlocknTextDelete();
				// Network failures skip Parser, so seq and sk stay unchanged and load stays false.
				Debug.Log("ERROR: " + www.error);
		        CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
		}
	}


    public void Parser(string jsonString)
    {
        string msgAfterDecrypt = jsonString;
        // The reply key is the first six and last six characters of the stored request code around
        // REPLY_SALT.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        string decmessage = AESHelper.decrypt(msgAfterDecrypt, csGlobalData.globalData.sk);
		JSONNode ndJ = JSON.Parse(decmessage);
		serverStatus = ndJ["serverStatus"];
        serverRequestCode = ndJ["requestCode"];

		// Only BZS0000 applies results. BGS0001 just marks loading as done, and any other status
		// shows a quit popup without setting load.
		if(serverStatus.Equals("BZS0000"))
        {

            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();

            string strPlayChaCode = csInGamePlayerData.classPlayer.chacode[csInGamePlayerData.classPlayer.playChar];
            // The played character is matched by its code in listPurchaseChaCode, and its level
            // and experience are replaced with the server's values.
            PurchaseChaInfo purchaseChaInfo = csInGamePlayerData.playerInfo.listPurchaseChaCode.Find(rhs => rhs.ChaCode.Equals(strPlayChaCode));
            if (purchaseChaInfo == null)
            {
                Debug.LogError("purchaseChaInfo is null chacode is" + strPlayChaCode);
            }
            purchaseChaInfo.ChaLevel = ndJ["chaLevel"].AsInt;
            purchaseChaInfo.ChaExp = ndJ["chaExp"].AsInt;
            csInGamePlayerData.classPlayer.exp[csInGamePlayerData.classPlayer.playChar] = purchaseChaInfo.ChaExp;

            // Character data is saved right after the level and experience update, before the rest
            // of the reply is applied.
            CsUserDataManager.instance.Save();

			// Level-up takes precedence: when isLevelUp is 1, the best-score popup is not shown
			// even if isBestScore is also 1.
			if (ndJ["isLevelUp"].AsInt == 1)
			{
                resultManager.lvlupLabel.text = (string)ndJ["chaLevel"];
				Levelup.SetActive(true);
                csTextPopup.Popup("恭喜您！\n达成升级目标\n给您充值了魔方的最大值。", "CsPopupCloseButton", false);
			}
			else if (ndJ["isBestScore"].AsInt == 1)
			{
                csTextPopup.Popup("恭喜您！ \n更新了最高分 \n给您充值了魔方的最大值。", "CsPopupCloseButton", false);
			}

			// Gold earned is the server's balance minus the local balance before it is overwritten
			// below; for example, 1500 − 1200 = 300. This line must stay before the assignment to
			// usergold.
			int takegoldvalue = ndJ["userGold"].AsInt - csInGamePlayerData.classPlayer.usergold;

			// Each best record keeps the larger of the stored value and this run's value.
			csInGamePlayerData.playerInfo.bestcombo = (csInGamePlayerData.playerInfo.bestcombo > DOG.maxcombo.Value) ? csInGamePlayerData.playerInfo.bestcombo : DOG.maxcombo.Value;
			csInGamePlayerData.playerInfo.bestscore = (csInGamePlayerData.playerInfo.bestscore > DOG.score.Value) ? csInGamePlayerData.playerInfo.bestscore : DOG.score.Value;
			csInGamePlayerData.playerInfo.bestrunmeter = (csInGamePlayerData.playerInfo.bestrunmeter > DOG.rundistance.Value) ? csInGamePlayerData.playerInfo.bestrunmeter : DOG.rundistance.Value;
			csInGamePlayerData.playerInfo.bestgetexp = (csInGamePlayerData.playerInfo.bestgetexp > ndJ["takeExp"].AsInt) ? csInGamePlayerData.playerInfo.bestgetexp : ndJ["takeExp"].AsInt;
			csInGamePlayerData.playerInfo.bestgetgold = (csInGamePlayerData.playerInfo.bestgetgold > takegoldvalue) ? csInGamePlayerData.playerInfo.bestgetgold : takegoldvalue;
            csInGamePlayerData.playerInfo.besttotalscore = (csInGamePlayerData.playerInfo.besttotalscore > ReqScore.Value) ? csInGamePlayerData.playerInfo.besttotalscore : ReqScore.Value;

		    csInGamePlayerData.classPlayer.usergold = ndJ["userGold"].AsInt;
			csInGamePlayerData.classPlayer.userplaypoint = ndJ["userPlayPoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivepoint = ndJ["userActivePoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivecount = ndJ["userActiveCount"].AsInt;

            // Run summary: the total score from Work, the gold difference and the experience
            // reported by the server.
            csInGamePlayerData.classPlayer.GameEndTakeScore = ReqScore.Value;
            csInGamePlayerData.classPlayer.GameEndTakeGold = takegoldvalue;
            csInGamePlayerData.classPlayer.GameEndTakeExp = ndJ["takeExp"].AsInt;

            // One active-point popup is shown per entry in the "actives" array.
            for (int i = 0; i < ndJ["actives"].Count; i++)
            {
                csTextPopup.ActivePointNotification_Popup((string)ndJ["actives"][i]["activePointType"], (string)ndJ["actives"][i]["activePointCount"]);
            }
			
			int isrankup = ndJ["isRankUp"].AsInt;
			if(isrankup >0)
				Debug.LogError("Work Rank Up Now");
				
            csInGamePlayerData.UpdatePartCode();

            load = true;
            csBlocknText.BlocknTextDelete();
		}
        else if (serverStatus.Equals("BGS0001"))
        {
            load = true;
            csBlocknText.BlocknTextDelete();
        }
		else
		{
			csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}
		
		// seq advances for every status that reaches Parser, including errors.
		csGlobalData.globalData.seq = csGlobalData.globalData.seq + 1;
		
		Debug.Log("Game End csGlobalData.globalData.seq : " + csGlobalData.globalData.seq);
		
		// The next key is built from the server's echoed request code around globalData.temp, in
		// the same six-plus-six pattern.
		csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);
    }
}
