/*
 * Plain data holder for one part of a friend character: its type, code and name, base stats with
 * per-level counterparts, two special ability ints, and attack bonus and usage fields.
 */
using UnityEngine;

public class PlayFriendPart {
	public string parttype;
	public string partcode;
	public string partname;
	public float partattack;
	public float partdex;
	public float parthp;
	public float partcritical;
	public float partbonusgold;
	public float partbonusscore;

	public float partlevelattack;
	public float partleveldex;
	public float partlevelhp;
	public float partlevelcritical;
	public float partlevelbonusgold;
	public float partlevelbonusscore;

	public int speceialAbility1;
	public int speceialAbility2;

	public float attackbonus;
	public int usecountlimit;
	public int actiontype;
}
