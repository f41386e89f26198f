// The host's tables for MainGame: the run (player, lands, mobs, bosses, items, the in-game UI).
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void MainGame()
        {
        }
    }

    public static partial class Prefabs
    {
        static void RegisterMainGame()
        {
        }
    }
}
