// Plain stand-in for the Unity engine, written for this project: not Unity's code. Resources.Load gives
// a TextAsset from Resources/<path>.* in the output folder (null when that folder lacks it), a prefab
// from the host's prefab table, and a blank placeholder for anything else.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EngineHost;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void Reset() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            Object found;
            if (cache.TryGetValue(path, out found) && type.IsInstanceOfType(found)) return found;
            found = LoadText(path, type) ?? Driver.Prefab(path);
            if (found == null)
            {
                // A folder the output holds (Resources/Data) has all its assets: a missing one is null, as in Unity.
                if (type == typeof(TextAsset) || Directory.Exists(Path.GetDirectoryName(Path.Combine(AppContext.BaseDirectory, "Resources", path)))) return null;
                found = Driver.Placeholder(type, Path.GetFileName(path));
            }
            cache[path] = found;
            return found;
        }

        static Object LoadText(string path, Type type)
        {
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                return new TextAsset { bytes = File.ReadAllBytes(f), name = Path.GetFileName(path) };
            return null;
        }
    }
}
