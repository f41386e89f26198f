// The host's tables for the game-start lobby, the run and its results.
using System;
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Root of every path built below; the trailing slash lets child names be appended
        /// directly, so "Anchor_TopRight/GoldLabel" becomes "UI Root
        /// (2D)/Camera/Anchor_TopRight/GoldLabel".
        /// </summary>
        const string RunCamera = "UI Root (2D)/Camera/";

        /// <summary>Lobby(GameStart): the manager with the item, NPC, purchase and start requests; the eight item buttons,
        /// the helper arrows, the buy and start buttons, the missions panel and the wallet labels.</summary>
        static void LobbyGameStart()
        {
            // One object carries all six components, so GameStart and GameStartManager sit
            // together; GameStart.Parser later reads the startButton field set below to clear its
            // onebutton flag when the server answers BYS0001.
            GameObject manager = Make("GameStartManager", typeof(GameStartManager), typeof(GameStart), typeof(UserItemInfo),
                typeof(PlayWithFriend), typeof(PurchaseGameItem), typeof(BaseInfo));
            GameStartManager gsm = manager.GetComponent<GameStartManager>();

            Label(RunCamera + "Anchor_TopRight/GoldLabel", typeof(CsLabelGold));
            Label(RunCamera + "Anchor_TopRight/GarnetLabel", typeof(CsLabelGarnet));
            // Only the cube label's component is kept, because its five icon fields are filled
            // right after.
            CsLabelCube cubes = Label(RunCamera + "Anchor_TopRight/CubeLabel", typeof(CsLabelCube)).GetComponent<CsLabelCube>();
            GameObject[] icons = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Icons are named cube1 to cube5 through i + 1, and icons[i] goes to field cube(i
                // + 1), so icons[0] is cube1.
                icons[i] = Make(RunCamera + "Anchor_TopRight/CubeLabel/cube" + (i + 1), typeof(UISprite));
                icons[i].GetComponent<UISprite>().spriteName = "cube";
            }
            cubes.cube1 = icons[0]; cubes.cube2 = icons[1]; cubes.cube3 = icons[2]; cubes.cube4 = icons[3]; cubes.cube5 = icons[4];
            Button(RunCamera + "Anchor_TopLeft/PrevButton", null, "ButtonClick", typeof(UIPrevButton));

            // The robots: played and relay, by label.
            gsm.currentChar = Label(RunCamera + "Anchor_TopLeft/CurrentCharLabel").gameObject;
            gsm.relayChar = Label(RunCamera + "Anchor_TopLeft/RelayCharLabel").gameObject;

            // The eight items (the two magazines told apart by their names), the booster/EMP marks, the chosen item's texts and the buy button.
            string items = RunCamera + "Anchor_Center/Items/";
            // itemScripts and itemNames are parallel: index i pairs a button script with a child
            // name, so both need eight entries in the same order. Index 6 is "+5" and index 7 is
            // "+10", both UIMagazineButton, so only the name tells them apart.
            Type[] itemScripts = { typeof(UIBoosterButton), typeof(UIEMPShockButton), typeof(UIRelayButton), typeof(UIShieldUpButton),
                typeof(UIExpUpButton), typeof(UIContinueCapsuleButton), typeof(UIMagazineButton), typeof(UIMagazineButton) };
            string[] itemNames = { "item1", "item2", "item3", "item4", "item5", "item6", "+5", "+10" };
            GameObject[] itemButtons = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                // Each item button gets a SelectCover sprite and a CountLabel child, and Label is
                // called again on the same paths below to fill gsm's count fields.
                itemButtons[i] = Button(items + itemNames[i], null, "ButtonClick", itemScripts[i]);
                Make(items + itemNames[i] + "/SelectCover", typeof(UISprite)).GetComponent<UISprite>().spriteName = "select";
                Label(items + itemNames[i] + "/CountLabel");
            }
            // Field itemN takes itemButtons[N - 1], so item7 and item8 are the "+5" and "+10"
            // buttons.
            gsm.item1 = itemButtons[0]; gsm.item2 = itemButtons[1]; gsm.item3 = itemButtons[2]; gsm.item4 = itemButtons[3];
            gsm.item5 = itemButtons[4]; gsm.item6 = itemButtons[5]; gsm.item7 = itemButtons[6]; gsm.item8 = itemButtons[7];
            gsm.item1Label = Label(items + "item1/CountLabel"); gsm.item2Label = Label(items + "item2/CountLabel");
            gsm.item3Label = Label(items + "item3/CountLabel"); gsm.item4Label = Label(items + "item4/CountLabel");
            gsm.item5Label = Label(items + "item5/CountLabel"); gsm.item6Label = Label(items + "item6/CountLabel");
            // The magazine count labels sit under "+5" and "+10", not under item7 or item8,
            // matching itemNames.
            gsm.item7Label = Label(items + "+5/CountLabel"); gsm.item8Label = Label(items + "+10/CountLabel");
            // Only item1 and item2 get a check Mark sprite; the other six items have none.
            gsm.item1point = Make(items + "item1/Mark", typeof(UISprite));
            gsm.item1point.GetComponent<UISprite>().spriteName = "check";
            gsm.item2point = Make(items + "item2/Mark", typeof(UISprite));
            gsm.item2point.GetComponent<UISprite>().spriteName = "check";
            gsm.itemNameLabel = Label(items + "ItemNameLabel");
            gsm.itemTooltipLabel = Label(items + "ItemTooltipLabel");
            gsm.itemPriceLabel = Label(items + "ItemPriceLabel");
            // gsm keeps each label and also its GameObject, so the same object can be reached
            // either way.
            gsm.itemName = gsm.itemNameLabel.gameObject;
            gsm.itemTooltip = gsm.itemTooltipLabel.gameObject;
            gsm.itemPrice = gsm.itemPriceLabel.gameObject;
            Button(items + "BuyButton", null, "ButtonClick", typeof(CsItemBuyQuestion));

            // The helper: its panel (level, name, picture; or no helper) and the arrows.
            string friend = RunCamera + "Anchor_Left/Friend/";
            gsm.friendUI = Make(friend + "FriendUI");
            gsm.friendLV = Label(friend + "FriendUI/FriendLVLabel").gameObject;
            gsm.friendName = Label(friend + "FriendUI/FriendnameLabel").gameObject;
            Make(friend + "FriendUI/Texture", typeof(UITexture));
            Label(friend + "FriendUI/AssistFriend").text = "";
            // Both alternate panels start hidden. empty_label sits under NoMachine, so it stays
            // invisible until NoMachine is activated, because in Unity an inactive parent hides
            // its children.
            Make(friend + "FriendUI/NoFriend").SetActive(false);
            Make(friend + "FriendUI/NoMachine").SetActive(false);
            gsm.empty_label = Label(friend + "FriendUI/NoMachine/Label");
            gsm.friendNo = Make(friend + "NoFriendUI");
            Button(friend + "LeftButton", null, "ButtonClick", typeof(CsLeftFriend));
            Button(friend + "RightButton", null, "ButtonClick", typeof(CsRightFriend));
            // FriendChar is a root object outside the camera path, with one hidden child for each
            // robot name.
            gsm.friendChar = Make("FriendChar");
            foreach (string robot in new[] { "elias", "leira", "varns", "nova" }) Make("FriendChar/" + robot).SetActive(false);

            // The start button; the tutorial's operator, start picture and touch (shown by the tutorial only).
            GameObject start = Button(RunCamera + "Anchor_BottomRight/StartButton", null, "ButtonClick", typeof(UIGameStartButton));
            manager.GetComponent<GameStart>().startButton = start;
            gsm.operatortag = Make(RunCamera + "Anchor_Center/Operator");
            Label(RunCamera + "Anchor_Center/Operator/Label");
            // Each tutorial object is stored in gsm before it is hidden, so code holding the
            // reference can show it later.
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
                Label(items + "BoostTitle"), Label(items + "ItemTitle"), Label(items + "NormalTitle"), Label(friend + "FriendTitle"),
                Label(items + "BuyButton/Label"), Label(RunCamera + "Anchor_TopLeft/PrevButton/Label"), Label(RunCamera + "Anchor_TopLeft/RobotTitle"),
                Label(RunCamera + "Anchor_BottomRight/StartButton/Label"), Label(RunCamera + "Anchor_BottomRight/TutoStartButton/Label"),
            };

            // Today's missions (MissionList fetches them, MissionManager fills slots A-C).
            string mission = RunCamera + "Anchor_Right/Mission";
            // Only MissionManager's title is wired here; the slot labels below are created by path
            // and assigned to no field.
            Make(mission, typeof(MissionList), typeof(MissionManager)).GetComponent<MissionManager>().title = Label(mission + "/Title");
            foreach (string s in new[] { "A", "B", "C" })
            {
                Label(mission + "/Panel2/" + s + "/MissionLabel");
                Label(mission + "/Panel2/" + s + "/PriceLabel");
                Label(mission + "/Panel2/" + s + "Score/MyScore");
                Label(mission + "/Panel2/" + s + "Score/MissionScore");
                Make(mission + "/Panel1/" + s + "Complete", typeof(UISprite)).GetComponent<UISprite>().spriteName = "complete";
                Make(mission + "/Panel1/" + s + "/PresentGarnet", typeof(UISprite)).GetComponent<UISprite>().spriteName = "garnet";
                Make(mission + "/Panel1/" + s + "/PresentGold", typeof(UISprite)).GetComponent<UISprite>().spriteName = "gold";
            }
        }

        /// <summary>GameLoad: the loading screen; LoadManager resets the run's state and goes on to MainGame.</summary>
        static void GameLoad()
        {
            // GameStart.Parser loads this scene by the name "GameLoad" after a successful start,
            // so the scene name and this builder must stay in step.
            Make("LoadManager", typeof(CsDataReset), typeof(CsIntoGame));
            Make(RunCamera + "Anchor_Center/Loading", typeof(UISprite)).GetComponent<UISprite>().spriteName = "loading";
            Label(RunCamera + "Anchor_Center/Tooltip", typeof(CsLoadingTooltip));
        }

        /// <summary>GameResult: ResultManager (the result labels, GameEnd's request), the level-up mark, the rank-change
        /// popup (hidden), the review button and the way back to the lobbies.</summary>
        static void GameResult()
        {
            // ResultManager and GameEnd share one object, so each is fetched from manager and
            // given its own fields.
            GameObject manager = Make("ResultManager", typeof(ResultManager), typeof(GameEnd));
            ResultManager result = manager.GetComponent<ResultManager>();
            GameEnd end = manager.GetComponent<GameEnd>();

            string panel = RunCamera + "Anchor_Center/Result/";
            // result.text is the Result panel object itself, the parent of every label below.
            result.text = Make(RunCamera + "Anchor_Center/Result");
            // These fourteen value labels are created under the panel but kept in no field here.
            foreach (string n in new[] { "TotalScoreLabel", "TotalScoreBonusLabel", "BestTotalScoreLabel", "NormalScoreLabel", "BestNormalScoreLabel",
                "MaxCombo", "BestMaxCombo", "MoveDistance", "BestMoveDistance", "GetExp", "BestGetExp", "GetGoldLabel", "GetGoldBonusLabel", "BestGetGoldLabel" })
                Label(panel + n);
            // The title labels, by contrast, go into ResultManager's m_label fields, one title for
            // each field.
            result.m_labelTitle = Label(panel + "Title");
            result.m_labelTotalScore = Label(panel + "TotalScoreTitle");
            result.m_labelWeekBestScore = Label(panel + "WeekBestTitle");
            result.m_labelScore = Label(panel + "ScoreTitle");
            result.m_labelMaxCombo = Label(panel + "MaxComboTitle");
            result.m_labelDistance = Label(panel + "DistanceTitle");
            result.m_labelExp = Label(panel + "ExpTitle");
            result.m_labelGold = Label(panel + "GoldTitle");
            result.m_labelScoreBest = Label(panel + "ScoreBestTitle");
            result.m_labelMaxComboBest = Label(panel + "MaxComboBestTitle");
            result.m_labelDistanceBest = Label(panel + "DistanceBestTitle");
            result.m_labelExpBest = Label(panel + "ExpBestTitle");
            result.m_labelGoldBest = Label(panel + "GoldBestTitle");

            // LevelUp is created active, its LevelLabel child is made and both references are
            // stored, and only then is it hidden, so lvlup stays hidden along with it.
            end.Levelup = Make(RunCamera + "Anchor_Center/LevelUp", typeof(UISprite));
            end.Levelup.GetComponent<UISprite>().spriteName = "levelup";
            result.lvlupLabel = Label(RunCamera + "Anchor_Center/LevelUp/LevelLabel");
            result.lvlup = result.lvlupLabel.gameObject;
            end.Levelup.SetActive(false);

            string change = RunCamera + "Anchor_Center/ChangePopup";
            GameObject popup = Make(change, typeof(CsChangePopup));
            CsChangePopup cp = popup.GetComponent<CsChangePopup>();
            // Each popup label goes to its own CsChangePopup field; Player and Target each get a
            // nickname, score, rank and picture texture.
            cp.m_labelTilte = Label(change + "/Title");
            cp.m_labelContents = Label(change + "/Contents");
            cp.m_labelPlayerNickName = Label(change + "/Player/NickName");
            cp.m_labelPlayerScore = Label(change + "/Player/Score");
            cp.m_labelPlayerRank = Label(change + "/Player/Rank");
            cp.m_labelTargetUserNickName = Label(change + "/Target/NickName");
            cp.m_labelTargetPlayerScore = Label(change + "/Target/Score");
            cp.m_labelTargetRank = Label(change + "/Target/Rank");
            cp.m_obPlayer = Make(change + "/Player/Picture", typeof(UITexture));
            cp.m_obTargetUser = Make(change + "/Target/Picture", typeof(UITexture));
            cp.m_obArrow = Make(change + "/Arrow", typeof(UISprite));
            cp.m_fTweenTime = 0.5f;
            Button(change + "/CloseButton", null, "ButtonClick", typeof(CsPopupCloseButton));
            // GameEnd reaches the rank-change popup through m_obChangePopup.
            end.m_obChangePopup = popup;

            Button(RunCamera + "Anchor_BottomLeft/ReviewButton", null, "ButtonClick", typeof(CsReviewEventPopup));
            // The lobby and retry buttons get a BoxCollider and CsReturnMenu instead of the Button
            // helper, and each names the scene it loads; Retry goes back to Lobby(GameStart), the
            // scene LobbyGameStart builds.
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
