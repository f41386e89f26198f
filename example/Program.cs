// The host: plays Unity's part. It registers the scene and prefab tables, starts the first scene
// (KakaoSplash) and reads commands from standard input, one a line (see Commands).
using System;
using EngineHost;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Commands host = new Commands(Console.Out);
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!host.Run(line)) break;
        }
    }
}
