/*
 * Runs the game-start lobby, the start of a run and the result screen with a scripted client
 * against the server. AtGameStart seeds the server's User after login, then walks from Lobby(Main)
 * to a fully loaded Lobby(GameStart), waiting on PlayWithFriend.GetIsLoad. PlayTo continues from
 * there into MainGame: it writes the run's values straight into DOG, sets the current character's
 * HP to 0 and waits for GameResult with GameEnd loaded. Assertions compare UI labels, the client's
 * CsInGamePlayerData and the server's User, and look for API answer codes in run.Text, which also
 * serves as each WaitFor's failure message.
 */
extern alias server;
using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;
using User = server::GameServer.User;

namespace Game.Tests
{
    /// <summary>Jobs R1, R2, R3, R5: the game-start lobby, helpers and items, starting a run, the results.</summary>
    public class RunTests
    {
        const string Cam = "UI Root (2D)/Camera/";
        const string Items = Cam + "Anchor_Center/Items/";
        const string Friend = Cam + "Anchor_Left/Friend/";
        const string Result = Cam + "Anchor_Center/Result/";

        /// <summary>
        /// Returns the component itself, not its classPlayer, because tests also read classMission
        /// and playerInfo from it.
        /// </summary>
        static CsInGamePlayerData Player { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); } }
        static string Text(string path) { return GameRun.Get<UILabel>(path).text; }
        static bool Active(string path) { GameObject go = Driver.Find(path); return go != null && go.activeInHierarchy; }
        /// <summary>
        /// Wraps a path in quotes so a path with spaces stays one argument of a command.
        /// </summary>
        static string Q(string path) { return "\"" + path + "\""; }

        /// <summary>A known player, the server's state set up, from Lobby(Main) through the start button to a loaded Lobby(GameStart).</summary>
        static GameRun AtGameStart(string name, Action<User> setup = null)
        {
            GameRun run = GameRun.Player(name);
            // Runs after login but before the GameStart lobby loads, so the lobby's item, helper
            // and mission requests see the seeded state.
            if (setup != null) setup(GameRun.Server.FindUserByName(name));
            run.Do("wait 1", "click " + Q(Cam + "Anchor_BottomCenter/StartButton"));
            // Both the scene name and the manager's loaded flag must hold. If the wait fails,
            // run.Text is reported.
            Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(GameStart)"
                && GameObject.Find("GameStartManager").GetComponent<PlayWithFriend>().GetIsLoad()), run.Text);
            return run;
        }

        /// <summary>The start button, GameLoad, MainGame; then the player's HP at 0 ends the run (CsPlayer) into GameResult and GameEnd's answer.</summary>
        static void PlayTo(GameRun run, int score, int combo, int distance, int coins)
        {
            run.Do("click " + Q(Cam + "Anchor_BottomRight/StartButton"));
            Assert.True(run.WaitFor(() => Application.loadedLevelName == "MainGame"), run.Text);
            // Gives MainGame time to start before its values are overwritten.
            run.Do("wait 2");
            // Written directly so the result screen has known numbers without anything being
            // played.
            DOG.score.Value = score;
            DOG.maxcombo.Value = combo;
            DOG.rundistance.Value = distance;
            DOG.getcoin.Value = coins;
            // HP 0 for the current character is what ends the run.
            Player.classPlayer.hp[Player.classPlayer.currentChar] = 0;
            Assert.True(run.WaitFor(() => Application.loadedLevelName == "GameResult"
                && GameObject.Find("ResultManager").GetComponent<GameEnd>().GetIsLoad()), run.Text);
            // Lets the result labels fill before they are read.
            run.Do("wait 0.1");
        }

        [Fact]
        public void R1_the_game_start_lobby_shows_the_items_the_npc_helper_and_todays_missions()
        {
            // Two DC000 and one DG100 are seeded. They show on the item3 and +10 slots, and item1
            // shows none.
            using (GameRun run = AtGameStart("RunLobby", u => { u.Items["DC000"] = 2; u.Items["DG100"] = 1; }))
            {
                Assert.Contains("User/UserItemList ASS0000", run.Text);
                Assert.Contains("Npc/PlayWithNpc AUS0000", run.Text);
                Assert.Contains("Mission/MissionList AVS0000", run.Text);
                Assert.Equal("2", Text(Items + "item3/CountLabel"));
                Assert.Equal("1", Text(Items + "+10/CountLabel"));
                Assert.Equal("0", Text(Items + "item1/CountLabel"));
                Assert.Equal("加速器", Text(Items + "ItemNameLabel"));
                Assert.Equal("500", Text(Items + "ItemPriceLabel"));
                Assert.Equal("5,000", Text(Cam + "Anchor_TopRight/GoldLabel"));

                // Helper 1 is NPC1 with a level-2 leira model.
                Assert.Equal("Lv.2 leira", Text(Friend + "FriendUI/FriendLVLabel"));
                Assert.Equal("NPC1", Text(Friend + "FriendUI/FriendnameLabel"));
                Assert.True(Active("FriendChar/leira"));
                Assert.Equal(1, Player.classPlayer.friendnum);

                Assert.Equal(Player.classMission[0].missiontitle, Text(Cam + "Anchor_Right/Mission/Panel2/A/MissionLabel"));
                Assert.False(string.IsNullOrEmpty(Text(Cam + "Anchor_Right/Mission/Panel2/C/MissionLabel")));
                // The game-start lobby records scene number 5.
                Assert.Equal(5, Player.classPlayer.currentscenenum);
            }
        }

        [Fact]
        public void R2_the_helper_arrows_choose_an_npc_or_none_and_an_item_is_selected_and_bought()
        {
            using (GameRun run = AtGameStart("RunItems"))
            {
                // Right moves to helper 2. Two Lefts from there reach 0, meaning no helper, which
                // shows NoFriend and hides the level label.
                run.Do("click " + Q(Friend + "RightButton"));
                Assert.Equal(2, Player.classPlayer.friendnum);
                Assert.Equal("NPC2", Text(Friend + "FriendUI/FriendnameLabel"));
                Assert.True(Active("FriendChar/varns"));
                run.Do("click " + Q(Friend + "LeftButton"), "click " + Q(Friend + "LeftButton"));
                Assert.Equal(0, Player.classPlayer.friendnum);
                Assert.True(Active(Friend + "FriendUI/NoFriend"));
                Assert.False(Active(Friend + "FriendUI/FriendLVLabel"));

                // Selecting item2 moves the select cover off item1, which was selected when the
                // lobby opened.
                run.Do("click " + Q(Items + "item2"), "wait 0.1");
                Assert.True(Active(Items + "item2/SelectCover"));
                Assert.False(Active(Items + "item1/SelectCover"));
                Assert.Equal("EMP冲击", Text(Items + "ItemNameLabel"));

                run.Do("click " + Q(Items + "BuyButton"));
                Assert.StartsWith("EMP冲击要购买道具吗？", GameRun.PopupText);
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "wait 1");
                Assert.Contains("Shop/PurchaseGameItem ATS0000", run.Text);
                Assert.Equal("1", Text(Items + "item2/CountLabel"));
                // Worked: 5000 − 300 = 4700. The server also records one DB000, the item bought.
                Assert.Equal("4,700", Text(Cam + "Anchor_TopRight/GoldLabel"));
                // boostitem becomes 1 and item2's Mark is shown.
                Assert.Equal(1, Player.classPlayer.boostitem);
                Assert.True(Active(Items + "item2/Mark"));
                User me = GameRun.Server.FindUserByName("RunItems");
                Assert.Equal(4700, me.Gold);
                Assert.Equal(1, me.Items["DB000"]);
            }
        }

        [Fact]
        public void R2_buying_an_item_with_too_little_gold_offers_gold_and_changes_nothing()
        {
            // 100 gold, below the 500 price the lobby shows for the default item.
            using (GameRun run = AtGameStart("RunPoor", u => u.Gold = 100))
            {
                // Buys the default item1 and gets the server's ATS0001.
                run.Do("click " + Q(Items + "BuyButton"), "click TextPopup(Clone)/Panel1/OKButton", "wait 1");
                Assert.Contains("Shop/PurchaseGameItem ATS0001", run.Text);
                Assert.Equal("金币不足。充值金币吗？", GameRun.PopupText);
                // Neither side changed: the count stays 0, gold stays 100 and no DA000 appears.
                Assert.Equal("0", Text(Items + "item1/CountLabel"));
                Assert.Equal(100, GameRun.Server.FindUserByName("RunPoor").Gold);
                Assert.False(GameRun.Server.FindUserByName("RunPoor").Items.ContainsKey("DA000"));
                // OK on the shortage popup opens the gold purchase popup.
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.NotNull(Driver.Find("GoldPurchasePopup(Clone)"));
            }
        }

        [Fact]
        public void R3_the_start_button_takes_a_cube_and_the_chosen_items_then_loads_GameLoad_and_MainGame()
        {
            using (GameRun run = AtGameStart("RunStart", u => { u.Items["DA000"] = 1; u.Items["DC000"] = 1; }))
            {
                // item1 (DA000) is selected before Start. The GameStart answer is logged by the
                // time GameLoad loads.
                run.Do("click " + Q(Items + "item1"), "click " + Q(Cam + "Anchor_BottomRight/StartButton"));
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "GameLoad"), run.Text);
                Assert.Contains("Game/GameStart BYS0000", run.Text);
                User me = GameRun.Server.FindUserByName("RunStart");
                // Worked: 5 cubes less one leaves 4 on server and client. Both seeded items read 0
                // afterward, and the stage is 1.
                Assert.Equal(4, me.PlayPoint);
                Assert.Equal(0, me.Items["DA000"]);
                Assert.Equal(0, me.Items["DC000"]);
                Assert.Equal(4, Player.classPlayer.userplaypoint);
                Assert.Equal(1, Player.classPlayer.currentstage);

                // After a second in GameLoad, the scene number is 100 and a tooltip is filled.
                // MainGame must load within 3 seconds.
                run.Do("wait 1");
                Assert.Equal(100, Player.classPlayer.currentscenenum);
                Assert.False(string.IsNullOrEmpty(Text(Cam + "Anchor_Center/Tooltip")));
                Assert.Equal("GameLoad", Application.loadedLevelName);
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "MainGame", 3f));
                run.Do("wait 1");
                // The lobby's label and start button are gone, and no exception was logged along
                // the way.
                Assert.Null(Driver.Find(Cam + "Anchor_TopLeft/CurrentCharLabel"));
                Assert.Null(Driver.Find(Cam + "Anchor_BottomRight/StartButton"));
                Assert.DoesNotContain("Exception", run.Text);
            }
        }

        [Fact]
        public void R3_with_no_cubes_the_start_button_shows_the_popup_and_stays_in_the_lobby()
        {
            // The server holds zero cubes, with PlayPointTime set to now.
            using (GameRun run = AtGameStart("RunNoCube", u => { u.PlayPoint = 0; u.PlayPointTime = DateTime.Now; }))
            {
                run.Do("click " + Q(Cam + "Anchor_BottomRight/StartButton"), "wait 1");
                Assert.Contains("Game/GameStart BYS0001", run.Text);
                Assert.Equal("魔方不足。", GameRun.PopupText);
                Assert.Equal("Lobby(GameStart)", Application.loadedLevelName);
                Assert.False(GameRun.Get<UIGameStartButton>(Cam + "Anchor_BottomRight/StartButton").onebutton);
                // OK closes the popup and no TextPopup remains.
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "wait 1");
                Assert.Null(Driver.Find("TextPopup(Clone)"));
            }
        }

        [Fact]
        public void R5_the_end_of_a_run_sends_GameEnd_and_shows_the_results_and_the_best_score_popup()
        {
            using (GameRun run = AtGameStart("RunResult"))
            {
                // The run ends with score 12000, combo 7, distance 345 and 210 coins.
                PlayTo(run, 12000, 7, 345, 210);
                // Worked: 12000 + 7 × 100 + 345 = 13045. Exp is 10 + 13045 / 1000, taken as 10 +
                // 13 = 23.
                Assert.Contains("Game/GameEnd BZS0000", run.Text);
                // score = normal score + combo × 100 + distance (no score bonus); exp 10 + score/1000 from the server.
                Assert.Equal("13045", Text(Result + "TotalScoreLabel"));
                Assert.Equal("12,000", Text(Result + "NormalScoreLabel"));
                Assert.Equal("7", Text(Result + "MaxCombo"));
                Assert.Equal("345", Text(Result + "MoveDistance"));
                Assert.Equal("210", Text(Result + "GetGoldLabel"));
                Assert.Equal("23", Text(Result + "GetExp"));
                // This is the player's first run, so the total is also the best score and its
                // popup opens, with no level-up.
                Assert.Equal("13,045", Text(Result + "BestTotalScoreLabel"));
                Assert.StartsWith("恭喜您！ \n更新了最高分", GameRun.PopupText);
                Assert.False(Active(Cam + "Anchor_Center/LevelUp"));

                User me = GameRun.Server.FindUserByName("RunResult");
                Assert.Equal(13045, me.Record.Score);
                Assert.Equal(1, me.Record.GamePlayCount);
                // The run's coins join the wallet, 5000 + 210. Score and play count are recorded
                // on the server.
                Assert.Equal(5000 + 210, me.Gold);
                Assert.Equal(5210, Player.classPlayer.usergold);
                Assert.Equal(5, me.PlayPoint);

                // OK closes the popup, and the lobby button returns to Lobby(Main).
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "click " + Q(Cam + "Anchor_BottomRight/LobbyButton"), "wait 1");
                Assert.Equal("Lobby(Main)", Application.loadedLevelName);
            }
        }

        [Fact]
        public void R5_a_level_up_shows_the_mark_and_its_popup_and_is_saved_on_the_device()
        {
            // Exp 95 puts A0000 close to level 2. The stored score of 999999 means this run sets
            // no new best.
            using (GameRun run = AtGameStart("RunLevel", u => { u.Characters["A0000"].Exp = 95; u.Record.Score = 999999; }))
            {
                // PlayerInfo is read before the run so the test can see it rewritten.
                string before = PlayerPrefs.GetString("PlayerInfo");
                // Worked: score 100 + 0 + 50 = 150 gives exp 10 + 0 = 10. 95 + 10 = 105, which the
                // asserts read as level 2 with exp 5.
                PlayTo(run, 100, 0, 50, 0);
                Assert.Contains("Game/GameEnd BZS0000", run.Text);
                Assert.True(Active(Cam + "Anchor_Center/LevelUp"));
                Assert.Equal("2", Text(Cam + "Anchor_Center/LevelUp/LevelLabel"));
                Assert.StartsWith("恭喜您！\n达成升级目标", GameRun.PopupText);
                Assert.Equal(2, GameRun.Server.FindUserByName("RunLevel").Characters["A0000"].Level);
                // The client's character list holds the new level and exp too.
                PurchaseChaInfo robot = Player.playerInfo.listPurchaseChaCode.Find(c => c.ChaCode == "A0000");
                Assert.Equal(2, robot.ChaLevel);
                Assert.Equal(5, robot.ChaExp);
                Assert.NotEqual(before, PlayerPrefs.GetString("PlayerInfo"));
            }
        }

        [Fact]
        public void R5_the_review_button_of_the_results_rewards_once()
        {
            using (GameRun run = AtGameStart("RunReview"))
            {
                // A short run just to reach the result screen.
                PlayTo(run, 10, 0, 10, 0);
                // The post count before the review, so the reward can be seen to add one.
                int posts = GameRun.Server.FindUserByName("RunReview").Posts.Count;
                // The review button opens the store page, which is logged as an OpenURL call, and
                // the server rewards it with a post.
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "click " + Q(Cam + "Anchor_BottomLeft/ReviewButton"), "wait 1");
                Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details", run.Text);
                Assert.Contains("Post/ReviewReward BPS0000", run.Text);
                Assert.StartsWith("谢谢参与评论活动。", GameRun.PopupText);
                Assert.Equal(posts + 1, GameRun.Server.FindUserByName("RunReview").Posts.Count);
                // A second press is answered BPS0001 with a different popup, so the reward is
                // given only once.
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "click " + Q(Cam + "Anchor_BottomLeft/ReviewButton"), "wait 1");
                Assert.Contains("Post/ReviewReward BPS0001", run.Text);
                Assert.StartsWith("已经参与过评论活动。", GameRun.PopupText);
            }
        }
    }
}
