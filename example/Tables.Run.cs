// The host's tables for the game-start lobby, the run and its results.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void LobbyGameStart()
        {
        }

        static void GameLoad()
        {
        }


        static void GameResult()
        {
        }
    }

    public static partial class Prefabs
    {
        static void RegisterRun()
        {
        }
    }
}
