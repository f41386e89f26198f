// The host's commands, as Unity would deliver them: click, press/release [X Y] (the touch's screen position), type, send, trigger, gui, pause, resume,
// wait, show, quit, and load SCENE (opens a scene of the host's table as the editor would, e.g. the
// table tool's). Paths name objects as "Root/Child/...".
using System;
using System.Collections.Generic;
using System.IO;
using EngineHost;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Turns one command line at a time into calls on the host's Driver, and writes every report
    /// and screen listing to one writer. Start must run before the first Run so that the scene
    /// table exists and a scene is loaded.
    /// </summary>
    public sealed class Commands
    {
        /// <summary>
        /// Every message goes here, both the one-line reports such as "no object" and Show's
        /// listing.
        /// </summary>
        readonly TextWriter output;

        public Commands(TextWriter output) { this.output = output; }

        /// <summary>A new start: the tables registered, every object dropped, KakaoSplash loaded.</summary>
        public void Start()
        {
            // Objects from an earlier run are dropped before the tables are filled. The tables are
            // registered before LoadScene, so the splash name is already a key in Driver.Scenes
            // when it is loaded.
            Driver.Reset();
            Scenes.Register();
            Prefabs.Register();
            Driver.LoadScene("KakaoSplash");
        }

        /// <summary>Runs one command line; false after quit.</summary>
        public bool Run(string line)
        {
            List<string> a = Split(line);
            // A line that is empty or all spaces gives no tokens and is skipped, and the loop
            // still goes on.
            if (a.Count == 0) return true;
            string cmd = a[0];
            if (cmd == "quit") return false;
            // The number is parsed with the invariant culture, so "0.5" reads the same on every
            // locale. With no argument, 1 is passed.
            if (cmd == "wait") { Driver.Wait(a.Count > 1 ? float.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture) : 1f); return true; }
            if (cmd == "show") { Show(); return true; }
            if (cmd == "load") { Application.LoadLevel(a[1]); Driver.Step(); return true; }
            // The second argument is optional and is passed as null when it is left out.
            if (cmd == "gui") { Driver.Gui(a[1], a.Count > 2 ? a[2] : null); Driver.Step(); return true; }
            if (cmd == "pause" || cmd == "resume")
            {
                // Every object gets OnApplicationPause, with true for pause and false for resume.
                foreach (GameObject o in Driver.Objects()) Driver.Send(o, "OnApplicationPause", cmd == "pause");
                Driver.Step();
                return true;
            }
            // All the remaining commands name an object by path in the second token. A missing
            // token or an unknown path only prints a line, and Run still returns true.
            GameObject go = a.Count > 1 ? Driver.Find(a[1]) : null;
            if (go == null) { output.WriteLine("no object " + (a.Count > 1 ? a[1] : "")); return true; }
            if (cmd == "click" || cmd == "press" || cmd == "release")
            {
                // NGUI touches only what is shown and has an enabled collider.
                if (!go.activeInHierarchy) { output.WriteLine("not shown: " + a[1]); return true; }
                // Any disabled collider blocks the touch. An object with no collider at all
                // passes, because Array.Exists over an empty array is false.
                if (Array.Exists(go.GetComponents<Collider>(), c => !c.enabled)) { output.WriteLine("not touchable: " + a[1]); return true; }
            }
            switch (cmd)
            {
                case "click":
                    UIButton[] button = go.GetComponents<UIButton>();
                    // Only the first UIButton is checked. The break still leads to the Step below.
                    if (button.Length > 0 && !button[0].isEnabled) { output.WriteLine("button disabled: " + a[1]); break; }
                    Driver.Send(go, "OnClick", null);
                    break;
                case "press":
                case "release":
                    // The position is set only when both X and Y are given; otherwise currentTouch
                    // keeps its earlier position. For example, "press A/B 120 80" sets (120, 80)
                    // before sending OnPress(true).
                    if (a.Count > 3) UICamera.currentTouch.pos = new Vector2(float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(a[3], System.Globalization.CultureInfo.InvariantCulture));
                    Driver.Send(go, "OnPress", cmd == "press");
                    break;
                case "type":
                    // Every UILabel on the object gets the text, and "type PATH" with no text
                    // empties them.
                    foreach (UILabel l in go.GetComponents<UILabel>()) l.text = a.Count > 2 ? a[2] : "";
                    break;
                case "send":
                    // "CsLogIn.OnLogin" gives the component CsLogIn and the method OnLogin. With
                    // no dot, or a dot at index 0, the whole token stays the method and no
                    // component is named.
                    string method = a[2], component = null;
                    int dot = method.IndexOf('.');
                    if (dot > 0) { component = method.Substring(0, dot); method = method.Substring(dot + 1); }
                    if (!Driver.Send(go, method, a.Count > 3 ? a[3] : null, component)) output.WriteLine("no receiver for " + method);
                    break;
                case "trigger":
                    // Physics meets only a collider that is on: of several objects at one path (the lands), that one.
                    go = Array.Find(Driver.Objects(), o => o.activeInHierarchy && Driver.PathOf(o) == Driver.PathOf(go) && Array.Exists(o.GetComponents<Collider>(), c => c.enabled));
                    if (go == null) { output.WriteLine("not touchable: " + a[1]); return true; }
                    GameObject other = Driver.Find(a[2]);
                    if (other == null) { output.WriteLine("no object " + a[2]); return true; }
                    // Both sides get OnTriggerEnter, each with the other's first Collider.
                    Driver.Send(go, "OnTriggerEnter", other.GetComponent<Collider>());
                    Driver.Send(other, "OnTriggerEnter", go.GetComponent<Collider>());
                    break;
                // An unknown command returns before Step.
                default: output.WriteLine("unknown command " + cmd); return true;
            }
            Driver.Step();
            return true;
        }

        /// <summary>The screen: each active object's label texts and sprite names, and where its runner or mob stands, by path.</summary>
        public void Show()
        {
            output.WriteLine("scene " + Application.loadedLevelName);
            foreach (GameObject go in Driver.Objects())
            {
                // Inactive objects, and everything under a hidden parent, are left out of the
                // listing.
                if (!go.activeInHierarchy) continue;
                string path = Driver.PathOf(go);
                List<string> parts = new List<string>();
                foreach (UILabel l in go.GetComponents<UILabel>()) if (l.enabled) parts.Add("label \"" + l.text + "\"");
                foreach (UISprite s in go.GetComponents<UISprite>()) if (s.enabled) parts.Add("sprite " + s.spriteName);
                // Only objects with a CharacterController get a position: x and y to one decimal,
                // for example "at 3.0,-1.5".
                if (go.GetComponents<CharacterController>().Length > 0) parts.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "at {0:0.0},{1:0.0}", go.transform.position.x, go.transform.position.y));
                // An object with nothing to report prints its bare path.
                output.WriteLine(parts.Count == 0 ? path : path + ": " + string.Join(", ", parts));
            }
        }

        /// <summary>
        /// Splits on spaces and never yields an empty token from a run of spaces. A double-quoted
        /// token keeps its spaces and drops its quotes, so `send A "x y"` gives send, A and x y. An
        /// unclosed quote takes the rest of the line, and "" gives one empty token.
        /// </summary>
        static List<string> Split(string line)
        {
            List<string> parts = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                while (i < line.Length && line[i] == ' ') i++;
                if (i >= line.Length) break;
                if (line[i] == '"')
                {
                    int end = line.IndexOf('"', i + 1);
                    if (end < 0) end = line.Length;
                    parts.Add(line.Substring(i + 1, end - i - 1));
                    // The scan resumes just past the closing quote, so `"a"b` gives a and then b.
                    i = end + 1;
                }
                else
                {
                    int end = line.IndexOf(' ', i);
                    if (end < 0) end = line.Length;
                    parts.Add(line.Substring(i, end - i));
                    i = end;
                }
            }
            return parts;
        }
    }
}
