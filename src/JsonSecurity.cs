/*
 * Immediate-mode GUI tool: a text box holds plain text, one button encrypts it with AESHelper
 * under DefineString.JSON_KEY and writes it to a file, and another reads a file and decrypts it
 * back into the box. Files sit in the folder above Application.dataPath.
 */
using UnityEngine;
using System.IO;
public class JsonSecurity : MonoBehaviour {
	public string convertJsonName, jsonFileName;
	private string text = string.Empty;
	private string convertText = string.Empty;

	void OnGUI() {
		if(GUILayout.Button("Conver Text")) {
			convertText = AESHelper.encrypt(text, DefineString.JSON_KEY);
			// ".json" is appended to convertJsonName here, while reading uses jsonFileName as
			// given, extension included.
			writeStringToFile(convertText, convertJsonName + ".json");
		}

		if(GUILayout.Button("Read Text")) {
			readFileToString(jsonFileName);
		}

		if(GUILayout.Button("Clear"))
			text = string.Empty;

		text = GUI.TextField(new Rect(0, 70, 500, 300), text);
	}

	public void readFileToString(string filename) {
		string filePath = pathForDocumentsFile(filename);
		FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
		StreamReader sr = new StreamReader(file);
		text = sr.ReadToEnd();
		text = AESHelper.decrypt(text);
		sr.Close();
		file.Close();
	}

	public void writeStringToFile(string str, string filename) {
		string filePath = pathForDocumentsFile(filename);
		FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(file);
		sw.Write(str);
		sw.Close();
		file.Close();
	}

	/// <summary>
	/// Drops the last segment of Application.dataPath: "/Proj/Assets" with "data.json" becomes
	/// "/Proj/data.json".
	/// </summary>
	public string pathForDocumentsFile(string fileName) {
		string path = Application.dataPath;
		Debug.Log(path + fileName);
		path = path.Substring(0, path.LastIndexOf('/'));

		return Path.Combine(path, fileName);
	}
}
