/*
 * Checks the shop popups reached from Lobby(Main): gold and cube packs paid in garnets, garnet
 * packs paid through the device's payment answer, and the Google billing path, where a payload is
 * created and then verified. Each test logs a player in with Start and keeps the server's User, so
 * both the client's ClassPlayer and the server's record are asserted after each step. Payment
 * outcomes are switched by the static Device.PayAnswer, Device.Paid and GoogleIAB.TestPays. Each
 * test that sets them does so inside try and clears them in finally, so no later test inherits a
 * paying device. Answer codes are checked by counting them in the run's text.
 */
extern alias server;
using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PurchaseTests
    {
        const string TopRight = "UI Root (2D)/Camera/Anchor_TopRight/";
        const string TopLeft = "UI Root (2D)/Camera/Anchor_TopLeft/";
        const string Gold = "GoldPurchasePopup(Clone)/Panel1/";
        const string Cube = "CubePurchasePopup(Clone)/Panel1/";
        const string Garnet = "GarnetPurchasePopup(Clone)/Panel1/";
        const string OK = "click \"TextPopup(Clone)/Panel1/OKButton\"";

        static ClassPlayer Player { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>().classPlayer; } }
        /// <summary>
        /// The type of the last MonoBehaviour on the popup's OK button says which handler OK uses.
        /// One test expects CsGameQuitButton there.
        /// </summary>
        static Type PopupOK { get { return Driver.Find("TextPopup(Clone)/Panel1/OKButton").GetComponents<MonoBehaviour>().Last().GetType(); } }


        /// <summary>A known player in Lobby(Main), and the server's record of that player.</summary>
        static GameRun Start(string name, out server::GameServer.User user)
        {
            // No seeding callback, so the player keeps the default wallet. The asserts put it at
            // 5000 gold and 50 garnets, for example 50 − 10 = 40 after a gold pack.
            GameRun run = GameRun.Player(name);
            user = GameRun.Server.FindUserByName(name);
            return run;
        }

        [Fact]
        public void A_gold_pack_bought_for_garnets_raises_the_gold()
        {
            server::GameServer.User user;
            using (GameRun run = Start("GoldBuyer", out user))
            {
                // The top-right gold button opens the gold popup, and its first pack asks for
                // confirmation.
                run.Do("click \"" + TopRight + "GoldButton\"", "click \"" + Gold + "GoldButton1\"");
                Assert.Equal("用10石榴石购买5000金币吗？", GameRun.PopupText);
                run.Do(OK, "wait 1");

                // Worked: one PurchaseGold success takes gold from 5000 + 5000 to 10000 and
                // garnets from 50 − 10 to 40, on client and server.
                Assert.Equal(1, GameRun.Count(run, "Shop/PurchaseGold AIS0000"));
                Assert.Equal("完成金币购买", GameRun.PopupText);
                Assert.Equal(10000, Player.usergold);
                Assert.Equal(40, Player.usermoneypoint);
                Assert.Equal(10000, user.Gold);
                Assert.Equal(40, user.MoneyPoint);
            }
        }

        [Fact]
        public void A_cube_pack_bought_for_garnets_raises_the_cubes()
        {
            server::GameServer.User user;
            using (GameRun run = Start("CubeBuyer", out user))
            {
                // The second cube pack gives 11 cubes for 10 garnets.
                run.Do("click \"" + TopLeft + "CubeButton\"", "click \"" + Cube + "CubeButton2\"");
                Assert.Equal("用10石榴石购买11个魔方吗？", GameRun.PopupText);
                run.Do(OK, "wait 1");

                Assert.Equal(1, GameRun.Count(run, "Shop/PurchasePlayPoint AJS0000"));
                Assert.Equal("完成魔方购买", GameRun.PopupText);
                // 5 cubes plus 11 gives 16, and garnets go from 50 to 40.
                Assert.Equal(16, Player.userplaypoint);
                Assert.Equal(40, Player.usermoneypoint);
                Assert.Equal(16, user.PlayPoint);
                Assert.Equal(40, user.MoneyPoint);
            }
        }

        [Fact]
        public void Gold_or_cubes_short_of_garnets_are_refused_and_the_garnet_popup_offered()
        {
            server::GameServer.User user;
            using (GameRun run = Start("ShortBuyer", out user))
            {
                // Set on the server after login. The client still counts 50 garnets and sends the
                // request, so the refusal comes from the server.
                user.MoneyPoint = 5;
                run.Do("click \"" + TopRight + "GoldButton\"", "click \"" + Gold + "GoldButton1\"", OK, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Shop/PurchaseGold AIS0002"));
                Assert.Equal("石榴石不足。充值石榴石吗？", GameRun.PopupText);
                // Gold is still the starting 5000.
                Assert.Equal(5000, user.Gold);

                // OK on the shortage popup closes the gold popup and opens the garnet popup.
                run.Do(OK, "wait 1");
                Assert.Null(Driver.Find("GoldPurchasePopup(Clone)"));
                Assert.NotNull(Driver.Find("GarnetPurchasePopup(Clone)"));

                // The same cube pack, bought from the garnet popup's cube tab, is refused too.
                // Cubes and garnets both stay at 5.
                run.Do("click \"" + Garnet + "CubeTab\"", "click \"" + Cube + "CubeButton2\"", OK, "wait 1");
                Assert.Equal(1, GameRun.Count(run, "Shop/PurchasePlayPoint AJS0002"));
                Assert.Equal("石榴石不足。充值石榴石吗？", GameRun.PopupText);
                Assert.Equal(5, user.PlayPoint);
                Assert.Equal(5, user.MoneyPoint);
            }
        }

        [Fact]
        public void A_garnet_pack_unpaid_shows_the_failure_popup_and_paid_raises_garnets_and_VIP_grade()
        {
            server::GameServer.User user;
            using (GameRun run = Start("GarnetBuyer", out user))
            {
                // The short wait lets the garnet popup fill its price labels before they are read.
                run.Do("click \"" + TopRight + "GarnetButton\"", "wait 0.1");
                Assert.Equal("28元", GameRun.Get<UILabel>(Garnet + "GarnetButton3/Price").text);
                run.Do("click \"" + Garnet + "GarnetButton3\"");
                Assert.Equal("要以28元购买115石榴石吗？", GameRun.PopupText);
                // Device.PayAnswer has not been set yet, so the payment comes back unpaid.
                run.Do(OK, "wait 1");
                // The phone answered unpaid: the game's quit popup (its OK ends the game; not clicked here).
                Assert.Equal("发生错误。请重启游戏。", GameRun.PopupText);
                Assert.Equal(typeof(CsGameQuitButton), PopupOK);
                // Nothing reached PurchaseMoneyPoint while unpaid.
                Assert.DoesNotContain("Shop/PurchaseMoneyPoint", run.Text);

                try
                {
                    // A fresh id per run is registered as paid. The finally block clears PayAnswer
                    // again so later runs get no answer.
                    Device.PayAnswer = "PAY-" + Guid.NewGuid().ToString("N");
                    Device.Paid.Add(Device.PayAnswer);
                    run.Do("click \"" + Garnet + "GarnetButton3\"", OK, "wait 1");
                }
                finally { Device.PayAnswer = null; }
                Assert.Equal(1, GameRun.Count(run, "Shop/PurchaseMoneyPoint AHS0000"));
                Assert.Equal("已完成石榴石购买。", GameRun.PopupText);
                // Worked: 50 + 115 = 165 garnets. Buying 115 lifts the grade to 2, and the VIP
                // labels read 02 and 115 / 250.
                Assert.Equal(165, Player.usermoneypoint);
                Assert.Equal(2, GameRun.Global.usergrade);
                Assert.Equal(115, GameRun.Global.buygarnetcount);
                Assert.Equal("02", GameRun.Get<UILabel>(Garnet + "VIP/VIPLevel").text);
                Assert.Equal("115 / 250", GameRun.Get<UILabel>(Garnet + "VIP/VIPPoint").text);
                Assert.Equal(165, user.MoneyPoint);
                Assert.Equal(2, user.UserGrade);
            }
        }

        [Fact]
        public void The_Google_billing_path_unpaid_shows_the_failure_popup_and_paid_verifies_the_payload_then_buys()
        {
            server::GameServer.User user;
            using (GameRun run = Start("GoogleBuyer", out user))
            {
                // The pack chosen as the garnet popup's button does; the store purchase is started as a scene's button would.
                run.Do("click \"" + TopRight + "GarnetButton\"", "click \"" + Garnet + "GarnetButton1\"",
                    "click \"TextPopup(Clone)/Panel1/CancelButton\"", "send CCS CreatePayLoad.Work", "wait 1");
                // With TestPays off, the payload is created (AESA000) but the store step fails. A
                // failure popup shows and no VerifyPayLoad is sent.
                Assert.Equal(1, GameRun.Count(run, "Purchase/CreatePayLoad AESA000"));
                Assert.Equal("结算失败。", GameRun.PopupText);
                Assert.DoesNotContain("Purchase/VerifyPayLoad", run.Text);

                try
                {
                    // With TestPays on, the same send completes the store step, verifies the
                    // payload and buys the garnets. The finally block turns it off again.
                    GoogleIAB.TestPays = true;
                    run.Do("click \"TextPopup(Clone)/Panel1/OKButton\"", "send CCS CreatePayLoad.Work", "wait 1");
                }
                finally { GoogleIAB.TestPays = false; }
                Assert.Equal(1, GameRun.Count(run, "Purchase/VerifyPayLoad AESB000"));
                Assert.Equal(1, GameRun.Count(run, "Shop/PurchaseMoneyPoint AHS0000"));
                Assert.Equal("已完成石榴石购买。", GameRun.PopupText);
                // The first garnet pack adds 20: 50 + 20 = 70.
                Assert.Equal(70, Player.usermoneypoint);
                Assert.Equal(70, user.MoneyPoint);
            }
        }

        [Fact]
        public void A_payment_id_never_paid_or_used_twice_and_a_payload_used_twice_are_refused()
        {
            server::GameServer.User user;
            using (GameRun run = Start("TwiceBuyer", out user))
            {
                try
                {
                    // One paid id is used for two buys in a row of the same pack.
                    Device.PayAnswer = "PAY-" + Guid.NewGuid().ToString("N");
                    Device.Paid.Add(Device.PayAnswer);
                    run.Do("click \"" + TopRight + "GarnetButton\"", "click \"" + Garnet + "GarnetButton1\"", OK, "wait 1",
                        "click \"" + Garnet + "GarnetButton1\"", OK, "wait 1");
                }
                finally { Device.PayAnswer = null; }
                // The first use succeeds (50 + 20 = 70). The second draws AHS0001 and a popup, and
                // garnets stay at 70.
                Assert.Equal(1, GameRun.Count(run, "Shop/PurchaseMoneyPoint AHS0000"));
                Assert.Equal(1, GameRun.Count(run, "Shop/PurchaseMoneyPoint AHS0001"));
                Assert.Equal("认证书错误。", GameRun.PopupText);
                Assert.Equal(70, user.MoneyPoint);

                // A payment id that no payment made, sent as the phone would send a paid one.
                run.Do("send CCS PurchaseMoneyPoint.onPayCallback PAY-NEVER-PAID", "wait 1");
                // This is the second AHS0001, and garnets are unchanged.
                Assert.Equal(2, GameRun.Count(run, "Shop/PurchaseMoneyPoint AHS0001"));
                Assert.Equal(70, user.MoneyPoint);

                try
                {
                    GoogleIAB.TestPays = true;
                    // The Google path with a new payload still succeeds: 70 + 20 = 90.
                    run.Do("send CCS CreatePayLoad.Work", "wait 1");
                }
                finally { GoogleIAB.TestPays = false; }
                Assert.Equal(1, GameRun.Count(run, "Purchase/VerifyPayLoad AESB000"));
                Assert.Equal(90, user.MoneyPoint);

                // The same payload sent again: the server accepts a payload once.
                run.Do("send CCS VerifyPayLoad.Work", "wait 1");
                // The resent payload is refused with AESB001, and the popup shows that code as is.
                // The two AHS0000 answers are the device buy and the Google buy, and garnets stay
                // at 90.
                Assert.Equal(1, GameRun.Count(run, "Purchase/VerifyPayLoad AESB001"));
                Assert.Equal("AESB001", GameRun.PopupText);
                Assert.Equal(2, GameRun.Count(run, "Shop/PurchaseMoneyPoint AHS0000"));
                Assert.Equal(90, user.MoneyPoint);
            }
        }
    }
}
