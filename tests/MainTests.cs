/*
 * Runs the game client end to end through the Lobby(Main) scene against an in-process server. Each
 * test seeds server users, either with Rival or with the set callback of Known, logs a player in,
 * and clicks UI paths through GameRun.Do. It then checks three things: the request and status
 * lines collected in run.Text, the labels and active objects of the scene, and the server's user
 * records. Server changes made after login are taken under GameRun.Server.Sync. Tests that log the
 * same player in twice keep run.DataDir from the first run and pass it to the second Known, so the
 * client's stored data carries over.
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
    /// <summary>
    /// All tests share the static GameRun.Server, so every player name carries its test's tag;
    /// users seeded by one test stay on the server and appear in the rankings of later ones.
    /// </summary>
    public class MainTests
    {
        /// <summary>
        /// Root of every lobby UI path; it contains spaces, which is why paths built from it are
        /// wrapped in quotes inside click commands.
        /// </summary>
        const string Cam = "UI Root (2D)/Camera/";
        const string Bottom = Cam + "Anchor_BottomCenter/";
        const string Grid = Cam + "Anchor_Center/RankList/Grid";
        /// <summary>
        /// Label of the shared text popup that shows both confirmations and error messages.
        /// </summary>
        const string Popup = "TextPopup(Clone)/Panel2/Text";

        /// <summary>
        /// Looked up again on every access, so after a scene load it returns the client data object
        /// that is current then, not one held from before.
        /// </summary>
        static CsInGamePlayerData Player { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); } }
        static string Text(string path) { return GameRun.Get<UILabel>(path).text; }
        /// <summary>
        /// Returns false both for a missing object and for one that exists but is inactive, so a
        /// false result cannot tell the two apart.
        /// </summary>
        static bool Shown(string path) { GameObject go = Driver.Find(path); return go != null && go.activeInHierarchy; }
        static User Server(string name) { return GameRun.Server.FindUserByName(name); }

        /// <summary>A player the server knows, with set applied to the server's record of them before they log in, started on a
        /// new device (or the device dataDir) and logged in to Lobby(Main); before runs once the game has started.</summary>
        static GameRun Known(string name, Action<User> set = null, string dataDir = null, Action before = null)
        {
            // GameRun.Player takes before ahead of dataDir, the reverse of Known's parameter
            // order.
            GameRun run = GameRun.Player(name, set, before, dataDir);
            // Gives the lobby a second to finish its login requests and build its UI before the
            // test asserts anything.
            run.Do("wait 1");
            return run;
        }

        /// <summary>Another player on the server with this best score.</summary>
        static User Rival(string name, int score)
        {
            // The device id is derived from the name, so each rival gets its own device record
            // next to its user.
            User u = GameRun.Server.NewUser("device-of-" + name, name);
            u.Record.Score = score;
            return u;
        }

        /// <summary>The ranking row that shows this player's name.</summary>
        static string Row(string name)
        {
            // Only rows instantiated in the grid can be found, so a player must rank among the
            // shown rows; otherwise this throws.
            GameObject grid = Driver.Find(Grid);
            foreach (Transform row in grid.transform)
                if (row.GetComponent<CsItemRank>().m_labelName.text == name) return Grid + "/" + row.name;
            throw new InvalidOperationException("no rank row for " + name);
        }

        // M1
        [Fact]
        public void The_lobby_shows_the_wallet_from_BaseInfo_and_the_ranking_rows()
        {
            // 950000 beats InfoM1's 940000, so the rival must rank ahead of InfoM1.
            Rival("RivalM1", 950000);
            // The set callback runs on the server record before login, so BaseInfo returns these
            // values; the one post added here should make the mail count read 1.
            using (GameRun run = Known("InfoM1", u => { u.Gold = 12345; u.MoneyPoint = 67; u.PlayPoint = 3; u.ActivePoint = 40; u.ActiveCount = 2; u.Record.Score = 940000; GameRun.Server.AddPost(u, "ZB000", 100, "hello"); }))
            {
                // run.Text logs each request as its path followed by its status code.
                Assert.Contains("User/BaseInfo ADS0000", run.Text);
                Assert.Contains("User/GlobalRankingList AES0000", run.Text);
                // Gold is shown with thousands separators: 12345 becomes "12,345", while the
                // garnet label shows 67 unchanged.
                Assert.Equal("12,345", Text(Cam + "Anchor_TopRight/Gold"));
                Assert.Equal("67", Text(Cam + "Anchor_TopRight/Garnet"));
                // With PlayPoint 3 the third cube marker is active and the fourth is not.
                Assert.True(Shown(Cam + "Anchor_TopLeft/Cube/Cube3"));
                Assert.False(Shown(Cam + "Anchor_TopLeft/Cube/Cube4"));
                // Checked only by its m:ss shape, because the value depends on the clock.
                Assert.Matches(@"^\d+:\d\d$", Text(Cam + "Anchor_TopLeft/Cube"));
                Assert.Equal("40P", Text(Cam + "Anchor_TopLeft/Active/ActivePoint"));
                Assert.Equal("X2", Text(Cam + "Anchor_TopLeft/Active/ActiveCount"));
                // ActiveCount 2 is at least one ticket, so the present marker is on.
                Assert.True(Shown(Cam + "Anchor_TopLeft/Active/PresentOn"));
                Assert.Equal("1", Text(Bottom + "MailButton/PostCountLabel"));

                var ranks = Player.listGlobalRank;
                // The client's ranking holds every server user, including those seeded by other
                // tests, while the grid below shows at most ten rows.
                Assert.Equal(GameRun.Server.Users.Count, ranks.Count);
                Assert.Equal(Math.Min(10, ranks.Count), Driver.Find(Grid).transform.childCount);
                int rival = ranks.FindIndex(r => r.userName == "RivalM1"), me = ranks.FindIndex(r => r.userName == "InfoM1");
                // A lower index means a higher rank.
                Assert.True(rival < me);
                CsItemRank row = Driver.Find(Row("InfoM1")).GetComponent<CsItemRank>();
                Assert.Equal("940,000", row.m_labelScore.text);
                // m_iArray holds the row's index into listGlobalRank, and m_longUserID holds the
                // server's id for that player.
                Assert.Equal(me, row.m_iArray);
                Assert.Equal(Server("InfoM1").UserId, row.m_longUserID);
            }
        }

        // M2
        [Fact]
        public void The_first_login_of_the_day_shows_the_calendar_then_the_gift_then_the_missions()
        {
            string device;
            // CalendarCount 4 puts today on calendar cell 5; AttendanceCount 2 makes today's gift
            // the third.
            using (GameRun run = Known("DailyM2", u => { u.AttendanceCount = 2; u.CalendarCount = 4; }))
            {
                device = run.DataDir;
                const string cal = "CalendarPopup(Clone)/Panel2/";
                // Only today's cell gets the cover: cell 5 has it and no back, cell 4 has none,
                // and cell 6 is not shown yet.
                Assert.True(Shown(cal + "5/Cover"));
                Assert.False(Shown(cal + "5/Back"));
                Assert.False(Shown(cal + "4/Cover"));
                Assert.False(Shown(cal + "6"));

                // The three popups are chained: each OK destroys the current one and opens the
                // next, calendar then gift then missions.
                run.Do("click CalendarPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("CalendarPopup(Clone)"));
                Assert.True(Shown("GiftPopup(Clone)/Panel1/3/Today"));
                // The two gifts before today's third are marked as already taken.
                Assert.True(Shown("GiftPopup(Clone)/Panel3/1/YesterDay"));
                Assert.True(Shown("GiftPopup(Clone)/Panel3/2/YesterDay"));
                Assert.False(Shown("GiftPopup(Clone)/Panel3/3/YesterDay"));

                run.Do("click GiftPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("GiftPopup(Clone)"));
                // Mission rows A and C show the first and third entries of classMission.
                Assert.Equal(Player.classMission[0].missiontitle, Text("MissionPopup(Clone)/Panel2/A/MissionLabel"));
                Assert.Equal(Player.classMission[2].missiontitle, Text("MissionPopup(Clone)/Panel2/C/MissionLabel"));
                Assert.Equal("确认今天任务", Text("MissionPopup(Clone)/title"));

                run.Do("click MissionPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("MissionPopup(Clone)"));
            }
            // The second login on the same device and day opens no calendar, because the first
            // run's stored state is reused.
            using (GameRun again = Known("DailyM2", null, device))
                Assert.Null(Driver.Find("CalendarPopup(Clone)"));
        }

        // M3
        [Fact]
        public void A_rank_rows_profile_button_shows_that_players_profile()
        {
            Rival("RivalM3", 930000);
            using (GameRun run = Known("ViewerM3"))
            {
                // The profile button sits inside the rival's rank row, found by name.
                run.Do("click \"" + Row("RivalM3") + "/ProfileButton\"", "wait 0.5");
                Assert.Contains("User/UserDetailInfo AFS0000", run.Text);
                Assert.Equal("RivalM3 简介", Text("ProfilePopup(Clone)/Panel2/TitleLabel"));
                Assert.Equal("Lv.1 RivalM3", Text("ProfilePopup(Clone)/Panel2/Text/CharLabel"));
                // The profile shows the score without separators, unlike the rank row.
                Assert.Equal("930000", Text("ProfilePopup(Clone)/Panel2/Text/ScoreLabel"));
                Assert.StartsWith("体力 :", Text("ProfilePopup(Clone)/Panel2/Text/CharStatusLabel"));
                // The profile also spawns a separate userelias object, which closing the popup
                // destroys again.
                Assert.NotNull(Driver.Find("userelias(Clone)"));

                run.Do("click ProfilePopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("ProfilePopup(Clone)"));
                Assert.Null(Driver.Find("userelias(Clone)"));
            }
        }

        // M4
        [Fact]
        public void A_cube_sent_from_a_rank_row_lands_in_the_friends_mail()
        {
            User friend = Rival("FriendM4", 920000);
            using (GameRun run = Known("SenderM4"))
            {
                // Clicking send only opens a confirmation; the post request goes out after its OK.
                run.Do("click \"" + Row("FriendM4") + "/SendButton\"");
                Assert.StartsWith("给FriendM4魔方礼品吗？", Text(Popup));
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "wait 0.5");
                Assert.Contains("Post/SendPost AKS2000", run.Text);
                Assert.Null(Driver.Find("TextPopup(Clone)"));
                // Exactly one post reaches the friend's server record: one ZC000 item, with the
                // sender's name as its comment.
                var post = Assert.Single(friend.Posts);
                Assert.Equal("ZC000", post.ItemCode);
                Assert.Equal(1, post.ItemCount);
                Assert.Equal("SenderM4", post.PostComment);
            }
        }

        // M5
        [Fact]
        public void Gifts_to_me_are_blocked_from_my_row_and_unblocked_again()
        {
            // The score gives the player a row of their own in the grid.
            using (GameRun run = Known("BlockerM5", u => u.Record.Score = 910000))
            {
                string row = Row("BlockerM5");
                run.Do("click \"" + row + "/OnMe\"");
                Assert.StartsWith("拒收kakaotalk信息", Text(Popup));
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "wait 0.5");
                Assert.Contains("Post/BlockPost ALS0000", run.Text);
                // Blocking sets the flag both on the server record and in the client's player
                // data.
                Assert.Equal(1, Server("BlockerM5").IsBlockPost);
                Assert.Equal(1, Player.classPlayer.postblock);

                // Unblocking takes effect without a confirmation popup.
                run.Do("click \"" + row + "/OffMe\"", "wait 0.5");
                Assert.Equal(0, Server("BlockerM5").IsBlockPost);
                Assert.Equal(0, Player.classPlayer.postblock);
                // The row is refreshed in place: it still shows the player's name, and no refresh
                // failure is logged.
                Assert.Equal("BlockerM5", GameRun.Get<CsItemRank>(row).m_labelName.text);
                Assert.DoesNotContain("RefreshItemByStringID fail", run.Text);
            }
        }

        // M6
        [Fact]
        public void Points_earned_in_a_run_make_an_activity_gift_ticket_that_is_exchanged_the_prize_plays_then_its_popup_and_the_wallet_show()
        {
            // Starts at 70 points; the run's 40 points make 110, shown below as one ticket ("X1")
            // with 10P left over.
            using (GameRun run = Known("ActiveM6", u => u.ActivePoint = 70))
            {
                // A run from this lobby, ended by running off the last land: 10 points at its start, 20 at its end, 10 for the best score.
                run.Do("click \"" + Bottom + "StartButton\"");
                // Waits until the start lobby has loaded and PlayWithFriend reports it is loaded,
                // before clicking the start button.
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(GameStart)"
                    && GameObject.Find("GameStartManager").GetComponent<PlayWithFriend>().GetIsLoad()), run.Text);
                run.Do("click \"" + Cam + "Anchor_BottomRight/StartButton\"");
                // A full run has to play out here, so the wait is longer.
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "GameResult", 30f), run.Text);
                // The wait lets the result popup appear so its OK can dismiss it before the lobby
                // button is clicked.
                run.Do("wait 1", "click TextPopup(Clone)/Panel1/OKButton", "click \"" + Cam + "Anchor_BottomRight/LobbyButton\"");
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(Main)"), run.Text);
                run.Do("wait 1");
                Assert.Equal("10P", Text(Cam + "Anchor_TopLeft/Active/ActivePoint"));
                Assert.Equal("X1", Text(Cam + "Anchor_TopLeft/Active/ActiveCount"));

                run.Do("click \"" + Cam + "Anchor_TopLeft/Active/GiftButton\"", "wait 0.1");
                Assert.Equal("交换礼品 X 1", Text("ActivePointPopup(Clone)/Panel1/PresentChangeButton/Label"));
                Assert.False(Shown("ActivePointPopup(Clone)/Panel1/NoPresent"));

                // The exchange first plays the BlacknText overlay; the prize popup appears only
                // after it.
                run.Do("click ActivePointPopup(Clone)/Panel1/PresentChangeButton", "wait 0.3");
                Assert.Contains("Active/ActiveChange AGS0000", run.Text);
                Assert.NotNull(Driver.Find("BlacknText(Clone)"));
                Assert.Null(Driver.Find("TextPopup(Clone)"));

                run.Do("wait 1");
                User u = Server("ActiveM6");
                Assert.Equal("已接收中奖礼品.", Text(Popup));
                // Exactly one of the three prize icons is active in the popup.
                Assert.True(new[] { "IconGarnet", "IconGold", "IconCube" }.Count(i => Shown("TextPopup(Clone)/Panel1/" + i)) == 1);
                Assert.Null(Driver.Find("BlacknText(Clone)"));
                // The wallet labels match the server's balances after the prize, formatted with
                // separators.
                Assert.Equal(u.Gold.ToString("N0"), Text(Cam + "Anchor_TopRight/Gold"));
                Assert.Equal(u.MoneyPoint.ToString("N0"), Text(Cam + "Anchor_TopRight/Garnet"));
                Assert.Equal(u.PlayPoint, Player.classPlayer.userplaypoint);
                Assert.True(u.Gold > 5000 || u.MoneyPoint > 50 || u.PlayPoint > 5);
                // With the only ticket spent, the count is X0 and the popup swaps the exchange
                // button for NoPresent.
                Assert.Equal("X0", Text(Cam + "Anchor_TopLeft/Active/ActiveCount"));
                Assert.True(Shown("ActivePointPopup(Clone)/Panel1/NoPresent"));
                Assert.False(Shown("ActivePointPopup(Clone)/Panel1/PresentChangeButton"));
            }
        }

        [Fact]
        public void A_ticket_the_server_no_longer_has_is_refused_with_its_popup()
        {
            // The client logs in seeing one ticket.
            using (GameRun run = Known("StaleM6", u => u.ActiveCount = 1))
            {
                // The ticket is removed only on the server, so the client still offers the
                // exchange and the server refuses it.
                lock (GameRun.Server.Sync) Server("StaleM6").ActiveCount = 0;
                run.Do("click \"" + Cam + "Anchor_TopLeft/Active/GiftButton\"", "click ActivePointPopup(Clone)/Panel1/PresentChangeButton", "wait 0.5");
                Assert.Contains("Active/ActiveChange AGS0001", run.Text);
                Assert.Equal("礼品抽奖所需的活跃度不足。", Text(Popup));
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("TextPopup(Clone)"));
            }
        }

        // M7
        [Fact]
        public void My_record_the_VIP_pages_and_the_web_pages()
        {
            // Seeds the record values that the record popup shows.
            using (GameRun run = Known("RecordM7", u => { u.Record.Score = 123456; u.Record.Combo = 77; u.Record.GamePlayCount = 9; u.Record.SaveStage = 3; }))
            {
                run.Do("click \"" + Bottom + "RecordButton\"", "wait 0.1");
                const string rec = "RecordPopup(Clone)/Panel1/Record/";
                Assert.Equal("123,456", Text(rec + "BestScore"));
                Assert.Equal("77", Text(rec + "BestCombo"));
                // The play count and stage labels wrap the seeded numbers 9 and 3 in fixed text.
                Assert.Equal("9회", Text(rec + "GamePlayCount"));
                Assert.Equal("스테이지 3", Text(rec + "SaveStage"));
                run.Do("click RecordPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("RecordPopup(Clone)"));

                run.Do("click \"" + Cam + "Anchor_TopRight/VIPButton\"", "wait 0.1");
                const string vip = "GarnetPurchasePopup(Clone)/Panel1/VIP/";
                // The VIP pages open on Page2.
                Assert.True(Shown(vip + "Page2"));
                Assert.Equal("VIP 02 特殊优惠", Text(vip + "Page2/VIP"));
                run.Do("click \"" + vip + "RightButton\"");
                Assert.True(Shown(vip + "Page3"));
                Assert.False(Shown(vip + "Page2"));
                // Left from Page3 goes to Page2, then from Page2 it wraps to Page6.
                run.Do("click \"" + vip + "LeftButton\"", "click \"" + vip + "LeftButton\"");
                Assert.True(Shown(vip + "Page6"));
                Assert.False(Shown(vip + "Page2"));

                // Each button opens a web page; the test checks only the logged
                // Application.OpenURL lines.
                run.Do("click \"" + Cam + "Anchor_TopRight/NoticeButton\"", "click \"" + Cam + "Anchor_TopRight/CommunityButton\"",
                    "click \"" + Cam + "Anchor_TopRight/CSButton\"");
                Assert.Contains("Application.OpenURL: http://robowebnews.zalromexs.example/", run.Text);
                Assert.Contains("Application.OpenURL: https://www.facebook.com/Zalromexstudio/", run.Text);
                Assert.Contains("Application.OpenURL: http://robowebhelpdev.evdevan.net", run.Text);
            }
        }

        // M8
        [Fact]
        public void Each_lobby_button_loads_its_lobby_and_back_returns_to_the_one_before()
        {
            // The scene numbers the lobby managers store (SAVE_DATA, which UIPrevButton reads): Main 1, Garage 2, ... Setting 8.
            var lobbies = new[]
            {
                Tuple.Create("GarageButton", "Lobby(Garage)", 2),
                Tuple.Create("PartSettingButton", "Lobby(PartSetting)", 3),
                Tuple.Create("ShopButton", "Lobby(Shop)", 4),
                Tuple.Create("StartButton", "Lobby(GameStart)", 5),
                Tuple.Create("FriendButton", "Lobby(Friend)", 6),
                Tuple.Create("MailButton", "Lobby(Mail)", 7),
                Tuple.Create("SettingButton", "Lobby(Setting)", 8),
            };
            // Scene number of Lobby(Main), expected as the previous scene after each button.
            const int main = 1;
            using (GameRun run = Known("TravelerM8"))
            {
                Assert.Equal(main, Player.classPlayer.currentscenenum);
                foreach (var lobby in lobbies)
                {
                    // Each lobby button sets the current scene number to that lobby's and keeps
                    // Main as the previous one.
                    run.Do("click \"" + Bottom + lobby.Item1 + "\"", "wait 1");
                    Assert.Equal(lobby.Item2, Application.loadedLevelName);
                    Assert.Equal(lobby.Item3, Player.classPlayer.currentscenenum);
                    Assert.Equal(main, Player.classPlayer.prevscenenum);

                    // The back button is found by its UIPrevButton component, because its path
                    // differs between lobbies.
                    GameObject back = Driver.Objects().FirstOrDefault(o => o.GetComponent<UIPrevButton>() != null);
                    Assert.True(back != null, "no back button in " + lobby.Item2);
                    run.Do("click \"" + Driver.PathOf(back) + "\"", "wait 1");
                    Assert.Equal("Lobby(Main)", Application.loadedLevelName);
                    // Going back makes the lobby just left the previous scene.
                    Assert.Equal(lobby.Item3, Player.classPlayer.prevscenenum);
                }

                // After the loop the previous scene is 8, Setting's, so Main's own back button
                // loads Lobby(Setting).
                run.Do("click \"" + Cam + "Anchor_TopLeft/BackButton\"", "wait 1");
                Assert.Equal("Lobby(Setting)", Application.loadedLevelName);
            }
        }

        // M9
        [Fact]
        public void Pause_the_event_popup_and_its_kept_time_and_the_title_banner()
        {
            string device;
            // The finally block restores global state that later tests would inherit: the time
            // scale the pause may have changed, and the EventCheck flag.
            try
            {
                // before runs once the game has started and before login, so EventCheck is already
                // off when the lobby loads.
                using (GameRun run = Known("PauseM9", null, null, () => CsLoginManager.Instance.EventCheck = false))
                {
                    device = run.DataDir;
                    // The title banner's address lies outside this machine: its download fails and the error is logged.
                    Assert.Contains("Error: ERROR: no connection to", run.Text);
                    // The banner texture object stays active even though its download failed.
                    Assert.True(Shown("GCMReciver/texture"));

                    // Outside the run a pause opens no pause popup (the run's pause: MainGameTests).
                    run.Do("pause");
                    Assert.Null(Driver.Find("PausePopup(Clone)"));

                    const string ev = Cam + "Anchor_Center/EventPopup";
                    Assert.True(Shown(ev));
                    Assert.Equal("今天不再提示", Text(ev + "/CheckButton/Label"));
                    // Clicking the popup body opens its page.
                    run.Do("click \"" + ev + "\"");
                    Assert.Contains("Application.OpenURL: http://news.game.example", run.Text);
                    run.Do("click \"" + ev + "/CheckButton\"");
                    // Clicking the check button enables its Check sprite.
                    Assert.True(GameRun.Get<UISprite>(ev + "/CheckButton/Check").enabled);
                    run.Do("click \"" + ev + "/CloseButton\"", "wait 0.1");
                    Assert.Null(Driver.Find(ev));
                    // Closing with the box checked stores a non-empty SaveEventPopupTime.
                    Assert.NotEqual("", PlayerPrefs.GetString("SaveEventPopupTime"));
                }
                // The same device logs in again after the event popup was closed with the box
                // checked, so the popup stays hidden.
                using (GameRun again = Known("PauseM9", null, device, () => CsLoginManager.Instance.EventCheck = false))
                    Assert.False(Shown(Cam + "Anchor_Center/EventPopup"));
            }
            finally
            {
                Time.timeScale = 1f;
                CsLoginManager.Instance.EventCheck = true;
            }
        }

        // Error statuses: a refused gift's popup closes and the game goes on; a profile of a player gone ends in the
        // restart popup (its OK quits, so the test stops before it).
        [Fact]
        public void A_gift_to_a_friend_who_blocks_gifts_is_refused_and_a_profile_of_a_player_gone_ends_in_the_restart_popup()
        {
            User friend = Rival("BlockedM4", 905000);
            User gone = Rival("GoneM3", 904000);
            // Set before SenderErr logs in; the gift request for this friend is refused with
            // AKS2001.
            friend.IsBlockPost = 1;
            using (GameRun run = Known("SenderErr"))
            {
                run.Do("click \"" + Row("BlockedM4") + "/SendButton\"", "click TextPopup(Clone)/Panel1/OKButton", "wait 0.5");
                Assert.Contains("Post/SendPost AKS2001", run.Text);
                Assert.Equal("대상 유저 정보가 없습니다.", Text(Popup));
                // The refused gift leaves the friend's post list empty, and the lobby stays
                // loaded.
                Assert.Empty(friend.Posts);
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("TextPopup(Clone)"));
                Assert.Equal("Lobby(Main)", Application.loadedLevelName);

                // Removed only after login, so the client still has a row for this player while
                // the server no longer knows them.
                lock (GameRun.Server.Sync) GameRun.Server.Users.Remove(gone.UserId);
                run.Do("click \"" + Row("GoneM3") + "/ProfileButton\"", "wait 0.5");
                Assert.Contains("User/UserDetailInfo AFS0001", run.Text);
                Assert.Equal("发生错误。请重启游戏。", Text(Popup));
                // The failed request opens no profile popup.
                Assert.Null(Driver.Find("ProfilePopup(Clone)"));
            }
        }
    }
}
