/*
 * Loads the monster table into ClassMob, one parallel array per column, so index i across all
 * arrays describes one monster. Start reads the Resources text asset Data/mobtable, and Read is a
 * second route that takes mobtable.json from the APK assets on Android or from
 * StreamingAssets/Table elsewhere. Both routes end in Parser, which passes the raw text through
 * AESHelper.decrypt with DefineString.JSON_KEY, sizes the arrays with Init and sets the load flag.
 */
using UnityEngine;
using SimpleJSON;

public class ClassMob {
	
	public int count;
	
	public string[] index;
	public int[] type;
	public float[] att;
	public float[] hp;
	public float[] speed;
	public int[] action_1st;
	public int[] action_2nd;
	
	/// <summary>
	/// drop_itemN, amountN and probabilityN hold drop slot N, the last read from the key
	/// "probabilityN(%)"; the drop_monster triple follows the same shape.
	/// </summary>
	public int[] drop_item1;
	public int[] amount1;
	public int[] probability1;
	public int[] drop_item2;
	public int[] amount2;
	public int[] probability2;
	public int[] drop_item3;
	public int[] amount3;
	public int[] probability3;
	public int[] drop_item4;
	public int[] amount4;
	public int[] probability4;
	public int[] drop_monster;
	public int[] drop_monster_amount;
	public int[] drop_monster_probability;
	
	public int[] reward_score;
	/// <summary>
	/// Filled from the JSON key "fever_point", not from a key matching this field name.
	/// </summary>
	public float[] fiver_point;
}

public class CsLoadingTableMob : MonoBehaviour {
	
	private bool load;
	
	public ClassMob monster = new ClassMob();
	
	void Start () {
		
		load = false;
		readStringFromFile("mobtable");
	}
	
	public bool GetIsLoad()
	{
		return load;
	}
	
	// 읽어오기.(텍스트수준에서)
	public void readStringFromFile(string fileName) 
	{
		
		
		// The Resources text still goes through Parser's decrypt step, so the asset must hold text
		// that AESHelper.decrypt accepts.
		string path = string.Format("Data/{0}", fileName);
		
		UnityEngine.Object loadObj = Resources.Load(path);
		if(loadObj != null)
		{
			TextAsset txtAsset = loadObj as TextAsset;
			
			Parser(txtAsset.text);
		}
		else
		{
			Debug.LogError("Mob Table Read Error!!! ");
		}
	}
	
	public string pathForDocumentsFile(string fileName)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On iOS the last five characters are cut from dataPath and then everything from the
			// last '/' on; for a dataPath of /a/b/Game.app/Data this gives /a/b/Game.app, then
			// /a/b, and the result is /a/b/Documents/fileName.
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));
			return System.IO.Path.Combine(System.IO.Path.Combine(path, "Documents"), fileName);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath;
			// The parent folder of persistentDataPath is used, so fileName lands beside that
			// folder, not inside it.
			path = path.Substring(0, path.LastIndexOf('/'));
			return System.IO.Path.Combine(path, fileName);
		}
		else
		{
			string path = Application.dataPath + "/Resources/Data/";
			// LastIndexOf finds the trailing slash just appended, so only that slash is removed
			// and the file goes in dataPath/Resources/Data.
			path = path.Substring(0, path.LastIndexOf('/'));
			return System.IO.Path.Combine(path, fileName);
		}
	}
	
	public void Read()
	{
		string filePath = string.Empty;
		
		if( Application.platform == RuntimePlatform.Android )
		{
			// The Android route reads from the assets root, without the Table folder used on other
			// platforms.
			filePath = "jar:file://" + Application.dataPath + "!/assets" + "/mobtable" + ".json";
			// A jar URL is no file path: the asset inside the APK is read through WWW.
			WWW www = new WWW(filePath);
			// Spins on the calling thread until the request completes, so the caller blocks for
			// the whole read.
			while(!www.isDone) {}
			Parser(www.text);
			return;
		}
		else
		{
			filePath = Application.streamingAssetsPath + "/Table/mobtable" + ".json";
		}

		// FileMode.Open throws if the file is absent; otherwise the whole file is read as one
		// string before parsing.
		System.IO.FileStream stream = new System.IO.FileStream(
	        filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		
	
		System.IO.StreamReader reader
			= new System.IO.StreamReader(stream);
		  
		string line = string.Empty;
			
		line = reader.ReadToEnd ();
		

		reader.Close();
		
		stream.Close();
		
		Parser(line);
	}
	
	// Parsing
	public void Parser(string jsonString)
	{
		// Init reallocates every array on each call, so a second parse replaces the previous table
		// instead of appending.
		JSONNode data = JSON.Parse(AESHelper.decrypt(jsonString, DefineString.JSON_KEY));
		
		Init(data.Count);
		
		for(int i=0; i<data.Count; i++)
		{
			monster.index[i] = (string)data[i]["index"];
			monster.type[i] = data[i]["type"].AsInt;
			monster.att[i] = data[i]["att"].AsFloat;
			// The hit point column is keyed "HP" in upper case.
			monster.hp[i] = data[i]["HP"].AsFloat;
			monster.speed[i] = data[i]["speed"].AsFloat;
			monster.action_1st[i] = data[i]["action_1st"].AsInt;
			monster.action_2nd[i] = data[i]["action_2nd"].AsInt;
			monster.drop_item1[i] = data[i]["drop_item1"].AsInt;
			monster.amount1[i] = data[i]["amount1"].AsInt;
			monster.probability1[i] = data[i]["probability1(%)"].AsInt;
			monster.drop_item2[i] = data[i]["drop_item2"].AsInt;
			monster.amount2[i] = data[i]["amount2"].AsInt;
			monster.probability2[i] = data[i]["probability2(%)"].AsInt;
			monster.drop_item3[i] = data[i]["drop_item3"].AsInt;
			monster.amount3[i] = data[i]["amount3"].AsInt;
			monster.probability3[i] = data[i]["probability3(%)"].AsInt;
			monster.drop_item4[i] = data[i]["drop_item4"].AsInt;
			monster.amount4[i] = data[i]["amount4"].AsInt;
			monster.probability4[i] = data[i]["probability4(%)"].AsInt;
			monster.drop_monster[i] = data[i]["drop_monster"].AsInt;
			monster.drop_monster_amount[i] = data[i]["drop_monster_amount"].AsInt;
			monster.drop_monster_probability[i] = data[i]["drop_monster_probability"].AsInt;
			
			monster.reward_score[i] = data[i]["reward_score"].AsInt;
			monster.fiver_point[i] = data[i]["fever_point"].AsFloat;
		}
		
		load = true;
	}
	
	// Initialize
	void Init(int num)
	{
		monster.count = num;
		
		monster.index = new string[num];
		monster.type = new int[num];
		monster.att = new float[num];
		monster.hp = new float[num];
		monster.speed = new float[num];
		monster.action_1st = new int[num];
		monster.action_2nd = new int[num];
		
		monster.drop_item1 = new int[num];
		monster.amount1 = new int[num];
		monster.probability1 = new int[num];
		monster.drop_item2 = new int[num];
		monster.amount2 = new int[num];
		monster.probability2 = new int[num];
		monster.drop_item3 = new int[num];
		monster.amount3 = new int[num];
		monster.probability3 = new int[num];
		monster.drop_item4 = new int[num];
		monster.amount4 = new int[num];
		monster.probability4 = new int[num];
		monster.drop_monster = new int[num];
		monster.drop_monster_amount = new int[num];
		monster.drop_monster_probability = new int[num];
		monster.reward_score = new int[num];
		monster.fiver_point = new float[num];
	}
}
