/*
 * Holds per-level stat gains and upgrade prices for parts, keyed by part code with one
 * PartLevelInfo per level. Awake calls Load once to read Resources Data/PartLevelTable into
 * m_table; GetPartLevelInfo then picks a part's list and finds the row for a given level. Save
 * writes a small sample table in the shape Load expects.
 */
using UnityEngine;
using SimpleJSON;
using JsonFx;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class PartLevelInfo
{
    public string PartCode		 { set; get; }
    public int PartLevel		 { set; get; }
    public int LevelAttackPower		 { set; get; }
    public int LevelHP				 { set; get; }
    public int LevelQuick			 { set; get; }
    public int LevelCritical			 { set; get; }
    public int LevelBonusGold	     { set; get; }
    public int LevelBonusScore		 { set; get; }
    public int GoldPrice         { set; get; }
}

public class PartLevelList
{
	public List<PartLevelInfo> list	 { set; get; }
}

public class PartLevelTable
{
    public Dictionary<string, PartLevelList> dicTable { set; get; }
}
public class CsLoadingTablePartLevel : MonoBehaviour 
{
	private bool m_bLoad;
	/// <summary>
	/// Created with the component; its dictionary stays null until Load or Save assigns it, and
	/// isLoad is true only after a successful load.
	/// </summary>
	private PartLevelTable m_table = new PartLevelTable();
    public PartLevelTable PartTable
    {
        get { return m_table; }
    }

    [HideInInspector]
    public bool isLoad { get { return m_bLoad; } }
	
	private void Awake()
	{
		if (!m_bLoad) Load();
	}

    void Start()
    {
    }

    void Save()
    {
        PartLevelInfo info = new PartLevelInfo();
        // Sample data: one row added twice, with the same list stored under AAA10 and AAA20; the
        // file lands in Assets/Resources/Data as PartLevelTable.json.
        info.PartCode = "AAA10";
        
        PartLevelList list = new PartLevelList();
        list.list = new List<PartLevelInfo>();
        list.list.Add(info);
        list.list.Add(info);
        
        
        m_table.dicTable = new Dictionary<string, PartLevelList>();
        m_table.dicTable.Add(info.PartCode, list);
        m_table.dicTable.Add("AAA20", list);

        string dataPath = Application.dataPath + "/Resources/Data/";
        dataPath = dataPath.Substring(0, dataPath.LastIndexOf('/'));
        string filePath = Path.Combine(dataPath, "PartLevelTable.json");

        var output = new StreamWriter(filePath);
        var builder = new System.Text.StringBuilder();
        var writerSettings = new
        JsonWriterSettings();
        writerSettings.PrettyPrint = true;
        var writer = new JsonWriter(builder, writerSettings);
        writer.Write(m_table);
        output.Write(builder.ToString());
        output.Close();
    }
	
	private void Load()
	{
		string strPath = "Data/PartLevelTable";
		
		UnityEngine.Object objFile = Resources.Load(strPath);
		if (objFile != null)
		{
			TextAsset txtAsset = (TextAsset)(objFile as TextAsset);
			string strJson = txtAsset.text;
			
			JSONNode rootNode = JSON.Parse( strJson );
			
			// JSON 파일에서 딕셔너리 클래스로.
			m_table.dicTable = new Dictionary<string, PartLevelList>();
			
			// The key of each child is the PartCode of its last row and carries over to the next
			// child if that one has no rows; a repeated key makes Dictionary.Add throw.
			string strKey = string.Empty;
			for (int i=0; i < rootNode["dicTable"].Count; ++i)
			{	
				PartLevelList templist = new PartLevelList();
				templist.list = new List<PartLevelInfo>();
				
				for (int j=0; j < rootNode["dicTable"][i]["list"].Count; ++j)
				{
					PartLevelInfo info	 = new PartLevelInfo();
					
					// Rows keep their file order, so levels stay in whatever order the JSON lists
					// them.
					info.PartCode = (string)rootNode["dicTable"][i]["list"][j]["PartCode"];
					info.PartLevel = rootNode["dicTable"][i]["list"][j]["PartLevel"].AsInt;
                    info.LevelAttackPower = rootNode["dicTable"][i]["list"][j]["LevelAttackPower"].AsInt;
					info.LevelHP = rootNode["dicTable"][i]["list"][j]["LevelHP"].AsInt;
					info.LevelQuick = rootNode["dicTable"][i]["list"][j]["LevelQuick"].AsInt;
					info.LevelCritical = rootNode["dicTable"][i]["list"][j]["LevelCritical"].AsInt;
					info.LevelBonusGold = rootNode["dicTable"][i]["list"][j]["LevelBonusGold"].AsInt;
                    info.LevelBonusScore = rootNode["dicTable"][i]["list"][j]["LevelBonusScore"].AsInt;
                    info.GoldPrice = rootNode["dicTable"][i]["list"][j]["GoldPrice"].AsInt;

					strKey = info.PartCode;
					
					templist.list.Add(info);	
				}
				
				m_table.dicTable.Add(strKey, templist);
			}
			m_bLoad = true;
		}
		else
		{
			m_bLoad = false;
		}
	}

    public PartLevelInfo GetPartLevelInfo(string _strPartCode, int _iLevel)
    {
        // Throws KeyNotFoundException for an unknown part code; a known code with no row at the
        // requested level logs both arguments and returns null.
        PartLevelList list = m_table.dicTable[_strPartCode];
        PartLevelInfo info = new PartLevelInfo();

        // For level 3, Find returns the first row whose PartLevel is 3, so duplicate levels
        // resolve to the earlier row.
        info = list.list.Find(rhs => rhs.PartLevel == _iLevel);
        if (info == null)
        {
            Debug.LogError("info is null!! _strPartCode === " + _strPartCode);
            Debug.LogError("info is null!! _iLevel === " + _iLevel);
        }

		return info;
	}
} // end class 
