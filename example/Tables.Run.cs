// The host's tables for the game-start lobby, the run and its results.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        const string RunCamera = "UI Root (2D)/Camera/";

        static UILabel RunLabel(string path, params Type[] scripts)
        {
            GameObject go = Make(path, scripts);
            return go.GetComponent<UILabel>() ?? go.AddComponent<UILabel>();
        }

        /// <summary>Lobby(GameStart): the manager with the item, NPC, purchase and start requests; the eight item buttons,
        /// the helper arrows, the buy and start buttons, the missions panel and the wallet labels.</summary>
        static void LobbyGameStart()
        {
            GameObject manager = Make("GameStartManager", typeof(GameStartManager), typeof(GameStart), typeof(UserItemInfo),
                typeof(PlayWithFriend), typeof(PurchaseGameItem), typeof(BaseInfo));
            GameStartManager gsm = manager.GetComponent<GameStartManager>();

            RunLabel(RunCamera + "Anchor_TopRight/GoldLabel", typeof(CsLabelGold));
            RunLabel(RunCamera + "Anchor_TopRight/GarnetLabel", typeof(CsLabelGarnet));
            CsLabelCube cubes = RunLabel(RunCamera + "Anchor_TopRight/CubeLabel", typeof(CsLabelCube)).GetComponent<CsLabelCube>();
            GameObject[] icons = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                icons[i] = Make(RunCamera + "Anchor_TopRight/CubeLabel/cube" + (i + 1), typeof(UISprite));
                icons[i].GetComponent<UISprite>().spriteName = "cube";
            }
            cubes.cube1 = icons[0]; cubes.cube2 = icons[1]; cubes.cube3 = icons[2]; cubes.cube4 = icons[3]; cubes.cube5 = icons[4];
            Button(RunCamera + "Anchor_TopLeft/PrevButton", null, "ButtonClick", typeof(UIPrevButton));

            // The robots: played and relay, by label.
            gsm.currentChar = RunLabel(RunCamera + "Anchor_TopLeft/CurrentCharLabel").gameObject;
            gsm.relayChar = RunLabel(RunCamera + "Anchor_TopLeft/RelayCharLabel").gameObject;

            // The eight items (the two magazines told apart by their names), the booster/EMP marks, the chosen item's texts and the buy button.
            string items = RunCamera + "Anchor_Center/Items/";
            Type[] itemScripts = { typeof(UIBoosterButton), typeof(UIEMPShockButton), typeof(UIRelayButton), typeof(UIShieldUpButton),
                typeof(UIExpUpButton), typeof(UIContinueCapsuleButton), typeof(UIMagazineButton), typeof(UIMagazineButton) };
            string[] itemNames = { "item1", "item2", "item3", "item4", "item5", "item6", "+5", "+10" };
            GameObject[] itemButtons = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                itemButtons[i] = Button(items + itemNames[i], null, "ButtonClick", itemScripts[i]);
                Make(items + itemNames[i] + "/SelectCover", typeof(UISprite)).GetComponent<UISprite>().spriteName = "select";
                RunLabel(items + itemNames[i] + "/CountLabel");
            }
            gsm.item1 = itemButtons[0]; gsm.item2 = itemButtons[1]; gsm.item3 = itemButtons[2]; gsm.item4 = itemButtons[3];
            gsm.item5 = itemButtons[4]; gsm.item6 = itemButtons[5]; gsm.item7 = itemButtons[6]; gsm.item8 = itemButtons[7];
            gsm.item1Label = RunLabel(items + "item1/CountLabel"); gsm.item2Label = RunLabel(items + "item2/CountLabel");
            gsm.item3Label = RunLabel(items + "item3/CountLabel"); gsm.item4Label = RunLabel(items + "item4/CountLabel");
            gsm.item5Label = RunLabel(items + "item5/CountLabel"); gsm.item6Label = RunLabel(items + "item6/CountLabel");
            gsm.item7Label = RunLabel(items + "+5/CountLabel"); gsm.item8Label = RunLabel(items + "+10/CountLabel");
            gsm.item1point = Make(items + "item1/Mark", typeof(UISprite));
            gsm.item1point.GetComponent<UISprite>().spriteName = "check";
            gsm.item2point = Make(items + "item2/Mark", typeof(UISprite));
            gsm.item2point.GetComponent<UISprite>().spriteName = "check";
            gsm.itemNameLabel = RunLabel(items + "ItemNameLabel");
            gsm.itemTooltipLabel = RunLabel(items + "ItemTooltipLabel");
            gsm.itemPriceLabel = RunLabel(items + "ItemPriceLabel");
            gsm.itemName = gsm.itemNameLabel.gameObject;
            gsm.itemTooltip = gsm.itemTooltipLabel.gameObject;
            gsm.itemPrice = gsm.itemPriceLabel.gameObject;
            Button(items + "BuyButton", null, "ButtonClick", typeof(CsItemBuyQuestion));

            // The helper: its panel (level, name, picture; or no helper) and the arrows.
            string friend = RunCamera + "Anchor_Left/Friend/";
            gsm.friendUI = Make(friend + "FriendUI");
            gsm.friendLV = RunLabel(friend + "FriendUI/FriendLVLabel").gameObject;
            gsm.friendName = RunLabel(friend + "FriendUI/FriendnameLabel").gameObject;
            Make(friend + "FriendUI/Texture", typeof(UITexture));
            RunLabel(friend + "FriendUI/AssistFriend").text = "";
            Make(friend + "FriendUI/NoFriend").SetActive(false);
            Make(friend + "FriendUI/NoMachine").SetActive(false);
            gsm.empty_label = RunLabel(friend + "FriendUI/NoMachine/Label");
            gsm.friendNo = Make(friend + "NoFriendUI");
            Button(friend + "LeftButton", null, "ButtonClick", typeof(CsLeftFriend));
            Button(friend + "RightButton", null, "ButtonClick", typeof(CsRightFriend));
            gsm.friendChar = Make("FriendChar");
            foreach (string robot in new[] { "elias", "leira", "varns", "nova" }) Make("FriendChar/" + robot).SetActive(false);

            // The start button; the tutorial's operator, start picture and touch (shown by the tutorial only).
            GameObject start = Button(RunCamera + "Anchor_BottomRight/StartButton", null, "ButtonClick", typeof(UIGameStartButton));
            manager.GetComponent<GameStart>().startButton = start;
            gsm.operatortag = Make(RunCamera + "Anchor_Center/Operator");
            RunLabel(RunCamera + "Anchor_Center/Operator/Label");
            gsm.operatortag.SetActive(false);
            gsm.startbt = Make(RunCamera + "Anchor_BottomRight/TutoStartButton");
            gsm.startbt.SetActive(false);
            gsm.touch = Button(RunCamera + "Anchor_BottomRight/TutoTouch", null, "ButtonClick", typeof(CsMenuTutoTouch));
            gsm.touch.SetActive(false);
            gsm.info_GameStartgObject = Make(RunCamera + "Anchor_Center/InfoPopup");
            gsm.info_GameStartgObject.SetActive(false);

            // The nine fixed texts, in TextSet's order.
            gsm.la = new[]
            {
                RunLabel(items + "BoostTitle"), RunLabel(items + "ItemTitle"), RunLabel(items + "NormalTitle"), RunLabel(friend + "FriendTitle"),
                RunLabel(items + "BuyButton/Label"), RunLabel(RunCamera + "Anchor_TopLeft/PrevButton/Label"), RunLabel(RunCamera + "Anchor_TopLeft/RobotTitle"),
                RunLabel(RunCamera + "Anchor_BottomRight/StartButton/Label"), RunLabel(RunCamera + "Anchor_BottomRight/TutoStartButton/Label"),
            };

            // Today's missions (MissionList fetches them, MissionManager fills slots A-C).
            string mission = RunCamera + "Anchor_Right/Mission";
            Make(mission, typeof(MissionList), typeof(MissionManager)).GetComponent<MissionManager>().title = RunLabel(mission + "/Title");
            foreach (string s in new[] { "A", "B", "C" })
            {
                RunLabel(mission + "/Panel2/" + s + "/MissionLabel");
                RunLabel(mission + "/Panel2/" + s + "/PriceLabel");
                RunLabel(mission + "/Panel2/" + s + "Score/MyScore");
                RunLabel(mission + "/Panel2/" + s + "Score/MissionScore");
                Make(mission + "/Panel1/" + s + "Complete", typeof(UISprite)).GetComponent<UISprite>().spriteName = "complete";
                Make(mission + "/Panel1/" + s + "/PresentGarnet", typeof(UISprite)).GetComponent<UISprite>().spriteName = "garnet";
                Make(mission + "/Panel1/" + s + "/PresentGold", typeof(UISprite)).GetComponent<UISprite>().spriteName = "gold";
            }
        }

        /// <summary>GameLoad: the loading screen; LoadManager resets the run's state and goes on to MainGame.</summary>
        static void GameLoad()
        {
            Make("LoadManager", typeof(CsDataReset), typeof(CsIntoGame));
            Make(RunCamera + "Anchor_Center/Loading", typeof(UISprite)).GetComponent<UISprite>().spriteName = "loading";
            RunLabel(RunCamera + "Anchor_Center/Tooltip", typeof(CsLoadingTooltip));
        }

        /// <summary>GameResult: ResultManager (the result labels, GameEnd's request), the level-up mark, the rank-change
        /// popup (hidden), the review button and the way back to the lobbies.</summary>
        static void GameResult()
        {
            GameObject manager = Make("ResultManager", typeof(ResultManager), typeof(GameEnd));
            ResultManager result = manager.GetComponent<ResultManager>();
            GameEnd end = manager.GetComponent<GameEnd>();

            string panel = RunCamera + "Anchor_Center/Result/";
            result.text = Make(RunCamera + "Anchor_Center/Result");
            foreach (string n in new[] { "TotalScoreLabel", "TotalScoreBonusLabel", "BestTotalScoreLabel", "NormalScoreLabel", "BestNormalScoreLabel",
                "MaxCombo", "BestMaxCombo", "MoveDistance", "BestMoveDistance", "GetExp", "BestGetExp", "GetGoldLabel", "GetGoldBonusLabel", "BestGetGoldLabel" })
                RunLabel(panel + n);
            result.m_labelTitle = RunLabel(panel + "Title");
            result.m_labelTotalScore = RunLabel(panel + "TotalScoreTitle");
            result.m_labelWeekBestScore = RunLabel(panel + "WeekBestTitle");
            result.m_labelScore = RunLabel(panel + "ScoreTitle");
            result.m_labelMaxCombo = RunLabel(panel + "MaxComboTitle");
            result.m_labelDistance = RunLabel(panel + "DistanceTitle");
            result.m_labelExp = RunLabel(panel + "ExpTitle");
            result.m_labelGold = RunLabel(panel + "GoldTitle");
            result.m_labelScoreBest = RunLabel(panel + "ScoreBestTitle");
            result.m_labelMaxComboBest = RunLabel(panel + "MaxComboBestTitle");
            result.m_labelDistanceBest = RunLabel(panel + "DistanceBestTitle");
            result.m_labelExpBest = RunLabel(panel + "ExpBestTitle");
            result.m_labelGoldBest = RunLabel(panel + "GoldBestTitle");

            end.Levelup = Make(RunCamera + "Anchor_Center/LevelUp", typeof(UISprite));
            end.Levelup.GetComponent<UISprite>().spriteName = "levelup";
            result.lvlupLabel = RunLabel(RunCamera + "Anchor_Center/LevelUp/LevelLabel");
            result.lvlup = result.lvlupLabel.gameObject;
            end.Levelup.SetActive(false);

            string change = RunCamera + "Anchor_Center/ChangePopup";
            GameObject popup = Make(change, typeof(CsChangePopup));
            CsChangePopup cp = popup.GetComponent<CsChangePopup>();
            cp.m_labelTilte = RunLabel(change + "/Title");
            cp.m_labelContents = RunLabel(change + "/Contents");
            cp.m_labelPlayerNickName = RunLabel(change + "/Player/NickName");
            cp.m_labelPlayerScore = RunLabel(change + "/Player/Score");
            cp.m_labelPlayerRank = RunLabel(change + "/Player/Rank");
            cp.m_labelTargetUserNickName = RunLabel(change + "/Target/NickName");
            cp.m_labelTargetPlayerScore = RunLabel(change + "/Target/Score");
            cp.m_labelTargetRank = RunLabel(change + "/Target/Rank");
            cp.m_obPlayer = Make(change + "/Player/Picture", typeof(UITexture));
            cp.m_obTargetUser = Make(change + "/Target/Picture", typeof(UITexture));
            cp.m_obArrow = Make(change + "/Arrow", typeof(UISprite));
            cp.m_fTweenTime = 0.5f;
            Button(change + "/CloseButton", null, "ButtonClick", typeof(CsPopupCloseButton));
            end.m_obChangePopup = popup;

            Button(RunCamera + "Anchor_BottomLeft/ReviewButton", null, "ButtonClick", typeof(CsReviewEventPopup));
            Make(RunCamera + "Anchor_BottomRight/LobbyButton", typeof(BoxCollider), typeof(CsReturnMenu)).GetComponent<CsReturnMenu>().m_strLoadScencName = "Lobby(Main)";
            Make(RunCamera + "Anchor_BottomRight/RetryButton", typeof(BoxCollider), typeof(CsReturnMenu)).GetComponent<CsReturnMenu>().m_strLoadScencName = "Lobby(GameStart)";
        }
    }

    public static partial class Prefabs
    {
        static void RegisterRun()
        {
        }
    }
}
