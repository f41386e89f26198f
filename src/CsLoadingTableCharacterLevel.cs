/*
 * Builds the per-level stat table for every character from the Resources text asset
 * Data/CharacterLevel at Awake. The JSON holds a "dicTable" array of groups, each with its own
 * "list" of level rows, and each group becomes one CharacterLevelList stored under a character
 * code. GetCharacterLevelInfo then looks up one row by code and level, which needs the load to
 * have succeeded, since dicTable stays null otherwise.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class CsLoadingTableCharacterLevel : MonoBehaviour
{
	#region Member Variable
	private bool m_bLoad = false;
	
	private CharacterLevelTable m_table = new CharacterLevelTable();
	#endregion
	
	#region Property
	public CharacterLevelTable characterLevelTable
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
		string path = "Data/CharacterLevel";
		
		UnityEngine.Object loadObj = Resources.Load(path);
		
		if (loadObj != null)
		{
			TextAsset txtAsset = loadObj as TextAsset;
			string jsonString = txtAsset.text;
			JSONNode data = JSON.Parse(jsonString);
			
			m_table.dicTable = new Dictionary<string, CharacterLevelList>();
			
			// Holds the code of the last row read, so after the inner loop the whole group is
			// stored under the ChaCode of its final row.
			string key = string.Empty;
			
			for (int i = 0; i < data["dicTable"].Count; ++i)
			{
				CharacterLevelList characterLevelInfoList = new CharacterLevelList();
				characterLevelInfoList.list = new List<CharacterLevelInfo>();
				
				for (int j = 0; j < data["dicTable"][i]["list"].Count; ++j)
				{
					CharacterLevelInfo characterLevelInfo = new CharacterLevelInfo();
					
					characterLevelInfo.ChaCode = (string)data["dicTable"][i]["list"][j]["ChaCode"];
					characterLevelInfo.ChaLevel = data["dicTable"][i]["list"][j]["ChaLevel"].AsInt;
					characterLevelInfo.ChaLevelExp = data["dicTable"][i]["list"][j]["ChaLevelExp"].AsInt;
					
					characterLevelInfo.LevelAttackPower = data["dicTable"][i]["list"][j]["LevelAttackPower"].AsInt;
					characterLevelInfo.LevelHP = data["dicTable"][i]["list"][j]["LevelHP"].AsInt;
					characterLevelInfo.LevelQuick = data["dicTable"][i]["list"][j]["LevelQuick"].AsInt;
					characterLevelInfo.LevelCritical = data["dicTable"][i]["list"][j]["LevelCritical"].AsInt;
					characterLevelInfo.LevelBonusGold = data["dicTable"][i]["list"][j]["LevelBonusGold"].AsInt;
					characterLevelInfo.LevelBonusScore = data["dicTable"][i]["list"][j]["LevelBonusScore"].AsInt;
					
					key = characterLevelInfo.ChaCode;

					characterLevelInfoList.list.Add(characterLevelInfo);
				}
				
				// Dictionary.Add throws if two groups end with the same ChaCode, which aborts the
				// load and leaves m_bLoad false.
				m_table.dicTable.Add(key, characterLevelInfoList);
			}
			
			m_bLoad = true;
		}
		else
		{
			m_bLoad = false;
		}
	}
	#endregion
	
	#region Common
	// Character LevelUP Data
	public CharacterLevelInfo GetCharacterLevelInfo(string _strChaCode, int _iLevel)
	{
		// The indexer throws KeyNotFoundException for an unknown code, while a known code with no
		// row at the requested level returns null after the two error logs.
		CharacterLevelList list = m_table.dicTable[_strChaCode];
		CharacterLevelInfo info = new CharacterLevelInfo();
		
		info = list.list.Find(rhs => rhs.ChaLevel == _iLevel);
		if (info == null)
		{
			Debug.LogError("info is null!! _strPartCode === " + _strChaCode);
			Debug.LogError("info is null!! _iLevel === " + _iLevel.ToString());
		}
		
		return info;
	}
	#endregion
}
