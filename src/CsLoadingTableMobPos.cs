/*
 * Loads a table of rows, each with an index, fifty integer columns and twenty-five float columns,
 * into ClassMobPos, one parallel array per column, so position i in every array belongs to row i.
 * Start reads the Resources text asset Data/mobpostable, and Read offers a file route from the APK
 * assets on Android or from StreamingAssets/Table elsewhere. Either way the text reaches Parser,
 * which runs it through AESHelper.decrypt with DefineString.JSON_KEY, has Init size all arrays to
 * the element count and then copies 76 columns per row. GetIsLoad reports whether that parse has
 * finished.
 */
using UnityEngine;
using SimpleJSON;

public class ClassMobPos {
	
	/// <summary>
	/// Row count written by Init; every array in this class has this length once Init has run.
	/// </summary>
	public int count;
	
	/// <summary>
	/// Read from the JSON key "index"; the other columns are keyed by number, not by field name.
	/// </summary>
	public int[] index;
	/// <summary>
	/// one through twentyfive read the keys "1" to "25", so for example twelve holds key "12".
	/// </summary>
	public int[] one;
	public int[] two;
	public int[] three;
	public int[] four;
	public int[] five;
	public int[] six;
	public int[] seven;
	public int[] eight;
	public int[] nine;
	public int[] ten;
	public int[] eleven;
	public int[] twelve;
	public int[] thirteen;
	public int[] fourteen;
	public int[] fifteen;
	public int[] sixteen;
	public int[] seventeen;
	public int[] eighteen;
	public int[] nineteen;
	public int[] twenty;
	public int[] twentyone;
	public int[] twentytwo;
	public int[] twentythree;
	public int[] twentyfour;
	public int[] twentyfive;
	/// <summary>
	/// The a-suffixed fields read keys with an a after the number: onea reads "1a" and twentyfivea
	/// reads "25a".
	/// </summary>
	public int[] onea;
	public int[] twoa;
	public int[] threea;
	public int[] foura;
	public int[] fivea;
	public int[] sixa;
	public int[] sevena;
	public int[] eighta;
	public int[] ninea;
	public int[] tena;
	public int[] elevena;
	public int[] twelvea;
	public int[] thirteena;
	public int[] fourteena;
	public int[] fifteena;
	public int[] sixteena;
	public int[] seventeena;
	public int[] eighteena;
	public int[] nineteena;
	public int[] twentya;
	public int[] twentyonea;
	public int[] twentytwoa;
	public int[] twentythreea;
	public int[] twentyfoura;
	public int[] twentyfivea;
	/// <summary>
	/// Float columns keyed with a two-digit, zero-padded number: y_seven reads "y_07" and
	/// y_twentyfive reads "y_25".
	/// </summary>
	public float[] y_one;
	public float[] y_two;
	public float[] y_three;
	public float[] y_four;
	public float[] y_five;
	public float[] y_six;
	public float[] y_seven;
	public float[] y_eight;
	public float[] y_nine;
	public float[] y_ten;
	public float[] y_eleven;
	public float[] y_twelve;
	public float[] y_thirteen;
	public float[] y_fourteen;
	public float[] y_fifteen;
	public float[] y_sixteen;
	public float[] y_seventeen;
	public float[] y_eighteen;
	public float[] y_nineteen;
	public float[] y_twenty;
	public float[] y_twentyone;
	public float[] y_twentytwo;
	public float[] y_twentythree;
	public float[] y_twentyfour;
	public float[] y_twentyfive;
}

public class CsLoadingTableMobPos : MonoBehaviour {
	
	private bool load;
	
	public ClassMobPos mobpos = new ClassMobPos();
	
	void Start () {
		// Reset before reading so GetIsLoad is false until Parser has completed; Start comes after
		// the Awake calls, so tables loaded in Awake are ready first.
		load = false;
		readStringFromFile("mobpostable");
	}
	
	void Update () {
		
	}
	
	public bool GetIsLoad()
	{
		return load;
	}
	
