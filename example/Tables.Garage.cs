// The host's tables for Lobby(Garage): the robots, buying and choosing them.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void LobbyGarage()
        {
        }
    }

    public static partial class Prefabs
    {
        static void RegisterGarage()
        {
        }
    }
}
