/*
 * Downloads one of four JSON tables from DefineString.URL_SERVER into shared static strings,
 * chosen by num from 0 to 3. Awake keeps this object alive across scene loads. A successful fetch
 * of table 3 also switches to the Lobby(Main) scene. On a network error the text popup on the
 * Crayg object is shown.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class CsIntro : MonoBehaviour {
	
	public static string stagetable = string.Empty;
	public static string sectiontable = string.Empty;
	public static string mobtable = string.Empty;
	public static string itemtable = string.Empty;
	
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
	}
	
	void Start () 
	{
	}
	
	IEnumerator Work(int num)
	{
		StringBuilder builder = new StringBuilder ();
		builder.Append (DefineString.URL_SERVER);
		
		string url = string.Empty;
		
		// Any num outside 0 to 3 leaves url empty, so only the base address is requested and a
		// successful reply is stored nowhere.
		switch (num) {
		case 0	: url = "JsonData/stagetable.json";
			break;
		case 1	: url = "JsonData/sectiontable.json";
			break;
		case 2	: url = "JsonData/mobtable.json";
			break;
		case 3	: url = "JsonData/itemtable.json";
			break;
		}

		builder.Append (url);
		
		WWW www = new WWW (builder.ToString());
		// Resumes once the download has finished, whether it succeeded or failed.
		yield return www;
		if(www.error == null){
			switch (num)
			{
			case 0	:stagetable = www.data; 
				yield return stagetable;
				break;
			case 1	: sectiontable = www.data;
				yield return sectiontable;
				break;
			case 2	: mobtable = www.data;
				yield return mobtable;
				break;
			case 3	: itemtable = www.data;
				yield return itemtable;
				Application.LoadLevel("Lobby(Main)");
				break;
			}
		}
		else{
			// On a failure the static string keeps its previous value and, as for every other
			// request, the popup asks to restart the game.
			Debug.Log("ERROR: " + www.error);
			GameObject.Find("Crayg").GetComponent<CsTextPopup>().Popup("通信故障。请重启游戏。", "CsGameQuitButton");
		}
	}
}
