// Plain stand-in for the Unity engine, written for this project: not Unity's code. PlayerPrefs kept in
// one file, prefs.txt, under GAME_DATA_DIR; written on every change.
using System.Collections.Generic;
using System.IO;
using EngineHost;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values()
        {
            string file = Path.Combine(Driver.DataDir, "prefs.txt");
            if (values != null && loadedFrom == file) return values;
            values = new Dictionary<string, string>();
            loadedFrom = file;
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                }
            return values;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            System.Text.StringBuilder b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char n = s[++i];
                b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return b.ToString();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in Values()) lines.Add(Escape(p.Key) + "\t" + Escape(p.Value));
            Directory.CreateDirectory(Driver.DataDir);
            File.WriteAllLines(loadedFrom, lines);
        }

        /// <summary>
        /// Each change rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quitting.
        /// </summary>
        static void Set(string key, string value) { Values()[key] = value; Save(); }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Values().TryGetValue(key, out v) ? v : defaultValue; }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values().Remove(key)) Save(); }
    }
}
