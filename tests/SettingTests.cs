/*
 * Drives the running game through the Lobby(Setting) screen and checks each effect in three
 * places: the option files under persistentDataPath, the scene objects, and the shared test
 * server's records and request log. Each test gets a logged-in GameRun through SettingPlayer or
 * GameRun.Player and disposes it with using. Most steps click by object path and then wait, so a
 * later assertion sees the finished request. Tests that change shared server data put it back in a
 * finally block.
 */
extern alias server;
using System.IO;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Lobby(Setting): the option toggles, push, coupons, log out, unregister and the prologue movie (jobs T1-T6).</summary>
    public class SettingTests
    {
        /// <summary>
        /// Toggle and button names are appended straight after this prefix, so Center must end at
        /// the panel that holds them.
        /// </summary>
        const string Center = GameRun.Center;
        /// <summary>
        /// Clicking this OK button confirms the question on screen or dismisses the result message.
        /// Tests click it before opening anything else.
        /// </summary>
        const string Popup = "TextPopup(Clone)/Panel1/OKButton";
        /// <summary>
        /// Register appends "1" or "2" to this prefix: the input sits under Panel2 and the OK
        /// button under Panel1.
        /// </summary>
        const string Coupon = "CouponPopup(Clone)/Panel";

        /// <summary>
        /// These properties search the scene on every read, so after a scene load they reach the
        /// new objects. GameObject.Find returns null when the object is absent, and the chained
        /// call would then throw.
        /// </summary>
        static ClassPlayer Player { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>().classPlayer; } }
        static ClassOption Option { get { return GameObject.Find("Option").GetComponent<CsOptionSetting>().option; } }
        static bool Music { get { return GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying; } }
        /// <summary>
        /// The toggle's state is read from its "On" child's own activeSelf flag, not from any
        /// stored option value.
        /// </summary>
        static bool Shown(string toggle) { return Driver.Find(Center + toggle + "/On").activeSelf; }
        /// <summary>
        /// The file's whole text is compared, so it must be exactly "On", "Off" or, for league,
        /// "0".
        /// </summary>
        static string OptionFile(string name) { return File.ReadAllText(Path.Combine(Application.persistentDataPath, name)); }

        /// <summary>From Lobby(Main) to Lobby(Setting) with the lobby's SettingButton.</summary>
        static void ToSetting(GameRun run)
        {
            // The path is quoted because it contains spaces.
            run.Do("click \"UI Root (2D)/Camera/Anchor_BottomCenter/SettingButton\"");
            Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(Setting)"));
            // A short wait lets the new scene finish starting before the caller clicks in it.
            run.Do("wait 0.1");
        }

        /// <summary>
        /// The caller owns the returned run and must dispose it; every test wraps it in using.
        /// </summary>
        static GameRun SettingPlayer(string name)
        {
            GameRun run = GameRun.Player(name);
            ToSetting(run);
            return run;
        }

        [Fact]
        public void The_option_toggles_write_their_files_move_their_sprites_stop_the_music_and_are_read_back_at_the_next_login()
        {
            string device;
            // The data directory is kept so a second GameRun can start on the same device data,
            // like a restart.
            using (GameRun run = SettingPlayer("OptionSetter"))
            {
                device = run.DataDir;
                Assert.True(Music);
                // One click on each toggle turns it from its default On to Off, as the file checks
                // below require.
                foreach (string toggle in new[] { "BGMButton", "SEButton", "VibeButton", "HitButton" })
                    run.Do("click \"" + Center + toggle + "\"");
                run.Do("wait 0.1");
                // File names do not follow button names: HitButton writes "earthquake" and
                // VibeButton writes "vibe".
                foreach (string file in new[] { "bgm", "se", "vibe", "earthquake" })
                    Assert.Equal("Off", OptionFile(file));
                Assert.False(Shown("BGMButton") || Shown("SEButton") || Shown("VibeButton") || Shown("HitButton"));
                // PushButton was not clicked, so it must still show On. This proves the four
                // clicks hit only their own toggles.
                Assert.True(Shown("PushButton"));
                Assert.False(Music);
            }
            // A fresh GameRun on the same directory must read the options back from the files
            // written above.
            using (GameRun again = new GameRun(device))
            {
                Assert.True(again.LogIn());
                // Both arrays use the order bgm, se, vibe, earthquake, push, so the fifth entry is
                // the untouched push option.
                Assert.Equal(new[] { "Off", "Off", "Off", "Off", "On" },
                    new[] { Option.bgmonoff, Option.seonoff, Option.vibrateonoff, Option.earthquakeonoff, Option.pushonoff });
                ToSetting(again);
                Assert.False(Shown("BGMButton") || Shown("VibeButton"));
                Assert.False(Music);

                // Do runs several commands in order. Turning music back on must write "On" and
                // restart the SoundManager's AudioSource.
                again.Do("click \"" + Center + "BGMButton\"", "wait 0.1");
                Assert.Equal("On", OptionFile("bgm"));
                Assert.True(Shown("BGMButton"));
                Assert.True(Music);
            }
        }

        [Fact]
        public void Push_off_asks_first_then_push_off_and_on_reach_the_server_and_the_option_is_kept()
        {
            using (GameRun run = SettingPlayer("PushSetter"))
            {
                // The server-side user is fetched once; its IsBlockPush field is read again after
                // each request below.
                server::GameServer.User user = GameRun.Server.FindUserByName("PushSetter");
                run.Do("click \"" + Center + "PushButton\"");
                // Only turning push off asks first. The later click at 92 turns push on without
                // any popup.
                Assert.Equal("解除机甲酷跑推送通知吗？", GameRun.PopupText);
                run.Do("click TextPopup(Clone)/Panel1/CancelButton", "wait 1");
                Assert.Null(Driver.Find("TextPopup(Clone)"));
                // After Cancel, no BlockPush request may appear in the log and the push file stays
                // "On".
                Assert.DoesNotContain("User/BlockPush", run.Text);
                Assert.Equal("On", OptionFile("push"));

                run.Do("click \"" + Center + "PushButton\"", "click " + Popup, "wait 1");
                // The confirmed request is logged with BNS0000, and the server then holds
                // IsBlockPush 1.
                Assert.Contains("User/BlockPush BNS0000", run.Text);
                Assert.Equal(1, user.IsBlockPush);
                Assert.Equal("Off", OptionFile("push"));
                Assert.Equal("Off", Option.pushonoff);
                Assert.False(Shown("PushButton"));

                run.Do("click \"" + Center + "PushButton\"", "wait 1");
                // Turning push on is logged with BNS0001 and sets IsBlockPush back to 0.
                Assert.Contains("User/BlockPush BNS0001", run.Text);
                Assert.Equal(0, user.IsBlockPush);
                Assert.Equal("On", OptionFile("push"));
                Assert.True(Shown("PushButton"));
            }
        }

        /// <summary>Opens the coupon popup, types the code (none when null) and presses OK.</summary>
        static void Register(GameRun run, string code)
        {
            run.Do("click \"" + Center + "CouponButton\"");
            // With a null code nothing is typed, so OK is pressed on an empty input.
            if (code != null) run.Do("type " + Coupon + "2/Input/Label " + code);
            run.Do("wait 0.1", "click " + Coupon + "1/OKButton", "wait 1");
        }

        [Fact]
        public void A_known_coupon_rewards_once_and_the_same_code_again_is_refused()
        {
            // The coupon is added to the shared server for this test only; the finally block
            // removes it again even when an assertion fails.
            GameRun.Server.Coupons["SETTING-ONCE"] = new server::GameServer.Reward("ZA000", 7);
            try
            {
                using (GameRun run = SettingPlayer("CouponSetter"))
                {
                    server::GameServer.User user = GameRun.Server.FindUserByName("CouponSetter");
                    // The balance is read from the server before redeeming. With a reward of 7,
                    // the server and the client must both end at this value plus 7.
                    int garnets = user.MoneyPoint;
                    Register(run, "SETTING-ONCE");
                    Assert.Contains("Coupon/CouponRegister BKS0000", run.Text);
                    Assert.Null(Driver.Find("CouponPopup(Clone)"));
                    Assert.Equal(garnets + 7, user.MoneyPoint);
                    Assert.Equal(garnets + 7, Player.usermoneypoint);

                    // The result message is dismissed before the popup is opened a second time.
                    run.Do("click " + Popup);
                    Register(run, "SETTING-ONCE");
                    // Redeeming the same code again is logged with BKS0002, and both balances stay
                    // at the value reached after the first use.
                    Assert.Contains("Coupon/CouponRegister BKS0002", run.Text);
                    Assert.Equal(garnets + 7, user.MoneyPoint);
                    Assert.Equal(garnets + 7, Player.usermoneypoint);
                }
            }
            finally
            {
                GameRun.Server.Coupons.Remove("SETTING-ONCE");
            }
        }

        [Fact]
        public void An_unknown_coupon_is_refused_and_an_empty_code_only_closes_the_popup()
        {
            using (GameRun run = SettingPlayer("CouponGuesser"))
            {
                // Here the client's balance is the baseline. BKS0001 must leave it unchanged.
                int garnets = Player.usermoneypoint;
                Register(run, "NO-SUCH-CODE");
                Assert.Contains("Coupon/CouponRegister BKS0001", run.Text);
                Assert.Equal(garnets, Player.usermoneypoint);

                run.Do("click " + Popup);
                Register(run, null);
                // Only one CouponRegister line may exist, from the unknown code, so an empty code
                // sends no request at all.
                Assert.Equal(1, run.Text.Split('\n').Count(l => l.StartsWith("Coupon/CouponRegister")));
                Assert.Null(Driver.Find("CouponPopup(Clone)"));
                Assert.Null(Driver.Find("TextPopup(Clone)"));
            }
        }

        [Fact]
        public void Log_out_clears_the_prefs_and_goes_back_to_the_prologue_and_the_same_player_logs_in_again()
        {
            // A returning player: the second start reads the player info saved on the device.
            string device;
            // The first run only creates device data for this player. The second run reuses that
            // directory as a returning player.
            using (GameRun first = GameRun.Player("LogOutSetter")) device = first.DataDir;
            using (GameRun run = GameRun.Player("LogOutSetter", null, null, device))
            {
                ToSetting(run);
                // The PlayerInfo pref must exist first, or the check after logging out would prove
                // nothing.
                Assert.True(PlayerPrefs.HasKey("PlayerInfo"));
                run.Do("click \"" + Center + "LogOutButton\"");
                Assert.Equal("要从机甲酷跑退出吗？", GameRun.PopupText);
                run.Do("click " + Popup);
                Assert.Equal("完成退出。", GameRun.PopupText);
                // Logging out must remove all three keys, not just the player info.
                Assert.False(PlayerPrefs.HasKey("PlayerInfo") || PlayerPrefs.HasKey("LOGIN_ID") || PlayerPrefs.HasKey("CONDITION_APPLY"));

                run.Do("click " + Popup);
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Prologue"));
                Assert.True(run.LogIn(), run.Text);
                // The log shows two successful CheckUUID calls: one at the start of this run and
                // one at the login after logging out.
                Assert.Equal(2, GameRun.Count(run, "Account/CheckUUID AAS0000"));
                Assert.Equal("LogOutSetter", Player.me);
                Assert.DoesNotContain("Exception", run.Text);
            }
        }

        [Fact]
        public void Unregister_removes_the_player_clears_the_prefs_and_the_next_start_is_a_new_player()
        {
            // A new player who accepted the terms and chose a name.
            using (GameRun run = new GameRun())
            {
                // A fresh device is asked for a name; the terms must be accepted before LogIn can
                // enter it.
                Assert.True(run.WaitFor(GameRun.NameAsked));
                run.AcceptTerms();
                Assert.True(run.LogIn("UnRegSetter"));
                // The CONDITION_APPLY pref set by accepting the terms is checked here so its
                // removal at 198 means something.
                Assert.Equal("APPLY", PlayerPrefs.GetString("CONDITION_APPLY"));
                run.Do("wait 1");
                ToSetting(run);
                run.Do("click \"" + Center + "UnRegButton\"");
                Assert.StartsWith("[!!同意退出游戏]", GameRun.PopupText);
                run.Do("click " + Popup, "wait 1");
                Assert.Contains("User/UserOut YAS0000", run.Text);
                // After UserOut succeeds, the server no longer finds the user by name.
                Assert.Null(GameRun.Server.FindUserByName("UnRegSetter"));
                Assert.Equal("完成退出游戏。", GameRun.PopupText);
                Assert.False(PlayerPrefs.HasKey("LOGIN_ID") || PlayerPrefs.HasKey("CONDITION_APPLY"));
                // Unregistering also resets the league option file to "0".
                Assert.Equal("0", OptionFile("league"));

                run.Do("click " + Popup);
                // The game returns through Prologue and then Intro to the name prompt. CheckUUID
                // now answers AAS0001 because the device's player is gone.
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Prologue"));
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Intro"));
                Assert.True(run.WaitFor(GameRun.NameAsked));
                Assert.Contains("Account/CheckUUID AAS0001", run.Text);
            }
        }

        [Fact]
        public void The_movie_button_plays_the_prologue_movie()
        {
            using (GameRun run = SettingPlayer("MovieSetter"))
            {
                // Movie plays are counted before and after the click, so lines already in the log
                // do not matter; the click must add exactly one.
                int before = GameRun.Count(run, "Handheld.PlayFullScreenMovie: prolog.mp4");
                run.Do("click \"" + Center + "MovieButton\"");
                Assert.Equal(before + 1, GameRun.Count(run, "Handheld.PlayFullScreenMovie: prolog.mp4"));
            }
        }
    }
}
