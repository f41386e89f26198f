/*
 * Exercises the mail and friend lobbies against the shared test server. Each test sets posts,
 * invites or scores directly on server users and then drives the client into the scene whose
 * requests read them, checking the rows, labels and popups it builds and the server state left
 * behind. Every direct server edit holds Server.Sync, the same lock Give takes. Result codes are
 * counted in the run's log with GameRun.Count, so a test can tell a request that was refused from
 * one that was never sent.
 */
extern alias server;
using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Lobby(Mail) and Lobby(Friend): the mail list, receiving mail, friend invites and the friend league (jobs L1, L2, F1, F2).</summary>
    public class MailTests
    {
        const string Camera = "UI Root (2D)/Camera/";
        /// <summary>
        /// Rows are named by postNum, so Grid plus a postNum returned by Give finds that post's
        /// row.
        /// </summary>
        const string Grid = Camera + "Anchor_Center/MailPanel/Grid/";
        const string NoMail = Camera + "Anchor_Center/MailPanel/NoMailLabel";
        const string AllReceive = Camera + "Anchor_BottomRight/AllRecieveButton";
        const string Row = Camera + "Anchor_Center/FriendPanel/Grid/FriendItem";
        const string InviteCount = Camera + "Anchor_Top/InviteCountLabel";
        const string Ok = "TextPopup(Clone)/Panel1/OKButton";

        /// <summary>
        /// Shorthand for the shared server, so each lock below names the same Sync object.
        /// </summary>
        static server::GameServer.Server Server { get { return GameRun.Server; } }
        static ClassPlayer Player { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>().classPlayer; } }
        static string Label(string path) { return GameRun.Get<UILabel>(path).text; }
        static server::GameServer.User User(string name) { return Server.FindUserByName(name); }

        /// <summary>A post in the player's mailbox on the server, as SendPost or a prize puts it there; its postNum.</summary>
        static string Give(string name, string itemCode, int count, string comment)
        {
            // Adds the post under the server lock and returns its PostNum, the row name the mail
            // grid uses.
            lock (Server.Sync) return Server.AddPost(User(name), itemCode, count, comment).PostNum;
        }

        /// <summary>A known player in Lobby(Main) once the lobby's first requests are answered.</summary>
        static GameRun InLobby(string name)
        {
            GameRun run = GameRun.Player(name);
            // The half second lets Lobby(Main)'s first requests be answered before the test acts.
            run.Do("wait 0.5");
            return run;
        }

        /// <summary>From Lobby(Main) to another lobby with its button.</summary>
        static void To(GameRun run, string button, string scene)
        {
            run.Do("click \"" + Camera + "Anchor_BottomCenter/" + button + "\"");
            // Waits for the scene load, then half a second more for the lobby's own first request.
            Assert.True(run.WaitFor(() => Application.loadedLevelName == scene));
            run.Do("wait 0.5");
        }

        static void Invite(GameRun run, string friendId)
        {
            // SetInfo fills the friend row with the given id, because the lobby lists no invitable
            // friends. The invite is then confirmed with OK and given time to reach the server.
            run.Do("send \"" + Row + "\" SetInfo " + friendId, "click \"" + Row + "/InviteButton\"", "click " + Ok, "wait 0.2");
        }

        [Fact]
        public void The_mailbox_shows_a_row_for_each_post_with_its_item_and_amount()
        {
            using (GameRun run = InLobby("MailReader"))
            {
                // Posts are given before the mail lobby opens, so its PostList request carries
                // them.
                string cube = Give("MailReader", "ZC000", 1, "CubeSender");
                string prize = Give("MailReader", "ZB000", 1000, "league prize");
                To(run, "MailButton", "Lobby(Mail)");

                Assert.Equal(1, GameRun.Count(run, "Post/PostList AKS0000"));
                // A cube post shows only its cube icon and amount; the gold one stays hidden.
                Assert.True(Driver.Find(Grid + cube + "/Cube").activeSelf);
                Assert.False(Driver.Find(Grid + cube + "/Gold").activeSelf);
                Assert.Equal("1", Label(Grid + cube + "/Cube/AmountLabel"));
                Assert.Equal("C第一个签到礼品到了!", Label(Grid + cube + "/Text"));
                Assert.Equal("7 /", Label(Grid + cube + "/Date"));
                // Formatted with N0 in the current culture, as the label formats it.
                Assert.Equal(1000.ToString("N0"), Label(Grid + prize + "/Gold/AmountLabel"));
                Assert.Equal("接收", Label(Grid + prize + "/RecieveButton/get"));
                Assert.False(Driver.Find(NoMail).activeSelf);
            }
        }

        [Fact]
        public void Receiving_one_mail_then_all_the_rest_fills_the_wallet_and_removes_the_rows()
        {
            using (GameRun run = InLobby("MailReceiver"))
            {
                server::GameServer.User user = User("MailReceiver");
                int gold = user.Gold, garnets = user.MoneyPoint, cubes = user.PlayPoint;
                string cube = Give("MailReceiver", "ZC000", 1, "CubeSender");
                string goldPost = Give("MailReceiver", "ZB000", 500, "gift");
                string garnetPost = Give("MailReceiver", "ZA000", 5, "gift");
                To(run, "MailButton", "Lobby(Mail)");

                // Receiving one post removes only its row; the gold post's row stays.
                run.Do("click \"" + Grid + cube + "/RecieveButton\"", "wait 0.2");
                Assert.Equal(1, GameRun.Count(run, "Post/ReceivePost AKS3000"));
                Assert.Null(Driver.Find(Grid + cube));
                Assert.NotNull(Driver.Find(Grid + goldPost));
                Assert.Equal(cubes + 1, Player.userplaypoint);
                // Three posts less the one received leave 2.
                Assert.Equal(2, Player.postcount);
                // The top cube label shows the count above five: with 6 cubes it reads +1.
                Assert.Equal("+" + (cubes + 1 - 5), Label(Camera + "Anchor_Top/Cube/Label"));

                run.Do("click \"" + AllReceive + "\"");
                Assert.Equal("收取所有邮件吗？", GameRun.PopupText);
                run.Do("click " + Ok, "wait 0.2");
                // Receive-all takes both remaining posts in one ReceivePost request, so the
                // success count rises from 1 to 2, not 3.
                Assert.Equal(2, GameRun.Count(run, "Post/ReceivePost AKS3000"));
                Assert.Null(Driver.Find(Grid + goldPost));
                Assert.Null(Driver.Find(Grid + garnetPost));
                Assert.True(Driver.Find(NoMail).activeSelf);
                // Gold and garnets rise by the two posts' amounts, 500 and 5, in both the labels
                // and the server record.
                Assert.Equal((gold + 500).ToString("N0"), Label(Camera + "Anchor_Top/Gold/Label"));
                Assert.Equal((garnets + 5).ToString("N0"), Label(Camera + "Anchor_Top/Garnet/Label"));
                Assert.Equal(0, Player.postcount);
                Assert.Empty(user.Posts);
                Assert.Equal(gold + 500, user.Gold);
            }
        }

        [Fact]
        public void Mail_already_gone_is_refused_and_an_empty_mailbox_shows_its_label_and_has_nothing_to_receive()
        {
            using (GameRun run = InLobby("MailGone"))
            {
                string post = Give("MailGone", "ZB000", 100, "gift");
                To(run, "MailButton", "Lobby(Mail)");
                // Cleared on the server after the list is shown, so the row the client still
                // displays points to a post that no longer exists.
                lock (Server.Sync) User("MailGone").Posts.Clear();
                run.Do("click \"" + Grid + post + "/RecieveButton\"", "wait 0.2");
                Assert.Equal(1, GameRun.Count(run, "Post/ReceivePost AKS3001"));
                Assert.Equal("无收取的邮件。", GameRun.PopupText);
                run.Do("click " + Ok);

                run.Do("click \"" + Camera + "Anchor_TopLeft/LobbyButton\"");
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(Main)"));
                To(run, "MailButton", "Lobby(Mail)");
                // Coming back with no posts gives the empty-list reply and the no-mail label.
                Assert.Equal(1, GameRun.Count(run, "Post/PostList AKS0001"));
                Assert.True(Driver.Find(NoMail).activeSelf);
                Assert.Equal("没有收到的邮件.", Label(NoMail));

                run.Do("click \"" + AllReceive + "\"");
                Assert.Equal("无收取的邮件。", GameRun.PopupText);
                // The count stays at 1: with an empty mailbox, receive-all shows the popup without
                // sending a request.
                Assert.Equal(1, GameRun.Count(run, "Post/ReceivePost AKS3001"));
            }
        }

        [Fact]
        public void The_friend_lobby_shows_its_labels_and_an_invite_confirmed_with_ok_raises_the_count_and_pays_its_rewards()
        {
            using (GameRun run = InLobby("Inviter"))
            {
                To(run, "FriendButton", "Lobby(Friend)");
                // A new inviter starts at zero invites, and the panel says no friend can be
                // invited.
                Assert.Equal("目前邀请0名", Label(InviteCount));
                Assert.Equal("没有可邀请的朋友。", Label(Camera + "Anchor_Center/FriendPanel/NotificationLabel"));
                Assert.Equal("邀请朋友奖励", Label(Camera + "Anchor_Bottom/Reward/Title"));

                // The row is filled by hand, and the invite button opens a confirmation popup
                // naming the friend's id.
                run.Do("send \"" + Row + "\" SetInfo 5550001", "click \"" + Row + "/InviteButton\"");
                Assert.StartsWith("给5550001发送kakaotalk", GameRun.PopupText);
                run.Do("click " + Ok, "wait 0.2");
                // One accepted invite, counted both by the client label and by the server's
                // Invites entry.
                Assert.Equal(1, GameRun.Count(run, "Friend/FriendInvite AHS0000"));
                Assert.Equal("目前邀请1名", Label(InviteCount));
                Assert.True(User("Inviter").Invites.ContainsKey("5550001"));
                // The popup's rewards: 1 cube, 100 gold, 20 AP; at five invites the friend lobby's 5,000 gold.
                Assert.Equal("参与 20AP", Label(Camera + "ActivePointNotification_Popup(Clone)/Label"));
                // Starting from 5 cubes and 5,000 gold, one invite gives 6, 5,100 and 20 AP.
                Assert.Equal(new[] { 6, 5100, 20 }, new[] { Player.userplaypoint, Player.usergold, Player.useractivepoint });
                for (int i = 2; i <= 5; i++) Invite(run, "555000" + i);
                Assert.StartsWith("祝贺邀请成功5名朋友!", GameRun.PopupText);
                // Five invites give 5 cubes and 500 gold, plus the 5,000 reward: 10 and 10,500.
                // Their 100 AP appear as AP back at 0 and one active count.
                Assert.Equal(new[] { 10, 10500, 0, 1 }, new[] { Player.userplaypoint, Player.usergold, Player.useractivepoint, Player.useractivecount });
                Assert.Equal(10500, User("Inviter").Gold);
            }
        }

        [Fact]
        public void Invites_to_a_player_to_a_friend_invited_before_and_over_the_daily_limit_are_refused()
        {
            using (GameRun run = InLobby("Inviter2"))
            {
                To(run, "FriendButton", "Lobby(Friend)");
                lock (Server.Sync) Server.NewUser("already-playing-device", "AlreadyPlaying");
                // The id is the name of an existing server user, so the invite is refused as a
                // friend already playing.
                Invite(run, "AlreadyPlaying");
                Assert.Equal(1, GameRun.Count(run, "Friend/FriendInvite AHS0001"));
                Assert.Equal("是已进入游戏的朋友。", GameRun.PopupText);

                // Invited from an earlier start: this start's row still offers the invite.
                lock (Server.Sync) User("Inviter2").Invites["5550002"] = DateTime.Now;
                Invite(run, "5550002");
                Assert.Equal(1, GameRun.Count(run, "Friend/FriendInvite AHS0003"));
                Assert.StartsWith("已邀请过的朋友。", GameRun.PopupText);

                lock (Server.Sync)
                    for (int i = 0; i < 29; i++) User("Inviter2").Invites["other-" + i] = DateTime.Now;
                Invite(run, "5550003");
                Assert.Equal(1, GameRun.Count(run, "Friend/FriendInvite AHS0002"));
                Assert.Equal("已超过1天邀请数。1天可邀请30次。", GameRun.PopupText);
                // No invite succeeded, so the client's count stays at 0.
                Assert.Equal("目前邀请0名", Label(InviteCount));
            }
        }

        [Fact]
        public void The_friend_league_lists_the_players_and_gives_a_top_three_player_the_prize_post_once_a_week()
        {
            // The league finds the player's own row by comparing the player's name with the userId: a name that is the id.
            string name = Server.NextUserId.ToString();
            using (GameRun run = InLobby(name))
            {
                // int.MaxValue keeps this player at rank 1 whatever scores the other users hold.
                lock (Server.Sync) User(name).Record.Score = int.MaxValue;
                // The league request is sent straight to LobbyMainManager's FriendLeagueInfo.Work
                // instead of through a button.
                run.Do("send LobbyMainManager FriendLeagueInfo.Work", "wait 0.2");
                Assert.Equal(1, GameRun.Count(run, "Friend/FriendLeagueInfo BLS0000"));
                Assert.Equal(1, GameRun.Count(run, "Post/FriendLeagueGift BMS0000"));
                var league = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>().classFriendLeague;
                // Every server user appears in the league list, and this player's row is matched
                // by userid.
                Assert.Equal(Server.Users.Count, league.Count);
                Assert.Equal(1, league.Single(r => r.userid == User(name).UserId).rank);
                Assert.Equal("OK", GameRun.Global.leaguestring);
                // The prize arrives as a post on the server, and the client's post count shows it.
                Assert.Equal(1, Player.postcount);
                Assert.Equal("ZB000", User(name).Posts.Single().ItemCode);

                // A second time in the same week: refused, no second prize.
                run.Do("send LobbyMainManager FriendLeagueInfo.Work", "wait 0.2");
                // The second gift request gets a different reply code, and the server still has
                // one post.
                Assert.Equal(1, GameRun.Count(run, "Post/FriendLeagueGift BMS0002"));
                Assert.Single(User(name).Posts);
            }
        }

        [Fact]
        public void A_player_outside_the_top_three_gets_the_weekly_ranking_and_no_prize()
        {
            using (GameRun run = InLobby("LeagueLoser"))
            {
                // The league request is sent only after a trip to the mail lobby and back to
                // Lobby(Main).
                To(run, "MailButton", "Lobby(Mail)");
                run.Do("click \"" + Camera + "Anchor_TopLeft/LobbyButton\"");
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(Main)"));
                run.Do("wait 0.5", "send LobbyMainManager FriendLeagueInfo.Work", "wait 0.2");
                Assert.Equal(1, GameRun.Count(run, "Friend/FriendLeagueInfo BLS0000"));
                // With no score set, the player is outside the top three: no gift request is sent,
                // and the week ranking popup opens instead.
                Assert.DoesNotContain("Post/FriendLeagueGift", run.Text);
                Assert.NotNull(Driver.Find("WeekRankPopup(Clone)"));
                Assert.Empty(User("LeagueLoser").Posts);
            }
        }
    }
}
