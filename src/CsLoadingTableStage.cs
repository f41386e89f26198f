/*
 * Loads the stage table, each row giving a stage's number, probability, goal score, start land,
 * backgrounds, section range and separate boss and fever settings. Start clears the load flag and
 * reads Resources Data/stagetable; Parser decrypts the text with AESHelper, parses the JSON array
 * and stores each column in a parallel array of ClassStage sized by InitStage. GetIsLoad turns
 * true only once Parser has filled every row.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.IO;

/// <summary>
/// Entry i of each array belongs to row i; the fiver_ arrays take the JSON fields named fever_, and
/// fiver_time is the only float column.
/// </summary>
public class ClassStage {
	public int count;
	public int[] index;
	public int[] stage_no;
	public int[] stage_probability;
	public int[] goal_score;
	public string[] start_land;
	public string[] bg1;
	public string[] bg2;
	public string[] bg3;
	public int[] section_start;
	public int[] section_end;
	public string[] boss_start_land;
	public int[] boss_section_start;
	public int[] boss_section_end;
	public string[] boss_bg1;
	public string[] boss_bg2;
	public string[] boss_bg3;
	public int[] boss_mon;
	public string[] fiver_start_land;
	public string[] fiver_bg1;
	public string[] fiver_bg2;
	public string[] fiver_bg3;
	public int[] fiver_mon;
	public float[] fiver_time;
}

public class CsLoadingTableStage : MonoBehaviour {
	
	bool load;
	public ClassStage stage = new ClassStage();
	
	// Use this for initialization
	void Start () {
		load = false;
		readStringFromFile( "stagetable" );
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
			// A missing asset only logs, leaving GetIsLoad false and the arrays null.
			Debug.LogError("Stage Table Read Error!!! ");
		}
	}
	
	// iOS STEP1 경로 잡아주기 - 경로 얻어오기, 인스펙터에 적었다면 삭제해도됨
	public string pathForDocumentsFile(string fileName)
	{
		// Always resolves under Assets/Resources/Data: the trailing slash is removed before
		// fileName is combined, so /P/Assets gives /P/Assets/Resources/Data/fileName.
		string dataPath = Application.dataPath + "/Resources/Data/";
		dataPath = dataPath.Substring(0, dataPath.LastIndexOf('/'));
		return Path.Combine(dataPath, fileName);
	}
	
	public void Parser(string jsonString)
	{
        string str = AESHelper.decrypt(jsonString, DefineString.JSON_KEY);
        JSONNode rootNode = JSON.Parse(str);
		// InitStage replaces all arrays, so reparsing discards earlier rows; a row count of zero
		// leaves empty arrays and still sets the flag.
		InitStage(rootNode.Count);
		
		for(int i = 0; i < rootNode.Count; i++)
		{
			// Rows keep the JSON array order, so index i here matches element i of the file.
			stage.index[i] = rootNode [i] ["index"].AsInt;
			stage.stage_no[i] = rootNode [i] ["stage_no"].AsInt;
			stage.stage_probability[i] = rootNode [i] ["stage_probability"].AsInt;
			stage.goal_score[i] = rootNode [i] ["goal_score"].AsInt;
			stage.start_land[i] = (string)rootNode [i] ["start_land"];
			stage.bg1[i] = (string)rootNode [i] ["bg1"];
			stage.bg2[i] = (string)rootNode [i] ["bg2"];
			stage.bg3[i] = (string)rootNode [i] ["bg3"];
			stage.section_start[i] = rootNode [i] ["section_start"].AsInt;
			stage.section_end[i] = rootNode [i] ["section_end"].AsInt;
			stage.boss_start_land[i] = (string)rootNode [i] ["boss_start_land"];
			stage.boss_section_start[i] = rootNode [i] ["boss_section_start"].AsInt;
			stage.boss_section_end[i] = rootNode [i] ["boss_section_end"].AsInt;
			stage.boss_bg1[i] = (string)rootNode [i] ["boss_bg1"];
			stage.boss_bg2[i] = (string)rootNode [i] ["boss_bg2"];
			stage.boss_bg3[i] = (string)rootNode [i] ["boss_bg3"];
			stage.boss_mon[i] = rootNode [i] ["boss_mon"].AsInt;
			// fever_land is the one fever field whose name differs from its array beyond the
			// prefix, landing in fiver_start_land.
			stage.fiver_start_land[i] = (string)rootNode [i] ["fever_land"];
			stage.fiver_bg1[i] = (string)rootNode [i] ["fever_bg1"];
			stage.fiver_bg2[i] = (string)rootNode [i] ["fever_bg2"];
			stage.fiver_bg3[i] = (string)rootNode [i] ["fever_bg3"];
			stage.fiver_mon[i] = rootNode [i] ["fever_mon"].AsInt;
			stage.fiver_time[i] = rootNode [i] ["fever_time"].AsFloat;
            
		}
		
		load = true;
		
	}
	
	void InitStage(int num)
	{
		stage.count = num;
		stage.index = new int[num];
		stage.stage_no = new int[num];
		stage.stage_probability = new int[num];
		stage.goal_score = new int[num];
		stage.start_land = new string[num];
		stage.bg1 = new string[num];
		stage.bg2 = new string[num];
		stage.bg3 = new string[num];
		stage.section_start = new int[num];
		stage.section_end = new int[num];
		stage.boss_start_land = new string[num];
		stage.boss_section_start = new int[num];
		stage.boss_section_end = new int[num];
		stage.boss_bg1 = new string[num];
		stage.boss_bg2 = new string[num];
		stage.boss_bg3 = new string[num];
		stage.boss_mon = new int[num];
		stage.fiver_start_land = new string[num];
		stage.fiver_bg1 = new string[num];
		stage.fiver_bg2 = new string[num];
		stage.fiver_bg3 = new string[num];
		stage.fiver_mon = new int[num];
		stage.fiver_time = new float[num];
	}
}
