/*
 * Drives the Lobby(Shop) screen of the running game and checks it against the shared test server.
 * Each test starts with Shopper: it prepares the server user, logs in and opens the shop. The
 * client is read through scene paths with the Text, Active and Slots helpers, and the server
 * through the User object and run.Text, its request log. The lottery animation is finished by
 * sending AniEnd instead of waiting for it, and the result popup only appears after it. Tests that
 * change GachaSeconds on the shared server set it back to 3600 in finally.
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
    public class ShopTests
    {
        /// <summary>
        /// These scene-path prefixes end with "/" so child names can be appended; Tooltip has the
        /// slash trimmed when the panel itself is tested.
        /// </summary>
        const string Left = "UI Root (2D)/Camera/Anchor_Left/";
        const string Items = "UI Root (2D)/Camera/Anchor_Center/ItemList/";
        const string Right = "UI Root (2D)/Camera/Anchor_Right/";
        const string Tooltip = "UI Root (2D)/Camera/Anchor_Center/Tooltip/";
        const string Book = "PartsPopup/Panel1/";
        const string Detail = "PartsDetailPopup(Clone)/";
        /// <summary>
        /// Ok and Cancel are full click commands for the text popup's buttons and can be passed
        /// straight to Do.
        /// </summary>
        const string Ok = "click TextPopup(Clone)/Panel1/OKButton";
        const string Cancel = "click TextPopup(Clone)/Panel1/CancelButton";
        /// <summary>
        /// Sending the onAniEnd message to ShopManager ends the lottery animation. Until then the
        /// GachaPopup is absent, as 333 checks before 335.
        /// </summary>
        const string AniEnd = "send ShopManager CsUIFXManager.onAniEnd";

        static CsInGamePlayerData Data { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); } }
        static ClassPlayer Player { get { return Data.classPlayer; } }
        static ShopManager Shop { get { return GameObject.Find("ShopManager").GetComponent<ShopManager>(); } }
        static string GachaText { get { return Text("GachaPopup(Clone)/Panel2/Text"); } }
        /// <summary>
        /// Text returns null for a missing object instead of throwing, so Slots can compare a
        /// partly built list.
        /// </summary>
        static string Text(string path) { GameObject t = Driver.Find(path); return t == null ? null : t.GetComponent<UILabel>().text; }
        /// <summary>
        /// activeInHierarchy is used, so an object under a hidden parent counts as inactive; a
        /// missing object is inactive too.
        /// </summary>
        static bool Active(string path) { GameObject go = Driver.Find(path); return go != null && go.activeInHierarchy; }
        static string Click(string path) { return "click \"" + path + "\""; }
        static string Name(string code) { return server::GameServer.Tables.Str(GameRun.Server.Tables.Part(code), "PartName"); }
        /// <summary>
        /// Every object in the scene named after the part is counted; opening the preview adds a
        /// second copy of the icon.
        /// </summary>
        static int Icons(string code) { return Driver.Objects().Count(o => o.name == code + "(Clone)"); }
        /// <summary>
        /// First throws when the part is not owned, so this call is only made after the part was
        /// won or bought.
        /// </summary>
        static int Level(string code) { return Data.playerInfo.listPurchaseInfo.First(p => p.PartCode == code).PartLevel; }

        /// <summary>A known player (not in the tutorial), set up by change, logged in and taken to Lobby(Shop) by the lobby's shop button.</summary>
        static GameRun Shopper(string name, out User user, Action<User> change = null)
        {
            // The change action runs on the server user before the login, so the client loads the
            // changed data.
            GameRun run = GameRun.Player(name, change);
            user = GameRun.Server.FindUserByName(name);
            // The scene is checked once after a fixed wait rather than with WaitFor.
            run.Do("wait 0.5", Click("UI Root (2D)/Camera/Anchor_BottomCenter/ShopButton"), "wait 1");
            Assert.Equal("Lobby(Shop)", Application.loadedLevelName);
            return run;
        }

        /// <summary>The eight slot names as the shop shows them.</summary>
        static string[] Slots()
        {
            // The order is SpecialItem1-4 and then NormalItem1-4, which matches the server's Parts
            // list. Slot n is therefore Parts[n - 1].
            return Enumerable.Range(1, 4).Select(i => Text(Items + "SpecialItem" + i))
                .Concat(Enumerable.Range(1, 4).Select(i => Text(Items + "NormalItem" + i))).ToArray();
        }

        static string[] ServerSlots(User u, string chaCode) { return u.Shops[chaCode].Parts.Select(Name).ToArray(); }

        /// <summary>The won slot (1-8) whose animation PlayItemGachaAnimation started for a row ("S" or "N"), or 0.</summary>
        static int Animated(string row)
        {
            // Each row has animation objects Gacha_S01_Ani to Gacha_S08_Ani (and N likewise). For
            // example, an active Gacha_N03_Ani gives 3, which maps to Parts[2].
            int[] on = Enumerable.Range(1, 8).Where(i => Active("UI Root (2D)/Camera/Anchor_Center/Gacha/Gacha_" + row + "0" + i + "_Ani")).ToArray();
            Assert.True(on.Length <= 1);
            return on.Length == 0 ? 0 : on[0];
        }

        [Fact]
        public void The_catalogue_lists_each_owned_robots_eight_parts_and_refreshes_itself_when_the_countdown_ends()
        {
            User user;
            server::GameServer.Server server = GameRun.Server;
            using (GameRun run = Shopper("ShopBrowser", out user, u => server.AddCharacter(u, "B0000")))
            {
                try
                {
                    // Entering the shop makes one UserGachaInfo request, and the catalogue of the
                    // selected robot A0000 is shown.
                    Assert.Equal(1, GameRun.Count(run, "Gacha/UserGachaInfo APS0000"));
                    Assert.Equal(ServerSlots(user, "A0000"), Slots());
                    // GachaSeconds is 3600, so the countdown starts just under one hour.
                    Assert.StartsWith("다음 자동갱신 00:59:", Text(Right + "UpdateTime"));
                    // Elias is selected, so its button is replaced by the disabled one. Leira is
                    // selectable because the change added B0000.
                    Assert.True(Active(Left + "EliasDisable") && !Active(Left + "EliasButton") && Active(Left + "LeiraButton"));

                    run.Do(Click(Left + "VarnsButton"));
                    // Varns is not owned, so clicking it only asks a question; selectingChar stays
                    // 0, and after Cancel no new info request is made.
                    Assert.Equal("为购买机器人要向基地移动吗？", GameRun.PopupText);
                    Assert.Equal(0, Player.selectingChar);
                    run.Do(Cancel, "wait 1");
                    Assert.Null(Driver.Find("TextPopup(Clone)"));
                    Assert.Equal(1, GameRun.Count(run, "Gacha/UserGachaInfo APS0000"));

                    // Leira's catalogue comes with no time left: the countdown ends at once and asks for a new one.
                    server.GachaSeconds = 0;
                    run.Do(Click(Left + "LeiraButton"));
                    Assert.True(run.WaitFor(() => Shop.Shop.Count == 8 && Shop.Shop[0].partcode.StartsWith("B")));
                    // The default is restored once Leira's catalogue has loaded, so the refresh
                    // started by the ended countdown gets a full hour, which 313 checks.
                    server.GachaSeconds = 3600;
                    Assert.True(Active(Left + "LeiraDisable") && Active(Left + "EliasButton"));
                    Assert.Equal(1, Player.selectingChar);
                    run.Do("wait 1");
                    // Exactly one automatic refresh is made after the countdown ran out at zero.
                    Assert.Equal(1, GameRun.Count(run, "Gacha/UserGachaRefresh AQS0000"));
                    Assert.Equal(ServerSlots(user, "B0000"), Slots());
                    Assert.StartsWith("다음 자동갱신 00:59:5", Text(Right + "UpdateTime"));
                    Assert.Null(Driver.Find("TextPopup(Clone)"));
                }
                finally { server.GachaSeconds = 3600; }
            }
        }

        [Fact]
        public void The_special_and_the_normal_lottery_animate_the_won_slot_then_show_and_own_the_part_won()
        {
            User user;
            using (GameRun run = Shopper("ShopLottery", out user, u => GameRun.Server.AddCharacter(u, "B0000")))
            {
                run.Do(Click(Right + "SpecialButton"));
                Assert.StartsWith("以10个石榴石开始进行特殊选取。", GameRun.PopupText);
                run.Do(Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Gacha/PurchaseGacha ARS0000"));
                // The special lottery can only win one of the four special slots.
                int slot = Animated("S");
                Assert.InRange(slot, 1, 4);
                // The won part is read from the server's catalogue at the animated slot's index.
                string code = user.Shops["A0000"].Parts[slot - 1];
                Assert.Null(Driver.Find("GachaPopup(Clone)"));

                run.Do(AniEnd);
                Assert.Equal("[！！抽中新部件]\n\n-抽中部件：" + Name(code) + "-\n恭喜获得新部件.", GachaText);
                Assert.True(Active("GachaPopup(Clone)/Panel1/Ani"));
                Assert.NotNull(Driver.Find("GachaPopup(Clone)/" + code + "(Clone)"));
                Assert.Equal(1, Level(code));
                Assert.True(user.Parts.ContainsKey(code));
                // The garnet balance falls from 50 to 40, the special lottery's price; 48 after
                // the two-garnet refresh at 444 shows the start of 50.
                Assert.Equal(40, Player.usermoneypoint);
                Assert.Equal(40, user.MoneyPoint);
                run.Do("click GachaPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("GachaPopup(Clone)"));

                // Leira is selected before the normal lottery, so its result is read from the
                // B0000 catalogue.
                run.Do(Click(Left + "LeiraButton"), "wait 1", Click(Right + "NormalButton"));
                Assert.StartsWith("以2000金币开始进行 普通选取。", GameRun.PopupText);
                run.Do(Ok, "wait 1", AniEnd);
                // Both lotteries count toward the same log line, so the total is now 2.
                Assert.Equal(2, GameRun.Count(run, "Gacha/PurchaseGacha ARS0000"));
                slot = Animated("N");
                Assert.InRange(slot, 1, 8);
                code = user.Shops["B0000"].Parts[slot - 1];
                Assert.Contains(Name(code), GachaText);
                Assert.Equal(1, Level(code));
                // The gold balance falls from 5000 to 3000. The 500-gold purchase at 484 leaving
                // 4500 shows the start of 5000.
                Assert.Equal(3000, Player.usergold);
                Assert.Equal(3000, user.Gold);
            }
        }

        [Fact]
        public void Drawing_an_owned_part_raises_its_level_and_at_max_level_mails_a_consolation()
        {
            User user;
            // The user is given every Elias part, so any special draw hits a part already owned.
            string[] elias = GameRun.Server.Tables.PartsOf("A0000").Select(r => server::GameServer.Tables.Str(r, "PartCode")).ToArray();
            using (GameRun run = Shopper("ShopOwner", out user, u => { foreach (string c in elias) GameRun.Server.AddPart(u, c); }))
            {
                run.Do(Click(Right + "SpecialButton"), Ok, "wait 1", AniEnd);
                // Drawing an owned part is logged with ARS0001 and raises its level from 1 to 2 on
                // both sides.
                Assert.Equal(1, GameRun.Count(run, "Gacha/PurchaseGacha ARS0001"));
                string code = user.Shops["A0000"].Parts[Animated("S") - 1];
                Assert.StartsWith("[抽中拥有部件]\n\n-抽中部件：" + Name(code) + "Lv。", GachaText);
                Assert.Equal(2, Level(code));
                Assert.Equal(2, user.Parts[code].Level);

                // Every part is set to level 5 directly on the server object, so the next draw
                // cannot raise any level and must answer ARS0004.
                foreach (server::GameServer.Part p in user.Parts.Values) p.Level = 5;
                int posts = user.Posts.Count;
                run.Do("click GachaPopup(Clone)/Panel1/OKButton", Click(Right + "SpecialButton"), Ok, "wait 1", AniEnd);
                Assert.Equal(1, GameRun.Count(run, "Gacha/PurchaseGacha ARS0004"));
                Assert.StartsWith("[当选所持部件/不可强化]", GachaText);
                Assert.EndsWith("(以邮寄方式派发了特殊选取安慰金！)", GachaText);
                Assert.False(Active("GachaPopup(Clone)/Panel1/Ani"));
                // The consolation arrives as one new post instead of a change to the balance.
                Assert.Equal(posts + 1, user.Posts.Count);
                // Two special draws take the garnets from 50 to 30; the consolation adds nothing
                // here.
                Assert.Equal(30, Player.usermoneypoint);
            }
        }

        [Fact]
        public void Short_of_garnet_or_gold_the_refresh_and_the_lotteries_ask_to_buy_more()
        {
            User user;
            // One garnet and 100 gold are below the refresh, special and normal prices, so all
            // three are refused.
            using (GameRun run = Shopper("ShopPoor", out user, u => { u.MoneyPoint = 1; u.Gold = 100; }))
            {
                string[] before = Slots();
                run.Do(Click(Right + "RefreshButton"));
                Assert.Equal("要以2个石榴石立即更新机甲库目录吗？", GameRun.PopupText);
                run.Do(Ok, "wait 1");
                // The refresh request is still sent. The server refuses it with AQS0004 and the
                // catalogue stays as it was.
                Assert.Equal(1, GameRun.Count(run, "Gacha/UserGachaRefresh AQS0004"));
                Assert.Equal("石榴石不足。充值石榴石吗？", GameRun.PopupText);
                Assert.Equal(before, Slots());

                // Cancel declines buying more, and the next action can start at once.
                run.Do(Cancel, Click(Right + "SpecialButton"), Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Gacha/PurchaseGacha ARS0005"));
                Assert.Equal("石榴石不足。充值石榴石吗？", GameRun.PopupText);
                run.Do(Cancel, Click(Right + "NormalButton"), Ok, "wait 1");
                Assert.Equal(2, GameRun.Count(run, "Gacha/PurchaseGacha ARS0005"));
                Assert.Equal("金币不足。充值金币吗？", GameRun.PopupText);

                // A refused lottery starts no animation in either row, and neither balance
                // changes.
                Assert.Equal(0, Animated("S") + Animated("N"));
                Assert.Equal(1, user.MoneyPoint);
                Assert.Equal(100, user.Gold);
                Assert.Equal(1, Player.usermoneypoint);
            }
        }

        [Fact]
        public void A_countdown_that_ends_before_the_servers_time_is_refused_as_too_early()
        {
            User user;
            server::GameServer.Server server = GameRun.Server;
            try
            {
                // A three-second catalogue makes the client's countdown end during the test.
                server.GachaSeconds = 3;
                using (GameRun run = Shopper("ShopEarly", out user))
                {
                    string[] before = Slots();
                    // The server's refresh time is moved an hour ahead under server.Sync, so the
                    // client's early refresh is refused with AQS0002.
                    lock (server.Sync) user.Shops["A0000"].RefreshAt = System.DateTime.Now.AddHours(1);
                    run.Do("wait 3");
                    Assert.Equal(1, GameRun.Count(run, "Gacha/UserGachaRefresh AQS0002"));
                    Assert.Equal("还没到更新时间。", GameRun.PopupText);
                    Assert.Equal(before, Slots());
                }
            }
            finally { server.GachaSeconds = 3600; }
        }

        [Fact]
        public void The_paid_refresh_takes_two_garnets_and_lists_new_parts()
        {
            User user;
            using (GameRun run = Shopper("ShopRefresher", out user))
            {
                run.Do(Click(Right + "RefreshButton"), Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Gacha/UserGachaRefresh AQS0001"));
                Assert.Equal("完成机甲库目录更新。", GameRun.PopupText);
                // The paid refresh takes the garnets from 50 to 48.
                Assert.Equal(48, Player.usermoneypoint);
                Assert.Equal(48, user.MoneyPoint);
                Assert.Equal(ServerSlots(user, "A0000"), Slots());
                Assert.StartsWith("다음 자동갱신 00:59:5", Text(Right + "UpdateTime"));
            }
        }

        [Fact]
        public void The_parts_book_filters_by_robot_and_type_and_its_detail_buys_upgrades_and_equips()
        {
            User user;
            using (GameRun run = Shopper("ShopBook", out user))
            {
                run.Do(Click("UI Root (2D)/Camera/Anchor_TopLeft/PartsBookButton"));
                // The book opens on Elias's head parts.
                Assert.True(Active(Book + "Elias/PartsHeadImage") && Active(Book + "Elias/Selected"));
                Assert.Equal("elias\n头部\nII", Text(Book + "Elias/PartsHeadImage/ACB20/Label"));

                run.Do(Click(Book + "Character/PartsWeapon/NotSelected"));
                Assert.True(Active(Book + "Elias/PartsWeaponImage") && !Active(Book + "Elias/PartsHeadImage"));
                // The assertions read Cover1 as the mark of the equipped weapon and Cover as the
                // mark of an owned one. AAB20 is not owned yet, so Cover/B20 is hidden.
                Assert.True(Active(Book + "Cover1/A10") && !Active(Book + "Cover/B20"));

                run.Do(Click(Book + "Leira/NotSelected"));
                Assert.True(Active(Book + "Leira/PartsHeadImage/BCA10") && !Active(Book + "Elias/Selected"));
                Assert.Equal("leira\n头部\nI", Text(Book + "Leira/PartsHeadImage/BCA10/Label"));
                // The Leira tab hides Elias's weapon marks.
                Assert.False(Active(Book + "Cover1/A10"));
                run.Do(Click(Book + "Common/NotSelected"));
                // The Common tab starts on cards; the pet list appears only after its own tab.
                Assert.True(Active(Book + "Etc/PartsCard/Card/ZYB00") && !Active(Book + "Etc/PartsPet/Pet"));
                run.Do(Click(Book + "Etc/PartsPet/NotSelected"));
                Assert.Equal("小狗宠物", Text(Book + "Etc/PartsPet/Pet/ZZA00/Label"));

                // Elias's second weapon: its detail, bought, upgraded; then the starter weapon equipped again.
                run.Do(Click(Book + "Elias/NotSelected"), Click(Book + "Character/PartsWeapon/NotSelected"),
                    Click(Book + "Elias/PartsWeaponImage/AAB20"));
                Assert.Equal("elias 武器 II", Text(Detail + "Panel2/Name"));
                // The shown cost of 500 matches the gold going from 5000 to 4500 at 484.
                Assert.Equal("500", Text(Detail + "Panel1/Cost"));
                run.Do(Click(Detail + "Panel1/BuyButton"));
                Assert.StartsWith("elias 武器 II进行购买。", GameRun.PopupText);
                run.Do(Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Part/PurchasePart ANS0000"));
                Assert.Equal("elias 武器 II购买完成。", GameRun.PopupText);
                Assert.Equal(4500, user.Gold);
                // The bought weapon becomes the equipped one, which moves the marks to Cover1/B20
                // and Cover/A10.
                Assert.Equal("AAB20", Player.weapon[0]);
                Assert.True(Active(Book + "Cover1/B20") && Active(Book + "Cover/A10"));

                // The book's list is read again when another tab is chosen; the part's detail then offers the upgrade.
                run.Do(Ok, Click(Detail + "Panel1/OKButton"), "wait 0.1", Click(Book + "Character/PartsHead/NotSelected"),
                    Click(Book + "Character/PartsWeapon/NotSelected"), Click(Book + "Elias/PartsWeaponImage/AAB20"));
                // For an owned part, the detail offers only the upgrade; Buy and Equip are hidden.
                Assert.True(Active(Detail + "Panel1/UpgradeButton") && !Active(Detail + "Panel1/BuyButton") && !Active(Detail + "Panel1/EquipButton"));
                run.Do(Click(Detail + "Panel1/UpgradeButton"));
                Assert.StartsWith("elias 武器 II 要进行强化吗？", GameRun.PopupText);
                run.Do(Ok, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Part/UpgradePart AYS0000"));
                Assert.Equal("(Lv.2)", Text(Detail + "Panel2/Level"));
                Assert.Equal(2, Level("AAB20"));
                Assert.Equal(2, user.Parts["AAB20"].Level);
                // Only a decrease in gold is checked, not the upgrade's exact price.
                Assert.True(user.Gold < 4500);

                run.Do(Ok, Click(Detail + "Panel1/OKButton"), "wait 0.1", Click(Book + "Elias/PartsWeaponImage/AAA10"));
                Assert.Equal("elias 武器 I", Text(Detail + "Panel2/Name"));
                run.Do(Click(Detail + "Panel1/EquipButton"));
                // Equipping the starter weapon changes weapon[0] back and swaps the marks at 506.
                Assert.Equal("AAA10", Player.weapon[0]);
                Assert.Equal("elias 武器 I가 장착되었습니다.", GameRun.PopupText);
                Assert.True(Active(Book + "Cover1/A10") && Active(Book + "Cover/B20"));

                run.Do(Ok, Click(Detail + "Panel1/OKButton"), Click(Book + "CloseButton"));
                Assert.False(Active("PartsPopup"));
                // After the book is closed, its manager is checked for partType "C".
                Assert.Equal("C", Driver.Find("PartsPopup").GetComponent<PartsBookManager>().partType);
            }
        }

        [Fact]
        public void An_items_preview_tooltip_shows_the_part_and_closes()
        {
            User user;
            using (GameRun run = Shopper("ShopPreview", out user))
            {
                Assert.False(Active(Tooltip.TrimEnd('/')));
                run.Do(Click(Items + "N2Button"));
                // N2Button is the second normal item; specials take indices 0-3, so its part is
                // Parts[5].
                string code = user.Shops["A0000"].Parts[5];
                Assert.True(Active(Tooltip.TrimEnd('/')));
                Assert.Equal(Name(code), Text(Tooltip + "NameLabel"));
                Assert.False(string.IsNullOrEmpty(Text(Tooltip + "StatusLabel")));
                // While the tooltip is open, the part's icon exists twice: the list's and the
                // tooltip's copy.
                Assert.Equal(2, Icons(code));
                // The tooltip hides the lottery and refresh buttons until its OK button closes it.
                Assert.False(Active(Right + "SpecialButton") || Active(Right + "NormalButton") || Active(Right + "RefreshButton"));

                run.Do(Click(Tooltip + "OKButton"), "wait 0.1");
                Assert.False(Active(Tooltip.TrimEnd('/')));
                Assert.True(Active(Right + "SpecialButton") && Active(Right + "NormalButton"));
                Assert.Equal(1, Icons(code));
            }
        }
    }
}
