// The host's tables for Lobby(PartSetting): parts, cards and pets.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void LobbyPartSetting()
        {
        }
    }

    public static partial class Prefabs
    {
        static void RegisterPartSetting()
        {
        }
    }
}
