// The stand-in for the game's server, written for this project. One HttpListener answers the
// client's encrypted form posts (field "data": AES of the request JSON) from per-user state kept in memory.
// Tests start it in-process: new Server("http://127.0.0.1:PORT/").Start(), then set or read the public
// fields below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
    /// <summary>One request being answered: the decrypted request, its user and the reply being built.</summary>
    public class Call
    {
        public string Path, Cs, Rc;
        public JsonNode Req;
        public User User;
        public JsonObject Reply = new JsonObject();
        public bool SaltedNextSk;   // the client's parser leaves its salted key (CheckName, MainChaInfo, skipping error paths)

        /// <summary>Success status: the clientStatus with the "C" at index 2 replaced by "S" (AAC0000 → AAS0000).</summary>
        public string Ok { get { return Cs.Substring(0, 2) + "S" + Cs.Substring(3); } }
        /// <summary>Error status: the success status with its last digit replaced (AIC0000, '2' → AIS0002).</summary>
        public string Err(char digit) { return Ok.Substring(0, Ok.Length - 1) + digit; }

        public string S(string key)
        {
            JsonNode n = Req[key];
            if (n == null) return null;
            return n.GetValueKind() == JsonValueKind.String ? (string)n : n.ToJsonString();
        }

        public long L(string key) { return Num(Req[key]); }

        /// <summary>A number read leniently: quoted or not, a type suffix or a decimal point tolerated; 0 when missing.</summary>
        public static long Num(JsonNode n)
        {
            if (n == null) return 0;
            string s = (n.GetValueKind() == JsonValueKind.String ? (string)n : n.ToJsonString()).Trim().TrimEnd('L', 'l', 'U', 'u', 'M', 'm', 'D', 'd', 'F', 'f');
            long v;
            if (long.TryParse(s, out v)) return v;
            double d;
            return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (long)d : 0;
        }

        public int I(string key) { return (int)L(key); }
    }

    public partial class Server
    {
        // Auth settings, from the environment: the current game version (a client older than it is sent to update),
        // maintenance on ("1") and a player's name that is refused at login.
        public string GameVersion = Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.1.4";
        public int IsServerCheck = Environment.GetEnvironmentVariable("GAME_MAINTENANCE") == "1" ? 1 : 0;
        public string StartTime = DateTime.Today.ToString("yyyy-MM-dd 02:00:00");
        public string EndTime = DateTime.Today.ToString("yyyy-MM-dd 06:00:00");
        public string RefusedPlayer = Environment.GetEnvironmentVariable("GAME_REFUSED_PLAYER");

        // Users by userId, coupons by code, the ServerKey (temp) each device got from Index (keyed by the
        // last 15 characters of the device id, as the client cuts them for its requestCode).
        public Dictionary<long, User> Users = new Dictionary<long, User>();
        public Dictionary<string, Reward> Coupons = new Dictionary<string, Reward> { { "COUPON0001", new Reward("ZA000", 10) } };
        public Dictionary<string, string> Temps = new Dictionary<string, string>();
        public long NextUserId = 1;
        public int NextPostNum = 1;

        // Rules
        public int StartGold = 5000, StartMoneyPoint = 50, StartPlayPoint = 5;
        public int MaxPlayPoint = 5, PlayPointSeconds = 600, GachaSeconds = 3600;
        public Random Random = new Random();

        public readonly Tables Tables;
        public readonly object Sync = new object();     // held while a request is answered

        readonly string baseUrl, basePath;
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Func<Call, string>> handlers;

        static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public Server(string baseUrl)
        {
            this.baseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            basePath = new Uri(this.baseUrl).AbsolutePath;
            listener.Prefixes.Add(this.baseUrl);
            Tables = new Tables(Path.Combine(AppContext.BaseDirectory, "Data"));
            handlers = Handlers();
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "GameServer" }.Start();
        }

        public User FindUserByName(string userName) { return Users.Values.FirstOrDefault(u => u.UserName == userName); }
        public User FindUserByUuid(string uuid) { return Users.Values.FirstOrDefault(u => u.Uuid == uuid); }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }   // the listener closed
                try { lock (Sync) Answer(ctx); }
                catch (Exception e) { Console.WriteLine(e.Message); }   // e.g. a request HttpListener already refused
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            path = path.StartsWith(basePath) ? path.Substring(basePath.Length) : path.TrimStart('/');
            string status = "-", reply;
            int code = 200;
            try
            {
                if (ctx.Request.HttpMethod == "GET" && path.StartsWith("JsonData/"))
                {
                    // CsIntro's table downloads: the client's tables from the Data folder, plain JSON
                    string file = Path.Combine(AppContext.BaseDirectory, "Data", Path.GetFileName(path));
                    bool found = File.Exists(file);
                    Console.WriteLine(path + (found ? " 200" : " 404"));
                    Send(ctx, found ? 200 : 404, found ? File.ReadAllText(file) : "no table " + path);
                    return;
                }
                if (path != "" && !handlers.ContainsKey(path))
                {
                    Console.WriteLine(path + " 404");
                    Send(ctx, 404, "no endpoint " + path);
                    return;
                }
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string data = HttpUtility.ParseQueryString(body)["data"];
                if (data == null)
                {
                    // the automatic BlockPush posts an empty form and reads plain JSON
                    status = "BNS0000";
                    reply = "{\"serverStatus\":\"BNS0000\",\"requestCode\":\"000000\"}";
                }
                else
                {
                    reply = Envelope(path, data, out status);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e is InvalidOperationException ? e.Message : e.ToString());
                code = 500;
                reply = e.Message;
                status = "500";
            }
            // The line is written before the reply goes, so it is in the log by the time the client has the answer.
            Console.WriteLine((path == "" ? "/" : path) + " " + status);
            Send(ctx, code, reply);
        }

        static void Send(HttpListenerContext ctx, int code, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = code;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        // The request decrypted with the request key; the reply encrypted with the key the client will decrypt it with.
        string Envelope(string path, string data, out string status)
        {
            var c = new Call { Path = path, Req = JsonNode.Parse(AESHelper.decrypt(data, DefineString.UK_KEY)) };
            bool index = path == "";
            c.Cs = c.S(index ? "ClientStatus" : "clientStatus");
            c.Rc = c.S(index ? "RequestCode" : "requestCode");
            long userId = c.L("userId");
            c.User = userId != 0 && Users.ContainsKey(userId) ? Users[userId] : c.S("uuid") != null ? FindUserByUuid(c.S("uuid")) : null;
            c.Reply["serverStatus"] = "";
            c.Reply["requestCode"] = c.Rc;

            // the reply key: Index's static key, the key the client now holds (stale mode) or the salted key
            bool stale = path == "User/BlockPush" || path == "User/UserOut" || path == "Post/ReviewReward";
            string key = index ? DefineString.UK_KEY
                : stale && c.User?.ClientSk != null ? c.User.ClientSk
                : Salted(c.Rc);
            int keyBytes = Encoding.UTF8.GetByteCount(key);
            if (keyBytes != 16 && keyBytes != 24 && keyBytes != 32)
                throw new InvalidOperationException("the client holds a " + keyBytes + "-byte key and cannot decrypt any reply (AES takes 16, 24 or 32 bytes); nothing changed");

            status = index ? Index(c) : handlers[path](c);
            c.Reply["serverStatus"] = status;
            string reply = AESHelper.encrypt(c.Reply.ToJsonString(JsonOut), key);

            if (c.User != null)
            {
                string temp = TempOf(c.User);
                if (path == "Character/PurchaseCharacter" || path == "Gacha/PurchaseGacha")
                    c.User.ClientSk = c.Rc.Substring(2, 2) + temp + (int.Parse(c.Rc.Substring(c.Rc.Length - 5)) + 1).ToString("000");
                else if (c.SaltedNextSk)
                    c.User.ClientSk = Salted(c.Rc);
                else
                    c.User.ClientSk = c.Rc.Substring(0, 6) + temp + c.Rc.Substring(c.Rc.Length - 6);
            }
            return reply;
        }

        public static string Salted(string rc) { return rc.Substring(0, 6) + DefineString.REPLY_SALT + rc.Substring(rc.Length - 6); }

        /// <summary>The ServerKey this user's device got from Index, or "" (the client concatenates a null temp).</summary>
        public string TempOf(User u)
        {
            string temp;
            return u.Uuid != null && Temps.TryGetValue(DeviceKey(u.Uuid), out temp) ? temp : "";
        }

        // The last 15 characters of a device id, as the client cuts them for its requestCode.
        static string DeviceKey(string uuid) { return uuid.Substring(Math.Abs(15 - uuid.Length)); }

        // UserKey and ServerKey RSA-encrypted (PKCS#1 v1.5) as UTF-16LE under the sent public key.
        string Index(Call c)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            string temp = new string(Enumerable.Range(0, 20).Select(i => chars[Random.Next(chars.Length)]).ToArray());
            Temps[c.Rc.Substring(0, c.Rc.Length - 5)] = temp;
            using (RSA rsa = RSA.Create())
            {
                rsa.ImportParameters(new RSAParameters { Modulus = Convert.FromBase64String(c.S("Modulus")), Exponent = Convert.FromBase64String(c.S("Exponent")) });
                c.Reply["UserKey"] = Convert.ToBase64String(rsa.Encrypt(Encoding.Unicode.GetBytes(DefineString.UK_KEY), RSAEncryptionPadding.Pkcs1));
                c.Reply["ServerKey"] = Convert.ToBase64String(rsa.Encrypt(Encoding.Unicode.GetBytes(temp), RSAEncryptionPadding.Pkcs1));
            }
            return "00S0000";
        }

        // ---- shared rules ----

        /// <summary>Cube regeneration: one cube per PlayPointSeconds up to MaxPlayPoint; returns the seconds to the next cube.</summary>
        public int Regenerate(User u)
        {
            DateTime now = DateTime.Now;
            if (u.PlayPoint >= MaxPlayPoint) { u.PlayPointTime = now; return 0; }
            int gained = (int)((now - u.PlayPointTime).TotalSeconds / PlayPointSeconds);
            if (gained > 0)
            {
                u.PlayPoint = Math.Min(MaxPlayPoint, u.PlayPoint + gained);
                u.PlayPointTime = u.PlayPoint >= MaxPlayPoint ? now : u.PlayPointTime.AddSeconds(gained * PlayPointSeconds);
            }
            return u.PlayPoint >= MaxPlayPoint ? 0 : PlayPointSeconds - (int)(now - u.PlayPointTime).TotalSeconds;
        }

        /// <summary>ZA000 garnets, ZB000 gold, ZC000 cubes, D**** items, a part code from PartItemTable.</summary>
        public void Credit(User u, string itemCode, int count)
        {
            if (itemCode == "ZA000") u.MoneyPoint += count;
            else if (itemCode == "ZB000") u.Gold += count;
            else if (itemCode == "ZC000") u.PlayPoint += count;
            else if (Tables.Part(itemCode) != null) AddPart(u, itemCode);
            else u.Items[itemCode] = (u.Items.ContainsKey(itemCode) ? u.Items[itemCode] : 0) + count;
        }

        public Post AddPost(User u, string itemCode, int count, string comment)
        {
            var p = new Post
            {
                PostNum = (NextPostNum++).ToString(),
                ItemType = itemCode.StartsWith("Z") && itemCode.EndsWith("000") ? itemCode.Substring(1, 1) : itemCode.Substring(0, 1),
                ItemCode = itemCode, ItemCount = count, PostComment = comment,
            };
            u.Posts.Add(p);
            return p;
        }

        /// <summary>Adds a part at level 1; a card or pet is equipped when none is.</summary>
        public void AddPart(User u, string partCode)
        {
            if (u.Parts.ContainsKey(partCode)) return;
            string type = Tables.Str(Tables.Part(partCode), "PartType");
            u.Parts[partCode] = new Part { Type = type };
            if (type == "Y" && u.Card == null) u.Card = partCode;
            if (type == "Z" && u.Pet == null) u.Pet = partCode;
        }

        /// <summary>A robot at level 1 with its IsGive parts, equipped.</summary>
        public void AddCharacter(User u, string chaCode)
        {
            var ch = new Character();
            u.Characters[chaCode] = ch;
            foreach (JsonNode row in Tables.PartsOf(chaCode).Where(r => Tables.Int(r, "IsGive") != 0))
            {
                AddPart(u, Tables.Str(row, "PartCode"));
                ch.Equipped[Tables.Str(row, "PartType")] = Tables.Str(row, "PartCode");
            }
        }

        public User NewUser(string uuid, string userName)
        {
            var u = new User
            {
                UserId = NextUserId++, Uuid = uuid,
                Gold = StartGold, MoneyPoint = StartMoneyPoint, PlayPoint = StartPlayPoint,
            };
            u.AccountKey = "K" + u.UserId.ToString("000000");
            u.UserName = string.IsNullOrEmpty(userName) || FindUserByName(userName) != null ? "Guest" + u.UserId : userName;
            AddCharacter(u, "A0000");
            foreach (JsonNode row in Tables.PartsOf("Z0000").Where(r => Tables.Int(r, "IsGive") != 0))
                AddPart(u, Tables.Str(row, "PartCode"));
            foreach (string slot in new[] { "A", "B", "C" })
            {
                JsonNode m = Tables.Missions.First(r => Tables.Str(r, "MissionSlot") == slot);
                u.Missions.Add(new Mission { Code = Tables.Str(m, "MissionCode"), Slot = slot });
            }
            Users[u.UserId] = u;
            return u;
        }

        /// <summary>8 parts of the robot's non-starter parts: 1-4 garnet-priced (special row), 5-8 gold-priced (normal row).</summary>
        public Shop NewShop(User u, string chaCode)
        {
            var rows = Tables.PartsOf(chaCode).Where(r => Tables.Int(r, "IsGive") == 0).ToList();
            Func<string, IEnumerable<string>> pick = type => rows.Where(r => Tables.Str(r, "Purchasetype") == type)
                .OrderBy(r => Random.Next()).Take(4).Select(r => Tables.Str(r, "PartCode"));
            var shop = new Shop { RefreshAt = DateTime.Now.AddSeconds(GachaSeconds) };
            shop.Parts.AddRange(pick("A"));
            shop.Parts.AddRange(pick("B"));
            u.Shops[chaCode] = shop;
            return shop;
        }

        /// <summary>VIP grade 1-6 by garnets bought: 100, 250, 750, 1800, 3950.</summary>
        public static int Grade(int bought) { return 1 + new[] { 100, 250, 750, 1800, 3950 }.Count(t => bought >= t); }
    }
}
