// Test helper: one start of the game through the host's commands, with its own GAME_DATA_DIR and the
// log captured.
using System;
using System.IO;
using EngineHost;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public sealed class GameRun : IDisposable
    {
        public readonly StringWriter Log = new StringWriter();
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
            host = new Commands(Log);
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

        public static T Get<T>(string path) where T : Component
        {
            GameObject go = Driver.Find(path);
            return go == null ? null : go.GetComponent<T>();
        }

        public void Dispose() { Console.SetOut(console); }
    }
}
