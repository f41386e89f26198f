// The stand-in for the game's server, written for this project: one small method per endpoint the
// client calls, each computing its answer from the request and the user's state. A method sets
// the reply keys the client's parser reads and returns the serverStatus.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        Dictionary<string, Func<Call, string>> Handlers()
        {
            return new Dictionary<string, Func<Call, string>>
            {
                { "Account/CheckUUID", CheckUUID },
                { "Account/CheckName", CheckName },
                { "Account/Auth", Auth },
                { "Character/CharacterList", c => c.Cs == "AOC0000" ? CharacterList2(c) : CharacterList(c) },
                { "User/UserRecord", UserRecord },
                { "Mission/MissionList", MissionList },
                { "User/BaseInfo", BaseInfo },
                { "User/GlobalRankingList", GlobalRankingList },
                { "User/UserItemList", UserItemList },
                { "Npc/PlayWithNpc", PlayWithNpc },
                { "Game/GameStart", GameStart },
                { "Game/GameEnd", GameEnd },
                { "Post/PostList", PostList },
                { "Post/ReceivePost", ReceivePost },
                { "Post/SendPost", SendPost },
                { "Shop/PurchaseGameItem", PurchaseGameItem },
                { "Shop/PurchaseGold", PurchaseGold },
                { "Shop/PurchasePlayPoint", PurchasePlayPoint },
                { "Shop/PurchaseMoneyPoint", PurchaseMoneyPoint },
                { "Purchase/CreatePayLoad", CreatePayLoad },
                { "Purchase/VerifyPayLoad", VerifyPayLoad },
                { "Gacha/UserGachaInfo", UserGachaInfo },
                { "Gacha/UserGachaRefresh", UserGachaRefresh },
                { "Gacha/PurchaseGacha", PurchaseGacha },
                { "Character/PurchaseCharacter", PurchaseCharacter },
                { "Part/PurchasePart", PurchasePart },
                { "Part/UpgradePart", UpgradePart },
                { "Active/ActiveChange", ActiveChange },
                { "Post/BlockPost", c => { c.User.IsBlockPost = c.I("isBlockPost"); return c.Ok; } },
                { "Post/PesterPost", c => Users.ContainsKey(c.L("receiveUserNum")) ? c.Ok : c.Err('1') },   // AKS1001 no such player
                { "User/UserDetailInfo", UserDetailInfo },
                { "Friend/FriendInvite", FriendInvite },
                { "Friend/FriendLeagueInfo", FriendLeagueInfo },
                { "Post/FriendLeagueGift", FriendLeagueGift },
                { "Coupon/CouponRegister", CouponRegister },
                { "User/BlockPush", BlockPush },
                { "User/UserOut", c => { Users.Remove(c.User.UserId); return c.Ok; } },
                { "Post/ReviewReward", ReviewReward },
                { "Character/MainChaInfo", c => { c.SaltedNextSk = true; return c.Ok; } },
                { "User/MyRecord", MyRecord },
            };
        }

        // Price lists hard-coded in the client scripts: garnets → gold, garnets → cubes, garnet packs.
        static readonly Dictionary<string, int[]> GoldPacks = new Dictionary<string, int[]>
        { { "BA000", new[] { 10, 5000 } }, { "BB000", new[] { 30, 16500 } }, { "BC000", new[] { 50, 29900 } },
          { "BD000", new[] { 100, 60000 } }, { "BE000", new[] { 260, 170000 } }, { "BF000", new[] { 490, 370000 } } };
        static readonly Dictionary<string, int[]> CubePacks = new Dictionary<string, int[]>
        { { "CA000", new[] { 5, 5 } }, { "CB000", new[] { 10, 11 } }, { "CC000", new[] { 30, 33 } },
          { "CD000", new[] { 50, 60 } }, { "CE000", new[] { 100, 130 } }, { "CF000", new[] { 150, 250 } } };
        static readonly Dictionary<string, int> GarnetPacks = new Dictionary<string, int>
        { { "AA000", 20 }, { "AB000", 55 }, { "AC000", 115 }, { "AD000", 360 }, { "AE000", 650 }, { "AF000", 1500 },
          { "AG000", 20 }, { "AH000", 55 }, { "AI000", 115 }, { "AJ000", 360 }, { "AK000", 650 }, { "AL000", 1500 } };
        const int SpecialGachaGarnets = 10, NormalGachaGold = 2000, RefreshGarnets = 2;
        // Active points, under the letters the client's point toast names (src/ActivePointNotification_Popup.cs): A taking
        // part (a run started; a friend invited), B a run ended, C a robot's level-up, I a best score, J garnets bought, K an
        // item bought; 100 make one gift ticket (the lobby's gauge grows 2.4 per point).
        static readonly Dictionary<string, int> ActivePoints = new Dictionary<string, int> { { "A", 10 }, { "B", 20 }, { "C", 10 }, { "I", 10 }, { "J", 10 }, { "K", 5 } };
        const int PointsPerTicket = 100;
        // Friend-invite milestones at 5/10/20/30/40 invites (InviteEventType 1-5): gold, garnets, gold, garnets, a pet, as the
        // friend lobby's labels name them (src/FriendManager.cs); each invite 1 cube, 100 gold and 20 points (its question popup).
        static readonly int[] InviteMilestones = { 5, 10, 20, 30, 40 };
        static readonly Reward[] InviteRewards = { new Reward("ZB000", 5000), new Reward("ZA000", 10), new Reward("ZB000", 10000), new Reward("ZA000", 30), new Reward("ZZA00", 1) };

        // ---- helpers ----

        static void Wallet(Call c, params string[] keys)
        {
            User u = c.User;
            foreach (string k in keys)
            {
                switch (k)
                {
                    case "userMoneyPoint": c.Reply[k] = u.MoneyPoint; break;
                    case "userGold": c.Reply[k] = u.Gold; break;
                    case "userPlayPoint": c.Reply[k] = u.PlayPoint; break;
                    case "userActivePoint": c.Reply[k] = u.ActivePoint; break;
                    case "userActiveCount": c.Reply[k] = u.ActiveCount; break;
                    case "userGrade": c.Reply[k] = u.UserGrade; break;
                    case "postCount": c.Reply[k] = u.Posts.Count; break;
                    case "buyMoneyPointCount": c.Reply[k] = u.BuyMoneyPointCount; break;
                }
            }
        }

        /// <summary>True when this endpoint already saw the request's purchaseKey since the user's last Auth.</summary>
        static bool Seen(Call c)
        {
            string key = c.S("purchaseKey");
            return key != null && !c.User.PurchaseKeys.Add(c.Path + " " + key);
        }

        static JsonObject PartJson(string code, Part p)
        {
            return new JsonObject { ["partCode"] = code, ["partType"] = p.Type, ["partLevel"] = p.Level };
        }

        /// <summary>Adds active points; every PointsPerTicket of them become one gift ticket. Returns the points.</summary>
        static int Earn(User u, int points)
        {
            u.ActivePoint += points;
            u.ActiveCount += u.ActivePoint / PointsPerTicket;
            u.ActivePoint %= PointsPerTicket;
            return points;
        }

        /// <summary>The points of a kind earned, written as the point toast reads them (activePointType, activePointCount as a
        /// string) into o, or a new object.</summary>
        static JsonObject Earn(User u, string type, JsonObject o = null)
        {
            o = o ?? new JsonObject();
            o["activePointType"] = type;
            o["activePointCount"] = Earn(u, ActivePoints[type]).ToString();
            return o;
        }

        static JsonArray Array(IEnumerable<JsonNode> nodes) { return new JsonArray(nodes.ToArray()); }

        /// <summary>The equipped parts of a robot (A-F), then the equipped card and pet.</summary>
        static IEnumerable<string> EquippedOf(User u, string chaCode)
        {
            Character ch;
            var codes = u.Characters.TryGetValue(chaCode, out ch) ? ch.Equipped.Values.ToList() : new List<string>();
            codes.Add(u.Card);
            codes.Add(u.Pet);
            return codes.Where(x => x != null && u.Parts.ContainsKey(x));
        }

        /// <summary>All users by best score (then userId), rank 1 first.</summary>
        List<User> Ranked() { return Users.Values.OrderByDescending(u => u.Record.Score).ThenBy(u => u.UserId).ToList(); }

        // As the client's Auth compares them: part by part, a missing or unreadable part counting as 0.
        static bool Newer(string server, string client)
        {
            string[] s = server.Split('.'), c = client.Split('.');
            for (int i = 0; i < Math.Max(s.Length, c.Length); i++)
            {
                int a = 0, b = 0;
                if (i < s.Length) int.TryParse(s[i], out a);
                if (i < c.Length) int.TryParse(c[i], out b);
                if (a != b) return a > b;
            }
            return false;
        }

        // ---- Account ----

        string CheckUUID(Call c)
        {
            if (c.User == null) return c.Err('1');
            c.Reply["userName"] = c.User.UserName;
            return c.Ok;
        }

        // AAS1000 new player; AAS1001 a known device renamed; AAS1002 name taken.
        string CheckName(Call c)
        {
            c.SaltedNextSk = true;
            string name = c.S("userName");
            User other = FindUserByName(name);
            if (other != null && other != c.User) return c.Err('2');
            if (c.User != null) { c.User.UserName = name; return c.Err('1'); }
            c.User = NewUser(c.S("uuid"), name);
            return c.Ok;
        }

        string Auth(Call c)
        {
            User u = c.User ?? (c.User = NewUser(c.S("uuid"), c.S("userName")));   // unknown device: a guest account
            u.PurchaseKeys.Clear();
            int userStatus = u.UserName == RefusedPlayer ? 200 : 0;   // 200: "player info error"
            c.Reply["accountKey"] = u.AccountKey;
            c.Reply["userId"] = u.UserId;
            c.Reply["userName"] = u.UserName;
            c.Reply["userStatus"] = userStatus;
            c.Reply["isServerCheck"] = IsServerCheck;
            c.Reply["startTime"] = StartTime;
            c.Reply["endTime"] = EndTime;
            c.Reply["updateStatus"] = 1;   // the client compares its version with gameVersion
            c.Reply["gameVersion"] = GameVersion;
            bool update = Newer(GameVersion, c.S("version") ?? "1.1.4");
            if (userStatus == 200 || IsServerCheck > 0 || update)
            {
                c.SaltedNextSk = true;   // the client stops before its next-sk line
                return c.Ok;
            }
            int isTodayLogin = u.LastLogin.Date == DateTime.Today ? 1 : 0;
            if (isTodayLogin == 0)
            {
                u.AttendanceCount = u.AttendanceCount % 7 + 1;
                u.CalendarCount = u.CalendarCount % 25 + 1;
            }
            u.LastLogin = DateTime.Now;
            c.Reply["attendanceCount"] = u.AttendanceCount;
            c.Reply["isTodayLogin"] = isTodayLogin;
            c.Reply["calendarCount"] = u.CalendarCount;
            return c.Ok;
        }

        // ---- Character ----

        // ABC0000: owned robots with their parts (equipped ones last, so they win per type), cards and pets (equipped first).
        string CharacterList(Call c)
        {
            User u = c.User;
            c.Reply["characters"] = Array(u.Characters.Select(kv => (JsonNode)new JsonObject
            {
                ["chaCode"] = kv.Key,
                ["chaLevel"] = kv.Value.Level,
                ["chaExp"] = kv.Value.Exp,
                ["parts"] = Array(u.Parts.Where(p => Tables.Str(Tables.Part(p.Key), "CharacterCode") == kv.Key)
                    .OrderBy(p => kv.Value.Equipped.ContainsValue(p.Key) ? 1 : 0).Select(p => (JsonNode)PartJson(p.Key, p.Value))),
            }));
            c.Reply["cards"] = Array(u.Parts.Where(p => p.Value.Type == "Y").OrderBy(p => p.Key == u.Card ? 0 : 1).Select(p => (JsonNode)PartJson(p.Key, p.Value)));
            c.Reply["pets"] = Array(u.Parts.Where(p => p.Value.Type == "Z").OrderBy(p => p.Key == u.Pet ? 0 : 1).Select(p => (JsonNode)PartJson(p.Key, p.Value)));
            return c.Ok;
        }

        // AOC0000: the 4 robots of CharacterInfo with table stats, and the equipped parts with theirs.
        string CharacterList2(Call c)
        {
            User u = c.User;
            var upper = new JsonArray();
            var lower = new JsonArray();
            foreach (JsonNode info in Tables.Characters.OrderBy(r => Tables.Int(r, "Index")))
            {
                string code = Tables.Str(info, "ChaCode");
                Character ch;
                u.Characters.TryGetValue(code, out ch);
                int level = ch == null ? 1 : ch.Level;
                JsonNode lv = Tables.ChaLevel(code, level);
                upper.Add(new JsonObject
                {
                    ["ChaCode"] = code, ["ChaName"] = Tables.Str(info, "ChaName"), ["ChaLevel"] = level,
                    ["ChaExp"] = ch == null ? 0 : ch.Exp, ["ChaLevelExp"] = Tables.Int(lv, "ChaLevelExp"),
                });
                var o = new JsonObject();
                foreach (string k in new[] { "ChaAttackSpeed", "ChaAttackPower", "ChaHP", "ChaQuick", "ChaCritical", "ChaBonusGold", "ChaBonusScore" })
                    o["cha" + k.Substring(3)] = Tables.Int(info, k);
                foreach (string k in new[] { "AttackPower", "HP", "Quick", "Critical", "BonusGold", "BonusScore" })
                    o["level" + k] = Tables.Int(lv, "Level" + k);
                o["MoneyPointPrice"] = Tables.Int(info, "MoneyPointPrice");
                o["GoldPrice"] = 0;
                o["parts"] = Array(EquippedOf(u, code).Select(pc => (JsonNode)PartStats(u, pc)));
                lower.Add(o);
            }
            c.Reply["Characters"] = upper;
            c.Reply["characters"] = lower;
            return c.Ok;
        }

        JsonObject PartStats(User u, string code)
        {
            JsonNode row = Tables.Part(code);
            Part p = u.Parts[code];
            JsonNode lv = Tables.PartLevel(code, p.Level);
            var o = PartJson(code, p);
            o["partNum"] = Tables.Parts.IndexOf(row) + 1;
            o["partName"] = Tables.Str(row, "PartName");
            foreach (string k in new[] { "AttackPower", "HP", "Quick", "Critical", "BonusGold", "BonusScore" })
            {
                o["part" + k] = Tables.Int(row, k);
                o["level" + k] = Tables.Int(lv, "Level" + k);
            }
            // a pet's bonus keys are read capitalised
            o["PartBonusGold"] = Tables.Int(row, "BonusGold");
            o["PartBonusScore"] = Tables.Int(row, "BonusScore");
            o["LevelBonusGold"] = Tables.Int(lv, "LevelBonusGold");
            o["LevelBonusScore"] = Tables.Int(lv, "LevelBonusScore");
            o["specialAbility1"] = Tables.Int(row, "SpecailAbility1");
            o["specialAbility2"] = Tables.Int(row, "SpecailAbility2");
            return o;
        }

        string PurchaseCharacter(Call c)
        {
            User u = c.User;
            string cha = c.S("chaCode");
            int price = Tables.Int(Tables.Character(cha), "MoneyPointPrice");
            string status;
            if (Tables.Character(cha) == null) status = c.Err('4');
            else if (Seen(c)) status = c.Err('1');
            else if (u.Characters.ContainsKey(cha)) status = c.Err('2');
            else if (u.MoneyPoint < price) status = c.Err('3');
            else
            {
                u.MoneyPoint -= price;
                AddCharacter(u, cha);
                u.MainCha = cha;
                status = c.Ok;
            }
            Wallet(c, "userMoneyPoint");
            return status;
        }

        // ---- User ----

        string UserRecord(Call c)
        {
            Record r = c.User.Record;
            c.Reply["score"] = r.Score;
            c.Reply["normalScore"] = r.NormalScore;
            c.Reply["distance"] = r.Distance;
            c.Reply["combo"] = r.Combo;
            c.Reply["takeGold"] = r.TakeGold;
            c.Reply["takeExp"] = r.TakeExp;
            c.Reply["gamePlayCount"] = r.GamePlayCount;
            c.Reply["totalTakeGold"] = r.TotalTakeGold;
            c.Reply["saveStage"] = r.SaveStage;
            return c.Ok;
        }

        string MyRecord(Call c)
        {
            Record r = c.User.Record;
            c.Reply["bestScore"] = r.Score;
            c.Reply["bestNormalScore"] = r.NormalScore;
            c.Reply["bestMoveDistance"] = r.Distance;
            c.Reply["bestCombo"] = r.Combo;
            c.Reply["bestTakeGold"] = r.TakeGold;
            c.Reply["bestTakeExp"] = r.TakeExp;
            c.Reply["gamePlayCount"] = r.GamePlayCount;
            c.Reply["totalTakeGold"] = r.TotalTakeGold;
            c.Reply["ranking01"] = Ranked().IndexOf(c.User) + 1;
            c.Reply["ranking02"] = 0;
            c.Reply["ranking03"] = 0;
            c.Reply["saveStage"] = r.SaveStage;
            return c.Ok;
        }

        string BaseInfo(Call c)
        {
            int remain = Regenerate(c.User);
            Wallet(c, "userMoneyPoint", "userGold", "userPlayPoint", "userActivePoint", "userActiveCount", "userGrade", "postCount", "buyMoneyPointCount");
            c.Reply["remainPlayPointTime"] = remain;
            return c.Ok;
        }

        string GlobalRankingList(Call c)
        {
            int start = Math.Max(1, c.I("startRank")), end = c.I("endRank") > 0 ? c.I("endRank") : 100;
            c.Reply["ranks"] = Array(Ranked().Select((u, i) => new { u, rank = i + 1 }).Where(x => x.rank >= start && x.rank <= end)
                .Select(x => (JsonNode)new JsonObject
                {
                    ["rankType"] = "A", ["ranking"] = x.rank, ["chaCode"] = x.u.MainCha, ["userId"] = x.u.UserId,
                    ["userName"] = x.u.UserName, ["gameScore"] = x.u.Record.Score,
                }));
            return c.Ok;
        }

        string UserItemList(Call c)
        {
            var items = c.User.Items.Where(kv => kv.Value > 0).ToList();
            c.Reply["items"] = Array(items.Select(kv => (JsonNode)new JsonObject { ["itemCode"] = kv.Key, ["itemCount"] = kv.Value }));
            return items.Count > 0 ? c.Ok : c.Err('1');
        }

        string UserDetailInfo(Call c)
        {
            User v;
            if (!Users.TryGetValue(c.L("viewId"), out v)) return c.Err('1');
            c.Reply["userName"] = v.UserName;
            c.Reply["chaCode"] = v.MainCha;
            c.Reply["chaLevel"] = v.Characters.ContainsKey(v.MainCha) ? v.Characters[v.MainCha].Level : 1;
            c.Reply["gameScore"] = v.Record.Score;
            c.Reply["parts"] = Array(EquippedOf(v, v.MainCha).Select(pc => (JsonNode)PartJson(pc, v.Parts[pc])));
            return c.Ok;
        }

        // BNS0001 when push is switched on (isBlockPush 0), BNS0000 when off: the client keeps the last digit.
        string BlockPush(Call c)
        {
            c.User.IsBlockPush = c.I("isBlockPush");
            return c.User.IsBlockPush == 0 ? c.Err('1') : c.Ok;
        }

        // ---- Mission, Npc, Game ----

        string MissionList(Call c)
        {
            c.Reply["missions"] = Array(c.User.Missions.Select(m => (JsonNode)new JsonObject
            {
                ["missionCode"] = m.Code, ["missionSlot"] = m.Slot, ["isAchieve"] = m.IsAchieve, ["userAchieveCount"] = m.Count,
            }));
            return c.Ok;
        }

        string PlayWithNpc(Call c)
        {
            c.Reply["npcNum"] = Array(Tables.Npcs.Select(r => (JsonNode)Tables.Int(r, "NpcNum")));
            return Tables.Npcs.Count > 0 ? c.Ok : c.Err('1');
        }

        string GameStart(Call c)
        {
            User u = c.User;
            Regenerate(u);
            string status = c.Err('1');
            c.Reply["activePointType"] = "";
            c.Reply["activePointCount"] = "0";
            if (u.PlayPoint > 0)
            {
                u.PlayPoint--;
                foreach (JsonNode item in (c.Req["itemCodes"] as JsonArray) ?? new JsonArray())
                {
                    string code = (string)item;
                    if (u.Items.ContainsKey(code) && u.Items[code] > 0) u.Items[code]--;
                }
                Earn(u, "A", c.Reply);
                status = c.Ok;
            }
            c.Reply["missions"] = new JsonArray();
            c.Reply["missionCode"] = new JsonArray();
            c.Reply["saveStage"] = u.Record.SaveStage;
            c.Reply["startScore"] = 0;
            Wallet(c, "userPlayPoint", "userActivePoint", "userActiveCount");
            return status;
        }

        // Exp per run = 10 + score/1000 (the client sends takeExp 0); a level-up or a best score refills the cubes.
        string GameEnd(Call c)
        {
            User u = c.User;
            string cha = c.S("chaCode");
            Character ch;
            if (cha == null || !u.Characters.TryGetValue(cha, out ch)) return "BGS0001";
            int score = c.I("score"), takeGold = c.I("takeGold"), takeExp = 10 + score / 1000;
            u.Gold += takeGold;
            ch.Exp += takeExp;
            bool levelUp = false;
            while (ch.Level < Tables.MaxChaLevel(cha))
            {
                int need = Tables.Int(Tables.ChaLevel(cha, ch.Level), "ChaLevelExp");
                if (need <= 0 || ch.Exp < need) break;
                ch.Exp -= need;
                ch.Level++;
                levelUp = true;
            }
            Record r = u.Record;
            bool best = score > r.Score;
            r.Score = Math.Max(r.Score, score);
            r.NormalScore = Math.Max(r.NormalScore, c.I("normalScore"));
            r.Distance = Math.Max(r.Distance, c.I("distance"));
            r.Combo = Math.Max(r.Combo, c.I("combo"));
            r.TakeGold = Math.Max(r.TakeGold, takeGold);
            r.TakeExp = Math.Max(r.TakeExp, takeExp);
            r.GamePlayCount++;
            r.TotalTakeGold += takeGold;
            r.SaveStage = Math.Max(r.SaveStage, c.I("saveStage"));
            u.MainCha = cha;
            foreach (JsonNode p in (c.Req["parts"] as JsonArray) ?? new JsonArray())
            {
                string code = (string)p["partCode"], type = (string)p["partType"];
                if (code == null || !u.Parts.ContainsKey(code)) continue;
                if (type == "Y") u.Card = code;
                else if (type == "Z") u.Pet = code;
                else ch.Equipped[type] = code;
            }
            foreach (JsonNode m in (c.Req["missions"] as JsonArray) ?? new JsonArray())
            {
                Mission mine = u.Missions.FirstOrDefault(x => x.Code == (string)m["missionCode"] && x.IsAchieve == 0);
                JsonNode row = Tables.Missions.FirstOrDefault(x => Tables.Str(x, "MissionCode") == (string)m["missionCode"]);
                if (mine == null || row == null) continue;
                int n = (int)Call.Num(m["userAchieveCount"]);
                mine.Count = Tables.Str(row, "MissionType") == "A" ? Math.Max(mine.Count, n) : mine.Count + n;   // A: in one run, B: cumulative
                if (mine.Count >= Tables.Int(row, "AchieveCount"))
                {
                    mine.IsAchieve = 1;
                    Credit(u, Tables.Str(row, "RewardType") == "A" ? "ZA000" : "ZB000", Tables.Int(row, "RewardCount"));
                }
            }
            Regenerate(u);
            if ((levelUp || best) && u.PlayPoint < MaxPlayPoint)
            {
                u.PlayPoint = MaxPlayPoint;
                u.PlayPointTime = DateTime.Now;
            }
            c.Reply["chaLevel"] = ch.Level;
            c.Reply["chaExp"] = ch.Exp;
            c.Reply["isLevelUp"] = levelUp ? 1 : 0;
            c.Reply["isBestScore"] = best ? 1 : 0;
            c.Reply["takeExp"] = takeExp;
            var actives = new JsonArray(Earn(u, "B"));
            if (levelUp) actives.Add(Earn(u, "C"));
            if (best) actives.Add(Earn(u, "I"));
            Wallet(c, "userGold", "userPlayPoint", "userActivePoint", "userActiveCount");
            c.Reply["actives"] = actives;
            c.Reply["isRankUp"] = 0;
            return c.Ok;
        }

        // ---- Post ----

        string PostList(Call c)
        {
            c.Reply["posts"] = Array(c.User.Posts.Select(p => (JsonNode)new JsonObject
            {
                ["postNum"] = p.PostNum, ["itemType"] = p.ItemType, ["itemCode"] = p.ItemCode, ["itemCount"] = p.ItemCount,
                ["insertDate"] = p.InsertDate.ToString("yyyy-MM-dd HH:mm:ss"), ["postComment"] = p.PostComment,
            }));
            return c.User.Posts.Count > 0 ? c.Ok : c.Err('1');
        }

        // postnum "0" = all; …S0001 when there is nothing to receive.
        string ReceivePost(Call c)
        {
            User u = c.User;
            string num = c.S("postnum");
            var posts = u.Posts.Where(p => num == "0" || p.PostNum == num).ToList();
            foreach (Post p in posts)
            {
                Credit(u, p.ItemCode, p.ItemCount);
                u.Posts.Remove(p);
            }
            Wallet(c, "userMoneyPoint", "userGold", "userPlayPoint", "postCount");
            return posts.Count > 0 ? c.Ok : c.Err('1');
        }

        // One cube (ZC000 × 1) to the friend `userid`; …S0001 when the friend is unknown or blocks gifts.
        string SendPost(Call c)
        {
            User friend;
            if (!Users.TryGetValue(c.L("receiveUserId"), out friend) || friend.IsBlockPost == 1) return c.Err('1');
            AddPost(friend, "ZC000", 1, c.User.UserName);
            return c.Ok;
        }

        // The league's top three get the prize once a week: BMS0001 outside the top three, BMS0002 already given this week.
        string FriendLeagueGift(Call c)
        {
            DateTime week = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
            string status;
            if (Ranked().IndexOf(c.User) >= 3) status = c.Err('1');
            else if (c.User.LeagueGiftWeek == week) status = c.Err('2');
            else
            {
                c.User.LeagueGiftWeek = week;
                AddPost(c.User, "ZB000", 1000, "league prize");
                status = c.Ok;
            }
            Wallet(c, "postCount");
            return status;
        }

        string ReviewReward(Call c)
        {
            if (c.User.ReviewRewarded) return c.Err('1');
            c.User.ReviewRewarded = true;
            AddPost(c.User, "ZA000", 5, "review reward");
            return c.Ok;
        }

        // ---- Shop ----

        string PurchaseGameItem(Call c)
        {
            User u = c.User;
            string code = c.S("itemCode");
            int cost = Tables.ItemGoldCost(code);
            string status;
            c.Reply["activePointType"] = "";
            c.Reply["activePointCount"] = "0";
            if (cost < 0) status = c.Err('2');
            else if (u.Gold < cost) status = c.Err('1');
            else
            {
                u.Gold -= cost;
                Credit(u, code, 1);
                Earn(u, "K", c.Reply);
                status = c.Ok;
            }
            Wallet(c, "userGold", "userActivePoint", "userActiveCount");
            c.Reply["itemCode"] = code;
            c.Reply["itemCount"] = code != null && u.Items.ContainsKey(code) ? u.Items[code] : 0;
            return status;
        }

        string PurchaseGold(Call c)
        {
            User u = c.User;
            int[] pack;
            string status;
            if (Seen(c)) status = c.Err('1');
            else if (!GoldPacks.TryGetValue(c.S("itemCode") ?? "", out pack)) status = "AFS0002";
            else if (u.MoneyPoint < pack[0]) status = c.Err('2');
            else
            {
                u.MoneyPoint -= pack[0];
                u.Gold += pack[1];
                status = c.Ok;
            }
            Wallet(c, "userGold", "userMoneyPoint", "userActivePoint", "userActiveCount");
            c.Reply["activePointCount"] = 0;
            return status;
        }

        // No parser in src: …S0001 unknown pack, …S0002 not enough garnets (AJC0000 → AJS0000/AJS0001/AJS0002).
        string PurchasePlayPoint(Call c)
        {
            User u = c.User;
            int[] pack;
            string status;
            if (!CubePacks.TryGetValue(c.S("itemCode") ?? "", out pack)) status = c.Err('1');
            else if (u.MoneyPoint < pack[0]) status = c.Err('2');
            else
            {
                Regenerate(u);
                u.MoneyPoint -= pack[0];
                u.PlayPoint += pack[1];
                status = c.Ok;
            }
            Wallet(c, "userMoneyPoint", "userPlayPoint");
            return status;
        }

        // The users whose payload VerifyPayLoad has just accepted.
        readonly HashSet<long> VerifiedPayLoads = new HashSet<long>();

        // Reached only when the payment succeeded: a payment id a test has paid (EngineHost.Device.Paid; nothing else fills
        // it, so the server started alone refuses every one), or (Google billing) a payload VerifyPayLoad just accepted;
        // AHS0001 for an unknown pack, a repeated key, no payment or a payment id already credited.
        string PurchaseMoneyPoint(Call c)
        {
            User u = c.User;
            int garnets;
            string payId = c.S("purchaseId");
            string status;
            if (Seen(c) || !GarnetPacks.TryGetValue(c.S("itemCode") ?? "", out garnets)
                || !(VerifiedPayLoads.Remove(u.UserId) || (payId != null && EngineHost.Device.Paid.Remove(payId))))
                status = c.Err('1');
            else
            {
                u.MoneyPoint += garnets;
                u.BuyMoneyPointCount += garnets;
                u.UserGrade = Grade(u.BuyMoneyPointCount);
                Earn(u, ActivePoints["J"]);
                status = c.Ok;
            }
            Wallet(c, "userMoneyPoint", "userActivePoint", "userActiveCount", "userGrade");
            c.Reply["BuyMoneyPointCount"] = u.BuyMoneyPointCount;
            return status;
        }

        string CreatePayLoad(Call c)
        {
            c.User.PayLoad = Guid.NewGuid().ToString("N");
            c.Reply["publicKey"] = "stand-in-public-key";
            c.Reply["payLoad"] = c.User.PayLoad;
            return c.Ok;
        }

        string VerifyPayLoad(Call c)
        {
            if (c.User.PayLoad != null && c.S("payLoad") == c.User.PayLoad)
            {
                c.User.PayLoad = null;   // a payload is accepted once
                VerifiedPayLoads.Add(c.User.UserId);
                return c.Ok;
            }
            c.SaltedNextSk = true;   // the client skips its next-sk line on an error
            return c.Err('1');
        }

        // ---- Gacha ----

        void ShopReply(Call c, Shop s)
        {
            c.Reply["gachaRemainTime"] = Math.Max(0, (int)(s.RefreshAt - DateTime.Now).TotalSeconds);
            c.Reply["parts"] = Array(s.Parts.Select(code => (JsonNode)new JsonObject
            {
                ["partType"] = Tables.Str(Tables.Part(code), "PartType"), ["partCode"] = code,
            }));
        }

        string UserGachaInfo(Call c)
        {
            string cha = c.S("chaCode");
            Shop s;
            if (!c.User.Shops.TryGetValue(cha, out s) || s.RefreshAt <= DateTime.Now) s = NewShop(c.User, cha);
            ShopReply(c, s);
            return c.Ok;
        }

        // AQC0000 free once the timer ran out (AQS0002 before), AQC0001 paid (AQS0003 repeated key, AQS0004 garnets).
        string UserGachaRefresh(Call c)
        {
            User u = c.User;
            string cha = c.S("chaCode");
            Shop s;
            string status;
            if (c.Cs == "AQC0001" && Seen(c)) status = c.Err('3');
            else if (c.Cs == "AQC0001" && u.MoneyPoint < RefreshGarnets) status = c.Err('4');
            else if (c.Cs != "AQC0001" && u.Shops.TryGetValue(cha, out s) && s.RefreshAt > DateTime.Now) status = c.Err('2');
            else
            {
                if (c.Cs == "AQC0001") u.MoneyPoint -= RefreshGarnets;
                ShopReply(c, NewShop(u, cha));
                status = c.Ok;
            }
            Wallet(c, "userMoneyPoint");
            return status;
        }

        // EB000 special (10 garnets, winNum 1-4), EC000 normal (2000 gold, winNum 1-8) from the current shop list.
        string PurchaseGacha(Call c)
        {
            User u = c.User;
            string cha = c.S("chaCode");
            bool special = c.S("itemCode") == "EB000";
            string status;
            c.Reply["winNum"] = 0;
            if (Seen(c)) status = c.Err('2');
            else if (!u.Characters.ContainsKey(cha)) status = c.Err('3');
            else if (special ? u.MoneyPoint < SpecialGachaGarnets : u.Gold < NormalGachaGold) status = c.Err('5');
            else
            {
                Shop s;
                if (!u.Shops.TryGetValue(cha, out s)) s = NewShop(u, cha);
                int win = special ? Random.Next(1, 5) : Random.Next(1, 9);
                string code = s.Parts[win - 1];
                if (special) u.MoneyPoint -= SpecialGachaGarnets;
                else u.Gold -= NormalGachaGold;
                c.Reply["winNum"] = win;
                Part p;
                if (!u.Parts.TryGetValue(code, out p)) { AddPart(u, code); status = c.Ok; }
                else if (p.Level < Tables.Int(Tables.Part(code), "MaxLevel")) { p.Level++; status = c.Err('1'); }
                else
                {
                    if (special) AddPost(u, "ZA000", 5, "gacha consolation");
                    c.Reply["UserMoneyPoint"] = u.MoneyPoint;
                    c.Reply["UserGold"] = u.Gold;
                    status = c.Err('4');
                }
            }
            Wallet(c, "userMoneyPoint", "userGold");
            return status;
        }

        // ---- Part ----

        string PurchasePart(Call c)
        {
            User u = c.User;
            string code = c.S("partCode");
            JsonNode row = Tables.Part(code);
            bool garnets = Tables.Str(row, "Purchasetype") == "A";
            int price = Tables.Int(row, garnets ? "MoneyPointPrice" : "GoldPrice");
            string status;
            if (row == null) status = c.Err('4');
            else if (Seen(c)) status = c.Err('1');
            else if (u.Parts.ContainsKey(code)) status = c.Err('2');
            else if ((garnets ? u.MoneyPoint : u.Gold) < price) status = c.Err('3');
            else
            {
                if (garnets) u.MoneyPoint -= price;
                else u.Gold -= price;
                AddPart(u, code);
                status = c.Ok;
            }
            Wallet(c, "userMoneyPoint", "userGold");
            return status;
        }

        // The pet sender names its part only in purchaseKey = requestCode + partCode; AYS0004 for a part not owned.
        string UpgradePart(Call c)
        {
            User u = c.User;
            string code = c.S("partCode") ?? c.S("purchaseKey").Substring(c.Rc.Length);
            JsonNode row = Tables.Part(code);
            Part p;
            string status;
            if (Seen(c)) status = c.Err('1');
            else if (!u.Parts.TryGetValue(code, out p)) status = c.Err('4');
            else if (p.Level >= Tables.Int(row, "MaxLevel")) status = c.Err('2');
            else if (u.Gold < Tables.Int(Tables.PartLevel(code, p.Level), "GoldPrice")) status = c.Err('3');
            else
            {
                u.Gold -= Tables.Int(Tables.PartLevel(code, p.Level), "GoldPrice");
                p.Level++;
                status = c.Ok;
            }
            c.Reply["partCode"] = code;
            c.Reply["chaCode"] = Tables.Str(row, "CharacterCode");
            c.Reply["partType"] = Tables.Str(row, "PartType");
            c.Reply["partLevel"] = u.Parts.ContainsKey(code) ? u.Parts[code].Level : 0;
            Wallet(c, "userMoneyPoint", "userGold");
            return status;
        }

        // ---- Active, Friend, Coupon ----

        // One gift ticket for 1-5 garnets, 500, 800, 1000 or 2000 gold (the gold amounts the client has a prize animation
        // for, src/CsUIFXManager.cs) or 1-3 cubes.
        string ActiveChange(Call c)
        {
            User u = c.User;
            string status = c.Err('1');
            if (u.ActiveCount > 0)
            {
                u.ActiveCount--;
                int k = Random.Next(3);
                string code = new[] { "ZA000", "ZB000", "ZC000" }[k];
                int count = k == 0 ? Random.Next(1, 6) : k == 1 ? new[] { 500, 800, 1000, 2000 }[Random.Next(4)] : Random.Next(1, 4);
                Credit(u, code, count);
                c.Reply["itemCode"] = code;
                c.Reply["itemCount"] = count;
                status = c.Ok;
            }
            Wallet(c, "userActivePoint", "userActiveCount", "userMoneyPoint", "userGold", "userPlayPoint");
            return status;
        }

        // AHS0001 already a player, AHS0002 30 invites today, AHS0003 invited in the last 31 days.
        string FriendInvite(Call c)
        {
            User u = c.User;
            string id = c.S("friendId");
            DateTime when;
            string status;
            c.Reply["pointType"] = "";
            c.Reply["givePoint"] = "0";
            c.Reply["InviteEventType"] = 0;
            if (Users.Values.Any(x => x.Uuid == id || x.UserName == id || x.UserId.ToString() == id)) status = c.Err('1');
            else if (u.Invites.Values.Count(d => d.Date == DateTime.Today) >= 30) status = c.Err('2');
            else if (u.Invites.TryGetValue(id, out when) && (DateTime.Now - when).TotalDays < 31) status = c.Err('3');
            else
            {
                u.Invites[id] = DateTime.Now;
                u.InviteCount++;
                Credit(u, "ZC000", 1);
                Credit(u, "ZB000", 100);
                c.Reply["pointType"] = "A";
                c.Reply["givePoint"] = Earn(u, 20).ToString();
                int i = System.Array.IndexOf(InviteMilestones, u.InviteCount);
                if (i >= 0)
                {
                    Credit(u, InviteRewards[i].ItemCode, InviteRewards[i].ItemCount);
                    c.Reply["InviteEventType"] = i + 1;
                }
                status = c.Ok;
            }
            Wallet(c, "userMoneyPoint", "userGold", "userPlayPoint", "userActivePoint", "userActiveCount");
            return status;
        }

        string FriendLeagueInfo(Call c)
        {
            c.Reply["friends"] = Array(Ranked().Select((u, i) => (JsonNode)new JsonObject
            {
                ["ranking"] = i + 1, ["userNum"] = (int)u.UserId, ["userId"] = u.UserId.ToString(),
                ["currentScore"] = u.Record.Score, ["friendCount"] = 0,
            }));
            return c.Ok;
        }

        // BKS0001 unknown code, BKS0002 already used by this player, BKS0003 empty code.
        string CouponRegister(Call c)
        {
            string code = c.S("couponCode");
            Reward r;
            string status;
            if (string.IsNullOrEmpty(code)) status = c.Err('3');
            else if (!Coupons.TryGetValue(code, out r)) status = c.Err('1');
            else if (!c.User.UsedCoupons.Add(code)) status = c.Err('2');
            else
            {
                Credit(c.User, r.ItemCode, r.ItemCount);
                status = c.Ok;
            }
            Wallet(c, "userMoneyPoint");
            return status;
        }
    }
}
