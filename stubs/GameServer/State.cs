// The stand-in for the game's server, written for this project: the per-user state kept in memory
// and the client's own data tables read as price and code lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class User
    {
        // identity
        public long UserId;
        public string Uuid;
        public string UserName;
        public string AccountKey;
        public string ClientSk;         // the key the client now holds: the reply key of the calls that reuse it
        // wallet
        public int Gold, MoneyPoint, PlayPoint;
        public DateTime PlayPointTime = DateTime.Now;   // start of the current cube regeneration
        public int ActivePoint, ActiveCount, BuyMoneyPointCount, UserGrade = 1;
        // roster and inventory
        public Dictionary<string, Character> Characters = new Dictionary<string, Character>();
        public string MainCha = "A0000";
        public Dictionary<string, Part> Parts = new Dictionary<string, Part>();
        public string Card, Pet;        // equipped card (Y) and pet (Z)
        public Dictionary<string, int> Items = new Dictionary<string, int>();
        // shop, progress, mail, misc
        public Dictionary<string, Shop> Shops = new Dictionary<string, Shop>();
        public List<Mission> Missions = new List<Mission>();
        public Record Record = new Record();
        public List<Post> Posts = new List<Post>();
        public int IsBlockPost, IsBlockPush;
        public Dictionary<string, DateTime> Invites = new Dictionary<string, DateTime>();
        public int InviteCount;
        public HashSet<string> UsedCoupons = new HashSet<string>();
        public bool ReviewRewarded;
        public HashSet<string> PurchaseKeys = new HashSet<string>();   // seen since the last Auth
        public string PayLoad;
        public DateTime LastLogin;
        public int AttendanceCount, CalendarCount;
        public DateTime LeagueGiftWeek;     // the first day of the week whose league prize was given
    }

    public class Character
    {
        public int Level = 1, Exp;
        public Dictionary<string, string> Equipped = new Dictionary<string, string>();   // part type A-F → part code
    }

    public class Part
    {
        public string Type;
        public int Level = 1;
    }

    public class Shop
    {
        public List<string> Parts = new List<string>();   // 8 codes: 1-4 special row, 5-8 normal row
        public DateTime RefreshAt;
    }

    public class Mission
    {
        public string Code, Slot;
        public int IsAchieve, Count;
    }

    public class Record
    {
        public int Score, NormalScore, Distance, Combo, TakeGold, TakeExp, GamePlayCount, TotalTakeGold, SaveStage;
    }

    public class Post
    {
        public string PostNum, ItemType, ItemCode, PostComment;
        public int ItemCount;
        public DateTime InsertDate = DateTime.Now;
    }

    public class Reward
    {
        public string ItemCode;
        public int ItemCount;
        public Reward(string itemCode, int itemCount) { ItemCode = itemCode; ItemCount = itemCount; }
    }

    /// <summary>The client's tables from src/Resources/Data, copied to the output folder under Data/.</summary>
    public class Tables
    {
        public List<JsonNode> Characters, CharacterLevels, Parts, PartLevels, Missions, Npcs, Items;
        public static readonly string[] ItemCodes = { "DA000", "DB000", "DC000", "DD000", "DE000", "DF000", "DG000", "DG100" };

        public Tables(string dir)
        {
            Characters = Load(dir, "CharacterInfo");
            CharacterLevels = Load(dir, "CharacterLevel");
            Parts = Load(dir, "PartItemTable");
            PartLevels = Load(dir, "PartLevelTable");
            Missions = Load(dir, "MissionInfo");
            Npcs = Load(dir, "NPCInfo");
            Items = Load(dir, "itemtable");
        }

        // Shapes: [...], {"list":[...]}, {"dicTable":[{"list":[...]},...]}, {"dicPartItemTable":[{"ListPartItem":[...]}]}.
        static List<JsonNode> Load(string dir, string name)
        {
            JsonNode root = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, name + ".json")));
            if (root is JsonArray) return root.AsArray().ToList();
            if (root["list"] != null) return root["list"].AsArray().ToList();
            JsonNode groups = root["dicTable"] ?? root["dicPartItemTable"];
            IEnumerable<JsonNode> each = groups is JsonArray ? groups.AsArray() : groups.AsObject().Select(p => p.Value);
            return each.SelectMany(g => (g["list"] ?? g["ListPartItem"]).AsArray()).ToList();
        }

        public static int Int(JsonNode row, string key) { return row?[key] == null ? 0 : (int)row[key]; }
        public static string Str(JsonNode row, string key) { return (string)row?[key]; }

        public JsonNode Character(string chaCode) { return Characters.FirstOrDefault(r => Str(r, "ChaCode") == chaCode); }
        public JsonNode Part(string partCode) { return Parts.FirstOrDefault(r => Str(r, "PartCode") == partCode); }
        public IEnumerable<JsonNode> PartsOf(string chaCode) { return Parts.Where(r => Str(r, "CharacterCode") == chaCode); }
        public JsonNode PartLevel(string partCode, int level) { return PartLevels.FirstOrDefault(r => Str(r, "PartCode") == partCode && Int(r, "PartLevel") == level); }
        public JsonNode ChaLevel(string chaCode, int level) { return CharacterLevels.FirstOrDefault(r => Str(r, "ChaCode") == chaCode && Int(r, "ChaLevel") == level); }
        public int MaxChaLevel(string chaCode) { return CharacterLevels.Where(r => Str(r, "ChaCode") == chaCode).Max(r => Int(r, "ChaLevel")); }

        /// <summary>itemtable rows are DA000, DB000, … DG100 in row order; -1 for any other code.</summary>
        public int ItemGoldCost(string itemCode)
        {
            int i = Array.IndexOf(ItemCodes, itemCode);
            return i < 0 || i >= Items.Count ? -1 : Int(Items[i], "gold_cost");
        }
    }
}
