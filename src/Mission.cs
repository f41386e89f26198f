/*
 * Data holders for mission rows (code, slot, type, target, title, required count and reward), plus
 * the list wrapper that CsLoadingTableMission fills.
 */
using System.Collections.Generic;

public class MissionInfo
{
	#region Property
	public int CodeIndex { get;set; }
	public string MissionCode { get; set; }
	public string MissionSlot { get; set; }
	public string MissionType { get; set; }
	public int MissionTarget { get; set; }
	public string MissionTitle { get; set; }
	public int AchieveCount { get; set; }
	public string RewardType { get; set; }
	public int RewardCount { get; set; }
	#endregion
}

public class MissionInfoList
{
	#region Member Variable
	public List<MissionInfo> list { get;set; }
	#endregion
}
