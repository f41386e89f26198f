// The host's tables for Lobby(Mail) and Lobby(Friend).
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void LobbyMail()
        {
        }

        static void LobbyFriend()
        {
        }
    }

    public static partial class Prefabs
    {
        static void RegisterMail()
        {
        }
    }
}
