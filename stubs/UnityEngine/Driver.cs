// The host's driver for the engine stand-in, written for this project (not a Unity API): the scene and
// prefab tables, loading a scene, stepping frames, delivering messages, and the device switches that
// only a test may set.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EngineHost
{
    /// <summary>Marks NGUI and tk2d stand-in components: a lenient object asked for one gets it added.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class StandInAttribute : Attribute { }

    /// <summary>Device answers. PayAnswer is null (unpaid: "FAIL") unless a test sets it. Paid: the payment ids a test has
    /// paid; the in-process game server credits each once. Nothing else fills it.</summary>
    public static class Device
    {
        public static string PayAnswer;
        public static readonly HashSet<string> Paid = new HashSet<string>();
    }

    public static class Driver
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> builtPrefabs = new Dictionary<string, GameObject>();
        static string guiLabel, guiText;
        static bool guiArmed;

        public static string DataDir
        {
            get
            {
                string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-standin");
                return d;
            }
        }

        /// <summary>Drops every object and the time, as a new start of the program does.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Resources.Reset();
            builtPrefabs.Clear();
            Device.PayAnswer = null;
            guiLabel = guiText = null;
            guiArmed = false;
        }

        public static void LoadScene(string name) { Engine.LoadScene(name); }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(); }

        public static void Wait(float seconds) { Step(Math.Max(1, (int)Math.Round(seconds / Time.FrameLength))); }

        internal static GameObject Prefab(string path)
        {
            GameObject go;
            if (builtPrefabs.TryGetValue(path, out go)) return go;
            Func<GameObject> build;
            if (!Prefabs.TryGetValue(path, out build)) return null;
            Engine.BuildTable(() => go = build(), true);
            builtPrefabs[path] = go;
            return go;
        }

        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return Engine.Placeholder(name, null, true).gameObject;
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        /// <summary>An object by path ("a/b/c"), active ones first; inactive ones too, as a tester sees the scene.</summary>
        public static GameObject Find(string path)
        {
            GameObject found = GameObject.Find(path);
            if (found != null) return found;
            string[] parts = path.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.Live())
            {
                if (go.name != parts[0] || go.transform.parent != null) continue;
                Transform t = go.transform;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.FindExisting(parts[i]);
                if (t != null) return t.gameObject;
            }
            foreach (GameObject go in Engine.Live())
                if (go.name == parts[parts.Length - 1] && PathOf(go).EndsWith(path.TrimStart('/'))) return go;
            return null;
        }

        public static string PathOf(GameObject go)
        {
            string p = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
            return p;
        }

        public static GameObject[] Objects() { return Engine.Live(); }

        /// <summary>Delivers a message as a scene's wiring, the input or the phone would, after the pending Starts: to one component when named; an IEnumerator method is started as a coroutine.</summary>
        public static bool Send(GameObject go, string method, object arg, string component = null)
        {
            Engine.StartPending();
            return Engine.Send(go, method, arg, component);
        }

        /// <summary>Runs a plugin's answer at the next frame, as the phone's callbacks arrive (UnitySendMessage).</summary>
        public static void Later(Action a) { Engine.Later(a); }

        /// <summary>In the next OnGUI pass the button labelled label is pressed and text fields give text.</summary>
        public static void Gui(string label, string text)
        {
            guiLabel = label;
            guiText = text;
            guiArmed = true;
        }

        internal static bool GuiPressed(string label) { return guiArmed && Engine.inGui && label == guiLabel; }
        internal static string GuiText(string current) { return guiArmed && Engine.inGui && guiText != null ? guiText : current; }
        internal static void GuiPassDone() { if (guiArmed) { guiArmed = false; guiLabel = guiText = null; } }
    }
}
