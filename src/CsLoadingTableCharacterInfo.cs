/*
 * Reads the character table from the Resources text asset Data/CharacterInfo at Awake, parses it
 * with SimpleJSON and copies each element of its "list" array into a ChaInfo kept in m_table.
 * Other code reads the rows through ChaInfoTable and should check isLoad first, because a missing
 * asset leaves the list null and the flag false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class CsLoadingTableCharacterInfo : MonoBehaviour
{
	#region Member Variable
	/// <summary>
	/// Set true only after every row has been copied; Awake tests it so a table that is already
	/// loaded is not parsed again.
	/// </summary>
	private bool m_bLoad = false;
	
	private ChaInfoList m_table = new ChaInfoList();
	#endregion
	
	#region Property
	public ChaInfoList ChaInfoTable
	{
		get
		{
			return m_table;
		}
	}
	
	[HideInInspector] public bool isLoad
	{
		get
		{
			return m_bLoad;
		}
	}
	#endregion
	
	
	#region MonoBehaviour
	void Awake()
	{
		if (!m_bLoad)
		{
			Load();	
		}
	}
	#endregion
	
	#region Operation
	void Load()
	{
		string path = "Data/CharacterInfo";
		
		UnityEngine.Object loadObj = Resources.Load(path);
		
		if (loadObj != null)
		{
			TextAsset txtAsset = loadObj as TextAsset;
			string jsonString = txtAsset.text;
			JSONNode data = JSON.Parse(jsonString);
			
			// A fresh list replaces any earlier one, so rows from a previous load are dropped
			// rather than appended to.
			m_table.list = new List<ChaInfo>();
			
			for (int i = 0; i < data["list"].Count; ++i)
			{
				ChaInfo chaInfo = new ChaInfo();
				
				chaInfo.ChaCode = (string)data["list"][i]["ChaCode"];
				chaInfo.ChaName = (string)data["list"][i]["ChaName"];
				chaInfo.ChaAttackSpeed = data["list"][i]["ChaAttackSpeed"].AsInt;
				chaInfo.ChaAttackPower = data["list"][i]["ChaAttackPower"].AsInt;
				chaInfo.ChaHP = data["list"][i]["ChaHP"].AsInt;
				chaInfo.ChaQuick = data["list"][i]["ChaQuick"].AsInt;
				chaInfo.ChaCritical = data["list"][i]["ChaCritical"].AsInt;
				chaInfo.ChaBonusGold = data["list"][i]["ChaBonusGold"].AsInt;
				chaInfo.ChaBonusScore = data["list"][i]["ChaBonusScore"].AsInt;
				chaInfo.MoneyPointPrice = data["list"][i]["MoneyPointPrice"].AsInt;
				chaInfo.Index = data["list"][i]["Index"].AsInt;
				
				m_table.list.Add(chaInfo);
			}
			
			m_bLoad = true;
		}
		else
		{
			m_bLoad = false;
		}
	}
	#endregion
}
