/*
 * Reads the mission table from the Resources text asset Data/MissionInfo at Awake and turns each
 * element of its "list" array into a MissionInfo held in m_table. Callers get the rows from
 * MissionInfoListTable and the outcome from isLoad; when the asset is missing the flag is false
 * and list stays null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class CsLoadingTableMission : MonoBehaviour
{
	#region Member Variable
	private bool m_bLoad = false;
	
	private MissionInfoList m_table = new MissionInfoList();
	#endregion
	
	#region Property
	public MissionInfoList MissionInfoListTable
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
		string path = "Data/MissionInfo";
		
		UnityEngine.Object loadObj = Resources.Load(path);
		
		if (loadObj != null)
		{
			TextAsset txtAsset = loadObj as TextAsset;
			string jsonString = txtAsset.text;
			JSONNode data = JSON.Parse(jsonString);
			
			m_table.list = new List<MissionInfo>();
			
			for (int i = 0; i < data["list"].Count; ++i)
			{
				MissionInfo missionInfo = new MissionInfo();
				
				missionInfo.CodeIndex = data["list"][i]["CodeIndex"].AsInt;
				missionInfo.MissionCode = (string)data["list"][i]["MissionCode"];
				missionInfo.MissionSlot = (string)data["list"][i]["MissionSlot"];
				missionInfo.MissionType = (string)data["list"][i]["MissionType"];
				missionInfo.MissionTarget = data["list"][i]["MissionTarget"].AsInt;
				missionInfo.MissionTitle = (string)data["list"][i]["MissionTitle"];
				missionInfo.AchieveCount = data["list"][i]["AchieveCount"].AsInt;
				missionInfo.RewardType = (string)data["list"][i]["RewardType"];
				missionInfo.RewardCount = data["list"][i]["RewardCount"].AsInt;
				
				m_table.list.Add(missionInfo);
			}
			
			// Set only after the loop, so a parse exception partway through leaves the flag false
			// while list keeps the rows read so far.
			m_bLoad = true;
		}
		else
		{
			m_bLoad = false;
		}
	}
	#endregion
}
