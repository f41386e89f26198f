/*
 * Loads the NPC table once in Awake from the Resources text asset Data/NPCInfo, turning each
 * element of its JSON "list" array into an NpcInfo, and lets callers find an entry by NpcNum.
 * isLoad turns true only when the asset was found and parsed.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections.Generic;


public class CsLoadingTableNpcInfo : MonoBehaviour 
{
	public List<NpcInfo> list    	 { set; get; }
	
	private bool m_bLoad;
	[HideInInspector]
	public bool isLoad { get { return m_bLoad; } }
	
	private void Awake()
	{
		if (!m_bLoad) Load();
	}
	
	private void Load()
	{
		string strPath = "Data/NPCInfo";
		
		UnityEngine.Object objFile = Resources.Load(strPath);
		if (objFile != null)
		{
			TextAsset txtAsset = (TextAsset)(objFile as TextAsset);
			JSONNode rootNode = JSON.Parse( txtAsset.text );
			
			// A missing asset skips this branch and leaves list null, so lookups need isLoad to be
			// true first.
			list = new List<NpcInfo>();
			
			NpcInfo info;
			for (int i = 0; i < rootNode["list"].Count; ++i)
			{
				info = new NpcInfo();
				
				info.ChaCode 	= (string)rootNode["list"][i]["ChaCode"];
				info.ChaName 	= (string)rootNode["list"][i]["ChaName"];
                info.ChaLevel 	= rootNode["list"][i]["ChaLevel"].AsInt;
				info.NpcNum 	= rootNode["list"][i]["NpcNum"].AsInt;

				list.Add(info);
			}
			
			m_bLoad = true;
		}
		else
		{
			m_bLoad = false;
		}
	}

    public NpcInfo GetNpcInfoByNpcNum(int _iNpcNum)
    {
        NpcInfo info = new NpcInfo();

        // Find returns the first entry whose NpcNum matches, or null, which is logged and then
        // returned to the caller.
        info = list.Find(rhs => rhs.NpcNum == _iNpcNum);
        if (info == null)
            Debug.LogError("Found Not Npc Info!!! NpcNum is === " + _iNpcNum);
        
        return info;
    }
}
