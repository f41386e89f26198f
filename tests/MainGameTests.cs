/*
 * Plays the running game through GameRun. Run carries a named player from Lobby(Main) through
 * Lobby(GameStart) into MainGame, and the helpers fire land, stage-strip and hit triggers by
 * command at the moments a run would meet them. Wait is the common clock: it advances in 0.1 s
 * steps and fires the newest land trigger whenever the runner has reached it, so every helper
 * built on it keeps the run supplied with land. Counters are read from DOG, the HUD from its
 * labels, and robots, modes and stages from ClassPlayer in GlobalData.
 */
extern alias server;
using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The run (MainGame) and the tutorial: lands and mobs from the tables, touches, hits, pickups, stage changes and the end.</summary>
    public class MainGameTests
    {
        const string Hud = "UI Root (2D)/Camera/";
        /// <summary>
        /// The runner's land detector, passed as the other collider in trigger commands.
        /// </summary>
        const string LandDetect = "Player/LandDetect";

        static CsInGamePlayerData Data { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); } }
        static CsPlayer Runner { get { return GameObject.Find("Player").GetComponent<CsPlayer>(); } }
        static string Label(string path) { return GameRun.Get<UILabel>(path).text; }
        /// <summary>
        /// Matches by name over all objects, because several clones share one name.
        /// </summary>
        static bool Live(string name) { return Driver.Objects().Any(o => o.name == name && o.activeInHierarchy); }
        /// <summary>
        /// Quotes a path so a command takes it as one argument.
        /// </summary>
        static string Q(string path) { return "\"" + path + "\""; }

        /// <summary>A known player from Lobby(Main) through Lobby(GameStart), its start button and GameLoad into MainGame, running;
        /// with an item, the server gives one and its button in Lobby(GameStart) selects it.</summary>
        static GameRun Run(string name, string item = null, string itemButton = null, Action<server::GameServer.User> change = null, params string[] inLobby)
        {
            // The item, with a count of 1, and any other change are applied to the server user
            // before login.
            GameRun run = GameRun.Player(name, u => { if (item != null) u.Items[item] = 1; if (change != null) change(u); });
            // Lobby commands run before the start button, such as the garage visit in the relay
            // test.
            run.Do(inLobby);
            run.Do("wait 1", "click " + Q(Hud + "Anchor_BottomCenter/StartButton"));
            // Waits for the scene and also for PlayWithFriend to finish loading, since the start
            // button is clicked next.
            Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(GameStart)"
                && GameObject.Find("GameStartManager").GetComponent<PlayWithFriend>().GetIsLoad()), run.Text);
            if (itemButton != null) run.Do("click " + Q(Hud + "Anchor_Center/Items/" + itemButton));
            run.Do("click " + Q(Hud + "Anchor_BottomRight/StartButton"));
            Assert.True(run.WaitFor(() => Application.loadedLevelName == "MainGame"), run.Text);
            // 2.5 s lets the run start and the runner land, as asserted next.
            run.Do("wait 2.5");
            Assert.True(Runner.startRun && Runner.isLand);
            return run;
        }

        /// <summary>The player runs onto the newest land, whose trigger (CsLandEach, at the land's start) the land detector
        /// meets: the next land and its mobs are made.</summary>
        static void NextLand(GameRun run)
        {
            GameObject last = Newest();
            // Up to 80 steps of 0.1 s, 8 s in all, for a newer land trigger to appear; Wait fires
            // the reached triggers meanwhile.
            for (int i = 0; i < 80 && Newest() == last; i++) Wait(run, 0.1f);
            Assert.NotEqual(last, Newest());
            run.Do("wait 0.2");
        }

        static GameObject Newest()
        {
            // Only triggers whose collider is still enabled count, and the last such object in
            // Driver.Objects order is taken.
            return Driver.Objects().LastOrDefault(o => o.name == "Next" && o.GetComponent<CsLandEach>() != null && o.GetComponent<Collider>().enabled);
        }

        static bool Reached()
        {
            GameObject next = Newest(), player = GameObject.Find("Player");
            // Reached once the runner's x is at or past the trigger's x. It is false when either
            // object is missing.
            return next != null && player != null && player.transform.position.x >= next.transform.position.x;
        }

        /// <summary>Waits, the land detector meeting each land's trigger as the player reaches it (the run goes on).</summary>
        static void Wait(GameRun run, float seconds)
        {
            for (float t = 0f; t < seconds; t += 0.1f)
            {
                // The trigger is fired before each step, so a land reached during the step is met
                // on the next one.
                if (Reached()) run.Do("trigger " + Q(Driver.PathOf(Newest())) + " " + LandDetect);
                run.Do("wait 0.1");
            }
        }

        /// <summary>Once StageLoad has laid the stage-change strip and set the mode, both its pieces are passed (CsLoadMapEach):
        /// StageChange builds the next stage.</summary>
        static void PassMidLand(GameRun run)
        {
            // Up to 3 s for both MidLand clones to be laid.
            for (int i = 0; i < 30 && Driver.Objects().Count(o => o.name == "MidLand(Clone)") < 2; i++) Wait(run, 0.1f);
            Assert.Equal(2, Driver.Objects().Count(o => o.name == "MidLand(Clone)"));
            run.Do("wait 1.5");
            // Each piece's Next trigger is sent the land detector's collider directly, as when the
            // runner passes it.
            foreach (GameObject next in Driver.Objects().Where(o => o.name == "Next" && o.transform.parent.name == "MidLand(Clone)"))
                Driver.Send(next, "OnTriggerEnter", GameObject.Find(LandDetect).GetComponent<Collider>());
            run.Do("wait 1");
        }

        /// <summary>The player's melee box meets the newest mob of that name (as the host's trigger does, for one of several alike).</summary>
        static void Hit(GameRun run, string mob)
        {
            // The last active clone, so a mob on the newest land is hit rather than an older one.
            GameObject target = Driver.Objects().Last(o => o.name == mob + "(Clone)" && o.activeInHierarchy);
            Driver.Send(target, "OnTriggerEnter", GameObject.Find("Player/DefaultAttack").GetComponent<Collider>());
            // Waiting through Wait lets the kill be scored while lands keep being met.
            Wait(run, 0.7f);
        }

        [Fact]
        public void R4_the_run_makes_lands_and_mobs_from_the_tables_counts_score_combo_gold_and_hp_and_ends_by_falling()
        {
            using (GameRun run = Run("Racer"))
            {
                Assert.Equal("0", Label(Hud + "Anchor_TopLeft/CurrentScoreLabel"));
                // Stage 1 starts at 0 with a goal of 300.
                Assert.Equal("300", Label(Hud + "Anchor_TopLeft/GoalScoreLabel"));

                // The next land comes from the section table, its mobs from the mob position table (1001 and 1002 in both rows).
                NextLand(run);
                Assert.True(Live("Land01_01(Clone)"));
                Assert.True(Live("1001(Clone)") && Live("1002(Clone)"));

                // No booster bought: its button is not shown.
                Assert.False(Driver.Find(Buttons + "BoosterButton").activeInHierarchy);

                // Touches: the left half jumps, the right half attacks.
                run.Do("press " + Q(Hud + "Touch") + " 200 300", "release " + Q(Hud + "Touch") + " 200 300");
                // A touch on the left half starts a jump: upward velocity and off the ground, then
                // landed again within 2 s.
                Assert.True(Runner.characterVelocity.y > 0 && !Runner.isLand);
                Assert.True(run.WaitFor(() => Runner.isLand, 2f));
                run.Do("press " + Q(Hud + "Touch") + " 1000 300");
                // While the right half is held, the runner's status is 4.
                Assert.Equal(4, Runner.characterStatus);
                run.Do("release " + Q(Hud + "Touch") + " 1000 300");

                Hit(run, "1001");
                Assert.Equal("100", Label(Hud + "Anchor_TopLeft/CurrentScoreLabel"));
                Assert.Equal("1", Label("Combo(Clone)/Num"));
                // A kill scores 100, starts a combo of 1 and drops a coin.
                Assert.True(Live("Coin1(Clone)"));

                // The magnet collider collects the coin, adding 1 to the run's gold.
                run.Do("trigger Coin1(Clone) Player/Magnet");
                Assert.Equal("1", Label(Hud + "Anchor_TopRight/GetGoldLabel"));

                float hp = Data.classPlayer.hp[Data.classPlayer.currentChar];
                run.Do("trigger 1002(Clone) Player/Body", "wait 0.2");
                // Touching 1002 costs 8 hp and resets the combo.
                Assert.Equal(hp - 8f, Data.classPlayer.hp[Data.classPlayer.currentChar]);
                Assert.Equal(0, DOG.combo.Value);
                Assert.Equal("----------", Label(Hud + "Anchor_TopCenter/HPBarLabel"));

                // No more land is asked for: the player runs off its end and falls; the run ends in GameResult.
                Assert.True(run.WaitFor(() => Runner.isDead, 10f));
                Assert.True(GameObject.Find("Player").transform.position.y < 0f);
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "GameResult", 5f), run.Text);
            }
        }

        [Fact]
        public void The_goal_score_loads_the_boss_stage_beating_the_boss_the_next_stage_and_the_fever_score_the_fever_stage()
        {
            using (GameRun run = Run("Stager"))
            {
                // 1001 (CsMobType1) is on every land of both sections and never guards: 100 a kill.
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(0, Data.classPlayer.mode);
                    NextLand(run);
                    Hit(run, "1001");
                }
                // Three kills at 100 each reach the goal of 300.
                Assert.Equal(300, DOG.score.Value);

                // 300 reached: the stage-change strip, then the boss stage with the boss of the stage table.
                PassMidLand(run);
                Assert.Equal(1, Data.classPlayer.mode);
                Assert.True(Live("Back07_Boss_01(Clone)") && Live("10001(Clone)"));
                Assert.True(GameRun.Get<UILabel>(Hud + "Anchor_TopLeft/BossClearTextLabel").gameObject.activeInHierarchy);

                NextLand(run);
                // Up to ten hits, stopping as soon as the boss is dead.
                for (int i = 0; i < 10 && !Data.classPlayer.bossdead; i++) Hit(run, "10001");
                Assert.True(Data.classPlayer.bossdead);
                // Up to 4 s for the boss clear to follow the boss's death.
                for (int i = 0; i < 40 && !Data.classPlayer.bossclear; i++) Wait(run, 0.1f);
                Assert.True(Data.classPlayer.bossclear);

                // The boss beaten: stage 2 with its goal score.
                PassMidLand(run);
                Assert.Equal(0, Data.classPlayer.mode);
                Assert.Equal(2, Data.classPlayer.currentstage);
                // Stage 2 has a goal of 500.
                Assert.Equal("500", Label(Hud + "Anchor_TopLeft/GoalScoreLabel"));

                // Two more kills fill the fever gauge (20 a mob): the fever stage with its fever mob.
                for (int i = 0; i < 2; i++)
                {
                    NextLand(run);
                    Hit(run, "1001");
                }
                Assert.Equal(100f, Data.classPlayer.fiverscore);
                PassMidLand(run);
                Assert.Equal(2, Data.classPlayer.mode);
                Assert.True(Live("Back_Fiver_01(Clone)") && Live("9001(Clone)"));
            }
        }

        [Fact]
        public void At_hp_0_the_relay_robot_takes_over_once_then_the_run_ends()
        {
            // leira owned and chosen as the relay robot in the garage; the relay item selected in Lobby(GameStart).
            string touch = Q(Hud + "TouchArea");
            // The server gives the relay item and leira, and the lobby commands visit the garage,
            // drag to leira, make her the relay and return before the start.
            using (GameRun run = Run("Relayer", "DC000", "item3", u => GameRun.Server.AddCharacter(u, "B0000"),
                "wait 1", "click " + Q(Hud + "Anchor_BottomCenter/GarageButton"), "wait 1", "press " + touch, "send " + touch + " OnDrag 120,0",
                "release " + touch, "click " + Q(Hud + "Anchor_BottomCenter/RelayButton"), "click TextPopup(Clone)/Panel1/OKButton",
                "click " + Q(Hud + "Anchor_TopLeft/BackButton"), "wait 1"))
            {
                NextLand(run);
                ClassPlayer p = Data.classPlayer;
                Assert.True(Runner.relayItemCount);
                Assert.Equal(1, p.relayChar);
                // With 1 hp left, the contact with 1001 brings the play robot down and the relay
                // takes over.
                p.hp[p.currentChar] = 1f;
                run.Do("trigger 1001(Clone) Player/Body", "wait 0.2");
                Assert.Equal(1, p.currentChar);
                Assert.True(Live("leira"));
                // The relay robot starts at its full hp.
                Assert.Equal(p.maxhp[1], p.hp[1]);

                // Setting the relay robot to 0 ends the run, since the relay can take over only
                // once.
                p.hp[1] = 0f;
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "GameResult", 10f), run.Text);
            }
        }

        [Fact]
        public void Pause_freezes_the_run_resume_goes_on_and_the_menu_returns_to_the_lobby()
        {
            using (GameRun run = Run("Pauser"))
            {
                run.Do("click " + Q(Hud + "Anchor_TopRight/PauseButton"));
                // Pause stops time: the runner's x does not move during the wait.
                Assert.Equal(0f, Time.timeScale);
                float x = GameObject.Find("Player").transform.position.x;
                run.Do("wait 1");
                Assert.Equal(x, GameObject.Find("Player").transform.position.x);
                run.Do("click PausePopup(Clone)/Panel1/ResumeButton", "wait 0.5");
                Assert.Equal(1f, Time.timeScale);
                Assert.True(GameObject.Find("Player").transform.position.x > x);

                // The host's pause command also brings up the pause popup.
                run.Do("pause");
                Assert.True(Live("PausePopup(Clone)"));
                run.Do("click PausePopup(Clone)/Panel1/MenuButton");
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(Main)"), run.Text);
                // Returning to the lobby through the menu leaves time running again.
                Assert.Equal(1f, Time.timeScale);
            }
        }

        /// <summary>
        /// Bottom-right HUD buttons. As a const it can be used above its declaration.
        /// </summary>
        const string Buttons = Hud + "Anchor_BottomRight/";

        [Fact]
        public void R4_the_gun_button_fires_a_bullet_that_hits_a_mob_and_uses_one_shot()
        {
            using (GameRun run = Run("Gunner"))
            {
                NextLand(run);
                int shots = DOG.guncount_current.Value;
                Assert.True(shots > 0);
                run.Do("click " + Q(Buttons + "GunButton"));
                // One click uses one shot, and the gun label shows the new count.
                Assert.Equal(shots - 1, DOG.guncount_current.Value);
                run.Do("wait 0.3");
                GameObject bullet = Driver.Objects().First(o => o.GetComponent<CsBullet>() != null);
                float x = bullet.transform.position.x;
                run.Do("wait 0.1");
                Assert.True(bullet.transform.position.x > x);
                Assert.Equal((shots - 1).ToString(), Label(Buttons + "GunButton/GunLabel"));
                // Both sides of the contact are triggered: mob by bullet, then bullet by the mob's
                // body.
                run.Do("trigger 1001(Clone) " + Q(Driver.PathOf(bullet)), "trigger " + Q(Driver.PathOf(bullet)) + " 1001(Clone)/Body");
                // Unity compares a destroyed object equal to null, so this shows the bullet was
                // destroyed on contact.
                Assert.True(bullet == null);
                Wait(run, 0.7f);
                Assert.Equal(100, DOG.score.Value);
            }
        }

        [Fact]
        public void R4_the_booster_bought_before_the_run_speeds_the_runner_up()
        {
            using (GameRun run = Run("Booster", "DA000", "item1"))
            {
                Assert.Equal("1", Label(Buttons + "BoosterButton/BoosterLabel"));
                run.Do("click " + Q(Buttons + "BoosterButton"));
                Assert.True(Runner.goBooster);
                // The booster bought for the run is its only one, so the count goes from 1 to 0.
                Assert.Equal(0, DOG.boostercount.Value);
                Assert.True(run.WaitFor(() => Runner.characterStatus == 7, 3f), run.Text);
                Assert.True(Runner.unbeatable);
                Assert.True(GameObject.Find("Player/ChoBody").GetComponent<Collider>().enabled);
                // The booster speed is 10.1, compared to two decimals.
                Assert.Equal(10.1f, Runner.characterVelocity.x, 2);
                // Touches are off while the booster runs.
                Assert.False(GameObject.Find(Hud + "Touch").GetComponent<Collider>().enabled);

                // A mob the booster runs through pays once, also when its second collider meets the booster after the first.
                NextLand(run);
                GameObject mob = Driver.Objects().Last(o => o.name == "1001(Clone)" && o.activeInHierarchy);
                Collider booster = GameObject.Find("Player/ChoBody").GetComponent<Collider>();
                int score = DOG.score.Value;
                Driver.Send(mob, "OnTriggerEnter", booster);
                Assert.True(run.WaitFor(() => DOG.score.Value > score, 2f), run.Text);
                score = DOG.score.Value;
                Driver.Send(mob, "OnTriggerEnter", booster);
                run.Do("wait 0.1");
                // The second collider's contact adds nothing: the score stays where the first one
                // left it.
                Assert.Equal(score, DOG.score.Value);
            }
        }

        [Fact]
        public void R4_the_emp_bought_before_the_run_hits_the_mobs_on_screen()
        {
            using (GameRun run = Run("Emper", "DB000", "item2"))
            {
                Assert.Equal("3", Label(Buttons + "EMPButton/EMPLabel"));
                NextLand(run);
                run.Do("click " + Q(Buttons + "EMPButton"));
                // The EMP count starts at 3, and one use leaves 2.
                Assert.Equal(2, DOG.empcount.Value);
                Assert.True(GameObject.Find("Player/EMPRange").GetComponent<Collider>().enabled);
                run.Do("trigger 1001(Clone) Player/EMPRange");
                Wait(run, 0.7f);
                Assert.Equal(100, DOG.score.Value);
                // The EMP range collider is on only for the blast and off again afterwards.
                Assert.False(GameObject.Find("Player/EMPRange").GetComponent<Collider>().enabled);
            }
        }

        [Fact]
        public void R4_the_tag_button_calls_the_helper_robot_in()
        {
            using (GameRun run = Run("Tagger"))
            {
                ClassPlayer p = Data.classPlayer;
                // The run starts with one helper call, and tagging swaps the play robot for the
                // helper at full hp.
                Assert.Equal(1, Runner.friendCount);
                run.Do("click " + Q(Buttons + "TagButton"));
                Assert.Equal(p.friendChar, p.currentChar);
                Assert.True(Runner.callFriend);
                Assert.True(Live("leira"));
                Assert.Equal(p.maxhp[p.friendChar], p.hp[p.friendChar]);
                // The gun count shown becomes the helper's own.
                Assert.Equal(DOG.guncount_friend.Value, DOG.guncount_current.Value);

                // The tag sprite goes after 4 s and shows again at the next tag.
                GameObject tagSprite = GameObject.Find("LandManager").GetComponent<UIManager>().tagSprite;
                Assert.True(tagSprite.activeInHierarchy);
                Wait(run, 4.5f);
                Assert.False(tagSprite.activeInHierarchy);
                run.Do("click " + Q(Buttons + "TagButton"));
                Assert.True(tagSprite.activeInHierarchy);
            }
        }

        [Fact]
        public void R4_restart_from_the_pause_popup_returns_to_the_game_start_lobby_and_a_new_run_starts()
        {
            using (GameRun run = Run("Restarter"))
            {
                run.Do("click " + Q(Hud + "Anchor_TopRight/PauseButton"), "click PausePopup(Clone)/Panel1/RestartButton");
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(GameStart)"
                    && GameObject.Find("GameStartManager").GetComponent<PlayWithFriend>().GetIsLoad()), run.Text);
                Assert.Equal(1f, Time.timeScale);
                run.Do("click " + Q(Hud + "Anchor_BottomRight/StartButton"));
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "MainGame"), run.Text);
                run.Do("wait 2.5");
                Assert.True(Runner.startRun);
                Assert.Equal(0, DOG.score.Value);
            }
        }

        /// <summary>Plays the tutorial run as a player does: each prompt UIManager shows is touched, every land trigger the
        /// runner reaches is met, a runner down in a pit after the taught double jump jumps out twice, and in the free boss
        /// fight it attacks the boss;
        /// until the run loads another scene. The prompts touched, in order.</summary>
        static string PlayTutorialRun(GameRun run)
        {
            // Prompt names, each followed by a space, in the order they were touched.
            string touched = "";
            bool climbing = false;
            // At most 3000 steps of 0.033 s, about 99 s, ending early once MainGame is unloaded.
            for (int i = 0; i < 3000 && Application.loadedLevelName == "MainGame"; i++)
            {
                Transform player = GameObject.Find("Player").transform;
                if (Reached()) run.Do("trigger " + Q(Driver.PathOf(Newest())) + " " + LandDetect);
                // Every enabled strip the runner has passed is triggered. ToArray fixes the list
                // before triggering, because triggering can change the objects.
                foreach (GameObject strip in Driver.Objects().Where(o => o.GetComponent<CsLoadMapEach>() != null && o.GetComponent<Collider>().enabled && o.transform.position.x <= player.position.x).ToArray())
                    run.Do("trigger " + Q(Driver.PathOf(strip)) + " " + LandDetect);
                GameObject prompt = Driver.Objects().FirstOrDefault(o => o.name.StartsWith("Tuto") && o.activeInHierarchy && o.GetComponent<Collider>().enabled);
                // At most one prompt touch every tenth step, about a third of a second apart.
                if (prompt != null && i % 10 == 0) { run.Do("click " + Q(Driver.PathOf(prompt))); touched += prompt.name + " "; }
                UIManager ui = GameObject.Find("LandManager").GetComponent<UIManager>();
                // && binds tighter than ||. The first jump fires when landed in a pit after prompt
                // 8 and sets climbing; the second fires while climbing and falling, and clears it.
                if (Runner.isLand && player.position.y < -3f && ui.tutoCount > 8 || climbing && !Runner.isLand && Runner.characterVelocity.y < 0f)
                {
                    climbing = !climbing;
                    run.Do("press " + Q(Hud + "Touch") + " 200 300", "release " + Q(Hud + "Touch") + " 200 300");
                }
                // Only at prompt 22, and every 15th step, does the runner attack the boss and hit
                // it.
                if (i % 15 == 0 && Live("10001(Clone)") && ui.tutoCount == 22)
                    run.Do("press " + Q(Hud + "Touch") + " 1000 300", "release " + Q(Hud + "Touch") + " 1000 300", "trigger 10001(Clone) Player/DefaultAttack");
                run.Do("wait 0.033");
            }
            return touched;
        }

        [Fact]
        public void R6_a_new_players_menu_tutorial_leads_from_the_lobby_through_the_game_start_lobby_to_the_tutorial_run()
        {
            using (GameRun run = new GameRun())
            {
                Assert.True(run.LogIn("Newcomer"));
                // The calendar, gift and mission popups that a new player gets are closed in turn.
                run.Do("wait 1", "click CalendarPopup(Clone)/Panel1/OKButton", "wait 1", "click GiftPopup(Clone)/Panel1/OKButton",
                    "wait 1", "click MissionPopup(Clone)/Panel1/OKButton");
                // Up to 20 s for the lobby's tutorial touch point to appear.
                Assert.True(run.WaitFor(() => GameObject.Find(Hud + "Anchor_BottomCenter/TutoTouch") != null, 20f), run.Text);
                run.Do("wait 0.5", "click " + Q(Hud + "Anchor_BottomCenter/TutoTouch"));
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(GameStart)"), run.Text);
                Assert.True(run.WaitFor(() => GameObject.Find(Hud + "Anchor_BottomRight/TutoTouch") != null, 20f), run.Text);
                run.Do("wait 0.5", "click " + Q(Hud + "Anchor_BottomRight/TutoTouch"));
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "MainGame", 10f), run.Text);
                Assert.True(Data.classPlayer.isTuto);

                // The tutorial run: jump, the step down and the climb (two jumps), sword, gun, booster, the boss's attack, gun, the friend's tag; the boss beaten.
                Assert.Equal("TutoJump TutoJump TutoJump TutoAtt TutoGun TutoBooster TutoJump TutoGun TutoTag ", PlayTutorialRun(run));
                // The tutorial run ends back in Lobby(Main), with the tutorial flag cleared and
                // the boss cleared.
                Assert.Equal("Lobby(Main)", Application.loadedLevelName);
                Assert.False(Data.classPlayer.isTuto);
                Assert.True(Data.classPlayer.bossclear);
            }
        }

        [Fact]
        public void R6_the_tutorial_replayed_from_the_settings_runs_the_tutorial_run_and_its_menu_returns_to_Lobby_Main()
        {
            using (GameRun run = GameRun.Player("Learner"))
            {
                run.Do("wait 1", "click " + Q(Hud + "Anchor_BottomCenter/SettingButton"));
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(Setting)"), run.Text);
                run.Do("wait 0.5", "click " + Q(GameRun.Center + "TutoButton"));
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "GameLoad"), run.Text);
                // The flag is set before MainGame loads.
                Assert.True(Data.classPlayer.isTuto);
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "MainGame", 5f), run.Text);

                // The tutorial run: the operator talks, the land is the tutorial's own.
                run.Do("wait 2.5");
                NextLand(run);
                Assert.True(Runner.startRun);
                Assert.True(GameObject.Find(Hud + "Anchor_Center/Operator").activeInHierarchy);
                Assert.False(string.IsNullOrEmpty(Label(Hud + "Anchor_Center/Operator/Label")));
                Assert.True(Live("Land01_01(Clone)"));

                run.Do("click " + Q(Hud + "Anchor_TopRight/PauseButton"), "click PausePopup(Clone)/Panel1/MenuButton");
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Lobby(Main)"), run.Text);
                // Leaving through the pause menu also clears the tutorial flag.
                Assert.False(Data.classPlayer.isTuto);
            }
        }
    }
}
