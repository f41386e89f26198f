/*
 * Drives the part-setting lobby through a scripted client (GameRun) against the server object
 * GameRun.Server, and checks both what the client shows and what the server's User record holds
 * after browsing, equipping, buying and upgrading parts, cards and pets. Each test gets its player
 * from Owner, which seeds the server through an optional change callback, logs in and clicks into
 * Lobby(PartSetting); UI commands are sent only after that. Parts are named by their table names
 * and turned into codes with Code, so the tests read the same tables the server uses. Some tests
 * change the server's User mid-run, so the server is ahead of what the client believes.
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
    /// Each test logs in its own named player, so server state set up in one test does not leak
    /// into another.
    /// </summary>
    public class PartSettingTests
    {
        /// <summary>
        /// Starts with a quote because the path holds spaces. Tab appends the type and the closing
        /// quote, so Tab("Weapon") yields click "…/PartButtonWeapon" as one quoted argument.
        /// </summary>
        const string Tabs = "\"UI Root (2D)/Camera/Anchor_Left/PartSelectUI/PartButton";
        /// <summary>
        /// Also opens with a quote, so every command built on it (Right, Reset, the arrow and
        /// rotate clicks) must end with a closing quote.
        /// </summary>
        const string Center = "\"UI Root (2D)/Camera/Anchor_Center/";
        /// <summary>
        /// Left unquoted so Active and Get can take it bare. Buy, Upgrade and Equip add the opening
        /// quote themselves.
        /// </summary>
        const string Bottom = "UI Root (2D)/Camera/Anchor_BottomRight/";
        const string Part = "UI Root (2D)/Camera/Anchor_Right/Info/Part/";
        /// <summary>
        /// Needs no quotes because the path has no spaces.
        /// </summary>
        const string Ok = "click TextPopup(Clone)/Panel1/OKButton";
        const string Right = "click " + Center + "RightArrow\"";
        const string Buy = "click \"" + Bottom + "BuyButton\"";
        const string Upgrade = "click \"" + Bottom + "UpgradeButton\"";
        const string Equip = "click \"" + Bottom + "EquipButton\"";
        // Browsing hides the part-type tabs (CsShowPart); the reset button shows them again.
        const string Reset = "click " + Center + "ResetButton\"";

        /// <summary>
        /// Looked up on every access, so it reads the live component after a scene load.
        /// </summary>
        static CsInGamePlayerData Data { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); } }
        static ClassPlayer Player { get { return Data.classPlayer; } }
        /// <summary>
        /// Name label of the part panel. Tests compare it with the table's part names.
        /// </summary>
        static string Shown { get { return GameRun.Get<UILabel>(Part + "Name").text; } }
        static string Level { get { return GameRun.Get<UILabel>(Part + "Level").text; } }
        /// <summary>
        /// Returns false both when the object is missing and when it exists but is hidden in the
        /// hierarchy.
        /// </summary>
        static bool Active(string path) { GameObject go = Driver.Find(path); return go != null && go.activeInHierarchy; }
        static string Tab(string type) { return "click " + Tabs + type + "\""; }

        /// <summary>The code of a part of the client's table, by its name.</summary>
        static string Code(string partName)
        {
            // Reads the server's part table. The first row whose PartName equals the name gives
            // its PartCode. First throws if no row matches, so a misspelled name fails the test at
            // once.
            var tables = GameRun.Server.Tables;
            return server::GameServer.Tables.Str(tables.Parts.First(r => server::GameServer.Tables.Str(r, "PartName") == partName), "PartCode");
        }

        static int UpgradeGold(string partName, int level)
        {
            // Gold cost of one upgrade from the given level, taken from the server's PartLevel row
            // for the part's code. The upgrade test subtracts it from the starting 5000 to get the
            // expected wallet, so it follows table changes.
            return server::GameServer.Tables.Int(GameRun.Server.Tables.PartLevel(Code(partName), level), "GoldPrice");
        }

        /// <summary>A known player (not in the tutorial) who also owns these parts, set up by change, logged in and in Lobby(PartSetting).</summary>
        static GameRun Owner(string name, out User user, Action<User> change = null)
        {
            // change runs inside GameRun.Player, so seeded parts or gold are in place before the
            // client loads its data.
            GameRun run = GameRun.Player(name, change);
            user = GameRun.Server.FindUserByName(name);
            // The first wait lets the main lobby settle before the click. The last one lets
            // Lobby(PartSetting) load before the assert.
            run.Do("wait 0.5", "click \"UI Root (2D)/Camera/Anchor_BottomCenter/PartSettingButton\"", "wait 1");
            Assert.Equal("Lobby(PartSetting)", Application.loadedLevelName);
            return run;
        }

        /// <summary>
        /// Adds each part straight to the server's User. Called after login, it leaves the client
        /// still offering the part for sale, which is how the refusal test reaches the
        /// already-owned answer.
        /// </summary>
        static void Own(User u, params string[] partNames) { foreach (string n in partNames) GameRun.Server.AddPart(u, Code(n)); }

        [Fact]
        public void Tabs_arrows_and_a_drag_change_the_part_shown_and_the_rotate_buttons_turn_the_robot()
        {
            User user;
            using (GameRun run = Owner("PartBrowser", out user))
            {
                // The default head part is shown first. EquipNot and the upgrade button are the
                // active ones, and its model is spawned under its code plus "(Clone)".
                Assert.Equal("elias 头部 I", Shown);
                Assert.True(Active(Bottom + "EquipNot") && Active(Bottom + "UpgradeButton"));
                Assert.NotNull(Driver.Find(Code("elias 头部 I") + "(Clone)"));

                // The Weapon tab and one right arrow land on the second weapon. It is unowned, so
                // Buy and a gold price of 500 show.
                run.Do(Tab("Weapon"), Right);
                Assert.Equal("elias 武器 II", Shown);
                Assert.True(Active(Bottom + "BuyButton") && Active(Bottom + "Coin"));
                Assert.Equal("500", GameRun.Get<UILabel>(Bottom + "Coin/PriceLabel").text);
                // A second step right reaches a part priced in garnets (10) instead of gold.
                run.Do(Right);
                Assert.Equal("10", GameRun.Get<UILabel>(Bottom + "Garnet/PriceLabel").text);

                string touch = Center + "TouchArea\"";
                // A press, a leftward drag of 120 and a release on the touch area step back one
                // part, from the garnet-priced weapon to weapon II.
                run.Do("press " + touch, "send " + touch + " OnDrag -120,0", "release " + touch);
                Assert.Equal("elias 武器 II", Shown);
                // Browsing hid the tabs, so Reset must come before the Pet tab click.
                run.Do(Reset, Tab("Pet"));
                Assert.Equal("小狗宠物", Shown);
                Assert.NotNull(Driver.Find(Code("小狗宠物") + "(Clone)"));

                // The robot model. 340 degrees about y is the angle it shows before rotating and
                // after Reset.
                Transform robot = Driver.Find("elias(Clone)").transform;
                Assert.Equal(340f, robot.eulerAngles.y, 1);
                // Holding the rotate button for half a second turns it away from 340.
                run.Do("press " + Center + "ButtonRotateR\"", "wait 0.5", "release " + Center + "ButtonRotateR\"");
                Assert.NotEqual(340f, robot.eulerAngles.y, 1);
                // The tabs stay hidden until Reset. After the click both the angle and the tabs
                // come back.
                Assert.False(Active("UI Root (2D)/Camera/Anchor_Left/PartSelectUI"));
                run.Do("click " + Center + "ResetButton\"");
                Assert.Equal(340f, robot.eulerAngles.y, 1);
                Assert.True(Active("UI Root (2D)/Camera/Anchor_Left/PartSelectUI"));
            }
        }

        [Fact]
        public void Equipping_a_part_a_card_and_a_pet_changes_the_slot_saves_it_and_says_so()
        {
            User user;
            string device;
            // These are owned before login, so Equip is offered without buying.
            using (GameRun run = Owner("PartEquipper", out user, u => Own(u, "elias 武器 II", "战士卡片", "小狗宠物", "小猫宠物")))
            {
                // Kept so that a second GameRun can start on the same device data after this one
                // is disposed.
                device = run.DataDir;
                // Equip writes the slot in the client's ClassPlayer and opens a popup naming the
                // part.
                run.Do(Tab("Weapon"), Right, Equip);
                Assert.Equal(Code("elias 武器 II"), Player.weapon[0]);
                Assert.Equal("elias 武器 II가 장착되었습니다.", GameRun.PopupText);
                Assert.True(Active(Bottom + "EquipNot"));
                // Each popup is closed with Ok and the tabs are brought back with Reset before the
                // next tab click. Right picks the second card.
                run.Do(Ok, Reset, Tab("Card"), Right, Equip, Ok);
                Assert.Equal(Code("战士卡片"), Player.card);
                // The puppy is first on the Pet tab, so Right reaches the kitten that gets
                // equipped.
                run.Do(Reset, Tab("Pet"), Right, Equip, Ok);
                Assert.Equal(Code("小猫宠物"), Player.pet);
            }
            // A new client on the saved device data logs in again. All three slots must come back,
            // so the equips outlasted the first client.
            using (GameRun again = new GameRun(device))
            {
                Assert.True(again.LogIn());
                Assert.Equal(Code("elias 武器 II"), Player.weapon[0]);
                Assert.Equal(Code("战士卡片"), Player.card);
                Assert.Equal(Code("小猫宠物"), Player.pet);
            }
        }

        [Fact]
        public void Buying_a_part_a_card_and_a_pet_owns_it_equips_it_and_lowers_the_wallet()
        {
            User user;
            using (GameRun run = Owner("PartBuyer", out user))
            {
                // Buy first asks for confirmation. The popup's opening text carries the part name.
                run.Do(Tab("Weapon"), Right, Buy);
                Assert.StartsWith("elias 武器 II进行购买。", GameRun.PopupText);
                // OK confirms the buy. The wait gives the PurchasePart answer time to arrive
                // before the code is counted.
                run.Do(Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Part/PurchasePart ANS0000"));
                Assert.Equal("elias 武器 II购买完成。", GameRun.PopupText);
                // Worked: 5000 starting gold minus the weapon's 500 leaves 4500 on client and
                // server alike. The new part is equipped at once.
                Assert.Equal(4500, Player.usergold);
                Assert.Equal(4500, user.Gold);
                Assert.Equal(Code("elias 武器 II"), Player.weapon[0]);
                Assert.True(user.Parts.ContainsKey(Code("elias 武器 II")));
                Assert.True(Active(Bottom + "UpgradeButton") && Active(Bottom + "EquipNot"));

                // The card costs 1000 gold: 4500 goes to 3500.
                run.Do(Ok, Reset, Tab("Card"), Right, Buy, Ok, "wait 1");
                Assert.Equal(Code("战士卡片"), Player.card);
                Assert.Equal(3500, Player.usergold);

                // The pet is paid in garnets and leaves 20. There are three PurchasePart successes
                // in all.
                run.Do(Ok, Reset, Tab("Pet"), Right, Buy, Ok, "wait 1");
                Assert.Equal(3, GameRun.Count(run, "Part/PurchasePart ANS0000"));
                Assert.Equal(Code("小猫宠物"), Player.pet);
                Assert.Equal(20, Player.usermoneypoint);
                Assert.Equal(20, user.MoneyPoint);
                Assert.True(user.Parts.ContainsKey(Code("小猫宠物")));
            }
        }

        [Fact]
        public void Buying_with_too_little_gold_or_garnet_or_what_the_server_already_has_is_refused_with_a_popup()
        {
            User user;
            // Seeded low, with 100 gold and 5 garnets, below both prices seen earlier (500 gold,
            // 10 garnets).
            using (GameRun run = Owner("PartPauper", out user, u => { u.Gold = 100; u.MoneyPoint = 5; }))
            {
                // The client still sends the buy. The server's refusal code is what gets counted.
                run.Do(Tab("Weapon"), Right, Buy, Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Part/PurchasePart ANS0003"));
                Assert.Equal("金币不足。充值金币吗？", GameRun.PopupText);
                // The OK button of this popup carries CsGoldPurchasePopupOpen, so OK would lead to
                // buying gold. The test cancels instead.
                Assert.NotNull(Driver.Find("TextPopup(Clone)/Panel1/OKButton").GetComponent<CsGoldPurchasePopupOpen>());
                // Right moves to the garnet-priced weapon III. This gives a second refusal with
                // the same code but the garnet popup text.
                run.Do("click TextPopup(Clone)/Panel1/CancelButton", Right, Buy, Ok, "wait 1");
                Assert.Equal(2, GameRun.Count(run, "Part/PurchasePart ANS0003"));
                Assert.Equal("石榴石不足。充值石榴石吗？", GameRun.PopupText);
                // Neither refusal took gold or garnets, and weapon III was not added.
                Assert.Equal(100, user.Gold);
                Assert.Equal(5, user.MoneyPoint);
                Assert.False(user.Parts.ContainsKey(Code("elias 武器 III")));

                // The server now owns weapon II while the client still shows it for sale.
                Own(user, "elias 武器 II");
                // LeftArrow returns to weapon II. Its buy draws a different answer code and popup,
                // and the weapon slot stays unchanged.
                run.Do("click TextPopup(Clone)/Panel1/CancelButton", "click " + Center + "LeftArrow\"", Buy, Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Part/PurchasePart ANS0002"));
                Assert.Equal("已购买过的装备。", GameRun.PopupText);
                Assert.NotEqual(Code("elias 武器 II"), Player.weapon[0]);
            }
        }

        [Fact]
        public void Upgrading_a_part_a_pet_and_a_card_raises_its_level_and_takes_gold()
        {
            User user;
            using (GameRun run = Owner("PartUpgrader", out user, u => Own(u, "小狗宠物")))
            {
                int gold = 5000 - UpgradeGold("elias 头部 I", 1);
                // Upgrade opens a confirm popup. The UpgradePart request goes out only after OK.
                run.Do(Upgrade);
                Assert.StartsWith("elias 头部 I 要进行强化吗？", GameRun.PopupText);
                run.Do(Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Part/UpgradePart AYS0000"));
                Assert.Equal("elias 头部 I 强化完成。", GameRun.PopupText);
                Assert.Equal("2", Level);
                Assert.Equal(gold, Player.usergold);
                Assert.Equal(gold, user.Gold);
                // The level is checked on the server's record as well as on the label.
                Assert.Equal(2, user.Parts[Code("elias 头部 I")].Level);

                gold -= UpgradeGold("小狗宠物", 1);
                // The Pet tab shows the owned puppy first. No arrow was used, so the tabs were
                // never hidden and no Reset is needed.
                run.Do(Ok, Tab("Pet"), Upgrade, Ok, "wait 1");
                Assert.Equal("小狗宠物", Shown);
                Assert.Equal("2", Level);
                Assert.Equal(2, user.Parts[Code("小狗宠物")].Level);

                // The starter card is upgraded. It needed no Own.
                gold -= UpgradeGold("新手卡片", 1);
                run.Do(Ok, Tab("Card"), Upgrade, Ok, "wait 1");
                Assert.Equal("新手卡片", Shown);
                Assert.Equal("2", Level);
                // After three successful upgrades, the wallet has lost all three table costs.
                Assert.Equal(3, GameRun.Count(run, "Part/UpgradePart AYS0000"));
                Assert.Equal(gold, Player.usergold);
            }
        }

        [Fact]
        public void Upgrading_at_max_level_or_with_too_little_gold_is_refused_with_a_popup()
        {
            User user;
            // A level-5 head part and 10 gold, set before login so the client knows both.
            using (GameRun run = Owner("PartMaxer", out user, u => { u.Parts[Code("elias 头部 I")].Level = 5; u.Gold = 10; }))
            {
                Assert.Equal("5", Level);
                // Both refusals happen on the client: the head part at level 5, then the weapon
                // with only 10 gold.
                run.Do(Upgrade);
                Assert.Equal("是最高级别装备。", GameRun.PopupText);
                run.Do(Ok, Tab("Weapon"), Upgrade);
                Assert.Equal("金币不足。充值金币吗？", GameRun.PopupText);
                // run.Text holds no UpgradePart line, so neither refusal reached the server.
                Assert.DoesNotContain("Part/UpgradePart", run.Text);
            }

            // The server's state is ahead of the client's: its refusals give the same popups.
            using (GameRun run = Owner("PartMaxer2", out user))
            {
                // Changed on the server after login, so the client still shows level 1 and sends
                // the request.
                user.Parts[Code("elias 头部 I")].Level = 5;
                run.Do(Upgrade, Ok, "wait 1");
                // The server's refusal code leads to the same popup as the client-side check.
                Assert.Equal(1, GameRun.Count(run, "Part/UpgradePart AYS0002"));
                Assert.Equal("是最高级别装备。", GameRun.PopupText);
                // The part goes back to level 1 but with only 10 gold, so the next request fails
                // on gold. The label stays 1 and the gold stays 10.
                user.Parts[Code("elias 头部 I")].Level = 1;
                user.Gold = 10;
                run.Do(Ok, Upgrade, Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Part/UpgradePart AYS0003"));
                Assert.Equal("金币不足。充值金币吗？", GameRun.PopupText);
                Assert.Equal("1", Level);
                Assert.Equal(10, user.Gold);
            }
        }
    }
}
