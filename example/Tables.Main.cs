// The host's tables for Lobby(Main): the lobby's information, ranking, popups, gifts and navigation.
using System;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        const string BottomCenter = "UI Root (2D)/Camera/Anchor_BottomCenter/";
        const string MainCamera = "UI Root (2D)/Camera/";

        /// <summary>Lobby(Main): LobbyMainManager with the scripts the lobby finds on it, the robot panel, the top bar (wallet, cubes,
        /// activity, mail badge), the ranking list, the lobby buttons, the record, VIP, notice, community and help buttons, the
        /// event popup, and the tutorial operator MainManager shows.</summary>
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
            Button(MainCamera + "Anchor_TopLeft/BackButton", null, "ButtonClick", typeof(UIPrevButton));

            // The mail badge (CsPostCount finds its children).
            Make(BottomCenter + "MailButton", typeof(CsPostCount));
            Make(BottomCenter + "MailButton/PostCountLabel", typeof(UILabel));
            Make(BottomCenter + "MailButton/PostSprite", typeof(UISprite)).GetComponent<UISprite>().spriteName = "post";

            // The top bar: wallet labels with their purchase buttons, the cubes, the activity gauge and its gift button.
            Make(MainCamera + "Anchor_TopRight/Gold", typeof(UILabel), typeof(CsLabelGold));
            Button(MainCamera + "Anchor_TopRight/GoldButton", null, "ButtonClick", typeof(CsGoldPurchaseOpen));
            Make(MainCamera + "Anchor_TopRight/Garnet", typeof(UILabel), typeof(CsLabelGarnet));
            Button(MainCamera + "Anchor_TopRight/GarnetButton", null, "ButtonClick", typeof(CsGarnetPurchaseOpen));
            Button(MainCamera + "Anchor_TopRight/VIPButton", null, "ButtonClick", typeof(CsGarnetPurchaseOpen));
            CsLabelCube cubes = Make(MainCamera + "Anchor_TopLeft/Cube", typeof(UILabel), typeof(CsLabelCube)).GetComponent<CsLabelCube>();
            GameObject[] cube = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                cube[i] = Make(MainCamera + "Anchor_TopLeft/Cube/Cube" + (i + 1), typeof(UISprite));
                cube[i].GetComponent<UISprite>().spriteName = "cube";
            }
            cubes.cube1 = cube[0]; cubes.cube2 = cube[1]; cubes.cube3 = cube[2]; cubes.cube4 = cube[3]; cubes.cube5 = cube[4];
            Button(MainCamera + "Anchor_TopLeft/CubeButton", null, "ButtonClick", typeof(CsCubePurchaseOpen));
            const string active = MainCamera + "Anchor_TopLeft/Active/";
            Make(active + "ActivePoint", typeof(UILabel));
            Make(active + "ActiveCount", typeof(UILabel));
            Make(active + "Slider", typeof(UISlider));
            Make(active + "PresentOn", typeof(UISprite)).GetComponent<UISprite>().spriteName = "present_on";
            Make(active + "PresentOff", typeof(UISprite)).GetComponent<UISprite>().spriteName = "present_off";
            Make(MainCamera + "Anchor_TopLeft/Active", typeof(CsLabelActive));
            Button(active + "GiftButton", null, "ButtonClick", typeof(UIGiftButton));

            // My record, the notice and community pages, the help page.
            Button(BottomCenter + "RecordButton", null, "ButtonClick", typeof(UIMyRecordButton));
            Button(MainCamera + "Anchor_TopRight/NoticeButton", null, "ButtonClick", typeof(UINoticeButton));
            Button(MainCamera + "Anchor_TopRight/CommunityButton", null, "ButtonClick", typeof(UICommunityButton));
            Button(MainCamera + "Anchor_TopRight/CSButton", null, "ButtonClick", typeof(CsCSButton));

            // The ranking list: a clipped, draggable panel with the grid the rows are put in.
            GameObject panel = Make(MainCamera + "Anchor_Center/RankList", typeof(UIPanel), typeof(UIDraggablePanel));
            panel.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 4f, 6f);
            GameObject grid = Make(MainCamera + "Anchor_Center/RankList/Grid", typeof(UIGrid));

            // The player's robot panel, the tutorial operator and the lobby's other inspector objects.
            Make(MainCamera + "Anchor_TopLeft/PlayerText/NameLabel", typeof(UILabel));
            Make(MainCamera + "Anchor_TopLeft/PlayerText/ExpLabel", typeof(UILabel));
            Make(MainCamera + "Anchor_TopLeft/PlayerText/ExpSlider", typeof(UISlider));
            GameObject operatorTag = Make(MainCamera + "Anchor_Center/Operator");
            Make(MainCamera + "Anchor_Center/Operator/Label", typeof(UILabel));
            operatorTag.SetActive(false);
            GameObject tutoStart = Make(BottomCenter + "TutoStart");
            GameObject tutoTouch = Button(BottomCenter + "TutoTouch", null, "ButtonClick", typeof(UISprite), typeof(CsMenuTutoTouch));
            tutoStart.SetActive(false);
            tutoTouch.SetActive(false);
            GameObject info = Make(MainCamera + "Anchor_Center/InfoMain");
            info.SetActive(false);

            GameObject manager = Make("LobbyMainManager", typeof(MainManager), typeof(UIScrollViewBarManager), typeof(BaseInfo),
                typeof(MainFriendInfo), typeof(ActivePointChange), typeof(BlockPost), typeof(PesterPost), typeof(UserDetailInfo),
                typeof(SendPost), typeof(FriendLeagueInfo), typeof(FriendLeagueGift), typeof(CsCubeTimeCheck), typeof(CsApp));
            MainManager main = manager.GetComponent<MainManager>();
            main.playerText = Make(MainCamera + "Anchor_TopLeft/PlayerText");
            main.operatortag = operatorTag;
            main.startbt = tutoStart;
            main.touch = tutoTouch;
            main.info_MainObject = info;
            main.startLabel = Make(BottomCenter + "TutoStart/Label", typeof(UILabel)).GetComponent<UILabel>();
            main.start_btn = Make(BottomCenter + "StartButton/Label", typeof(UILabel)).GetComponent<UILabel>();
            main.market_btn = Make(BottomCenter + "ShopButton/Label", typeof(UILabel)).GetComponent<UILabel>();
            main.leagueTime = Make(MainCamera + "Anchor_TopRight/LeagueTime", typeof(UILabel));
            UIScrollViewBarManager list = manager.GetComponent<UIScrollViewBarManager>();
            list.mUIGrid = grid.GetComponent<UIGrid>();
            typeof(UIScrollViewBarManager).GetField("scrollBarPrefabName", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(list, "Prefabs/Lobby/RankItem");

            // The event popup and the object that decides whether it shows today.
            const string ev = MainCamera + "Anchor_Center/EventPopup";
            GameObject eventPopup = Make(ev, typeof(BoxCollider), typeof(CsEventPopup));
            Make(ev + "/Image", typeof(UITexture));
            CsEventPopup eventScript = eventPopup.GetComponent<CsEventPopup>();
            eventScript.spCheck = Make(ev + "/CheckButton/Check", typeof(UISprite)).GetComponent<UISprite>();
            eventScript.spCheck.spriteName = "check";
            eventScript.exit_today_popup = Make(ev + "/CheckButton/Label", typeof(UILabel)).GetComponent<UILabel>();
            Button(ev + "/CheckButton", eventPopup, "OnCheck");
            Button(ev + "/CloseButton", eventPopup, "OnClose");
            Make("EventPopupController", typeof(CsEventPopupController)).GetComponent<CsEventPopupController>().obEventPopup = eventPopup;
        }
    }

    public static partial class Prefabs
    {
        /// <summary>Lobby(Main)'s prefabs: the rank row, the popups its scripts open and the other players' robots.</summary>
        static void RegisterMain()
        {
            Driver.Prefabs["Prefabs/Lobby/RankItem"] = RankItem;
            Driver.Prefabs["Prefabs/Lobby/ProfilePopup"] = ProfilePopup;
            Driver.Prefabs["Prefabs/Lobby/CalendarPopup"] = CalendarPopup;
            Driver.Prefabs["Prefabs/Lobby/GiftPopup"] = GiftPopup;
            Driver.Prefabs["Prefabs/Lobby/MissionPopup"] = MissionPopup;
            Driver.Prefabs["Prefabs/Lobby/RecordPopup"] = RecordPopup;
            Driver.Prefabs["Prefabs/Lobby/ActivePointPopup"] = ActivePointPopup;
            Driver.Prefabs["Prefabs/Lobby/ActivePointNotification_Popup"] = ActivePointNotification;
            Driver.Prefabs["Prefabs/Lobby/WeekRankPopup"] = WeekRankPopup;
            foreach (string robot in new[] { "elias", "leira", "varns", "nova" })
            {
                string name = robot;
                Driver.Prefabs["Prefabs/Lobby/user" + name] = () =>
                {
                    GameObject root = new GameObject("user" + name);
                    root.transform.Find(name).gameObject.AddComponent<CsPartsChangeGarage>();
                    return root;
                };
            }
        }

        /// <summary>A child of a prefab (made with its parents) with these components.</summary>
        static GameObject At(GameObject root, string path, params Type[] components)
        {
            GameObject go = root.transform.Find(path).gameObject;
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>A prefab's button: its click sends method to target (its own object when null).</summary>
        static GameObject Click(GameObject root, string path, GameObject target = null, string method = "ButtonClick", params Type[] scripts)
        {
            GameObject go = At(root, path, scripts);
            go.AddComponent<BoxCollider>();
            UIButtonMessage m = go.AddComponent<UIButtonMessage>();
            m.target = target;
            m.functionName = method;
            return go;
        }

        static UILabel Label(GameObject root, string path) { return At(root, path, typeof(UILabel)).GetComponent<UILabel>(); }

        static GameObject Sprite(GameObject root, string path, string sprite)
        {
            GameObject go = At(root, path, typeof(UISprite));
            go.GetComponent<UISprite>().spriteName = sprite;
            return go;
        }

        /// <summary>The popups' OK button (its handler script is added by CsTextPopup) and, when asked, a close button.</summary>
        static void OkCancel(GameObject root, bool cancel)
        {
            Label(root, "Panel1/OKButton/Label").text = "OK";
            Click(root, "Panel1/OKButton");
            if (cancel) Click(root, "Panel1/CancelButton", null, "ButtonClick", typeof(CsPopupCloseButton));
        }

        /// <summary>A ranking row (CsItemRank, filled through UIScrollViewBarMessage's strID): medals, rank, name and score, the
        /// profile and send-cube buttons (their clicks open by OnClick or ButtonClick as the scripts take them), the block and
        /// unblock buttons OnMe/OffMe, the request button.</summary>
        static GameObject RankItem()
        {
            GameObject root = new GameObject("RankItem");
            root.AddComponent<BoxCollider>();
            root.AddComponent<UISprite>().spriteName = "rank_back";
            root.AddComponent<UIScrollViewBarMessage>();
            CsItemRank row = root.AddComponent<CsItemRank>();
            row.m_spRank1 = Sprite(root, "Rank1", "rank1").GetComponent<UISprite>();
            row.m_spRank2 = Sprite(root, "Rank2", "rank2").GetComponent<UISprite>();
            row.m_spRank3 = Sprite(root, "Rank3", "rank3").GetComponent<UISprite>();
            row.m_labelRank = Label(root, "RankLabel");
            row.m_labelName = Label(root, "NameLabel");
            row.m_labelScore = Label(root, "ScoreLabel");
            Click(root, "ProfileButton", null, "ButtonClick", typeof(UIProfileButton));
            At(root, "SendButton", typeof(BoxCollider), typeof(UISendCubeButton));
            At(root, "OnMe", typeof(BoxCollider), typeof(UIBlockMyPostButton));
            Click(root, "OffMe", null, "ButtonClick", typeof(UIBlockMyPostOKButton));
            At(root, "PesterButton", typeof(BoxCollider), typeof(UIPesterCubeButton));
            return root;
        }

        /// <summary>Another player's profile: the labels MainManager.UserProfile finds by path, the close button.</summary>
        static GameObject ProfilePopup()
        {
            GameObject root = new GameObject("ProfilePopup");
            foreach (string label in new[] { "Panel2/TitleLabel", "Panel2/Text/CharLabel", "Panel2/Text/CharStatusLabel", "Panel2/Text/ScoreLabel",
                "Panel2/Text/RankLabel", "Panel2/Text/ScoreTitleLabel", "Panel2/Text/RankTitleLabel" })
                Label(root, label);
            Click(root, "Panel1/OKButton", null, "ButtonClick", typeof(CsProfilePopupCloseButton));
            return root;
        }

        /// <summary>The attendance calendar: 25 days, each with its stamp cover and back (CsCalendarPopup); OK leads on.</summary>
        static GameObject CalendarPopup()
        {
            GameObject root = new GameObject("CalendarPopup");
            root.AddComponent<CsCalendarPopup>();
            for (int i = 1; i <= 25; i++)
            {
                Label(root, "Panel2/" + i + "/Day").text = i.ToString();
                Sprite(root, "Panel2/" + i + "/Cover", "stamp");
                Sprite(root, "Panel2/" + i + "/Back", "today");
            }
            OkCancel(root, false);
            return root;
        }

        /// <summary>The seven-day attendance gift: today's and the past days' marks (CsGiftPopup.DayGift).</summary>
        static GameObject GiftPopup()
        {
            GameObject root = new GameObject("GiftPopup");
            for (int i = 1; i <= 7; i++)
            {
                Sprite(root, "Panel1/" + i + "/Today", "today");
                Sprite(root, "Panel3/" + i + "/YesterDay", "received");
            }
            OkCancel(root, true);
            return root;
        }

        /// <summary>Today's three missions (MissionManager): title, reward, progress, complete badge, reward icon.</summary>
        static GameObject MissionPopup()
        {
            GameObject root = new GameObject("MissionPopup");
            foreach (string slot in new[] { "A", "B", "C" })
            {
                Label(root, "Panel2/" + slot + "/MissionLabel");
                Label(root, "Panel2/" + slot + "/PriceLabel");
                Label(root, "Panel2/" + slot + "Score/MyScore");
                Label(root, "Panel2/" + slot + "Score/MissionScore");
                Sprite(root, "Panel1/" + slot + "Complete", "complete");
                Sprite(root, "Panel1/" + slot + "/PresentGarnet", "garnet");
                Sprite(root, "Panel1/" + slot + "/PresentGold", "gold");
            }
            root.AddComponent<MissionManager>();
            OkCancel(root, true);
            return root;
        }

        /// <summary>My record (CsRecordLoad): the record labels and their ten captions.</summary>
        static GameObject RecordPopup()
        {
            GameObject root = new GameObject("RecordPopup");
            foreach (string label in new[] { "BestScore", "BestMoveDistance", "BestNormalScore", "BestCombo", "BestTakeGold", "BestTakeExp",
                "GamePlayCount", "TotalTakeGold", "SaveStage" })
                Label(root, "Panel1/Record/" + label);
            CsRecordLoad record = root.AddComponent<CsRecordLoad>();
            record.la = new UILabel[10];
            for (int i = 0; i < 10; i++) record.la[i] = Label(root, "Panel2/Caption" + i);
            OkCancel(root, true);
            return root;
        }

        /// <summary>The activity-point gift exchange: the get-gift button (CsActivePointGetGiftButton), the no-gift mark
        /// (CsActivePresent), the captions and the six prize animations (CsUIFXManager); each animation ends in onAniEnd, as
        /// its animation event does.</summary>
        static GameObject ActivePointPopup()
        {
            GameObject root = new GameObject("ActivePointPopup");
            CsUIFXManager fx = root.AddComponent<CsUIFXManager>();
            root.AddComponent<CsActivePresent>();
            Click(root, "Panel1/PresentChangeButton", null, "ButtonClick", typeof(CsActivePointGetGiftButton));
            Label(root, "Panel1/PresentChangeButton/Label");
            Label(root, "Panel1/NoPresent").text = "没有礼品";
            fx.la = new UILabel[12];
            for (int i = 0; i < 12; i++) fx.la[i] = Label(root, "Panel2/Caption" + i);
            fx.activePoint_text = Label(root, "Panel2/ActivePointText");
            fx.present_text = Label(root, "Panel2/PresentText");
            for (int i = 1; i <= 6; i++)
            {
                GameObject ani = Sprite(root, "Panel2/Present_Ani" + i, "present_ani" + i);
                TweenAlpha play = ani.AddComponent<TweenAlpha>();
                play.duration = 1f;
                play.eventReceiver = root;
                play.callWhenFinished = "onAniEnd";
                ani.SetActive(false);
                fx.m_listOB.Add(ani);
            }
            OkCancel(root, false);
            return root;
        }

        /// <summary>The activity-point toast: its label and fade times.</summary>
        static GameObject ActivePointNotification()
        {
            GameObject root = new GameObject("ActivePointNotification_Popup");
            ActivePointNotification_Popup toast = root.AddComponent<ActivePointNotification_Popup>();
            toast.m_lableContents = Label(root, "Label");
            toast.m_fFadeInTime = 0.3f;
            toast.m_fDuration = 1.5f;
            toast.m_fFadeOutTime = 0.3f;
            return root;
        }

        /// <summary>The weekly friend ranking: my standing and the top three (MainManager.WeekendRank).</summary>
        static GameObject WeekRankPopup()
        {
            GameObject root = new GameObject("WeekRankPopup");
            foreach (string label in new[] { "RankFriendNumLabel", "WinFriendNumLabel", "GoldLabel", "1", "2", "3", "4" })
                Label(root, "Panel1/My/" + label);
            for (int i = 1; i <= 3; i++)
            {
                Label(root, "Panel1/" + i + "/TextName");
                Label(root, "Panel1/" + i + "/TextPoint");
            }
            Click(root, "Panel1/OKButton", null, "ButtonClick", typeof(CsPopupCloseButton));
            return root;
        }
    }
}
