// The host's tables for Lobby(Setting): options, push, coupon, log out, unregister.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Lobby(Setting): SettingManager and CouponRegister on "SettingManager", the lobby music, the option
        /// toggles (each with its "On" sprite), PushButton, the version and player labels, and the buttons of the page.</summary>
        static void LobbySetting()
        {
            GameObject manager = Make("SettingManager", typeof(SettingManager), typeof(CouponRegister));
            SettingManager setting = manager.GetComponent<SettingManager>();
            Make("SoundManager", typeof(AudioSource), typeof(CsMenuSound)).GetComponent<CsMenuSound>().lobby = new AudioClip { name = "lobby" };

            setting.BGMonoff = Toggle("BGMButton", typeof(CsBGMOnOff));
            setting.SEonoff = Toggle("SEButton", typeof(CsSEOnOff));
            setting.Vibeonoff = Toggle("VibeButton", typeof(CsVibeOnOff));
            setting.Pushonoff = Toggle("PushButton", typeof(CsPushOnOff));
            setting.Hitonoff = Toggle("HitButton", typeof(CsHitOnOff));
            setting.version = Make(Center + "Version", typeof(UILabel));
            setting.m_labelUserID = Make(Center + "UserID", typeof(UILabel)).GetComponent<UILabel>();

            // OnClick scripts (log out, unregister) need only the collider; the others get ButtonClick from UIButtonMessage.
            Make(Center + "UnRegButton", typeof(BoxCollider), typeof(CsUnReg));
            Make(Center + "LogOutButton", typeof(BoxCollider), typeof(CsLogOut));
            Button(Center + "RecordButton", null, "ButtonClick", typeof(UIMyRecordButton));
            Button(Center + "CSButton", null, "ButtonClick", typeof(CsCSButton));
            Button(Center + "CommunityButton", null, "ButtonClick", typeof(UICommunityButton));
            Button(Center + "TutoButton", null, "ButtonClick", typeof(CsGoTuto));
            Button(Center + "MovieButton", null, "ButtonClick", typeof(CsMoviePlayButton));
            Button(Center + "CouponButton", null, "ButtonClick", typeof(CsCouponQuestion));
            Button(Center + "LobbyButton", null, "ButtonClick", typeof(UILobbyButton));
            Button(Center + "NoticeButton", null, "ButtonClick", typeof(UINoticeButton));
            Button(Center + "BackButton", null, "ButtonClick", typeof(UIPrevButton));

            // The page's captions, in SettingManager.TextSet's order.
            string[] captions = { "Title", "BGMButton/Label", "SEButton/Label", "VibeButton/Label", "PushButton/Label", "HitButton/Label",
                "VersionTitle", "UserIDTitle", "UnRegButton/Label", "LogOutButton/Label", "RecordButton/Label", "CSButton/Label",
                "CommunityButton/Label", "TutoButton/Label", "MovieButton/Label", "CouponButton/Label", "LobbyButton/Label",
                "NoticeButton/Label", "BackButton/Label" };
            setting.la = new UILabel[captions.Length];
            for (int i = 0; i < captions.Length; i++)
                setting.la[i] = Make(Center + captions[i], typeof(UILabel)).GetComponent<UILabel>();
        }

        /// <summary>An option toggle: the button (sprite "off") with its script, and its child "On" (sprite "on") that SettingManager shows or hides.</summary>
        static GameObject Toggle(string name, Type script)
        {
            Button(Center + name, null, "ButtonClick", typeof(UISprite), script).GetComponent<UISprite>().spriteName = "off";
            GameObject on = Make(Center + name + "/On", typeof(UISprite));
            on.GetComponent<UISprite>().spriteName = "on";
            return on;
        }
    }

    public static partial class Prefabs
    {
        static void RegisterSetting()
        {
            Driver.Prefabs["Prefabs/Lobby/CouponPopup"] = CouponPopup;
        }

        /// <summary>The coupon popup: OK and Cancel send ButtonClick to their own objects (CsTextPopup adds OK's script);
        /// the code's label carries CsCouponNum.</summary>
        static GameObject CouponPopup()
        {
            GameObject root = new GameObject("CouponPopup");
            foreach (string button in new[] { "Panel1/OKButton", "Panel1/CancelButton" })
            {
                GameObject b = root.transform.Find(button).gameObject;
                b.AddComponent<BoxCollider>();
                b.AddComponent<UIButtonMessage>().functionName = "ButtonClick";
            }
            root.transform.Find("Panel1/CancelButton").gameObject.AddComponent<CsPopupCloseButton>();
            root.transform.Find("Panel2/Input").gameObject.AddComponent<BoxCollider>();
            GameObject code = root.transform.Find("Panel2/Input/Label").gameObject;
            code.AddComponent<UILabel>();
            code.AddComponent<CsCouponNum>();
            return root;
        }
    }
}
