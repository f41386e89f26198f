/*
 * Drives the garage scene through GameRun with scripted clicks, presses and drags, and checks the
 * robot browser against both the client's ClassPlayer and the test server's user record. Each test
 * opens its own GameRun for a named player, and Player, Shown and Click read whatever scene is
 * live, so they only hold while that run is open. The buying and choosing tests then open a second
 * GameRun on the same DataDir to show that the choice survives a restart. That second run is
 * created only after the first has been disposed.
 */
extern alias server;
using System;
using EngineHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GarageTests
    {
        /// <summary>
        /// Prefix shared by every bottom-anchored garage widget. Shown and Click append a child
        /// path to it, so it must keep its closing slash.
        /// </summary>
        const string Bottom = "UI Root (2D)/Camera/Anchor_BottomCenter/";
        /// <summary>
        /// Kept with its surrounding quotes so the press, drag and release commands pass a path
        /// containing spaces as a single argument.
        /// </summary>
        const string Touch = "\"UI Root (2D)/Camera/TouchArea\"";
        /// <summary>
        /// A whole command rather than a path: it is passed to Do as it stands to confirm whichever
        /// text popup is open.
        /// </summary>
        const string Ok = "click TextPopup(Clone)/Panel1/OKButton";

        /// <summary>
        /// Looked up again on every read, so it follows the GlobalData object of the current run
        /// instead of holding one from an earlier run.
        /// </summary>
        static ClassPlayer Player { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>().classPlayer; } }
        /// <summary>
        /// Returns false both when the object is missing and when it or a parent is inactive, so a
        /// hidden widget and an absent one read the same.
        /// </summary>
        static bool Shown(string path) { GameObject go = Driver.Find(Bottom + path); return go != null && go.activeInHierarchy; }
        /// <summary>
        /// Produces a click command whose whole bottom-anchored path is quoted as one argument.
        /// </summary>
        static string Click(string button) { return "click \"" + Bottom + button + "\""; }

        // A press and a drag to the right, released: CsPlayerChangeTouch turns to the next robot.
        static readonly string[] DragRight = { "press " + Touch, "send " + Touch + " OnDrag 120,0", "release " + Touch };
        // A press and release without a drag, on the left half of the screen: the previous robot.
        static readonly string[] PressLeft = { "press " + Touch + " 100 360", "release " + Touch + " 100 360" };

        /// <summary>A known player who also owns leira (B0000), logged in on a new device and in the garage.</summary>
        static GameRun OwnerOfTwo(string name)
        {
            // The callback edits the server user before login, so the client receives leira as
            // already owned.
            GameRun run = GameRun.Player(name, u => GameRun.Server.AddCharacter(u, "B0000"));
            // The one-second wait lets the garage scene finish loading before the caller's first
            // command.
            run.Do(Click("GarageButton"), "wait 1");
            return run;
        }

        [Fact]
        public void Pressing_and_dragging_browses_the_robots_with_their_buy_or_select_buttons_and_price()
        {
            using (GameRun run = GameRun.Player("Browser"))
            {
                run.Do(Click("GarageButton"), "wait 1");
                // Only the scene name is checked here; the first robot shown is elias, read from
                // its own level label.
                Assert.Equal("Lobby(Garage)", Application.loadedLevelName);
                Assert.Equal("Lv.1 埃利亚斯", GameRun.Get<UILabel>(Bottom + "eliasText/LevelLabel").text);
                // An owned robot shows select and relay and hides buy, lock and price.
                Assert.True(Shown("SelectButton") && Shown("RelayButton"));
                Assert.False(Shown("BuyButton") || Shown("LockIcon") || Shown("Cost"));

                run.Do(PressLeft);   // a press on the left half of the screen: the previous robot
                // Pressing left from elias lands on index 3, nova. The two drags right below then
                // go 3 → 0 → 1, so the browser wraps both ways over four robots.
                Assert.Equal(3, Player.selectingChar);
                Assert.Equal("Lv.1 诺瓦", GameRun.Get<UILabel>(Bottom + "novaText/LevelLabel").text);
                Assert.True(Shown("BuyButton") && Shown("LockIcon"));
                Assert.Equal("300", GameRun.Get<UILabel>(Bottom + "Cost/Label").text);
                // An unowned robot shows only buy, lock and price, and the previous robot's name
                // panel is hidden.
                Assert.False(Shown("SelectButton") || Shown("RelayButton") || Shown("eliasText"));

                run.Do(DragRight);
                run.Do(DragRight);
                Assert.Equal(1, Player.selectingChar);
                // leira, index 1, costs 100, against nova's 300.
                Assert.Equal("100", GameRun.Get<UILabel>(Bottom + "Cost/Label").text);
                Assert.True(Shown("leiraText") && Shown("BuyButton"));
            }
        }

        [Fact]
        public void Buying_a_robot_makes_it_owned_and_the_play_robot_lowers_the_garnet_and_is_saved()
        {
            string device;
            using (GameRun run = GameRun.Player("Buyer"))
            {
                // Kept so the second run can reopen the same device data and log in without a
                // name.
                device = run.DataDir;
                server::GameServer.User user = GameRun.Server.FindUserByName("Buyer");
                // 150 garnets minus leira's price of 100 leaves 50, the balance checked below on
                // both the server and the client.
                user.MoneyPoint = 150;
                run.Do(Click("GarageButton"), "wait 1");
                run.Do(DragRight);
                run.Do(Click("BuyButton"));
                Assert.StartsWith("100以石榴石购买雷拉机器人。", GameRun.PopupText);
                run.Do(Ok, "wait 1");

                // run.Text is the run's log. The request line with its reply code shows that the
                // purchase went through the server.
                Assert.Contains("Character/PurchaseCharacter AMS0000", run.Text);
                Assert.StartsWith("雷拉 完成机器人购买。", GameRun.PopupText);
                Assert.True(user.Characters.ContainsKey("B0000"));
                Assert.Equal(50, user.MoneyPoint);
                Assert.Equal(50, Player.usermoneypoint);
                // A robot bought here also becomes the play robot, index 1, and shows the selected
                // mark and the part setting button.
                Assert.Equal(1, Player.currentChar);
                Assert.True(Shown("SelectButton/Selected") && Shown("PartSettingButton"));
                Assert.False(Shown("BuyButton") || Shown("LockIcon"));
            }
            // Opened only after the first run is disposed, on the same DataDir, so it reads what
            // that run saved.
            using (GameRun again = new GameRun(device))
            {
                Assert.True(again.LogIn());
                Assert.Equal("B0000", Player.mainchacode);
                Assert.Equal(1, Player.currentChar);
            }
        }

        [Fact]
        public void Buying_with_too_little_garnet_changes_nothing_and_its_ok_opens_the_garnet_popup()
        {
            using (GameRun run = GameRun.Player("ShortOfGarnet"))
            {
                run.Do(Click("GarageButton"), "wait 1");
                run.Do(PressLeft);
                // No garnet is given to this player, and nova costs 300. The purchase request is
                // answered with a reply code other than the success code of the previous test.
                run.Do(Click("BuyButton"), Ok, "wait 1");
                Assert.Contains("Character/PurchaseCharacter AMS0003", run.Text);
                Assert.Equal("石榴石不足。充值石榴石吗？", GameRun.PopupText);
                // Nothing changes on either side: the server has no D0000, and the play robot
                // stays index 0.
                Assert.False(GameRun.Server.FindUserByName("ShortOfGarnet").Characters.ContainsKey("D0000"));
                Assert.Equal(0, Player.currentChar);
                Assert.True(Shown("BuyButton"));

                // The second OK answers the shortage question, which replaces the text popup with
                // the garnet purchase popup.
                run.Do(Ok);
                Assert.NotNull(GameObject.Find("GarnetPurchasePopup(Clone)"));
                Assert.Null(GameObject.Find("TextPopup(Clone)"));
            }
        }

        [Fact]
        public void Choosing_the_play_robot_changes_it_and_keeps_it_after_a_restart()
        {
            string device;
            using (GameRun run = OwnerOfTwo("Chooser"))
            {
                // Saved for the restart check that follows the first run.
                device = run.DataDir;
                run.Do(DragRight);
                run.Do(Click("SelectButton"));
                Assert.Equal("雷拉选择为进入游戏机器人吗？", GameRun.PopupText);
                run.Do(Ok);
                Assert.Equal(1, Player.currentChar);
                Assert.Equal("B0000", Player.mainchacode);
                Assert.True(Shown("SelectButton/Selected") && Shown("RelayButton/Deactivate"));
                // No SelectCharacter request is logged, yet the restarted run below still has
                // leira as the play robot.
                Assert.DoesNotContain("Character/SelectCharacter", run.Text);
            }
            using (GameRun again = new GameRun(device))
            {
                Assert.True(again.LogIn());
                Assert.Equal(1, Player.currentChar);
                again.Do(Click("GarageButton"), "wait 1");
                // The garage opens on the saved play robot, not on index 0.
                Assert.True(Shown("leiraText") && Shown("SelectButton/Selected"));
            }
        }

        [Fact]
        public void Choosing_the_relay_robot_changes_it_and_keeps_it_after_a_restart()
        {
            string device;
            using (GameRun run = OwnerOfTwo("Relayer"))
            {
                device = run.DataDir;
                run.Do(DragRight);
                run.Do(Click("RelayButton"));
                Assert.Equal("雷拉选择为接替机器人吗？", GameRun.PopupText);
                run.Do(Ok);
                Assert.Equal(1, Player.relayChar);
                // Choosing a relay robot leaves the play robot at index 0.
                Assert.Equal(0, Player.currentChar);
                Assert.True(Shown("RelayButton/Selected"));
                // As with the play robot, no request is logged, yet the restart keeps the choice.
                Assert.DoesNotContain("Character/SelectRelay", run.Text);
            }
            using (GameRun again = new GameRun(device))
            {
                Assert.True(again.LogIn());
                Assert.Equal(1, Player.relayChar);
            }
        }

        [Fact]
        public void The_play_robot_and_the_relay_robot_cannot_be_chosen_again_nor_the_play_robot_as_relay()
        {
            using (GameRun run = OwnerOfTwo("Refused"))
            {
                // elias is both the play and the relay robot at the start.
                run.Do(Click("SelectButton"), Click("RelayButton"));
                // No popup appears, which shows both clicks were refused, since elias already
                // holds both roles.
                Assert.Null(GameObject.Find("TextPopup(Clone)"));

                run.Do(DragRight);
                run.Do(Click("RelayButton"), Ok);
                Assert.Equal(1, Player.relayChar);
                run.Do(Click("RelayButton"));
                // Clicking relay on the robot that is already the relay asks nothing.
                Assert.Null(GameObject.Find("TextPopup(Clone)"));

                // leira, now the relay, may still become the play robot, and stays the relay.
                run.Do(Click("SelectButton"), Ok);
                Assert.Equal(1, Player.currentChar);
                run.Do(Click("RelayButton"));
                // leira is now both play and relay robot, so the relay click is refused and the
                // relay mark stays.
                Assert.Null(GameObject.Find("TextPopup(Clone)"));
                Assert.True(Shown("RelayButton/Selected"));
            }
        }
    }
}
