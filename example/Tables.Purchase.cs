// The host's tables for the gold, cube and garnet purchase popups.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        static void RegisterPurchase()
        {
        }
    }
}
