// Stands in for the game's fight socket server: lobby, matchmaking of two players, score relay, results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer {
    public partial class Server {
        /// <summary>One socket connection; UserId comes from its 10000 hello.</summary>
        class Conn { public TcpClient C; public Stream S; public string UserId; public int WaitSeq; }

        class Fight {
            public int Id, Type; public bool Done;
            public Conn[] C = new Conn[2]; public string[] U = new string[2];
            public int[] Score = new int[2]; public bool[] Over = new bool[2];
        }

        // lobby rows: reward and entry fee per fight type (0-1 coins, 2-3 dragonballs)
        static readonly int[] FightReward = { 1000, 4000, 10, 100 }, FightFee = { 388, 1888, 1, 18 };
        /// <summary>How long a player waits for an opponent before 10008 (match failed).</summary>
        const int MatchWaitMs = 30000;
        readonly List<Conn> conns = new List<Conn>();
        readonly Dictionary<int, Conn> waiting = new Dictionary<int, Conn>();
        readonly Dictionary<int, Fight> fights = new Dictionary<int, Fight>();
        int nextFight = 10000;

        /// <summary>Whether fight id gn is a running fight of user id (arena /play/start).</summary>
        bool FightOf(int gn, string id) => fights.TryGetValue(gn, out var f) && !f.Done && f.U.Contains(id);

        static int Be(byte[] b, int o) => b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3];

        static async Task<bool> ReadFull(Stream s, byte[] b, int n) {
            for (int got = 0; got < n;) {
                int k = await s.ReadAsync(b, got, n - got);
                if (k == 0) return false;
                got += k;
            }
            return true;
        }

        async Task ServeFight(TcpClient c) {
            var conn = new Conn { C = c, S = c.GetStream() };
            lock (Lock) conns.Add(conn);
            try {
                var head = new byte[4];
                while (await ReadFull(conn.S, head, 4)) {
                    int len = Be(head, 0);
                    if (len < 12 || len > 1 << 20) break;
                    var rest = new byte[len];
                    if (!await ReadFull(conn.S, rest, len)) break;
                    lock (Lock) {
                        try { Tick(); OnFight(conn, Be(rest, 8), JsonNode.Parse(Encoding.UTF8.GetString(rest, 12, len - 12)).AsArray()); }
                        catch (Exception e) when (!(e is IOException)) { }   // a malformed message is dropped
                    }
                }
            } catch (Exception) { }
            lock (Lock) Drop(conn);
            c.Dispose();
        }

        /// <summary>Frames as NetPackage.CombinationPackage: big-endian LEN (12 + body), SEQ 0, RES 0, CMD, UTF-8 JSON.</summary>
        static void Send(Conn c, int cmd, JsonNode body) {
            if (c == null) return;
            var t = Encoding.UTF8.GetBytes(body.ToJsonString(Opts));
            var p = new byte[16 + t.Length];
            for (int i = 0; i < 4; i++) { p[i] = (byte)((12 + t.Length) >> (24 - 8 * i)); p[12 + i] = (byte)(cmd >> (24 - 8 * i)); }
            t.CopyTo(p, 16);
            try { c.S.Write(p, 0, p.Length); } catch (Exception) { }
        }

        void OnFight(Conn c, int cmd, JsonArray a) {
            User u = c.UserId != null ? Users.GetValueOrDefault(c.UserId) : null;
            switch (cmd) {
                case 10000:                                          // hello: lobby rows and win streaks
                    c.UserId = (string)a[0];
                    u = Users.GetValueOrDefault(c.UserId);
                    Send(c, 10000, N(new object[] { Enumerable.Range(0, 4).Select(t => new[] { t, FightReward[t], FightFee[t] }), u?.Streak ?? new int[4] }));
                    break;
                case 10003:                                          // join matchmaking
                    int type = (int)a[0];
                    Unqueue(c);
                    if (u != null) Regen(u);
                    if (u == null || type < 0 || type > 3 || (type < 2 ? u.Gd : u.Bl) <= FightFee[type] || u.Pn <= 0) { Send(c, 10008, new JsonArray()); break; }
                    if (waiting.TryGetValue(type, out var o) && o.UserId != c.UserId && Users.ContainsKey(o.UserId)) {
                        waiting.Remove(type);
                        var f = new Fight { Id = nextFight++, Type = type, C = new[] { o, c }, U = new[] { o.UserId, c.UserId } };
                        fights[f.Id] = f;
                        for (int i = 0; i < 2; i++) {
                            var x = Users[f.U[i]];
                            if (type < 2) x.Gd -= FightFee[type]; else x.Bl -= FightFee[type];
                        }
                        for (int i = 0; i < 2; i++) Send(f.C[i], 10002, N(new object[] { f.Id, new[] { Player(f.U[i]), Player(f.U[1 - i]) } }));
                    } else {
                        waiting[type] = c;
                        int seq = ++c.WaitSeq;
                        Task.Delay(MatchWaitMs).ContinueWith(_ => {
                            lock (Lock) if (waiting.TryGetValue(type, out var w) && w == c && c.WaitSeq == seq) { waiting.Remove(type); Send(c, 10008, new JsonArray()); }
                        });
                    }
                    break;
                case 10004: {                                        // [fightId, score, final, type]
                    if (!fights.TryGetValue((int)a[0], out var f) || f.Done) break;
                    int i = Array.IndexOf(f.C, c);
                    if (i < 0) i = Array.IndexOf(f.U, c.UserId);     // reconnected after its hello
                    if (i < 0) break;
                    f.C[i] = c;
                    f.Score[i] = (int)a[1];
                    Send(f.C[1 - i], 10004, N(new object[] { f.Id, f.Score[i] }));
                    if ((bool)a[2] && !f.Over[i]) {
                        f.Over[i] = true;
                        if (f.Over[1 - i]) Settle(f); else Result(f, i, false);
                    }
                    break;
                }
                case 10007:                                          // fight history
                    Send(c, 10007, N(u == null ? new JsonObject[0] : u.Fights.AsEnumerable().Reverse().Select(x => x.DeepClone())));
                    break;
            }
        }

        JsonObject Player(string id) {
            var x = Users.GetValueOrDefault(id) ?? new User { Id = id };
            return O("appId", x.Id, "nickName", x.Nick, "img", x.Img);
        }

        /// <summary>10005 to player i: [win, [self, opponent], coins, dragonballs]; the client shows the
        /// result only when the opponent's "over" is true.</summary>
        void Result(Fight f, int i, bool win) {
            var u = Users.GetValueOrDefault(f.U[i]);
            if (u == null) return;
            JsonObject Row(int k) => O("appId", f.U[k], "nickName", Users.GetValueOrDefault(f.U[k])?.Nick ?? "", "point", f.Score[k], "over", f.Over[k]);
            Send(f.C[i], 10005, N(new object[] { win, new[] { Row(i), Row(1 - i) }, u.Gd, u.Bl }));
        }

        /// <summary>Both finished: the higher score wins the reward (x1.5 on a streak of 3), a loss ends the streak.</summary>
        void Settle(Fight f) {
            f.Done = true;
            for (int i = 0; i < 2; i++) {
                var u = Users.GetValueOrDefault(f.U[i]);
                if (u == null) continue;
                bool win = f.Score[i] > f.Score[1 - i];
                int t = f.Type, reward = 0;
                if (win) {
                    reward = u.Streak[t] == 3 ? FightReward[t] * 3 / 2 : FightReward[t];
                    if (u.Streak[t] < 3) u.Streak[t]++;
                    if (t < 2) u.Gd += reward; else u.Bl += reward;
                } else u.Streak[t] = 0;
                var opp = Users.GetValueOrDefault(f.U[1 - i]);
                u.Fights.Add(O("nickName", opp?.Nick ?? "", "point", f.Score[1 - i], "over", true, "itemType", t < 2 ? 200 : 100,
                    "itemValue", reward, "img", opp?.Img ?? ""));
                Result(f, i, win);
            }
        }

        void Unqueue(Conn c) { foreach (var k in waiting.Where(w => w.Value == c).Select(w => w.Key).ToList()) waiting.Remove(k); }

        /// <summary>A closed connection leaves the queue; its running fights end with its last score.</summary>
        void Drop(Conn c) {
            conns.Remove(c);
            Unqueue(c);
            foreach (var f in fights.Values.Where(f => !f.Done && f.C.Contains(c)).ToList()) {
                int i = f.C[0] == c ? 0 : 1;
                f.C[i] = null;
                f.Over[i] = true;
                if (f.Over[1 - i]) Settle(f);
            }
        }
    }
}
