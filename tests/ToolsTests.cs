// Jobs X1 (the public calls no script starts) and X2 (the table tool, JsonSecurity). Their scenes, "Tools" and
// "TableTool", are opened with the host's load command, as Unity's editor opens a scene: no game script loads them.
extern alias server;
using System;
using System.IO;
using System.Reflection;
using EngineHost;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ToolsTests
    {
        /// <summary>
        /// Looked up again on every use, so it always reads the GlobalData object of the scene that
        /// is loaded now; if no such object exists, GameObject.Find returns null and the
        /// GetComponent call throws.
        /// </summary>
        static CsInGamePlayerData Player { get { return GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>(); } }
        /// <summary>
        /// Reads a private instance field by reflection so tests can check state the classes don't
        /// expose; GetField returns null for a missing or misspelled name, and the GetValue call
        /// then throws instead of yielding a default.
        /// </summary>
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }
        /// <summary>
        /// Reads the expected table text from the same Data folder the host serves downloads from,
        /// so expected and downloaded tables come from one copy of each file.
        /// </summary>
        static string Table(string name) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name)); }

        /// <summary>A known player in Lobby(Main), then the Tools scene opened and started.</summary>
        static GameRun InTools(string name)
        {
            GameRun run = GameRun.Player(name);
            run.Do("load Tools");
            // The short wait lets the Tools scene run its start-up before a test sends anything to
            // it.
            run.Do("wait 0.1");
            return run;
        }

        /// <summary>Typing into JsonSecurity's text field: an OnGUI pass that presses no button.</summary>
        static string Type(string text) { return "gui \"\" " + text; }

        [Fact]
        public void MyRecord_fills_the_record_from_the_server_and_opens_the_record_popup()
        {
            using (GameRun run = InTools("Recorder"))
            {
                // The server's record is filled with distinct known numbers, so the client fields
                // checked below can only match if they came from this reply.
                server::GameServer.Record r = GameRun.Server.FindUserByName("Recorder").Record;
                r.Score = 4321; r.Combo = 17; r.GamePlayCount = 3; r.SaveStage = 2;
                // The one-second wait gives the request and its reply time to finish before
                // Run.Text is searched for the logged status.
                run.Do("send Tools MyRecord.Work", "wait 1");
                Assert.Contains("User/MyRecord ANS0000", run.Text);
                Assert.True(GameRun.Get<MyRecord>("Tools").GetIsLoad());
                Assert.Equal(4321, Player.classPlayerRecord.bestscore);
                Assert.Equal(17, Player.classPlayerRecord.bestcombo);
                Assert.Equal(3, Player.classPlayerRecord.gameplaycount);
                Assert.Equal(2, Player.classPlayerRecord.savestage);
                Assert.NotNull(Driver.Find("RecordPopup(Clone)"));
            }
        }

        [Fact]
        public void MainChaInfo_is_acknowledged_and_leaves_its_salted_key_and_the_sequence()
        {
            using (GameRun run = InTools("MainCha"))
            {
                // The sequence is captured after the scene has started, so only a change caused by
                // MainChaInfo would count.
                int seq = GameRun.Global.seq;
                run.Do("send Auth MainChaInfo.Work", "wait 1");
                Assert.Contains("Character/MainChaInfo ACS0000", run.Text);
                // The expected session key is the server's salted form of the request code, so
                // this checks that the client stored the key derived from its current request
                // code.
                Assert.Equal(server::GameServer.Server.Salted(GameRun.Global.requestcode), GameRun.Global.sk);
                // Unlike CharacterList2 and PesterPost, which each raise seq by one, this call is
                // expected to leave the sequence unchanged.
                Assert.Equal(seq, GameRun.Global.seq);
                Assert.Null(Driver.Find("TextPopup(Clone)"));
            }
        }

        [Fact]
        public void CharacterList2_fills_the_four_robots_and_their_stats()
        {
            using (GameRun run = InTools("Roster2"))
            {
                int seq = GameRun.Global.seq;
                run.Do("send Tools CharacterList2.Work false", "wait 1");
                Assert.Contains("Character/CharacterList AOS0000", run.Text);
                Assert.True(GameRun.Get<CharacterList2>("Tools").load);
                // Only the first four codes are compared; the slice throws if the array holds
                // fewer than four entries.
                Assert.Equal(new[] { "A0000", "B0000", "C0000", "D0000" }, Player.classPlayer.chacode[..4]);
                Assert.Equal(1, Player.classPlayer.level[0]);
                Assert.True(Player.classPlayer.hp[0] > 0);
                // A new level-1 robot is expected to start at full health, with hp equal to maxhp.
                Assert.Equal(Player.classPlayer.hp[0], Player.classPlayer.maxhp[0]);
                Assert.False(string.IsNullOrEmpty(Player.classPlayer.weapon[0]));
                Assert.Equal(seq + 1, GameRun.Global.seq);
            }
        }

        [Fact]
        public void PesterPost_from_the_lobby_manager_names_no_receiver_and_is_refused_with_a_popup_that_closes()
        {
            using (GameRun run = GameRun.Player("Pester"))
            {
                run.Do("wait 1");
                // The one-second wait in the lobby comes before the baseline, so the seq + 1 check
                // below counts only the PesterPost request.
                int seq = GameRun.Global.seq;
                // Its receiver number is never set: 0, no player.
                run.Do("send LobbyMainManager PesterPost.Work", "wait 1");
                Assert.Contains("Post/PesterPost AKS1001", run.Text);
                Assert.False(GameRun.Get<PesterPost>("LobbyMainManager").GetIsLoad());
                Assert.Equal(seq + 1, GameRun.Global.seq);
                Assert.Equal("대상 유저 정보가 없습니다.", GameRun.PopupText);
                // Clicking OK must remove the popup, which the Null check then proves.
                run.Do("click TextPopup(Clone)/Panel1/OKButton", "wait 0.1");
                Assert.Null(Driver.Find("TextPopup(Clone)"));
            }
        }

        [Fact]
        public void CsIntro_downloads_the_four_tables_then_opens_the_main_lobby()
        {
            using (GameRun run = InTools("Downloader"))
            {
                // These tables are static and outlive a test, so they are cleared to make the
                // empty check after the failed download meaningful.
                CsIntro.stagetable = CsIntro.sectiontable = CsIntro.mobtable = CsIntro.itemtable = string.Empty;
                // a failed download asks to restart the game and stays in the scene
                string item = Path.Combine(AppContext.BaseDirectory, "Data", "itemtable.json");
                // Moving the item table away makes the host answer 404 for that download only.
                File.Move(item, item + ".away");
                // The finally block puts the file back even if Do throws, so later tests and the
                // Table reads below still find it.
                try { run.Do("send CsIntro CsIntro.Work 3", "wait 0.5"); }
                finally { File.Move(item + ".away", item); }
                Assert.Contains("JsonData/itemtable.json 404", run.Text);
                Assert.Equal("通信故障。请重启游戏。", GameRun.PopupText);
                Assert.Equal(string.Empty, CsIntro.itemtable);
                Assert.Equal("Tools", Application.loadedLevelName);
                // Downloads 0 to 2 succeed, but the scene stays Tools, so the lobby opens only
                // after the item table at step 3 has also been fetched.
                run.Do("send CsIntro CsIntro.Work 0", "wait 0.5", "send CsIntro CsIntro.Work 1", "wait 0.5",
                    "send CsIntro CsIntro.Work 2", "wait 0.5");
                Assert.Equal("Tools", Application.loadedLevelName);
                run.Do("send CsIntro CsIntro.Work 3", "wait 0.5");
                Assert.Contains("JsonData/itemtable.json 200", run.Text);
                Assert.Equal(Table("stagetable.json"), CsIntro.stagetable);
                Assert.Equal(Table("sectiontable.json"), CsIntro.sectiontable);
                Assert.Equal(Table("mobtable.json"), CsIntro.mobtable);
                Assert.Equal(Table("itemtable.json"), CsIntro.itemtable);
                // Parsing the downloaded text proves it is usable JSON: its first entry has
                // stage_no 1.
                Assert.Equal(1, JSON.Parse(CsIntro.stagetable)[0]["stage_no"].AsInt);
                Assert.Equal("Lobby(Main)", Application.loadedLevelName);
                // CsIntro is still found after the switch to Lobby(Main), so it is expected to
                // survive the scene load.
                Assert.NotNull(GameObject.Find("CsIntro"));
            }
        }

        [Fact]
        public void BlockPush_sends_an_empty_form_at_its_first_frame_and_reads_the_plain_reply()
        {
            using (GameRun run = InTools("AutoPush"))
            {
                // No send happens here; BlockPush is expected to post by itself, and half a second
                // is enough for its reply.
                run.Do("wait 0.5");
                Assert.Contains("User/BlockPush BNS0000", run.Text);
                BlockPush push = GameRun.Get<BlockPush>("Tools");
                // Both private fields are read by reflection, since the reply is parsed into state
                // that BlockPush doesn't expose.
                Assert.Equal("BNS0000", Field<string>(push, "serverStatus"));
                Assert.Equal("000000", Field<string>(push, "serverRequestCode"));
            }
        }

        [Fact]
        public void The_version_check_without_the_file_is_done_and_reads_no_version()
        {
            using (GameRun run = InTools("NoVersion"))
            {
                // No version table was written to this player's data folder, so the check runs
                // against a missing file.
                run.Do("send Tools CsLodingVersionCheck.readStringFromFile versiontable.json");
                CsLodingVersionCheck check = GameRun.Get<CsLodingVersionCheck>("Tools");
                // A missing file still counts as loaded, with Version null and m_iVersion 0.
                Assert.True(check.GetIsLoad());
                Assert.Null(check.Version);
                Assert.Equal(0, check.m_iVersion);
            }
        }

        [Fact]
        public void The_table_tool_writes_the_typed_version_table_encrypted_reads_it_back_and_the_version_check_reads_it()
        {
            using (GameRun run = GameRun.Player("Versioner"))
            {
                run.Do("load TableTool");
                // The trimmed text is both typed and used as the expected value, so the file check
                // and the read-back check compare the same string.
                string text = Table("versiontable.json").Trim();
                // The GUI pass types the text, then a second pass presses the button labelled
                // "Conver Text" to write the file.
                run.Do("wait 0.1", Type(text), "gui \"Conver Text\"");
                string file = Path.Combine(run.DataDir, "versiontable.json");
                // The written file must hold exactly the AES encryption of the typed text under
                // DefineString.JSON_KEY, and nothing else.
                Assert.Equal(AESHelper.encrypt(text, DefineString.JSON_KEY), File.ReadAllText(file));

                JsonSecurity tool = GameRun.Get<JsonSecurity>("JsonSecurity");
                // Clearing the tool's text first means a match after Read Text can only come from
                // decrypting the file.
                run.Do("gui Clear");
                Assert.Equal("", Field<string>(tool, "text"));
                run.Do("gui \"Read Text\"");
                Assert.Equal(text, Field<string>(tool, "text"));

                // The Tools scene is loaded in the same run, so the version check reads the file
                // the table tool has just written.
                run.Do("load Tools");
                run.Do("wait 0.1", "send Tools CsLodingVersionCheck.readStringFromFile versiontable.json");
                CsLodingVersionCheck check = GameRun.Get<CsLodingVersionCheck>("Tools");
                Assert.True(check.GetIsLoad());
                // With the file present, the check reports version "1.0.0" and number 100, against
                // null and 0 when the file is missing.
                Assert.Equal("1.0.0", check.Version);
                Assert.Equal(100, check.m_iVersion);
            }
        }
    }
}
