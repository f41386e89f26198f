/*
 * Request body types for the game-end call: JsonFx writes every public field, lists included, as a
 * JSON key of the same name. The lists are created with the object, so GameEnd can clear and fill
 * them without null checks.
 */
using UnityEngine;
using JsonFx.Json;
using SimpleJSON;
using System.Collections.Generic;



public class REQ_Parts
{
    public string partType;
    public string partCode;
    public int partLevel;
}

public class missions
{
    public string missionCode;
    public int userAchieveCount;
}

public class REQ_GameEnd
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;
    public long userId;
    public int score;
    public int normalScore;
    public int combo;
    public int distance;
    public int takeExp;
    public int takeGold;
	public int saveStage;
    public string chaCode;
    public int chaLevel;
	public List<REQ_Parts> parts = new List<REQ_Parts>();
	public List< missions > missions = new List< missions >();
	public List< string > MissionCode = new List< string >();
    public List<int> userAchieveCount = new List<int>();
}
