/*
 * Plain data holder for a friend character: identity, level, base stats with matching per-level
 * stat fields, and a list of PlayFriendPart entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayFriend {
	public int	npcnum;
	public int friendchanum;
	
	public string friendid;
	public string friendname;
	public string friendcode;
	public int friendlevel;

	public float friendattackspeed;
	public float friendattackdelay;
	public float friendattack;
	public float friendgunattack;
	public float frienddex;
	public float friendhp;
	public float friendcritical;
	public float friendbonusgold;
	public float friendbonusscore;

	public float friendlevelattack;
	public float friendleveldex;
	public float friendlevelhp;
	public float friendlevelcritical;
	public float friendlevelbonusgold;
	public float friendlevelbonusscore;

	public int isnpc;
	public int remaintime;

	/// <summary>
	/// Starts as an empty list, so parts can be added without creating it first.
	/// </summary>
	public List<PlayFriendPart> playFriendPart = new List<PlayFriendPart>();
}
