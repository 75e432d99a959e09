// Stands in for the game's server (game API /kfb, login API /kfb_login, fight socket): state and transport.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer {
    public class Account { public string UserId, Password, Mac; }
    public class Chr { public int Lv; public int[] Eq = new int[4], SklLv = new int[4], SklCnt = new int[4]; }
    public class Stage { public int Pt, St; public bool Rw; public long At; }
    public class Mail { public int Key, ItId, Cnt; public string Fid, Txt; public long At; public bool FriReq; }

    /// <summary>One player's record; every reply is computed from it.</summary>
    public class User {
        public string Id, Nick = "", Img = "", Channel = "", Tags;
        public bool NickSet, Push = true, Rev, TutoRw, RankRwGot, WeekRwGot;
        public int Sk, Tuto, Gd = 1000, Bl = 5, Pn = 5, Gp, Chid = 600, Pid = 700;
        public long PnNext;                                         // unix time of the next +1 energy (0 = full)
        public Dictionary<int, Chr> Chars = new Dictionary<int, Chr> { [600] = new Chr { Lv = 1 } };
        public Dictionary<int, int> Pets = new Dictionary<int, int> { [700] = 1 }, Items = new Dictionary<int, int>();
        public Dictionary<int, Stage> Stages = new Dictionary<int, Stage>();
        public int EndlessBest, WeekBest, WeekSum, LastWeekRank, LastWeekBest, LastWeekCgn, EndlessRwWeek = -1;
        public int Pk, PkGn;                                        // game key of the running game and its GN
        public int DCnt; public long DDay = -1;                     // dungeon runs on day DDay
        public Dictionary<int, int[]> Tasks = new Dictionary<int, int[]>();   // task id -> {progress, state}
        public int AttCount; public long AttDay = -1;
        public int CardDays; public long CardDay = -1;
        public HashSet<string> Friends = new HashSet<string>(), Invited = new HashSet<string>(), CodesUsed = new HashSet<string>();
        public HashSet<int> Events = new HashSet<int>();
        public int InvCnt; public List<int> InvRidx = new List<int>();
        public Dictionary<string, long> PunchAt = new Dictionary<string, long>();
        public List<Mail> Mails = new List<Mail>();
        public int[] Streak = new int[4];
        public List<JsonObject> Fights = new List<JsonObject>();
    }

    /// <summary>A refusal: the reply is {"RC":Code} (plus "ERR" when given).</summary>
    public class Rc : Exception {
        public readonly int Code; public readonly string Err;
        public Rc(int code, string err = null) { Code = code; Err = err; }
    }

    /// <summary>The form fields of one request (repeated keys kept in order).</summary>
    public class Req {
        readonly List<KeyValuePair<string, string>> f;
        public Req(List<KeyValuePair<string, string>> form) { f = form; }
        public string this[string k] => f.FirstOrDefault(p => p.Key == k).Value ?? "";
        public List<string> All(string k) => f.Where(p => p.Key == k).Select(p => p.Value).ToList();
        public int Int(string k) => int.TryParse(this[k], out var v) ? v : throw new Rc(1);
        public bool Bool(string k) => this[k] == "True" ? true : this[k] == "False" ? false : throw new Rc(1);
    }

    public partial class Server {
        /// <summary>The fight socket port: the same value as NetSocket's port constant in src/NetSocket.cs
        /// (the server can't reference the game assembly).</summary>
        public const int SocketPort = 9000;
        public const string ClientVersion = "1.1.1", PackagePath = "/download/Bird.apk";
        /// <summary>The version the server publishes: the client's own unless it is started with a newer one,
        /// whose package it then serves at PackagePath.</summary>
        public string Version = ClientVersion;
        /// <summary>When set, the notice's main entry is this maintenance text, which the title shows before login.</summary>
        public string Maintenance;
        const int MaxPn = 5, PnSec = 300, DLimit = 3, DPunch = 1, GambleCost = 100;

        public readonly object Lock = new object();
        /// <summary>The server's clock (UTC); a test may replace it to move days and weeks.</summary>
        public Func<DateTime> Clock = () => DateTime.UtcNow;
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        /// <summary>Known activation codes: code -> {item id, count}.</summary>
        public readonly Dictionary<string, int[]> Codes = new Dictionary<string, int[]>();
        public int HttpPort { get; private set; }
        public int FightPort { get; private set; }

        readonly Dictionary<string, int> paid = new Dictionary<string, int>();
        readonly Dictionary<string, Func<Req, JsonObject>> routes;
        readonly Random rnd = new Random();
        TcpListener http, fight;
        int nextId = 100000, nextKey = 1, week = int.MinValue;
        static readonly JsonSerializerOptions Opts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>Only a test's own call marks a payment as made: the next payment notice of this user
        /// then succeeds and credits the dragonballs. Without it every payment notice answers "not paid".</summary>
        public void SetPaid(string userId, int dragonballs) { lock (Lock) paid[userId] = dragonballs; }
        public void AddCode(string code, int itemId, int count) { lock (Lock) Codes[code] = new[] { itemId, count }; }

        long Now => (long)(Clock() - DateTime.UnixEpoch).TotalSeconds;
        long Day => Now / 86400;
        int WeekNow => (int)((Day - 4) / 7);                        // weeks start on Monday (day 4 was one)
        long WeekEnd => ((long)(week + 1) * 7 + 4) * 86400;

        public void Start(int httpPort, int socketPort) {
            lock (Lock) Tick();
            http = new TcpListener(IPAddress.Loopback, httpPort);
            http.Start();
            HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
            fight = new TcpListener(IPAddress.Loopback, socketPort);
            fight.Start();
            FightPort = ((IPEndPoint)fight.LocalEndpoint).Port;
            Task.Run(() => Accept(http, ServeHttp));
            Task.Run(() => Accept(fight, ServeFight));
        }

        public void Stop() {
            http?.Stop();
            fight?.Stop();
            lock (Lock) foreach (var c in conns.ToList()) c.C.Close();
        }

        async Task Accept(TcpListener l, Func<TcpClient, Task> serve) {
            while (true) {
                TcpClient c;
                try { c = await l.AcceptTcpClientAsync(); } catch (Exception) { return; }
                _ = Task.Run(() => serve(c));
            }
        }

        // ---- HTTP/1.1: one request per connection, form from the query and an urlencoded body ----
        async Task ServeHttp(TcpClient c) {
            using (c) try {
                var s = c.GetStream();
                var ms = new MemoryStream();
                var b = new byte[8192];
                int end;
                while ((end = HeaderEnd(ms)) < 0) if (!await More(s, ms, b)) return;
                string[] lines = Encoding.ASCII.GetString(ms.GetBuffer(), 0, end).Split("\r\n");
                string[] first = lines[0].Split(' ');
                int len = 0;
                foreach (var l in lines.Skip(1)) {
                    int i = l.IndexOf(':');
                    if (i > 0 && l.Substring(0, i).Trim().Equals("content-length", StringComparison.OrdinalIgnoreCase)) len = int.Parse(l.Substring(i + 1));
                }
                while (ms.Length < end + 4 + len) if (!await More(s, ms, b)) return;
                string target = first.Length > 1 ? first[1] : "/";
                int q = target.IndexOf('?');
                var form = Form(q < 0 ? "" : target.Substring(q + 1));
                form.AddRange(Form(Encoding.UTF8.GetString(ms.GetBuffer(), end + 4, len)));
                string path = q < 0 ? target : target.Substring(0, q), type = "application/json; charset=utf-8";
                int status = 200;
                byte[] body;
                if (path == PackagePath && Version != ClientVersion) { body = Package(); type = "application/vnd.android.package-archive"; }
                else { string json; (status, json) = Handle(path, form); body = Encoding.UTF8.GetBytes(json); }
                string head = $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Not Found")}\r\nContent-Type: {type}\r\n" +
                              $"Content-Length: {body.Length}\r\nConnection: close\r\n\r\n";
                await s.WriteAsync(Encoding.ASCII.GetBytes(head));
                await s.WriteAsync(body);
            } catch (Exception e) when (e is IOException || e is FormatException || e is ObjectDisposedException) { }
        }

        /// <summary>The newer version's package: a stand-in holding its name and version, 64 KB long.</summary>
        byte[] Package() {
            var b = new byte[64 * 1024];
            Encoding.UTF8.GetBytes($"runner-game {Version}\n").CopyTo(b, 0);
            return b;
        }

        static async Task<bool> More(Stream s, MemoryStream ms, byte[] b) {
            int n = await s.ReadAsync(b, 0, b.Length);
            ms.Write(b, 0, n);
            return n > 0;
        }

        static int HeaderEnd(MemoryStream ms) {
            var buf = ms.GetBuffer();
            for (int i = 0; i + 3 < ms.Length; i++)
                if (buf[i] == '\r' && buf[i + 1] == '\n' && buf[i + 2] == '\r' && buf[i + 3] == '\n') return i;
            return -1;
        }

        static List<KeyValuePair<string, string>> Form(string s) =>
            s.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => {
                int i = p.IndexOf('=');
                return new KeyValuePair<string, string>(WebUtility.UrlDecode(i < 0 ? p : p.Substring(0, i)), i < 0 ? "" : WebUtility.UrlDecode(p.Substring(i + 1)));
            }).ToList();

        /// <summary>Answers one request: path like /kfb/acc/login.kfb or /kfb_login//login/tryPlay.kfb.
        /// Returns the HTTP status and the JSON body.</summary>
        public (int, string) Handle(string path, List<KeyValuePair<string, string>> form) {
            string p = path;
            while (p.Contains("//")) p = p.Replace("//", "/");
            p = p.Trim('/');
            if (p.EndsWith(".kfb")) p = p.Substring(0, p.Length - 4);
            while (p.StartsWith("kfb/") || p.StartsWith("kfb_login/")) p = p.Substring(p.IndexOf('/') + 1);
            if (!routes.TryGetValue(p, out var h)) return (404, "{\"RC\":1}");
            JsonObject o;
            lock (Lock) {
                try { Tick(); o = h(new Req(form)); }
                catch (Rc e) { o = O("RC", e.Code); if (e.Err != null) o["ERR"] = e.Err; }
            }
            return (200, o.ToJsonString(Opts));
        }

        // ---- shared helpers ----
        static JsonObject O(params object[] kv) {
            var o = new JsonObject();
            for (int i = 0; i < kv.Length; i += 2) o[(string)kv[i]] = N(kv[i + 1]);
            return o;
        }

        static JsonNode N(object v) {
            switch (v) {
                case null: return null;
                case JsonNode n: return n;
                case int i: return JsonValue.Create(i);
                case bool b: return JsonValue.Create(b);
                case string s: return JsonValue.Create(s);
                case IEnumerable e: var a = new JsonArray(); foreach (var x in e) a.Add(N(x)); return a;
                default: throw new ArgumentException(v.GetType().Name);
            }
        }

        /// <summary>MD5 as the client's Common.Get_MD5 builds it: Encoding.Default bytes, lowercase hex.</summary>
        public static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.Default.GetBytes(s))).ToLowerInvariant();

        User GetOrCreate(string id) {
            if (!Users.TryGetValue(id, out var u)) Users[id] = u = new User { Id = id, Nick = "游客" + id };
            return u;
        }

        /// <summary>The session: ID must be a user and SK the key of its last login (else null; U: RC 3).</summary>
        User Session(Req r) => Users.TryGetValue(r["ID"], out var u) && u.Sk != 0 && r["SK"] == u.Sk.ToString() ? u : null;
        User U(Req r) => Session(r) ?? throw new Rc(3);

        void Wk(Req r) { if (r.Int("WK") != week) throw new Rc(4); }

        /// <summary>Energy regeneration: +1 every 300 s up to 5.</summary>
        void Regen(User u) {
            if (u.Pn >= MaxPn) { u.PnNext = 0; return; }
            if (u.PnNext == 0) u.PnNext = Now + PnSec;
            while (u.Pn < MaxPn && Now >= u.PnNext) { u.Pn++; u.PnNext += PnSec; }
            if (u.Pn >= MaxPn) u.PnNext = 0;
        }

        /// <summary>The balance keys every reply carries: totals after the change.</summary>
        JsonObject Bal(User u, JsonObject o) {
            Regen(u);
            o["GD"] = u.Gd; o["BL"] = u.Bl; o["PN"] = u.Pn;
            o["PNDT"] = u.Pn < MaxPn ? (int)(u.PnNext - Now) : 0;
            return o;
        }

        JsonObject ShopReply(User u, int itid, int cnt, int addgp = 0) => Bal(u, O("RC", 0, "ITID", itid, "ITCNT", cnt, "ADDGP", addgp));
        JsonObject AchReply(User u, int itid, int cnt, string result) => Bal(u, O("RC", 0, "WK", week, "ITID", itid, "ITCNT", cnt, "result", result));

        JsonObject Dungeon(User u, JsonObject o) {
            if (u.DDay != Day) { u.DDay = Day; u.DCnt = 0; }
            o["DLIMIT"] = DLimit; o["DCNT"] = u.DCnt; o["DNEXTDT"] = (int)((Day + 1) * 86400 - Now); o["DPUNCH"] = DPunch;
            return o;
        }

        // pack sizes of the base items (src/Thema_Data_Game.cs)
        static readonly Dictionary<int, int> Ea = new Dictionary<int, int> {
            [100] = 1, [101] = 10, [102] = 33, [103] = 60, [104] = 130, [105] = 420, [106] = 750,
            [200] = 1, [201] = 2000, [202] = 4800, [203] = 11200, [204] = 19200, [205] = 36000, [206] = 80000,
            [300] = 1, [301] = 5, [302] = 12, [303] = 28, [304] = 48, [305] = 90, [306] = 2000 };

        Chr ChrOf(User u, int chid) {
            if (chid < 600 || chid > 604) throw new Rc(1);
            if (!u.Chars.TryGetValue(chid, out var c)) u.Chars[chid] = c = new Chr();
            return c;
        }

        /// <summary>Applies cnt of item id to the record the way the client's Plus_GetItem applies it
        /// (base items: cnt packs; skills/equipment on character chid).</summary>
        void Grant(User u, int id, int cnt, int chid) {
            if (id >= 100 && id <= 106) u.Bl += cnt * Ea[id];
            else if (id >= 200 && id <= 206) u.Gd += cnt * Ea[id];
            else if (id >= 300 && id <= 306) { Regen(u); u.Pn += cnt * Ea[id]; Regen(u); }
            else if (id >= 400 && id <= 403) { var c = ChrOf(u, chid); c.SklCnt[id - 400] += cnt; if (c.SklLv[id - 400] < 20) c.SklLv[id - 400]++; }
            else if (id >= 500 && id <= 503) ChrOf(u, chid).Eq[id - 500]++;
            else if (id >= 510 && id <= 516) u.Items[id] = u.Items.GetValueOrDefault(id) + cnt;
            else if (id >= 600 && id <= 604) ChrOf(u, id).Lv++;
            else if (id >= 700 && id <= 706) u.Pets[id] = Math.Max(u.Pets.GetValueOrDefault(id), 0) + 1;
            else if (id != 0) throw new Rc(1);
        }

        /// <summary>Week change: last week's ranks and bests are kept, the weekly scores start over.</summary>
        void Tick() {
            int w = WeekNow;
            if (w == week) return;
            if (week != int.MinValue) {
                var ranked = Users.Values.Where(x => x.WeekBest > 0).OrderByDescending(x => x.WeekBest).ThenBy(x => x.Id, StringComparer.Ordinal).ToList();
                foreach (var x in Users.Values) {
                    x.LastWeekRank = ranked.IndexOf(x) + 1;
                    x.LastWeekBest = x.WeekBest; x.LastWeekCgn = Cgn(x);
                    x.WeekBest = x.WeekSum = 0;
                    x.RankRwGot = x.WeekRwGot = false;
                }
            }
            week = w;
        }

        /// <summary>The first stage without a star (the stage the player has reached).</summary>
        static int Cgn(User u) {
            int g = 0;
            while (g < 40 && u.Stages.TryGetValue(g, out var s) && s.St > 0) g++;
            return g;
        }
    }
}
