/// <summary>
/// Plain holder for an NPC's character code, name, level and number.
/// </summary>
public class NpcInfo
{
	#region Property
	public string ChaCode { get; set; }
	public string ChaName { get; set; }
	public int ChaLevel { get; set; }
	public int NpcNum { get; set;}
	#endregion
}
