// The stand-in for the game's server, written for this project: listens on DefineString.URL_SERVER
// (GAME_SERVER_URL, default http://127.0.0.1:9091/) until the process is killed.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server(DefineString.URL_SERVER);
            server.Start();
            Console.WriteLine("GameServer listening on " + DefineString.URL_SERVER);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
