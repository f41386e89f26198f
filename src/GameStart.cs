/*
 * Asks the server to start a run and, when it agrees, applies the reply to the shared player data
 * and loads the GameLoad scene. Start caches components found by scene object name. Work, run as a
 * coroutine, builds a REQ_GameStart from the chosen helper and the owned items, writes it as JSON,
 * encrypts it, posts it and hands the reply to Parser. Parser decrypts the reply with a key
 * derived from the stored request code and branches on serverStatus. It then always advances
 * globalData.seq and rebuilds sk, the same values PurchasePart reads and advances.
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
using JsonFx.Json;
using System.IO;

#region REQ_GameStart

/// <summary>
/// The game-start request body; JsonWriter writes each public field as a JSON key, and itemCodes
/// starts as an empty list so Work can Clear and Add without a null check.
/// </summary>
public class REQ_GameStart
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;
    public long userId;
    public int npcNum;
    public List<string> itemCodes = new List<string>();
}

#endregion

public class GameStart : MonoBehaviour {
	/// <summary>
	/// Found in Start by object name, so Start must have run before Work or Parser use them.
	/// </summary>
	private CsInGamePlayerData csInGamePlayerData;
	private CsBlocknText csBlocknText;
	private CsGlobalData csGlobalData;
	private CsMenuSoundSE csMenuSoundSE;

    public GameObject startButton;

	string serverStatus;
    string serverRequestCode;
	string requestCode;

	/// <summary>
	/// Becomes true only on Parser's BYS0000 branch and is not reset anywhere here; GetIsLoad
	/// reports it.
	/// </summary>
	bool load;
	
	// Use this for initialization
	void Start () 
    {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
		csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
		csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
		csMenuSoundSE = GameObject.Find("CCS/SoundManagerSE").GetComponent<CsMenuSoundSE>();
	}
	
	
	public bool GetIsLoad()
	{
		return load;
	}


    public IEnumerator Work()
    {
		csBlocknText.BlocknText("Loading the game data.", true, false);

		// The request code is stored globally as well as sent, because Parser builds its
		// decryption key from this stored value; with seq 42 the suffix is "00042".
		csGlobalData.globalData.requestcode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000");

        REQ_GameStart req = new REQ_GameStart
        {
			clientStatus = "BYC0000",
			requestDate = DateTime.Now.ToString("yyyyMMddHHmmss"),
			requestCode = csGlobalData.globalData.acountKey + csGlobalData.globalData.seq.ToString("00000"),
			userId = csGlobalData.globalData.UserId,
        };

		// A friendnum of zero or below is sent as 0, so -1 becomes 0.
		if(csInGamePlayerData.classPlayer.friendnum > 0)
		{
			req.npcNum = csInGamePlayerData.classPlayer.friendnum;
		}
		else
		{
			req.npcNum = 0;
		}

		// Only items with a positive count are sent. DA000 goes only when boostitem is 0 and DB000
		// only when it is 1; every other code always goes. Example: boostitem 1 with both DA000
		// and DB000 owned sends DB000 and not DA000.
		req.itemCodes.Clear();
		for(int i=0;i<csInGamePlayerData.classPlayerItem.Count;i++)
		{
			if(csInGamePlayerData.classPlayerItem[i].itemcount > 0)
			{
				if(csInGamePlayerData.classPlayerItem[i].itemcode == "DA000")
				{
					if(csInGamePlayerData.classPlayer.boostitem == 0)
					{
						req.itemCodes.Add(csInGamePlayerData.classPlayerItem[i].itemcode);
					}
				}
				else if(csInGamePlayerData.classPlayerItem[i].itemcode == "DB000")
				{
					if(csInGamePlayerData.classPlayer.boostitem == 1)
					{
						req.itemCodes.Add(csInGamePlayerData.classPlayerItem[i].itemcode);
					}
				}
				else
				{
					req.itemCodes.Add(csInGamePlayerData.classPlayerItem[i].itemcode);
				}
			}
		}

		// The JSON is encrypted with uk, taken from DefineString.UK_KEY, and posted as the form
		// field "data" to the server's Game/GameStart path.
		StringBuilder output = new StringBuilder();
		JsonWriterSettings setting = new JsonWriterSettings();
		var write  = new JsonWriter(output, setting);
		write.Write(req);

		string message = write.TextWriter.ToString();

		csGlobalData.globalData.uk = DefineString.UK_KEY;
		string datamessage = AESHelper.encrypt(message, csGlobalData.globalData.uk);

		WWWForm form = new WWWForm();
		form.AddField("data", datamessage);  
		StringBuilder sbURL = new StringBuilder();
		sbURL.Append(DefineString.URL_SERVER);
		sbURL.Append("Game/GameStart");
		WWW www = new WWW(sbURL.ToString(), form);
		yield return www;
		while (!www.isDone)
		{
			yield return www;
		}
		
		if (www.isDone)
		{
			// On a transport error the blocking text is removed and a popup with CsGameQuitButton
			// is shown; Parser is not called, so seq and sk stay as they were.
			if (www.error == null)
			{
				string gameStart = www.data;
				Parser(gameStart);
			}
			else
			{
				csBlocknText.BlocknTextDelete();
				Debug.Log("ERROR: " + www.error);
		        CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
		}
	}


	public void Parser(string jsonString)
    {

		string msgAfterDecrypt = jsonString;
        // Reply key: the first six characters of requestcode, then DefineString.REPLY_SALT, then
        // the last six characters; requestcode must be at least six characters long or Substring
        // throws.
        csGlobalData.globalData.sk = csGlobalData.globalData.requestcode.Substring(0, 6) + DefineString.REPLY_SALT + csGlobalData.globalData.requestcode.Substring(csGlobalData.globalData.requestcode.Length - 6, 6);
        string decmessage = AESHelper.decrypt(msgAfterDecrypt, csGlobalData.globalData.sk);
		Debug.Log("GameStart Table " + decmessage);

		JSONNode ndJ = JSON.Parse(decmessage);
		serverStatus = ndJ["serverStatus"];
        serverRequestCode = ndJ["requestCode"];
		// BYS0000 is success, BYS0001 plays the fail sound and shows a popup with
		// CsPopupCloseButton, and any other status shows a popup with CsGameQuitButton.
		if (serverStatus.Equals("BYS0000"))
        {
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.ActivePointNotification_Popup((string)ndJ["activePointType"], (string)ndJ["activePointCount"]);

			for(int i=0;i<ndJ["missions"].Count;i++)
			{
				string achivmission = (string)ndJ["missionCode"][i];
			
				for(int j=0;j<csInGamePlayerData.classMission.Count;j++)
				{
					if(csInGamePlayerData.classMission[j].missioncode.Equals(achivmission))
					{
						if(csInGamePlayerData.classMission[j].isachieve > 0)
						{
							Debug.LogError("already complete misssion? ");
						}
                        csInGamePlayerData.classMission[j].isachieve = 0;
					}
				}
			}

			// The robot now selected becomes the one played in this run.
			csInGamePlayerData.classPlayer.playChar = csInGamePlayerData.classPlayer.currentChar;

			// sa1 and sa2 are both indexed by friendChar and change that robot's stats, sa1 first.
			// Cases 0 to 4 of sa1 reset bossbonusattack to 0. Case 2 adds 30% to hp and copies it
			// to maxhp (100 becomes 130), 3 adds 5% to critical (20 becomes 21), 4 adds 10% to att
			// (50 becomes 55), and 5 sets bossbonusattack to 20% of att.
			switch(csInGamePlayerData.classPlayer.sa1[csInGamePlayerData.classPlayer.friendChar])
			{
			case 0:
				csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.friendChar] = 0;
				break;
			
			case 1:
				csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.friendChar] = 0;
				break;
				
			case 2:
				csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.friendChar] = 0;
				csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar] + (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar]*0.3f);
				csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar];
				break;
				
			case 3:
				csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.friendChar] = 0;
				csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.friendChar]+(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.friendChar]*0.05f);
				break;
				
			case 4:
				csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.friendChar] = 0;
				csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.friendChar] + (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.friendChar]*0.1f);
				break;
				
			case 5:
				csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.friendChar]*0.2f;
				break;
			}

			// sa2 leaves bossbonusattack alone unless it is 5, and it builds on sa1's result. sa1
			// = 2 with sa2 = 2 takes hp from 100 to 130 and then to 169. sa1 = 4 with sa2 = 5
			// takes att from 50 to 55 and sets bossbonusattack to 11.
			switch(csInGamePlayerData.classPlayer.sa2[csInGamePlayerData.classPlayer.friendChar])
			{
			case 0:
				break;
			
			case 1:
				break;
				
			case 2:
				csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar] + (csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar]*0.3f);
				csInGamePlayerData.classPlayer.maxhp[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.hp[csInGamePlayerData.classPlayer.friendChar];
				break;
				
			case 3:
				csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.friendChar]+(csInGamePlayerData.classPlayer.critical[csInGamePlayerData.classPlayer.friendChar]*0.05f);
				break;
				
			case 4:
				csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.friendChar] + (csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.friendChar]*0.1f);
				break;
				
			case 5:
				csInGamePlayerData.classPlayer.bossbonusattack[csInGamePlayerData.classPlayer.friendChar] = csInGamePlayerData.classPlayer.att[csInGamePlayerData.classPlayer.friendChar]*0.2f;
				break;
			}

			// A saveStage of 0 starts the run at stage 1; any other value resumes at that stage.
			if (ndJ["saveStage"].AsInt == 0)
			    csInGamePlayerData.classPlayer.currentstage = 1;
			else
				csInGamePlayerData.classPlayer.currentstage = ndJ["saveStage"].AsInt;
			
			DOG.score.Value = ndJ["startScore"].AsInt;
			csInGamePlayerData.classPlayer.userplaypoint = ndJ["userPlayPoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivepoint = ndJ["userActivePoint"].AsInt;
			csInGamePlayerData.classPlayer.useractivecount = ndJ["userActiveCount"].AsInt;

            load = true;
            Application.LoadLevel("GameLoad");
        }
        else if (serverStatus.Equals("BYS0001"))
        {
			csMenuSoundSE.Fail();
            csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("魔方不足。", "CsPopupCloseButton", false);
            // onebutton is cleared only on this status; after the other failures it keeps its
            // value.
            startButton.GetComponent<UIGameStartButton>().onebutton = false;
        }
		else
		{
			csBlocknText.BlocknTextDelete();
            CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
            csTextPopup.Popup("发生错误。请重启游戏。", "CsGameQuitButton", false);
		}

        // Runs for every parsed reply, whatever the status, so the next request uses seq + 1. sk
        // is then rebuilt from the server's requestCode with globalData.temp in the middle, which
        // needs that code to be at least six characters long.
        csGlobalData.globalData.seq = csGlobalData.globalData.seq + 1;
		Debug.Log("Game Start csGlobalData.globalData.seq : " + csGlobalData.globalData.seq);
        csGlobalData.globalData.sk = serverRequestCode.Substring(0, 6) + csGlobalData.globalData.temp + serverRequestCode.Substring(serverRequestCode.Length - 6, 6);


    }
}
