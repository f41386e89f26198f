/*
 * Loads the section table, where each row lists ten land names and ten positions. Start clears the
 * load flag and reads the Resources asset Data/sectiontable; Read is another source, using
 * StreamingAssets or, on Android, the APK assets. Every path ends in Parser, which decrypts the
 * text with AESHelper, parses the JSON array, sizes the parallel arrays of ClassSection through
 * Init and fills them row by row before setting the flag.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.IO;

/// <summary>
/// Column-per-field storage: entry i of each array belongs to row i, and count is the row count.
/// </summary>
public class ClassSection {
	public int count;
	public int[] index;
	public string[] one;
	public string[] two;
	public string[] three;
	public string[] four;
	public string[] five;
	public string[] six;
	public string[] seven;
	public string[] eight;
	public string[] nine;
	public string[] ten;
	public int[] pos_one;
	public int[] pos_two;
	public int[] pos_three;
	public int[] pos_four;
	public int[] pos_five;
	public int[] pos_six;
	public int[] pos_seven;
	public int[] pos_eight;
	public int[] pos_nine;
	public int[] pos_ten;
}

public class CsLoadingTableSection : MonoBehaviour {
	
	bool load;
	public ClassSection section = new ClassSection();
	
	// Use this for initialization
	void Start () {
		load = false;
		readStringFromFile( "sectiontable" );
	}
	
	public bool GetIsLoad()
	{
		return load;
	}
	
	public void readStringFromFile(string fileName)
	{
		string strPath = string.Format("Data/{0}", fileName);

		UnityEngine.Object objFile = Resources.Load(strPath);
		if (objFile != null)
		{
			TextAsset txtAsset = (TextAsset)(objFile as TextAsset);
			Parser( txtAsset.text );

		}
		else
		{
			// On a missing asset only the error is logged, so GetIsLoad stays false.
			Debug.LogError("Section Table Read Error!!! ");
		}
	}
	
	// iOS STEP1 경로 잡아주기 - 경로 얻어오기, 인스펙터에 적었다면 삭제해도됨
	public string pathForDocumentsFile(string fileName)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Cuts the last five characters and then the last path segment; /a/b/App.app/Data
			// becomes /a/b/App.app and then /a/b, giving /a/b/Documents/fileName.
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			path = path.Substring(0, path.LastIndexOf('/'));

			return Path.Combine(Path.Combine(path, "Documents"), fileName);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			string path = Application.persistentDataPath;
			// Uses the parent folder of persistentDataPath by dropping its last segment.
			path = path.Substring(0, path.LastIndexOf('/'));
			
			return Path.Combine (path, fileName);
		}
		else
		{
			
			string dataPath = Application.dataPath + "/Resources/Data/";
			// Strips the trailing slash, giving Assets/Resources/Data under the project's data
			// path.
			dataPath = dataPath.Substring(0, dataPath.LastIndexOf('/'));
			return Path.Combine(dataPath, fileName);
		}
	}

	public void Read()
	{
		string path = string.Empty;
		
		if(Application.platform == RuntimePlatform.Android) {
			path = "jar:file://" + Application.dataPath + "!/assets/sectiontable.json";
			// A jar URL is no file path: the asset inside the APK is read through WWW.
			WWW www = new WWW(path);
			// Busy-waits on the calling thread until the download completes, so the call blocks
			// rather than yielding a frame.
			while(!www.isDone) {}
			Parser(www.text);
			return;
		}
		else {
			path = Application.streamingAssetsPath + "/Table/sectiontable.json";
		}

		FileStream fs = new FileStream (path, FileMode.Open, FileAccess.Read);
		StreamReader sr = new StreamReader (fs);
		
		string jsonString = string.Empty;
		jsonString = sr.ReadToEnd();
		sr.Close();
		fs.Close();
		
		Parser( jsonString );
	}
	
	public void Parser(string jsonString)
	{
        // The source text is expected to be encrypted; the decrypted string must be a JSON array
        // of row objects.
        string str = AESHelper.decrypt(jsonString, DefineString.JSON_KEY);
        JSONNode rootNode = JSON.Parse(str);
		// Init replaces every array, so calling Parser again discards the previous rows instead of
		// appending.
		Init(rootNode.Count);
		
		for(int i = 0; i < rootNode.Count; i++)
		{
			section.index[i] = rootNode [i] ["index"].AsInt;
			// Each land_NN key maps to the array named for NN, so land_03 of row 2 goes to
			// three[2]; pos_NN does the same for the pos_ arrays.
			section.one[i] = (string)rootNode [i] ["land_01"];
			section.two[i] = (string)rootNode [i] ["land_02"];
			section.three[i] = (string)rootNode [i] ["land_03"];
			section.four[i] = (string)rootNode [i] ["land_04"];
			section.five[i] = (string)rootNode [i] ["land_05"];
			section.six[i] = (string)rootNode [i] ["land_06"];
			section.seven[i] = (string)rootNode [i] ["land_07"];
			section.eight[i] = (string)rootNode [i] ["land_08"];
			section.nine[i] = (string)rootNode [i] ["land_09"];
			section.ten[i] = (string)rootNode [i] ["land_10"];
			section.pos_one[i] = rootNode [i] ["pos_01"].AsInt;
			section.pos_two[i] = rootNode [i] ["pos_02"].AsInt;
			section.pos_three[i] = rootNode [i] ["pos_03"].AsInt;
			section.pos_four[i] = rootNode [i] ["pos_04"].AsInt;
			section.pos_five[i] = rootNode [i] ["pos_05"].AsInt;
			section.pos_six[i] = rootNode [i] ["pos_06"].AsInt;
			section.pos_seven[i] = rootNode [i] ["pos_07"].AsInt;
			section.pos_eight[i] = rootNode [i] ["pos_08"].AsInt;
			section.pos_nine[i] = rootNode [i] ["pos_09"].AsInt;
			section.pos_ten[i] = rootNode [i] ["pos_10"].AsInt;
		}
		
		load = true;

	}
	
	void Init(int num)
	{
		section.count = num;
		section.index = new int[num];
		section.one = new string[num];
		section.two = new string[num];
		section.three = new string[num];
		section.four = new string[num];
		section.five = new string[num];
		section.six = new string[num];
		section.seven = new string[num];
		section.eight = new string[num];
		section.nine = new string[num];
		section.ten = new string[num];
		section.pos_one = new int[num];
		section.pos_two = new int[num];
		section.pos_three = new int[num];
		section.pos_four = new int[num];
		section.pos_five = new int[num];
		section.pos_six = new int[num];
		section.pos_seven = new int[num];
		section.pos_eight = new int[num];
		section.pos_nine = new int[num];
		section.pos_ten = new int[num];
	}
}
