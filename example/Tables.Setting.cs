// The host's tables for Lobby(Setting): options, push, coupon, log out, unregister.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void LobbySetting()
        {
        }
    }

    public static partial class Prefabs
    {
        static void RegisterSetting()
        {
        }
    }
}
