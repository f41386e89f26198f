/*
 * Holds the part item table, keyed by character code, where each key maps to a list of PartItem
 * records with stats, limits and prices. Awake calls Load once, which reads the Resources text
 * asset Data/PartItemTable, walks the "dicPartItemTable" children by position and rebuilds
 * m_table. GetPartInfo then looks up a character code and searches its list by part code. Save
 * builds a small sample table and writes it through JsonFx in the same shape that Load reads.
 */
using UnityEngine;
using SimpleJSON;
using JsonFx;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;


/// <summary>
/// One part row; Load fills every property from the JSON field of the same name, strings by cast
/// and numbers through AsInt.
/// </summary>
public class PartItem
{
    public string CharacterCode    { set; get; }

    public string PartCode		 { set; get; }
    public string PartType		 { set; get; }
    public string PartName { set; get; }
    public int AttackPower		 { set; get; }
    public int HP				 { set; get; }
    public int Quick			 { set; get; }
    public int Critical			 { set; get; }
    public int BonusGold	     { set; get; }
    public int BonusScore		 { set; get; }
    public int SpecailAbility1   { set; get; }
    public int SpecailAbility2   { set; get; }
    public int AttackPowerBonus  { set; get; }
    public int LevelLimit      { set; get; }
    public int MaxLevel          { set; get; }
    public int UseCountLimit     { set; get; }
    public int ActionType { set; get; }
    public int Grade { set; get; }
    public int IsSale { set; get; }
    public int IsGive { set; get; }
    public string Purchasetype { set; get; }
    public int MoneyPointPrice { set; get; }
    public int GoldPrice { set; get; }
}

/// <summary>
/// Wrapper so the serialized table nests each character's parts under a "ListPartItem" array.
/// </summary>
public class PartItemList
{
	public List<PartItem> ListPartItem	 { set; get; }
}

/// <summary>
/// Root object whose "dicPartItemTable" member Save writes and Load reads.
/// </summary>
public class PartItemTable
{
	public Dictionary<string, PartItemList> dicPartItemTable { set; get; }
}
public class CsLoadingTablePart : MonoBehaviour 
{
	private bool m_bLoad;
	/// <summary>
	/// Created with the component, so PartTable is never null, though its dictionary stays null
	/// until Load or Save assigns it.
	/// </summary>
	private PartItemTable m_table = new PartItemTable();
    public PartItemTable PartTable {
        get { return m_table; }
    }

    [HideInInspector]
    public bool isLoad { get { return m_bLoad; }}
	
	private void Awake()
	{
		if (!m_bLoad) Load();
	}

    void Save()
    {
        // Sample data: one item added twice to one list, with that list stored under both A000 and
        // B000.
        PartItem info = new PartItem();
        info.AttackPower = 22;
        info.CharacterCode = "A000";
        info.PartCode = "AAA10";
        info.PartType = "A";

        PartItemList list = new PartItemList();
        list.ListPartItem = new List<PartItem>();
        list.ListPartItem.Add(info);
        list.ListPartItem.Add(info);


        m_table.dicPartItemTable = new Dictionary<string, PartItemList>();
        m_table.dicPartItemTable.Add(info.CharacterCode, list);
        m_table.dicPartItemTable.Add("B000", list);

        string dataPath = Application.dataPath + "/Resources/Data/";
        // LastIndexOf finds the trailing slash, so this only strips it; with dataPath /P/Assets
        // the file becomes /P/Assets/Resources/Data/PartItemTable.json.
        dataPath = dataPath.Substring(0, dataPath.LastIndexOf('/'));
        string filePath = Path.Combine(dataPath, "PartItemTable.json");

        var output = new StreamWriter(filePath);
        var builder = new System.Text.StringBuilder();
        var writerSettings = new
        JsonWriterSettings();
        writerSettings.PrettyPrint = true;
        // JsonWriter serializes the public properties of m_table into builder with indentation,
        // and the whole string is then written out and the stream closed.
        var writer = new JsonWriter(builder, writerSettings);
        writer.Write(m_table);
        output.Write(builder.ToString());
        output.Close();
    }
	
