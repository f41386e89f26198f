// The host's tables for Lobby(Main): the lobby's information, ranking, popups, gifts and navigation.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        const string BottomCenter = "UI Root (2D)/Camera/Anchor_BottomCenter/";

        static void LobbyMain()
        {
            // The buttons to the other lobbies.
            Button(BottomCenter + "GarageButton", null, "ButtonClick", typeof(UIGarageButton));
            Button(BottomCenter + "PartSettingButton", null, "ButtonClick", typeof(UIPartSettingButton));
            Button(BottomCenter + "ShopButton", null, "ButtonClick", typeof(UIShopButton));
            Button(BottomCenter + "StartButton", null, "ButtonClick", typeof(UIStartButton));
            Button(BottomCenter + "FriendButton", null, "ButtonClick", typeof(UIFriendButton));
            Button(BottomCenter + "MailButton", null, "ButtonClick", typeof(UIMailButton));
            Button(BottomCenter + "SettingButton", null, "ButtonClick", typeof(UISettingButton));
        }
    }

    public static partial class Prefabs
    {
        static void RegisterMain()
        {
        }
    }
}
