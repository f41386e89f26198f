// Test helper: one start of the game through the host's commands, with its own GAME_DATA_DIR and the
// log captured; the server stand-in runs in-process for the whole test run on a free port.
extern alias server;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using EngineHost;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class TestServer
    {
        public static server::GameServer.Server Server;

        [ModuleInitializer]
        internal static void Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
            Server = new server::GameServer.Server(url);
            Server.Start();
        }
    }

    public sealed class GameRun : IDisposable
    {
        public readonly StringWriter Log = new StringWriter();
        public static server::GameServer.Server Server { get { return TestServer.Server; } }
        public readonly string DataDir;
        readonly TextWriter console;
        readonly Commands host;

        /// <summary>Starts the game at KakaoSplash; dataDir given = the same device as an earlier run.</summary>
        public GameRun(string dataDir = null)
        {
            DataDir = dataDir ?? Directory.CreateTempSubdirectory("game-test").FullName;
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            console = Console.Out;
            Console.SetOut(Log);
            host = new Commands(Console.Out);
            host.Start();
        }

        public string Text { get { return Log.ToString(); } }

        public void Do(params string[] commands) { foreach (string c in commands) host.Run(c); }

        /// <summary>Steps frames until the condition holds or the stand-in seconds run out.</summary>
        public bool WaitFor(Func<bool> condition, float seconds = 10f)
        {
            for (int i = 0; i < seconds * 30 && !condition(); i++) Driver.Step();
            return condition();
        }

        public const string Center = "UI Root (2D)/Camera/Anchor_Center/";

        /// <summary>From the start to the end of the login: a new device chooses the name, a known one logs straight in.</summary>
        public bool LogIn(string name = null)
        {
            if (!WaitFor(() => Application.loadedLevelName == "Intro")) return false;
            if (name != null)
            {
                if (!WaitFor(NameAsked)) return false;
                Do("type \"" + Center + "NickWindow/Input/Label\" " + name, "click \"" + Center + "NickWindow/OKButton\"");
            }
            return WaitFor(() => Application.loadedLevelName == "Lobby(Main)");
        }

        /// <summary>A player the server already knows (not in the tutorial), change applied to the server's record first, started
        /// on a new device (or again on the device dataDir) and logged in to Lobby(Main); started runs once the game has started.</summary>
        public static GameRun Player(string name, Action<server::GameServer.User> change = null, Action started = null, string dataDir = null)
        {
            if (dataDir == null)
            {
                dataDir = Directory.CreateTempSubdirectory("game-test").FullName;
                string device = Guid.NewGuid().ToString("N");
                File.WriteAllText(Path.Combine(dataDir, "device-id"), device);
                server::GameServer.User user = Server.NewUser(device, name);
                if (change != null) change(user);
            }
            GameRun run = new GameRun(dataDir);
            if (started != null) started();
            if (!run.LogIn()) throw new InvalidOperationException("login failed:\n" + run.Text);
            return run;
        }

        /// <summary>The terms accepted in Intro: CsLogIn.Start hides the terms popup, so its messages are sent as its buttons would.</summary>
        public void AcceptTerms()
        {
            string terms = "send \"" + Center + "ConditionsPopup\" ";
            Do(terms + "OnConditionCheckButton", terms + "OnPrivateCheckButton", terms + "OnConditionOKButton");
        }

        public static bool NameAsked()
        {
            GameObject window = Driver.Find(Center + "NickWindow");
            return window != null && window.activeSelf;
        }

        /// <summary>The text of the open message popup, or null.</summary>
        public static string PopupText { get { GameObject t = Driver.Find("TextPopup(Clone)/Panel2/Text"); return t == null ? null : t.GetComponent<UILabel>().text; } }

        public static ClassGlobalData Global { get { return GameObject.Find("GlobalData").GetComponent<CsGlobalData>().globalData; } }

        /// <summary>How many log lines read exactly line (the server's "path status" lines among them).</summary>
        public static int Count(GameRun run, string line) { return run.Text.Split('\n').Count(l => l.Trim() == line); }

        public static T Get<T>(string path) where T : Component
        {
            GameObject go = Driver.Find(path);
            return go == null ? null : go.GetComponent<T>();
        }

        public void Dispose() { Console.SetOut(console); }
    }
}
