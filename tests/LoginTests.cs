/*
 * Checks the login flow end to end. GameRun starts a client on a fresh or reused DataDir, the
 * in-process test server answers, and each test reads the client's PlayerPrefs, its global data
 * and the run's log text. The server object is shared by every test, so each test uses its own
 * player names, and any server setting a test changes is restored in a finally block. Tests that
 * restart on one device open the second run only after disposing the first, so the second reads
 * what the first saved.
 */
extern alias server;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Prefix for the centre-anchored login widgets, reused from GameRun.
        /// </summary>
        const string Center = GameRun.Center;

        /// <summary>
        /// The whole player data component, read again on every use, because these tests check both
        /// classPlayer and playerInfo.
        /// </summary>
        static CsInGamePlayerData Player { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); } }


        [Fact]
        public void Key_exchange_gives_the_client_the_servers_keys()
        {
            using (GameRun run = new GameRun())
            {
                Assert.True(run.LogIn("LoginKeyUser"));
                // The log holds the key-exchange request's reply line ending in this code.
                Assert.Contains("/ 00S0000", run.Text);
                // The client's temp must equal what the server holds for this user and be 20 long.
                Assert.Equal(GameRun.Server.TempOf(GameRun.Server.FindUserByName("LoginKeyUser")), GameRun.Global.temp);
                Assert.Equal(20, GameRun.Global.temp.Length);
            }
        }

        [Fact]
        public void A_new_player_whose_name_is_taken_is_asked_again_then_logs_in_with_a_free_name()
        {
            // The name is made taken before the client starts by registering it for another
            // device.
            GameRun.Server.NewUser("someone-elses-device-0001", "LoginTaken");
            using (GameRun run = new GameRun())
            {
                // A fresh DataDir has no saved player, so the run stops at the name window.
                Assert.True(run.WaitFor(GameRun.NameAsked));
                run.Do("type \"" + Center + "NickWindow/Input/Label\" LoginTaken", "click \"" + Center + "NickWindow/OKButton\"", "wait 1");
                // The refusal comes exactly once, and the name field is cleared so the player can
                // type again.
                Assert.Equal(1, GameRun.Count(run, "Account/CheckName AAS1002"));
                Assert.Equal("", GameRun.Get<UILabel>(Center + "NickWindow/Input/Label").text);

                // OK with the empty field sends no second CheckName: the refusal count stays at 1
                // and no success reply appears.
                run.Do("click \"" + Center + "NickWindow/OKButton\"", "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Account/CheckName AAS1002"));
                Assert.DoesNotContain("Account/CheckName AAS1000", run.Text);

                Assert.True(run.LogIn("LoginFresh"));
                Assert.Contains("Account/CheckName AAS1000", run.Text);
                Assert.Equal("LoginFresh", Player.classPlayer.me);
                // A newly named player starts in the tutorial.
                Assert.True(Player.classPlayer.isTuto);
            }
        }

        [Fact]
        public void A_returning_player_logs_in_without_the_name_window_and_keeps_the_saved_profile()
        {
            string device;
            using (GameRun first = new GameRun())
            {
                device = first.DataDir;
                Assert.True(first.LogIn("LoginReturner"));
                // The first login leaves a saved profile in PlayerPrefs, which the second run
                // relies on.
                Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerInfo")));
            }
            using (GameRun again = new GameRun(device))
            {
                // LogIn without a name: the saved device is recognised by its UUID instead of the
                // name window.
                Assert.True(again.LogIn());
                Assert.DoesNotContain("Account/CheckName", again.Text);
                Assert.Contains("Account/CheckUUID AAS0000", again.Text);
                Assert.True(CsUserDataManager.instance.isLoad);
                Assert.Equal("LoginReturner", Player.playerInfo.UserName);
                // The profile comes from the saved data, with no character list request and no
                // tutorial.
                Assert.DoesNotContain("Character/CharacterList", again.Text);
                Assert.False(Player.classPlayer.isTuto);
            }
        }

        [Fact]
        public void Update_maintenance_and_bad_player_replies_stop_the_login_with_their_popup()
        {
            // Held in a local so the finally block restores the same shared object.
            server::GameServer.Server server = GameRun.Server;
            try
            {
                // 1.1.5 and 1.2 both fail while 1.1.4 gets through to the maintenance check, so
                // the client accepts 1.1.4 and refuses anything newer.
                server.GameVersion = "1.1.5";
                using (GameRun run = new GameRun())
                {
                    Assert.False(run.LogIn("LoginUpdater"));
                    Assert.StartsWith("不是最新版本。", GameRun.PopupText);
                    run.Do("click TextPopup(Clone)/Panel1/OKButton");
                    // OK on the update popup opens the store page, which shows up as an OpenURL
                    // line in the log.
                    Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details", run.Text);
                }
                // The versions compare part by part: 1.2 is newer than 1.1.4.
                server.GameVersion = "1.2";
                using (GameRun run = new GameRun())
                {
                    Assert.False(run.LogIn("LoginUpdater2"));
                    Assert.StartsWith("不是最新版本。", GameRun.PopupText);
                }
                server.GameVersion = "1.1.4";
                server.IsServerCheck = 1;
                using (GameRun run = new GameRun())
                {
                    Assert.False(run.LogIn("LoginMaintained"));
                    Assert.StartsWith("正在维护服务器。", GameRun.PopupText);
                    // The maintenance popup shows the server's window as start~end.
                    Assert.Contains(server.StartTime + "~" + server.EndTime, GameRun.PopupText);
                }
                server.IsServerCheck = 0;
                server.RefusedPlayer = "LoginRefused";
                using (GameRun run = new GameRun())
                {
                    Assert.False(run.LogIn("LoginRefused"));
                    Assert.Equal("玩家信息错误。", GameRun.PopupText);
                    // A refused player leaves no LOGIN_ID saved, so the next start does not reuse
                    // it.
                    Assert.Equal("", PlayerPrefs.GetString("LOGIN_ID"));
                }
            }
            finally
            {
                // Restored whether or not an assertion failed, because later tests share this
                // server.
                server.GameVersion = "1.1.4";
                server.IsServerCheck = 0;
                server.RefusedPlayer = null;
            }
        }

        [Fact]
        public void The_terms_are_accepted_then_guest_and_typed_id_logins_reach_auth()
        {
            using (GameRun run = new GameRun())
            {
                Assert.True(run.WaitFor(GameRun.NameAsked));
                // CsLogIn.Start hides the terms popup and the login buttons: their messages are sent as the buttons would send them.
                string terms = "send \"" + Center + "ConditionsPopup\" ", login = "send \"" + Center + "Login\" ";
                // The terms OK stays disabled until both checkboxes are ticked.
                Assert.False(GameRun.Get<UIButton>(Center + "ConditionsPopup/OKButton").isEnabled);
                run.Do(terms + "OnConditionCheckButton", terms + "OnPrivateCheckButton");
                Assert.True(GameRun.Get<UIButton>(Center + "ConditionsPopup/OKButton").isEnabled);
                run.Do(terms + "OnConditionOKButton");
                // Accepting stores the flag that later starts on this device read.
                Assert.Equal("APPLY", PlayerPrefs.GetString("CONDITION_APPLY"));

                // The guest login goes through its confirmation popup and gets one Auth success,
                // which registers a server user for the client's uuid.
                run.Do(login + "OnGuestPopup", "click TextPopup(Clone)/Panel1/OKButton", "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Account/Auth AAS2000"));
                Assert.NotNull(GameRun.Server.FindUserByUuid(GameRun.Global.uuid));
            }

            // The typed-ID login takes the terms accepted at an earlier start on the device (CsLogIn reads them in Awake).
            string device;
            using (GameRun first = new GameRun())
            {
                Assert.True(first.WaitFor(GameRun.NameAsked));
                // Accepting the terms in a first run saves them to this DataDir for the second
                // run.
                first.AcceptTerms();
                device = first.DataDir;
            }
            using (GameRun run = new GameRun(device))
            {
                Assert.True(run.WaitFor(GameRun.NameAsked));
                // OnLogin opens the ID box, and the gui command types into it, which stores the ID
                // before any request is sent.
                run.Do("send \"" + Center + "Login\" OnLogin", "gui \"LOG IN\" TypedId");
                Assert.Equal("TypedId", PlayerPrefs.GetString("LOGIN_ID"));
                run.Do("wait 1");
                // The typed ID reaches Auth once the wait lets the request complete.
                Assert.Equal(1, GameRun.Count(run, "Account/Auth AAS2000"));
            }
        }
    }
}
