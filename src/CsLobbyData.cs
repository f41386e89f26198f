/*
 * Plain data classes for the lobby screens with no behavior. They cover a user's summary with
 * stats and equipped parts, per-part base and per-level stats, item counts, ranking and league
 * entries, and mission progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassUserInfo
{
    // 유저의 대표기계 코드
    public string chaCode;

    // 유저의 id
    public long userid;
    public string username;
    public float attack;
    public float attackspeed;
    public float dex;
    public float hp;
    public float critical;
    public float bonusgold;
    public float bonusscore;

    public int userlevel;
    public int userscore;

    public int userrank1;
    public int userrank2;
    public int userrank3;

    /// <summary>
    /// Starts as an empty list, so a newly built ClassUserInfo has a non-null part list.
    /// </summary>
    public List<ClassUserPartInfo> classUserPartInfo = new List<ClassUserPartInfo>();
}

public class ClassUserPartInfo
{
    public string parttype;

    public string partcode;

    public int partlevel;

    public float partattack;
    public float partdex;
    public float parthp;
    public float partcritical;
    public float partbonusgold;
    public float partbonusscore;

    public float levelattack;
    public float leveldex;
    public float levelhp;
    public float levelcritical;
    public float levelbonusgold;
    public float levelbonusscore;
}

public class ClassPlayerItem
{
    public string itemcode;

    public int itemcount;
}

public class GlobalRanking
{
    public int rank;
    /// <summary>
    /// userid is a long, the same type as ClassUserInfo.userid.
    /// </summary>
    public long userid;
    public int score;
    public string userName;
    public string rankType;
    public string chaCode;
}

public class ClassFriendLeague
{
    public int rank;
    public int usernum;
    public long userid;
    public int score;
    public int friendcount;
}

public class ClassMission
{
    public string missionslot;
    public string missioncode;
    public string missiontitle;

    public int userAchieveCount;

    public int totalachievecount;

    public int isachieve;

    public string rewardtype;
    public int rewardcount;
}