	// 읽어오기.(텍스트수준에서)
	public void readStringFromFile(string fileName) 
	{
		// The asset text is handed to Parser unchanged, so it must already be in the form
		// AESHelper.decrypt expects.
		string path = string.Format("Data/{0}", fileName);
		
		UnityEngine.Object loadObj = Resources.Load(path);
		
		if(loadObj != null)
		{
			TextAsset txtAsset = loadObj as TextAsset;
			
			Parser(txtAsset.text);
		}
		else
		{
			// Nothing else happens on failure: load stays false and every array in mobpos stays
			// null, so readers must check GetIsLoad.
			Debug.LogError("Mob Pos Table Read Error!!! ");
		}
	}
	
	public string pathForDocumentsFile(string fileName)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Removes the last five characters of dataPath and then the last path segment; with
			// dataPath /x/y/Game.app/Data this yields /x/y/Game.app, then /x/y, so the file path
			// becomes /x/y/Documents/fileName.
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));
			return System.IO.Path.Combine(System.IO.Path.Combine(path, "Documents"), fileName);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath;
			// Drops the final segment of persistentDataPath, so the file sits in its parent
			// folder.
			path = path.Substring(0, path.LastIndexOf('/'));
			return System.IO.Path.Combine(path, fileName);
		}
		else
		{
			string path = Application.dataPath + "/Resources/Data/";
			// The string ends in '/', so LastIndexOf finds that final slash and only it is cut,
			// leaving dataPath/Resources/Data as the folder.
			path = path.Substring(0, path.LastIndexOf('/'));
			return System.IO.Path.Combine(path, fileName);
		}
	}
	
	public void Read()
	{
		string filePath = string.Empty;
		
		if( Application.platform == RuntimePlatform.Android )
		{
			// Unlike the other platforms, this URL points at the assets root with no Table folder.
			filePath = "jar:file://" + Application.dataPath + "!/assets" + "/mobpostable" + ".json";
			// A jar URL is no file path: the asset inside the APK is read through WWW.
			WWW www = new WWW(filePath);
			while(!www.isDone) {}
			Parser(www.text);
			return;
		}
		else
		{
			// Other platforms read from StreamingAssets/Table, with the same file name as on
			// Android.
			filePath = Application.streamingAssetsPath + "/Table/mobpostable" + ".json";
		}

		// Opening throws if the file does not exist, which stops Read before Parser runs.
		System.IO.FileStream stream = new System.IO.FileStream(
	        filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		
	
		System.IO.StreamReader reader
			= new System.IO.StreamReader(stream);
		  
		string line = string.Empty;
			
		// ReadToEnd takes the entire file as one string, since Parser needs the complete text
		// before decrypting it.
		line = reader.ReadToEnd ();
		

		reader.Close();
		
		stream.Close();
		
		Parser(line);
	}
	
	// Parsing
	public void Parser(string jsonString)
	{
		// The decrypted text is parsed as a top-level collection whose elements are read by
		// position i, one element per row.
		JSONNode data = JSON.Parse(AESHelper.decrypt(jsonString, DefineString.JSON_KEY));
		
		// Init replaces all 76 arrays on every call, so parsing again discards the previous rows
		// rather than adding to them.
		Init(data.Count);
		
		for(int i=0; i<data.Count; i++)
		{
			// Field names and JSON keys differ, so renaming a field here does not change which key
			// is read; adding a column needs the field, its allocation in Init and its line here.
			mobpos.index[i] = data[i]["index"].AsInt;
			mobpos.one[i] = data[i]["1"].AsInt;
			mobpos.two[i] = data[i]["2"].AsInt;
			mobpos.three[i] = data[i]["3"].AsInt;
			mobpos.four[i] = data[i]["4"].AsInt;
			mobpos.five[i] = data[i]["5"].AsInt;
			mobpos.six[i] = data[i]["6"].AsInt;
			mobpos.seven[i] = data[i]["7"].AsInt;
			mobpos.eight[i] = data[i]["8"].AsInt;
			mobpos.nine[i] = data[i]["9"].AsInt;
			mobpos.ten[i] = data[i]["10"].AsInt;
			mobpos.eleven[i] = data[i]["11"].AsInt;
			mobpos.twelve[i] = data[i]["12"].AsInt;
			mobpos.thirteen[i] = data[i]["13"].AsInt;
			mobpos.fourteen[i] = data[i]["14"].AsInt;
			mobpos.fifteen[i] = data[i]["15"].AsInt;
			mobpos.sixteen[i] = data[i]["16"].AsInt;
			mobpos.seventeen[i] = data[i]["17"].AsInt;
			mobpos.eighteen[i] = data[i]["18"].AsInt;
			mobpos.nineteen[i] = data[i]["19"].AsInt;
			mobpos.twenty[i] = data[i]["20"].AsInt;
			mobpos.twentyone[i] = data[i]["21"].AsInt;
			mobpos.twentytwo[i] = data[i]["22"].AsInt;
			mobpos.twentythree[i] = data[i]["23"].AsInt;
			mobpos.twentyfour[i] = data[i]["24"].AsInt;
			mobpos.twentyfive[i] = data[i]["25"].AsInt;
			mobpos.onea[i] = data[i]["1a"].AsInt;
			mobpos.twoa[i] = data[i]["2a"].AsInt;
			mobpos.threea[i] = data[i]["3a"].AsInt;
			mobpos.foura[i] = data[i]["4a"].AsInt;
			mobpos.fivea[i] = data[i]["5a"].AsInt;
			mobpos.sixa[i] = data[i]["6a"].AsInt;
			mobpos.sevena[i] = data[i]["7a"].AsInt;
			mobpos.eighta[i] = data[i]["8a"].AsInt;
			mobpos.ninea[i] = data[i]["9a"].AsInt;
			mobpos.tena[i] = data[i]["10a"].AsInt;
			mobpos.elevena[i] = data[i]["11a"].AsInt;
			mobpos.twelvea[i] = data[i]["12a"].AsInt;
			mobpos.thirteena[i] = data[i]["13a"].AsInt;
			mobpos.fourteena[i] = data[i]["14a"].AsInt;
			mobpos.fifteena[i] = data[i]["15a"].AsInt;
			mobpos.sixteena[i] = data[i]["16a"].AsInt;
			mobpos.seventeena[i] = data[i]["17a"].AsInt;
			mobpos.eighteena[i] = data[i]["18a"].AsInt;
			mobpos.nineteena[i] = data[i]["19a"].AsInt;
			mobpos.twentya[i] = data[i]["20a"].AsInt;
			mobpos.twentyonea[i] = data[i]["21a"].AsInt;
			mobpos.twentytwoa[i] = data[i]["22a"].AsInt;
			mobpos.twentythreea[i] = data[i]["23a"].AsInt;
			mobpos.twentyfoura[i] = data[i]["24a"].AsInt;
			mobpos.twentyfivea[i] = data[i]["25a"].AsInt;
			// The y columns are the only ones read with AsFloat.
			mobpos.y_one[i] = data[i]["y_01"].AsFloat;
			mobpos.y_two[i] = data[i]["y_02"].AsFloat;
			mobpos.y_three[i] = data[i]["y_03"].AsFloat;
			mobpos.y_four[i] = data[i]["y_04"].AsFloat;
			mobpos.y_five[i] = data[i]["y_05"].AsFloat;
			mobpos.y_six[i] = data[i]["y_06"].AsFloat;
			mobpos.y_seven[i] = data[i]["y_07"].AsFloat;
			mobpos.y_eight[i] = data[i]["y_08"].AsFloat;
			mobpos.y_nine[i] = data[i]["y_09"].AsFloat;
			mobpos.y_ten[i] = data[i]["y_10"].AsFloat;
			mobpos.y_eleven[i] = data[i]["y_11"].AsFloat;
			mobpos.y_twelve[i] = data[i]["y_12"].AsFloat;
			mobpos.y_thirteen[i] = data[i]["y_13"].AsFloat;
			mobpos.y_fourteen[i] = data[i]["y_14"].AsFloat;
			mobpos.y_fifteen[i] = data[i]["y_15"].AsFloat;
			mobpos.y_sixteen[i] = data[i]["y_16"].AsFloat;
			mobpos.y_seventeen[i] = data[i]["y_17"].AsFloat;
			mobpos.y_eighteen[i] = data[i]["y_18"].AsFloat;
			mobpos.y_nineteen[i] = data[i]["y_19"].AsFloat;
			mobpos.y_twenty[i] = data[i]["y_20"].AsFloat;
			mobpos.y_twentyone[i] = data[i]["y_21"].AsFloat;
			mobpos.y_twentytwo[i] = data[i]["y_22"].AsFloat;
			mobpos.y_twentythree[i] = data[i]["y_23"].AsFloat;
			mobpos.y_twentyfour[i] = data[i]["y_24"].AsFloat;
			mobpos.y_twentyfive[i] = data[i]["y_25"].AsFloat;
		}
		
		// Set only after every row is copied, so a parse that throws partway leaves load false.
		load = true;
	}
	
	// Initialize
	void Init(int num)
	{
		// Each array gets the same length num, keeping the columns aligned by row.
		mobpos.count = num;
		
		mobpos.index = new int[num];
		mobpos.one = new int[num];
		mobpos.two = new int[num];
		mobpos.three = new int[num];
		mobpos.four = new int[num];
		mobpos.five = new int[num];
		mobpos.six = new int[num];
		mobpos.seven = new int[num];
		mobpos.eight = new int[num];
		mobpos.nine = new int[num];
		mobpos.ten = new int[num];
		mobpos.eleven = new int[num];
		mobpos.twelve = new int[num];
		mobpos.thirteen = new int[num];
		mobpos.fourteen = new int[num];
		mobpos.fifteen = new int[num];
		mobpos.sixteen = new int[num];
		mobpos.seventeen = new int[num];
		mobpos.eighteen = new int[num];
		mobpos.nineteen = new int[num];
		mobpos.twenty = new int[num];
		mobpos.twentyone = new int[num];
		mobpos.twentytwo = new int[num];
		mobpos.twentythree = new int[num];
		mobpos.twentyfour = new int[num];
		mobpos.twentyfive = new int[num];
		mobpos.onea = new int[num];
		mobpos.twoa = new int[num];
		mobpos.threea = new int[num];
		mobpos.foura = new int[num];
		mobpos.fivea = new int[num];
		mobpos.sixa = new int[num];
		mobpos.sevena = new int[num];
		mobpos.eighta = new int[num];
		mobpos.ninea = new int[num];
		mobpos.tena = new int[num];
		mobpos.elevena = new int[num];
		mobpos.twelvea = new int[num];
		mobpos.thirteena = new int[num];
		mobpos.fourteena = new int[num];
		mobpos.fifteena = new int[num];
		mobpos.sixteena = new int[num];
		mobpos.seventeena = new int[num];
		mobpos.eighteena = new int[num];
		mobpos.nineteena = new int[num];
		mobpos.twentya = new int[num];
		mobpos.twentyonea = new int[num];
		mobpos.twentytwoa = new int[num];
		mobpos.twentythreea = new int[num];
		mobpos.twentyfoura = new int[num];
		mobpos.twentyfivea = new int[num];
		mobpos.y_one = new float[num];
		mobpos.y_two = new float[num];
		mobpos.y_three = new float[num];
		mobpos.y_four = new float[num];
		mobpos.y_five = new float[num];
		mobpos.y_six = new float[num];
		mobpos.y_seven = new float[num];
		mobpos.y_eight = new float[num];
		mobpos.y_nine = new float[num];
		mobpos.y_ten = new float[num];
		mobpos.y_eleven = new float[num];
		mobpos.y_twelve = new float[num];
		mobpos.y_thirteen = new float[num];
		mobpos.y_fourteen = new float[num];
		mobpos.y_fifteen = new float[num];
		mobpos.y_sixteen = new float[num];
		mobpos.y_seventeen = new float[num];
		mobpos.y_eighteen = new float[num];
		mobpos.y_nineteen = new float[num];
		mobpos.y_twenty = new float[num];
		mobpos.y_twentyone = new float[num];
		mobpos.y_twentytwo = new float[num];
		mobpos.y_twentythree = new float[num];
		mobpos.y_twentyfour = new float[num];
		mobpos.y_twentyfive = new float[num];
	}
}
