// The host's tables for Lobby(Shop): the robot catalogue, the lottery and the parts book.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void LobbyShop()
        {
        }
    }

    public static partial class Prefabs
    {
        static void RegisterShop()
        {
        }
    }
}
