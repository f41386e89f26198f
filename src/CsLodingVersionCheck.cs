/*
 * Reads a version file named by the caller from the path CsUtil builds, decrypts it, and keeps
 * both the version string and a digits-only integer form. Start only resets the flag;
 * readStringFromFile sets it true whether or not the file exists.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.IO;
using System.Text;

public class CsLodingVersionCheck : MonoBehaviour {

    bool load;
    const string m_strVersionJson = "versiontable.json";

    [HideInInspector]
    public string Version;

    [HideInInspector]
    public int m_iVersion;

	// Use this for initialization
	void Start () {
        load = false;

	}

    public bool GetIsLoad()
    {
        return load;
    }

    public void readStringFromFile(string fileName)
    {
        string path = CsUtil.pathForDocumentsFile(fileName);
        if (File.Exists(path))
        {
            FileStream fs;
            StreamReader sr;

            fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            sr = new StreamReader(fs);

            string jsonString = sr.ReadToEnd();

            jsonString = AESHelper.decrypt(jsonString, DefineString.JSON_KEY);

            JSONNode rootNode = JSON.Parse(jsonString);

            Version = (string)rootNode["Version"];
            Debug.Log("Version = " + Version);
            string[] strTemp = Version.Split('.');
            StringBuilder sbVersion = new StringBuilder();
            for (int j = 0; j < strTemp.Length; ++j) // 버전에 있는 . 떼고 int화 시키기
            {
                if (string.IsNullOrEmpty(strTemp[j]))
                    continue;
                sbVersion.Append(strTemp[j]);
            }

            // Segments are joined without dots, so 1.2.3 gives 123 and 1..2 gives 12; int.Parse
            // throws if any segment holds a non-digit.
            m_iVersion = int.Parse(sbVersion.ToString());

            sr.Close();
            fs.Close();
        }

        load = true;
    }
}
