using UnityEngine;
using System.IO;

/// <summary>
/// Reads and writes the small option files ("bgm", "se", "vibe", "push", "earthquake", "league") under
/// Application.persistentDataPath, as JsonSecurity does for its files.
/// </summary>
public class CsFileReadWrite : MonoBehaviour {

	public void writeStringToFile(string str, string filename) {
		string filePath = pathForDocumentsFile(filename);
		FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(file);
		sw.Write(str);
		sw.Close();
		file.Close();
	}

	public string readStringFromFile(string filename) {
		string filePath = pathForDocumentsFile(filename);
		FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read);
		StreamReader sr = new StreamReader(file);
		string str = sr.ReadToEnd();
		sr.Close();
		file.Close();
		return str;
	}

	public bool fileSubsist(string filename) {
		return File.Exists(pathForDocumentsFile(filename));
	}

	public string pathForDocumentsFile(string fileName) {
		return Path.Combine(Application.persistentDataPath, fileName);
	}
}