	private void Load()
	{
		// Resources paths omit the extension, so this resolves to the PartItemTable asset under a
		// Resources/Data folder.
		string strPath = "Data/PartItemTable";
		
		UnityEngine.Object objFile = Resources.Load(strPath);
		if (objFile != null)
		{
			TextAsset txtAsset = (TextAsset)(objFile as TextAsset);
			string strJson = txtAsset.text;
			
			JSONNode rootNode = JSON.Parse( strJson );
			
			// JSON 파일에서 딕셔너리 클래스로.
			m_table.dicPartItemTable = new Dictionary<string, PartItemList>();
			
			// Integer indexing on the JSON object walks its children in order, ignoring their
			// keys; the dictionary key is instead the CharacterCode of the last item in each
			// child, carried over to the next child if its list is empty.
			string strChaCode = string.Empty;
			for (int i=0; i < rootNode["dicPartItemTable"].Count; ++i)
			{	
				PartItemList templist = new PartItemList();
				templist.ListPartItem = new List<PartItem>();
				
				for (int j=0; j < rootNode["dicPartItemTable"][i]["ListPartItem"].Count; ++j)
				{
					PartItem info	 = new PartItem();
					
					info.CharacterCode = (string)rootNode["dicPartItemTable"][i]["ListPartItem"][j]["CharacterCode"];

                    info.PartCode = (string)rootNode["dicPartItemTable"][i]["ListPartItem"][j]["PartCode"];
                    info.PartType = (string)rootNode["dicPartItemTable"][i]["ListPartItem"][j]["PartType"];
                    info.PartName = (string)rootNode["dicPartItemTable"][i]["ListPartItem"][j]["PartName"];
                    info.AttackPower = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["AttackPower"].AsInt;
                    info.HP = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["HP"].AsInt;
                    info.Quick = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["Quick"].AsInt;
                    info.Critical = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["Critical"].AsInt;
                    info.BonusGold = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["BonusGold"].AsInt;
                    info.BonusScore = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["BonusScore"].AsInt;
                    info.SpecailAbility1 = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["SpecailAbility1"].AsInt;
                    info.SpecailAbility2 = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["SpecailAbility2"].AsInt;
                    info.AttackPowerBonus = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["AttackPowerBonus"].AsInt;
                    info.LevelLimit = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["LevelLimit"].AsInt;
                    info.MaxLevel = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["MaxLevel"].AsInt;
                    info.UseCountLimit = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["UseCountLimit"].AsInt;
                    info.ActionType = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["ActionType"].AsInt;

                    info.Grade = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["Grade"].AsInt;
                    info.IsSale = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["IsSale"].AsInt;
                    info.IsGive = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["IsGive"].AsInt;
                    info.Purchasetype = (string)rootNode["dicPartItemTable"][i]["ListPartItem"][j]["Purchasetype"];
                    info.MoneyPointPrice = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["MoneyPointPrice"].AsInt;
                    info.GoldPrice = rootNode["dicPartItemTable"][i]["ListPartItem"][j]["GoldPrice"].AsInt;

					strChaCode = info.CharacterCode;
					
					templist.ListPartItem.Add(info);	
				}
				
				// Dictionary.Add throws ArgumentException when two children end on the same
				// character code.
				m_table.dicPartItemTable.Add(strChaCode, templist);
			}
			m_bLoad = true;
		}
		else
		{
			m_bLoad = false;
		}
	}
	
	public PartItem GetPartInfo(string _strChaCode ,string _strPartCode)
	{
		// The indexer throws KeyNotFoundException for an unknown character code.
		PartItemList list = PartTable.dicPartItemTable[_strChaCode];
		PartItem info = new PartItem();
		
		// Find returns the first item whose PartCode equals the argument by ordinal,
		// case-sensitive comparison, or null when none does.
		info = list.ListPartItem.Find(rhs => rhs.PartCode.Equals(_strPartCode));
			
		return info;
	}
} // end class CsLoadingTablePart
