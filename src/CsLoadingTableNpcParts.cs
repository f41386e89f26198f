/*
 * Loads NPC part data once in Awake from the Resources asset Data/NPCPart and groups it by NPC
 * number in dicTable. Each element of the JSON "dicTable" array holds a "list" of parts that
 * becomes one NpcPartsInfo list. GetListNpcPartsInfoByNpcNum then returns that list by key.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections.Generic;

public class NpcPartsInfo
{
	public int NPCNum			 { set; get; }
	public string PartType		 { set; get; }
    public string PartCode		 { set; get; }
    public int PartLevel		 { set; get; }
}

public class CsLoadingTableNpcParts : MonoBehaviour 
{
    public Dictionary<int, List<NpcPartsInfo>> dicTable { set; get; }

    private bool m_bLoad;
    [HideInInspector]
    public bool isLoad { get { return m_bLoad; } }

    private void Awake()
    {
        if (!m_bLoad) Load();
    }

    private void Load()
    {
        string strPath = "Data/NPCPart";

        UnityEngine.Object objFile = Resources.Load(strPath);
        if (objFile != null)
        {
            TextAsset txtAsset = (TextAsset)(objFile as TextAsset);
            JSONNode rootNode = JSON.Parse(txtAsset.text);

            dicTable = new System.Collections.Generic.Dictionary<int, List<NpcPartsInfo>>();

			// The key carries over between groups: it is the NPCNum of the group's last part, so
			// an empty group reuses the previous key (0 for the first) and Dictionary.Add then
			// throws on a repeated key.
			int iNpcNum = 0;
			for (int i = 0; i < rootNode["dicTable"].Count; ++i)
			{	
				System.Collections.Generic.List<NpcPartsInfo> NpcPartInfo = new List<NpcPartsInfo>();
				
				for (int j = 0; j < rootNode["dicTable"][i]["list"].Count; ++j)
				{
					NpcPartsInfo info	 = new NpcPartsInfo();
					
					info.NPCNum			= rootNode["dicTable"][i]["list"][j]["NPCNum"].AsInt;
					info.PartType		= (string)rootNode["dicTable"][i]["list"][j]["PartType"];
					info.PartCode		= (string)rootNode["dicTable"][i]["list"][j]["PartCode"];
					info.PartLevel		= rootNode["dicTable"][i]["list"][j]["PartLevel"].AsInt;

					iNpcNum = info.NPCNum;

					NpcPartInfo.Add(info);
				}
				
				dicTable.Add(iNpcNum, NpcPartInfo);
			}
            m_bLoad = true;
        }
        else
        {
            m_bLoad = false;
        }
    }
	
	/// <summary>
	/// npc Parts Number로 해당 NpcParts info리스트를 가져오기.
	/// </summary>
	/// <returns>
	/// The list npc parts info by npc number.
	/// </returns>
	/// <param name='_iNpcNum'>
	/// _i npc number.
	/// </param>
	public List<NpcPartsInfo> GetListNpcPartsInfoByNpcNum(int _iNpcNum )
	{	
		// The indexer throws KeyNotFoundException for an NPC number with no group, and dicTable is
		// still null if loading failed.
		return dicTable[ _iNpcNum ];
	}
}
