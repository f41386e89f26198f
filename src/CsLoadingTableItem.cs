/*
 * Loads the item table from the Resources text asset Data/itemtable in Start and stores it column
 * by column in a ClassItem. Parser sizes every array to the number of top-level JSON elements
 * through Init, then fills position i of each array from element i, so one index read across all
 * arrays gives one item. GetIsLoad turns true only after that parse finishes.
 */
using UnityEngine;
using SimpleJSON;

public class ClassItem {
	
	/// <summary>
	/// Number of rows; after Init every array below has exactly this length.
	/// </summary>
	public int count;
	
	public int[] index;
	public string[] item_name;
	public int[] times_limit;
	public int[] type;
	public int[] function;
	public int[] get_gold;
	public int[] att_add;
	public int[] hp_recovery;
	public int[] exp_add;
	public int[] garnet_cost;
	public int[] gold_cost;
	public string[] tooltip;
}

public class CsLoadingTableItem : MonoBehaviour {
	
	private bool load;
	
	public ClassItem item = new ClassItem();
	
	void Start () {
		// Start runs after the Awake calls in the scene, so this table becomes ready later than
		// the tables loaded in Awake.
		load = false;
		readStringFromFile("itemtable");
	}
	
	public bool GetIsLoad()
	{
		return load;
	}
	
	// 읽어오기.(텍스트수준에서)
	public void readStringFromFile(string fileName) 
	{
		
		string path = string.Format("Data/{0}", fileName);
		
		UnityEngine.Object loadObj = Resources.Load(path);
		if(loadObj != null)
		{
			TextAsset txtAsset = loadObj as TextAsset;
			
			Parser(txtAsset.text);
		}
		else
		{
			// On a missing asset only the error is logged: the flag stays false and the arrays
			// stay null.
			Debug.LogError("Item Table Read Error!!! ");
		}
	}
	
	// Parsing
	public void Parser(string jsonString)
	{
		JSONNode data = JSON.Parse(jsonString);
		
		Init(data.Count);
		
		for(int i=0; i<data.Count; i++)
		{
			item.index[i] = data[i]["index"].AsInt;
			item.item_name[i] = (string)data[i]["item_name"];
			item.times_limit[i] = data[i]["times_limit"].AsInt;
			item.type[i] = data[i]["type"].AsInt;
			item.function[i] = data[i]["function"].AsInt;
			item.get_gold[i] = data[i]["get_gold"].AsInt;
			item.att_add[i] = data[i]["att_add"].AsInt;
			item.hp_recovery[i] = data[i]["hp_recovery"].AsInt;
			item.exp_add[i] = data[i]["exp_add"].AsInt;
			item.garnet_cost[i] = data[i]["garnet_cost"].AsInt;
			item.gold_cost[i] = data[i]["gold_cost"].AsInt;
			item.tooltip[i] = (string)data[i]["tooltip"];
		}
		
		load = true;
	}
	
	// Initialize
	void Init(int num)
	{
		item.count = num;
		
		item.index = new int[num];
		item.item_name = new string[num];
		item.times_limit = new int[num];
		item.type = new int[num];
		item.function = new int[num];
		item.get_gold = new int[num];
		item.att_add = new int[num];
		item.hp_recovery = new int[num];
		item.exp_add = new int[num];
		item.garnet_cost = new int[num];
		item.gold_cost = new int[num];
		item.tooltip = new string[num];
	}
}
