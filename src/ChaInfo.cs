/*
 * Plain data holders: ChaInfo carries one character's base stats, price and index, and ChaInfoList
 * wraps the list that CsLoadingTableCharacterInfo fills from the character table.
 */
using System;
using System.Collections.Generic;

public class ChaInfo
{
	#region Property
	public string ChaCode { get; set; }
	public string ChaName { get; set; }
	public int ChaAttackSpeed {get;set;}
	public int ChaAttackPower {get;set;}
	public int ChaHP {get;set;}
	public int ChaQuick {get;set;}
	public int ChaCritical {get;set;}
	public int ChaBonusGold {get;set;}
	public int ChaBonusScore {get;set;}
	public int MoneyPointPrice {get;set;}
	public int Index {get;set;}
	#endregion
}

public class ChaInfoList
{
	#region Member Variable
	public List<ChaInfo> list { get;set; }
	#endregion
}
