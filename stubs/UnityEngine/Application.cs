// Plain stand-in for the Unity engine, written for this project: not Unity's code. Scenes come from the
// host's scene table (EngineHost.Driver.Scenes) at the end of the frame; paths lie under GAME_DATA_DIR;
// the platform is Android; OpenURL and Quit only write a line.
using System.Collections.Generic;
using System.IO;
using EngineHost;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath { get { return Dir("files"); } }
        public static string dataPath { get { return Dir("data"); } }
        public static string streamingAssetsPath { get { return Dir("data/StreamingAssets"); } }

        static string Dir(string sub)
        {
            string d = Path.Combine(Driver.DataDir, sub);
            Directory.CreateDirectory(d);
            return d;
        }

        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void LoadLevel(int index) { LoadLevel(new List<string>(Driver.Scenes.Keys)[index]); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            AsyncOperation op = new AsyncOperation();
            Engine.sceneOps.Add(op);
            return op;
        }

        public static void OpenURL(string url) { System.Console.WriteLine("Application.OpenURL: " + url); }

        public static void Quit() { System.Console.WriteLine("Application.Quit"); }
    }
}
