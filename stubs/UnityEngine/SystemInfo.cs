// Plain stand-in for the Unity engine, written for this project: not Unity's code. The device id is a
// GUID made once and kept in GAME_DATA_DIR.
using System;
using System.IO;
using EngineHost;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Driver.DataDir, "device-id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(Driver.DataDir);
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }
    }
}
