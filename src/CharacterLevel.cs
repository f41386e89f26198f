/*
 * Data holders for per-level character stats: each CharacterLevelInfo is one level row, rows are
 * grouped into CharacterLevelList, and CharacterLevelTable keys those groups by character code.
 */
using System.Collections.Generic;

public class CharacterLevelInfo
{
	public CharacterLevelInfo() {}
	#region Property
	public string ChaCode { get; set; }
	public int ChaLevel { get; set; }
	public int ChaLevelExp { get; set; }
	public int LevelAttackPower { get; set; }
	public int LevelHP { get; set; }
	public int LevelQuick { get; set; }
	public int LevelCritical { get; set; }
	public int LevelBonusGold { get; set; }
	public int LevelBonusScore { get; set; }
	#endregion
}

public class CharacterLevelList
{
	public List<CharacterLevelInfo> list { get;set; }
}

public class CharacterLevelTable
{
	public CharacterLevelTable() {}
	#region Member Variable
	/// <summary>
	/// Stays null until a loader assigns a new dictionary, since the constructor does not create
	/// one.
	/// </summary>
	public Dictionary<string, CharacterLevelList> dicTable { get;set; }
	#endregion
}
