/*
 * Boots the game in a GameRun and checks start-up through engine state and the run's logged text.
 * The first test runs twice on one data directory, so the second run starts with the prefs the
 * first one stored. The table test compares each loader component on the TableData object with the
 * plain JSON that Plain finds. The last test asks the stage loader for a table that does not
 * exist, then checks the error text and that the row count is unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void Start_goes_from_the_splash_through_the_prologue_to_intro_and_plays_the_movie_once()
        {
            // The first run's data directory is kept so the second run can be given the same one
            // and find what was stored there.
            string device;
            using (GameRun run = new GameRun())
            {
                device = run.DataDir;
                // WaitFor's result is asserted, so a boot that never reaches Intro fails here
                // rather than at the text checks below.
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Intro"));
                Assert.Contains("Scene loaded: Prologue", run.Text);
                Assert.Contains("Handheld.PlayFullScreenMovie: prolog.mp4", run.Text);
                // Checked before the run is disposed; this stored key is what the second run on
                // the same directory starts with.
                Assert.Equal("PlayMovie", PlayerPrefs.GetString("PlayMovie"));
            }
            using (GameRun again = new GameRun(device))
            {
                Assert.True(again.WaitFor(() => Application.loadedLevelName == "Intro"));
                // Same directory as the first run, so the movie must not be played again.
                Assert.DoesNotContain("PlayFullScreenMovie", again.Text);
            }
        }

        /// <summary>
        /// CallerFilePath gives this source file's path at compile time. The two GetDirectoryName
        /// calls step up to the file's folder and then to that folder's parent. Under that parent,
        /// data/ is tried first and src/Resources/Data/ second.
        /// </summary>
        static JsonElement Plain(string file, [System.Runtime.CompilerServices.CallerFilePath] string here = "")
        {
            string dir = Path.GetDirectoryName(Path.GetDirectoryName(here));
            string path = Path.Combine(dir, "data", file + ".json");
            if (!File.Exists(path)) path = Path.Combine(dir, "src", "Resources", "Data", file + ".json");
            return JsonDocument.Parse(File.ReadAllText(path)).RootElement;
        }

        [Fact]
        public void Each_table_lands_in_its_loader_and_the_encrypted_ones_are_decrypted()
        {
            using (GameRun run = new GameRun())
            {
                Assert.True(run.WaitFor(() => Application.loadedLevelName == "Intro"));
                GameObject table = GameObject.Find("TableData");

                ClassStage stage = table.GetComponent<CsLoadingTableStage>().stage;
                JsonElement stageRows = Plain("stagetable");
                // With 26 rows expected, index 25 below is the last row. Loader fields can differ
                // in name from the JSON columns, as fever_land is read back from fiver_start_land.
                Assert.Equal(26, stage.count);
                Assert.Equal(stageRows[5].GetProperty("goal_score").GetInt32(), stage.goal_score[5]);
                Assert.Equal(stageRows[25].GetProperty("boss_mon").GetInt32(), stage.boss_mon[25]);
                Assert.Equal(stageRows[3].GetProperty("fever_land").GetString(), stage.fiver_start_land[3]);
                Assert.Equal(stageRows[3].GetProperty("fever_time").GetSingle(), stage.fiver_time[3]);

                ClassSection section = table.GetComponent<CsLoadingTableSection>().section;
                JsonElement sectionRow = Plain("sectiontable")[1];
                // land_10 and pos_03 are read back from fields named ten and pos_three, and the
                // column 16 of mobpostable below from sixteen.
                Assert.Equal(sectionRow.GetProperty("land_10").GetString(), section.ten[1]);
                Assert.Equal(sectionRow.GetProperty("pos_03").GetInt32(), section.pos_three[1]);

                ClassMobPos mobpos = table.GetComponent<CsLoadingTableMobPos>().mobpos;
                JsonElement posRow = Plain("mobpostable")[2];
                Assert.Equal(posRow.GetProperty("16").GetInt32(), mobpos.sixteen[2]);
                Assert.Equal(posRow.GetProperty("y_16").GetSingle(), mobpos.y_sixteen[2]);

                ClassMob mob = table.GetComponent<CsLoadingTableMob>().monster;
                JsonElement mobRow = Plain("mobtable")[0];
                Assert.Equal(mobRow.GetProperty("index").GetString(), mob.index[0]);
                Assert.Equal(mobRow.GetProperty("HP").GetSingle(), mob.hp[0]);
                Assert.Equal(mobRow.GetProperty("probability1(%)").GetInt32(), mob.probability1[0]);

                ClassItem item = table.GetComponent<CsLoadingTableItem>().item;
                Assert.Equal(8, item.count);
                Assert.Equal(Plain("itemtable")[7].GetProperty("gold_cost").GetInt32(), item.gold_cost[7]);

                Dictionary<string, PartItemList> parts = table.GetComponent<CsLoadingTablePart>().PartTable.dicPartItemTable;
                // The keys are sorted first because the dictionary gives no fixed order, and the
                // sequence comparison allows exactly these five codes.
                Assert.Equal(new[] { "A0000", "B0000", "C0000", "D0000", "Z0000" }, parts.Keys.OrderBy(k => k));
                JsonElement part = Plain("PartItemTable").GetProperty("dicPartItemTable")[0].GetProperty("ListPartItem")[1];
                PartItem loaded = parts["A0000"].ListPartItem[1];
                Assert.Equal(part.GetProperty("PartCode").GetString(), loaded.PartCode);
                Assert.Equal(part.GetProperty("GoldPrice").GetInt32(), loaded.GoldPrice);

                // This ties two tables together: the part code loaded from the part table must
                // also be a key in the part-level table.
                Assert.True(table.GetComponent<CsLoadingTablePartLevel>().PartTable.dicTable.ContainsKey(loaded.PartCode));
                Assert.Equal(new[] { "A0000", "B0000", "C0000", "D0000" },
                    table.GetComponent<CsLoadingTableCharacterInfo>().ChaInfoTable.list.Select(c => c.ChaCode));
                Assert.Equal(Plain("MissionInfo").GetProperty("list").GetArrayLength(),
                    table.GetComponent<CsLoadingTableMission>().MissionInfoListTable.list.Count);
                // These counts are fixed numbers rather than read from JSON: 3 NPCs, and 6 part
                // entries for NPC number 2.
                Assert.Equal(3, table.GetComponent<CsLoadingTableNpcInfo>().list.Count);
                Assert.Equal(6, table.GetComponent<CsLoadingTableNpcParts>().GetListNpcPartsInfoByNpcNum(2).Count);
                Assert.True(table.GetComponent<CsLoadingTableCharacterLevel>().isLoad);
            }
        }

        [Fact]
        public void A_missing_table_is_reported_and_leaves_the_loaded_rows()
        {
            using (GameRun run = new GameRun())
            {
                Assert.True(run.WaitFor(() => GameObject.Find("TableData") != null));
                CsLoadingTableStage stage = GameObject.Find("TableData").GetComponent<CsLoadingTableStage>();
                // Only the existence of TableData was awaited, so this wait runs before the row
                // count is taken.
                run.Do("wait 0.1");
                int rows = stage.stage.count;
                // This asks the stage loader for a table name with no file. The error text must
                // appear, and the rows read earlier must stay.
                run.Do("send TableData CsLoadingTableStage.readStringFromFile no-such-table");
                Assert.Contains("Stage Table Read Error!!!", run.Text);
                Assert.Equal(rows, stage.stage.count);
            }
        }
    }
}
