// Stands in for the game's server: one handler per HTTP endpoint of the game and login APIs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer {
    public partial class Server {
        const string LoginMd5 = "SKIP_LOGIN_MD5_1871";
        const int PunchCooldown = 3600, FinishGp = 10, SocialGp = 5, DungeonGn = int.MinValue;
        // server-side configuration
        static readonly int[] InvInfo = { 5, 10, 20, 30 }, InvItems = { 200, 1000, 200, 2000, 100, 5, 100, 10 };
        static readonly int[][] AttRewards = { new[] { 510, 1 }, new[] { 512, 2 }, new[] { 513, 3 }, new[] { 200, 3000 }, new[] { 200, 3500 }, new[] { 200, 4000 }, new[] { 100, 10 } };
        static readonly int[][] GachaPool = { new[] { 200, 500 }, new[] { 200, 1000 }, new[] { 200, 2000 }, new[] { 100, 1 }, new[] { 100, 3 }, new[] { 300, 1 },
            new[] { 300, 2 }, new[] { 510, 1 }, new[] { 511, 1 }, new[] { 512, 1 }, new[] { 513, 1 }, new[] { 514, 1 }, new[] { 515, 1 } };
        static readonly int[][] WeekTiers = { new[] { 100, 5 }, new[] { 200, 3000 }, new[] { 200, 1000 } };
        static readonly int[] MTypes = { 100, 101, 102, 103, 105, 107 };
        static readonly (int Id, int Item, int Cnt, string Text)[] Events = { (1, 100, 5, "新版本上线，领取如意珠奖励") };
        static readonly (int Id, int Type, int Cat, string Name, string Desc, int Target, string Reward)[] TaskDefs = {
            (1, 10, 2, "破坏墙壁", "累计破坏50面墙壁", 50, "200,1000"),
            (2, 27, 2, "累计得分", "累计获得100000分", 100000, "100,2"),
            (3, 11, 1, "击倒NPC", "累计击倒200个NPC", 200, "300,2"),
            (4, 26, 1, "长跑达人", "累计奔跑20000米", 20000, "200,3000"),
            (5, 25, 1, "不屈不挠", "累计复活10次", 10, "100,5"),
            (6, 40, 3, "无尽挑战", "无尽模式单局得分达到50000", 50000, "100,10") };

        public Server() {
            routes = new Dictionary<string, Func<Req, JsonObject>> {
                ["login/userLogin"] = UserLogin, ["login/tryPlay"] = TryPlay, ["login/checkUsername"] = CheckUsername,
                ["login/userRegist"] = UserRegist, ["login/bind"] = Bind,
                ["acc/clientinfo"] = r => O("RC", 0), ["acc/version"] = r => O("RC", 0, "version", Version, "url", Version == ClientVersion ? "" : $"http://play.server.example:{HttpPort}{PackagePath}"),
                ["acc/login"] = AccLogin, ["acc/notice"] = Notice, ["week/getWeek"] = GetWeek, ["fr/info"] = FrInfo,
                ["acc/getmonthcard"] = r => { var u = U(r); return O("RC", 0, "lastCount", u.CardDays, "todayState", CardState(u)); },
                ["acc/grankreward"] = r => { var u = U(r); return O("RC", 0, "isgetreward", u.RankRwGot, "rank", u.LastWeekRank); },
                ["acc/gettuto"] = r => O("RC", 0, "TUTO", U(r).Tuto),
                ["acc/updatetuto"] = r => { U(r).Tuto = r.Int("TUTO"); return O("RC", 0); },
                ["acc/updatetags"] = r => { var u = U(r); u.Tags = r["TAGS"] != "" ? r["TAGS"] : throw new Rc(1); return O("RC", 0); },
                ["task/gettasklist"] = TaskList, ["task/submitTask"] = SubmitTask, ["task/gettaskreward"] = TaskReward,
                ["rank/global"] = RankGlobal, ["fr/get20player"] = Get20Player, ["rank/weekRw"] = WeekRw, ["acc/attRw"] = AttRw,
                ["acc/acboard"] = Acboard, ["acc/getactivityrank"] = ActivityRank, ["rank/unlimitglobal"] = UnlimitGlobal,
                ["acc/receiveunlimitrankreward"] = ReceiveUnlimit, ["acc/receivegrankreward"] = ReceiveGrank,
                ["acc/getmonthcardreward"] = MonthcardReward, ["acc/achList"] = AchList,
                ["play/start"] = PlayStart, ["play/finish"] = PlayFinish, ["play/startDungeon"] = StartDungeon,
                ["play/finishDungeon"] = FinishDungeon, ["play/boast"] = Boast,
                ["shop/buy"] = ShopBuy, ["shop/buyAppProd"] = BuyAppProd, ["acc/gamble"] = Gamble, ["acc/tutoRw"] = TutoRw,
                ["acc/revRw"] = RevRw, ["acc/eventDirectRw"] = EventDirectRw, ["acc/activecode"] = ActiveCode,
                ["shop/buyAnysdkProd"] = BuyAnysdkProd, ["shop/qqpay"] = r => PayBalls(r["openid"], "ball"),
                ["shop/cmcc"] = r => PayBalls(r["ID"], "ball"), ["acc/getgbp"] = r => PayBalls(U(r).Id, "BALL"),
                ["mail/list"] = MailList, ["mail/recv"] = MailRecv, ["fr/acceptfriendreq"] = AcceptFriendReq, ["mail/punch"] = Punch,
                ["fr/inv"] = Inv, ["fr/autoaddfriend"] = AutoAddFriend, ["acc/optPush"] = r => { U(r).Push = r.Bool("PUSH"); return O("RC", 0); },
                ["acc/withdraw"] = Withdraw, ["acc/changenickname"] = ChangeNickname,
            };
        }

        // ---- login server ----
        JsonObject UserJson(string name) {
            var a = Accounts[name];
            return O("RC", 0, "user", O("userId", a.UserId, "username", name, "password", a.Password, "nicheng", GetOrCreate(a.UserId).Nick));
        }

        void CheckLoginMd5(Req r) { if (r["MD5"] != LoginMd5) throw new Rc(2); }

        string NewUser() {
            string id;
            do id = (++nextId).ToString(); while (Users.ContainsKey(id));
            GetOrCreate(id);
            return id;
        }

        JsonObject UserLogin(Req r) {
            CheckLoginMd5(r);
            if (!Accounts.TryGetValue(r["USERNAME"], out var a) || a.Password != r["PASSWORD"]) throw new Rc(1);
            return UserJson(r["USERNAME"]);
        }

        // One guest per device (MAC): a device that asks again gets its own guest back.
        JsonObject TryPlay(Req r) {
            CheckLoginMd5(r);
            string guest = Accounts.FirstOrDefault(a => a.Key.StartsWith("guest") && a.Value.Mac == r["MAC"]).Key;
            if (guest != null) return UserJson(guest);
            string id = NewUser();
            Accounts["guest" + id] = new Account { UserId = id, Password = rnd.Next(100000, 1000000).ToString(), Mac = r["MAC"] };
            return UserJson("guest" + id);
        }

        JsonObject CheckUsername(Req r) {
            if (r["USERNAME"].Trim() == "" || Accounts.ContainsKey(r["USERNAME"])) throw new Rc(1);
            return O("RC", 0);
        }

        JsonObject UserRegist(Req r) {
            CheckLoginMd5(r);
            string n = r["USERNAME"], p = r["PASSWORD"];
            if (n.Trim() == "" || p == "" || Accounts.ContainsKey(n)) throw new Rc(1);
            Accounts[n] = new Account { UserId = NewUser(), Password = p };
            return UserJson(n);
        }

        JsonObject Bind(Req r) {
            CheckLoginMd5(r);
            string o = r["USERNAME"], n = r["NUSERNAME"], p = r["NPASSWORD"];
            if (!Accounts.TryGetValue(o, out var a) || a.Password != r["PASSWORD"]) throw new Rc(1);
            if (n.Trim() == "" || p == "" || n != o && Accounts.ContainsKey(n)) throw new Rc(1);
            Accounts.Remove(o);
            Accounts[n] = new Account { UserId = a.UserId, Password = p };
            return UserJson(n);
        }

        // ---- boot ----
        static int Ver(string v) => int.TryParse(v.Replace(".", ""), out var n) ? n : 0;

        JsonObject AccLogin(Req r) {
            string id = r["ID"];
            if (id == "") throw new Rc(1);
            if (r["MD5"] != Md5($"{id}_goodluck_{r["NOW"]}_gg")) throw new Rc(2);
            var u = GetOrCreate(id);
            u.Sk = rnd.Next(1, int.MaxValue);
            if (!u.NickSet && r["NICKNAME"] != "") u.Nick = r["NICKNAME"];
            u.Img = r["IMG"];
            u.Channel = r["channelId"];
            var o = O("RC", 0, "SK", u.Sk, "NOW", (int)Now, "VR", Ver(r["VR"]) < Ver(Version), "WK", week, "WKDT", (int)(WeekEnd - Now),
                "GP", u.Gp, "NICKNAME", u.Nick, "ARENA_OPEN", true,
                "G", u.Stages.Where(s => s.Key >= 0 && s.Key < 40).OrderBy(s => s.Key).Select(s => O("GN", s.Key, "PT", s.Value.Pt, "RW", s.Value.Rw)),
                "CH", u.Chars.Select(c => O("ID", c.Key, "LV", c.Value.Lv,
                    "EQ", Enumerable.Range(0, 4).Select(i => O("ID", 500 + i, "LV", c.Value.Eq[i])),
                    "SKL", Enumerable.Range(0, 4).Select(i => O("ID", 400 + i, "LV", c.Value.SklLv[i], "CNT", c.Value.SklCnt[i])))),
                "PET", u.Pets.Select(p => O("ID", p.Key, "LV", p.Value)),
                "IT", u.Items.Select(p => O("ID", p.Key, "CNT", p.Value)),
                "INV", O("CNT", u.InvCnt, "RIDX", u.InvRidx, "INFO", string.Join(",", InvInfo), "ITINFO", string.Join(",", InvItems)),
                "ATRW", u.AttDay != Day, "TUTO", u.Tuto, "REV", u.Rev, "PNABLE", true, "MAILCNT", u.Mails.Count, "PUSH", u.Push);
            if (u.Tags != null) o["TAGS"] = u.Tags;
            return Bal(u, Dungeon(u, o));
        }

        JsonObject Notice(Req r) => O("RC", 0, "MAIN", O("JOB", Maintenance != null, "TYP", 0, "TX", Maintenance ?? ""),
            "NT", Events.Select(e => O("TYP", 0, "TX", e.Text, "EIDX", e.Id, "LINK", "")));

        /// <summary>This week's stage table: MID, VL, RWID, RWVL, MID2, VL2, RWID2, RWVL2, PUNCH.</summary>
        int[] Ms(int gn) {
            int a = MTypes[(gn + week) % 6], b = MTypes[(gn + week + 3) % 6];
            // Stages 1-3 run on the easy chunks (a wall and an NPC cannon or food in each). From stage 4 on the board is the
            // level chunks' (a cannon in 3 of 15), where a good run ends with its HP: 200 m, NPC 3, walls and combo 25; below
            // stage 6, which reads level 0 alone (a wall in each chunk, a hit breaking the combo), walls 20, combo 10, NPC 2.
            Func<int, int> goal = t => t == 105 ? 1000 + 200 * gn : t == 107 ? 30 + 5 * gn
                : gn < 3 ? (t == 102 ? 400 + 20 * gn : t == 103 ? 15 : 30 + 5 * gn)
                : t == 102 ? 200 : t == 101 ? (gn < 5 ? 2 : 3) : gn < 5 ? (t == 103 ? 10 : 20) : 25;
            return new[] { a, goal(a), 200, 300 + 50 * gn, b, goal(b), 100, 1 + gn / 10, 1 };
        }

        JsonObject GetWeek(Req r) {
            U(r); Wk(r);
            return O("RC", 0, "MS", Enumerable.Range(0, 40).Select(g => {
                    var m = Ms(g);
                    return O("GN", g, "MID", m[0], "VL", m[1], "RWID", m[2], "RWVL", m[3], "MID2", m[4], "VL2", m[5], "RWID2", m[6], "RWVL2", m[7], "PUNCH", m[8]);
                }),
                "AC", TaskDefs.Where(t => t.Cat == 1).Select((t, i) => {
                    var rw = Pairs(t.Reward)[0];
                    return O("AIDX", i, "TID", t.Id, "AID", t.Type, "VL", t.Target, "RWID", rw[0], "RWVL", rw[1]);
                }));
        }

        // ---- rankings ----
        static string Small(string img) => img.Split(',')[0];
        int PunchWait(User me, string fid) => me.PunchAt.TryGetValue(fid, out var t) ? (int)Math.Max(0, t + PunchCooldown - Now) : 0;
        IEnumerable<User> FriendsOf(User u) => u.Friends.Where(Users.ContainsKey).Select(f => Users[f]);
        static List<User> Ranked(IEnumerable<User> xs, Func<User, int> score) => xs.OrderByDescending(score).ThenBy(x => x.Id, StringComparer.Ordinal).ToList();

        JsonObject Row(User x, User me, int pk, int sc) => O("FID", x.Id, "CLV", x.Chars.TryGetValue(x.Chid, out var c) ? c.Lv : 0, "CHID", x.Chid,
            "PID", x.Pid, "PUSH", x.Push, "PNDT", PunchWait(me, x.Id), "NICKNAME", x.Nick, "IMGURL", x.Img, "PK", pk, "SC", sc);

        JsonObject FrInfo(Req r) {
            var me = U(r);
            var list = Ranked(FriendsOf(me).Append(me), x => x.WeekBest);
            return O("RC", 0, "gatelistimg", Enumerable.Range(0, 40).Select(g =>
                    FriendsOf(me).Where(f => Cgn(f) == g && Small(f.Img) != "").Select(f => Small(f.Img)).FirstOrDefault() ?? "null"),
                "F", list.Select((x, i) => Row(x, me, i + 1, x.WeekBest)));
        }

        JsonObject RankGlobal(Req r) {
            var me = U(r);
            return O("RC", 0, "F", Ranked(Users.Values, x => x.WeekBest).Select((x, i) => Row(x, me, i + 1, x.WeekBest)));
        }

        // The client has no error path for this one (FriendsSystem), so a bad session gets an empty list.
        JsonObject Get20Player(Req r) {
            var me = Session(r);
            return O("RC", 0, "frList", O("friends_info", me == null ? new JsonObject[0] : Users.Values.Where(x => x != me && !me.Friends.Contains(x.Id)).Take(20).Select(x =>
                O("nickname", x.Nick, "userid", x.Id, "profile_image_url", x.Img, "message_blocked", me.Invited.Contains(x.Id)))));
        }

        JsonObject WeekRw(Req r) {
            var me = U(r); Wk(r);
            var list = Ranked(FriendsOf(me).Append(me).Where(x => x.LastWeekBest > 0), x => x.LastWeekBest);
            bool got = me.WeekRwGot;
            int[] rw = { 0, 0 };
            int rk = list.IndexOf(me);
            if (!got) {
                me.WeekRwGot = true;
                if (rk >= 0 && rk < WeekTiers.Length) { rw = WeekTiers[rk]; Grant(me, rw[0], rw[1], me.Chid); }
            }
            return Bal(me, O("RC", 0, "WK", week, "GOT", got,
                "F", list.Select((x, i) => O("FID", x.Id, "RK", i + 1, "CPT", x.LastWeekBest, "CGN", x.LastWeekCgn)),
                "RW", WeekTiers.Select((t, i) => O("IDX", i, "ITID", t[0], "ITCNT", t[1])), "ITID", rw[0], "ITCNT", rw[1]));
        }

        int[] EndlessReward(User u) {
            if (u.EndlessBest <= 0) return null;
            int rk = 1 + Users.Values.Count(x => x.EndlessBest > u.EndlessBest);
            return rk == 1 ? new[] { 10, 5000 } : rk <= 3 ? new[] { 5, 3000 } : rk <= 10 ? new[] { 2, 2000 } : new[] { 1, 1000 };
        }

        JsonObject UnlimitGlobal(Req r) {
            var me = U(r);
            var rw = EndlessReward(me);
            return O("RC", 0, "F", Ranked(Users.Values, x => x.EndlessBest).Select((x, i) => {
                    var o = Row(x, me, i + 1, x.EndlessBest);
                    o["ISFRI"] = me.Friends.Contains(x.Id); o["ISREQ"] = me.Invited.Contains(x.Id);
                    return o;
                }),
                "isgetreward", rw == null || me.EndlessRwWeek == week, "basereward", rw == null ? null : O("reward", $"100,{rw[0]},200,{rw[1]}"));
        }

        JsonObject ReceiveUnlimit(Req r) {
            var me = U(r); r.Int("RANK");
            var rw = EndlessReward(me);
            if (rw == null || me.EndlessRwWeek == week) throw new Rc(1);
            me.EndlessRwWeek = week;
            Grant(me, 100, rw[0], me.Chid); Grant(me, 200, rw[1], me.Chid);
            return AchReply(me, 100, rw[0], "领取成功");
        }

        JsonObject ReceiveGrank(Req r) {
            var me = U(r);
            int rank = r.Int("RANK");
            if (me.LastWeekRank <= 0 || rank != me.LastWeekRank || me.RankRwGot) throw new Rc(1);
            me.RankRwGot = true;
            int[] rw = rank == 1 ? new[] { 100, 10 } : rank <= 3 ? new[] { 100, 5 } : rank <= 10 ? new[] { 100, 3 } : new[] { 200, 2000 };
            Grant(me, rw[0], rw[1], me.Chid);
            return AchReply(me, rw[0], rw[1], "领取成功");
        }

        JsonObject ActivityRank(Req r) {
            U(r);
            if (r.Int("TYPE") != 1) throw new Rc(1);
            return O("RC", 0, "rank", Ranked(Users.Values.Where(x => x.WeekSum > 0), x => x.WeekSum).Select((x, i) =>
                O("rank", i + 1, "nickname", x.Nick, "point", x.WeekSum, "img", Small(x.Img))));
        }

        JsonObject Acboard(Req r) {
            U(r);
            string Date(long t) => DateTime.UnixEpoch.AddSeconds(t).ToString("yyyy-MM-dd HH:mm:ss");
            return O("RC", 0, "acboardlist", new[] { O("id", 1, "title", "每周冲榜", "content", "本周累计得分最高的玩家可获得如意珠奖励",
                "start_time", Date(WeekEnd - 7 * 86400), "end_time", Date(WeekEnd), "img", "", "reward", "100,10", "subtitle", "累计得分", "is_rank", 1),
                O("id", 2, "title", "每日签到", "content", "每天登录即可签到领取奖励，连续签到第七天可获得如意珠10颗",
                "start_time", Date(WeekEnd - 7 * 86400), "end_time", Date(WeekEnd), "img", "notice_attend", "reward", "", "subtitle", "签到奖励", "is_rank", 0) });
        }

        // ---- tasks, attendance, month card ----
        static List<int[]> Pairs(string s) {
            var v = s.Split(',').Select(int.Parse).ToArray();
            return Enumerable.Range(0, v.Length / 2).Select(i => new[] { v[2 * i], v[2 * i + 1] }).ToList();
        }

        static int[] TaskOf(User u, int id) {
            if (!u.Tasks.TryGetValue(id, out var t)) u.Tasks[id] = t = new int[2];
            return t;
        }

        JsonObject TaskList(Req r) {
            var u = U(r);
            return O("RC", 0, "taskInfoList", TaskDefs.Select(d => {
                var t = TaskOf(u, d.Id);
                return O("id", d.Id, "taskType", d.Type, "taskCategory", d.Cat, "taskName", d.Name, "taskDescribe", d.Desc, "taskTarget", d.Target,
                    "taskProgess", Math.Min(t[0], d.Target), "taskTarget1", 0, "taskProgess1", 0, "taskState", t[1], "img", "", "taskReward", d.Reward);
            }));
        }

        JsonObject SubmitTask(Req r) {
            var u = U(r);
            var tr = new List<int[]>();
            try { foreach (var e in JsonNode.Parse(r["TR"]).AsArray()) tr.Add(new[] { (int)e["taskType"], (int)e["count"] }); }
            catch (Exception) { throw new Rc(1); }
            foreach (var e in tr)
                foreach (var d in TaskDefs.Where(d => d.Type == e[0])) {
                    var t = TaskOf(u, d.Id);
                    if (t[1] != 0) continue;
                    t[0] = d.Type == 40 || d.Type >= 42 && d.Type <= 44 || d.Type == 46 ? Math.Max(t[0], e[1]) : t[0] + e[1];
                    if (t[0] >= d.Target) t[1] = 1;
                }
            return O("RC", 0);
        }

        JsonObject TaskReward(Req r) {
            var u = U(r);
            int tid = r.Int("TID");
            var d = TaskDefs.FirstOrDefault(x => x.Id == tid);
            if (d.Id == 0 || TaskOf(u, tid)[1] != 1) throw new Rc(1);
            TaskOf(u, tid)[1] = 2;
            var p = Pairs(d.Reward);
            foreach (var x in p) Grant(u, x[0], x[1], u.Chid);
            return AchReply(u, p[0][0], p[0][1], "领取成功");
        }

        JsonObject AchList(Req r) {
            var u = U(r); Wk(r);
            var done = TaskDefs.Where(d => d.Cat == 1 && TaskOf(u, d.Id)[1] == 2).Select(d => d.Id).ToList();
            return O("RC", 0, "WK", week, "AID", done, "AT", done);
        }

        JsonObject AttRw(Req r) {
            var u = U(r);
            bool now = u.AttDay != Day;
            if (now) {
                var a = AttRewards[u.AttCount % 7];
                Grant(u, a[0], a[1], u.Chid);
                u.AttCount++; u.AttDay = Day;
            }
            int dc = Math.Max(0, u.AttCount - 1) % 7;
            return O("RC", 0, "ATDC", dc, "ATRW", now, "ATNRD", (dc + 1) % 7, "ADDGP", 0,
                "AT", AttRewards.Select((a, i) => O("DAY", i, "ID", a[0], "CNT", a[1])));
        }

        int CardState(User u) => u.CardDays <= 0 ? 0 : u.CardDay == Day ? 2 : 1;

        JsonObject MonthcardReward(Req r) {
            var u = U(r);
            if (CardState(u) != 1) throw new Rc(1);
            u.CardDay = Day; u.CardDays--;
            u.Bl += 10;
            return AchReply(u, 100, 10, "领取成功");
        }

        // ---- play ----
        int NewPk(User u, int gn) { u.PkGn = gn; return u.Pk = rnd.Next(1, int.MaxValue); }

        void Pay(User u, int cost) {
            Regen(u);
            if (u.Pn < cost) throw new Rc(8);
            u.Pn -= cost;
            Regen(u);
        }

        void Select(User u, Req r) {
            int c = r.Int("CHID"), p = r.Int("PID");
            if (c < 600 || c > 604 || p < 700 || p > 706) throw new Rc(1);
            u.Chid = c; u.Pid = p;
        }

        JsonObject PlayStart(Req r) {
            var u = U(r); Wk(r);
            int gn = r.Int("GN");
            int cost = gn >= 0 && gn < 40 ? Ms(gn)[8] : gn == 9999 || gn >= 10000 && FightOf(gn, u.Id) ? 1 : throw new Rc(1);
            Select(u, r);
            Pay(u, cost);
            var top = gn < 40 ? Ranked(Users.Values.Where(x => x.Stages.ContainsKey(gn)), x => x.Stages[gn].Pt).Take(3).ToList() : new List<User>();
            return Bal(u, O("RC", 0, "WK", week, "PK", NewPk(u, gn), "ADDGP", 0, "gaterank", top.Select(x => O("gate", gn, "point", x.Stages[gn].Pt,
                "rwDt", (int)(Now - x.Stages[gn].At), "star", x.Stages[gn].St, "nickname", x.Nick, "chid", x.Chid))));
        }

        /// <summary>What both finishes check and take: the game key (game: the finish is for the running game), its MD5,
        /// the coins and dragonballs collected (less 3600 coins a coin revive, 599) and the items the run used; returns {GD, BL}.</summary>
        int[] EndGame(User u, Req r, bool game) {
            int pk = r.Int("PK");
            if (u.Pk == 0 || pk != u.Pk || !game) throw new Rc(5);
            if (r["MD5"] != Md5($"{u.Id}_dae_{pk}_bak")) throw new Rc(2);
            int gd = r.Int("GD"), bl = r.Int("BL");
            var ids = r.All("ITID"); var cnts = r.All("ITCNT");
            if (gd < 0 || bl < 0 || ids.Count != cnts.Count) throw new Rc(1);
            for (int i = 0; i < ids.Count; i++) {
                if (!int.TryParse(ids[i], out int id) || !int.TryParse(cnts[i], out int n) || n < 0) throw new Rc(1);
                if (id == 599) gd -= 3600 * n;
                else if (id >= 510 && id < 530) u.Items[id] = Math.Max(0, u.Items.GetValueOrDefault(id) - n);
            }
            u.Pk = 0;
            return new[] { gd, bl };
        }

        static int Stars(int g, int pt, bool rw) {
            int[] s = g < 3 ? new[] { 1000 + 500 * g, 2000 + 1000 * g, 4000 + 2000 * g } : new[] { 2000 + 500 * g, 4000 + 1000 * g, 8000 + 2000 * g };
            return !rw ? 0 : pt >= s[2] ? 3 : pt >= s[1] ? 2 : pt >= s[0] ? 1 : 0;
        }

        JsonObject PlayFinish(Req r) {
            var u = U(r); Wk(r);
            int gn = r.Int("GN"), pt = r.Int("PT");
            bool rw = r.Bool("RW");
            if (pt < 0) throw new Rc(1);
            var e = EndGame(u, r, gn == u.PkGn || u.PkGn == DungeonGn && gn < 0);
            int st = 0, srwgd = 0, srwbl = 0, last = -1;
            int[] rw0 = { 0, 0 }, rw1 = { 0, 0 }, grw = { 0, 0 };
            if (gn >= 0 && gn < 40) {
                if (!u.Stages.TryGetValue(gn, out var s)) u.Stages[gn] = s = new Stage();
                int stars = Stars(gn, pt, rw);
                if (rw && !s.Rw) {
                    var m = Ms(gn);
                    rw0 = new[] { m[2], m[3] }; rw1 = new[] { m[6], m[7] };
                    if (gn == 39) { last = gn; grw = new[] { 100, 10 }; }
                }
                if (stars > s.St) { srwgd = 100 * (stars - s.St); srwbl = stars == 3 ? 1 : 0; }
                if (pt > s.Pt) { s.Pt = pt; s.At = Now; }
                s.Rw |= rw; s.St = Math.Max(s.St, stars); st = stars;
            } else if (gn == 9999) u.EndlessBest = Math.Max(u.EndlessBest, pt);
            u.WeekBest = Math.Max(u.WeekBest, pt); u.WeekSum += pt;
            u.Gd = Math.Max(0, u.Gd + e[0] + srwgd);
            u.Bl += e[1] + srwbl;
            foreach (var g in new[] { rw0, rw1, grw }) Grant(u, g[0], g[1], u.Chid);
            u.Gp += FinishGp;
            return Bal(u, O("RC", 0, "WK", week, "RW", rw, "RWIT0ID", rw0[0], "RWIT0CNT", rw0[1], "RWIT1ID", rw1[0], "RWIT1CNT", rw1[1], "ST", st,
                "SRWGD", srwgd, "SRWBL", srwbl, "LASTGATE", last, "GRWITID", grw[0], "GRWITCNT", grw[1], "ADDGP", FinishGp));
        }

        JsonObject StartDungeon(Req r) {
            var u = U(r);
            Dungeon(u, new JsonObject());
            if (u.DCnt >= DLimit) throw new Rc(12);
            Select(u, r);
            Pay(u, DPunch);
            u.DCnt++;
            return Bal(u, Dungeon(u, O("RC", 0, "PK", NewPk(u, DungeonGn), "ADDGP", 0)));
        }

        JsonObject FinishDungeon(Req r) {
            var u = U(r);
            var e = EndGame(u, r, u.PkGn == DungeonGn);
            u.Gd = Math.Max(0, u.Gd + e[0]);
            u.Bl += e[1];
            return Bal(u, Dungeon(u, O("RC", 0)));
        }

        JsonObject Boast(Req r) {
            var u = U(r);
            if (r["FID"] == u.Id || !Users.ContainsKey(r["FID"])) throw new Rc(1);
            return O("RC", 0, "ADDGP", 0);
        }

        // ---- shop and rewards ----
        JsonObject ShopBuy(Req r) {
            var u = U(r);
            int id = r.Int("ITID"), chid = r.Int("CHID"), price = r.Int("DCP");
            bool inst = r.Bool("INST");
            if (price < 0) throw new Rc(1);
            bool balls;                                            // the currency follows from the item
            if (id >= 201 && id <= 206 || id >= 301 && id <= 306) balls = true;
            else if (id >= 400 && id <= 403 || id >= 500 && id <= 503) { ChrOf(u, chid); balls = false; }
            else if (id >= 510 && id <= 516) balls = false;
            else if (id >= 600 && id <= 604) balls = !u.Chars.TryGetValue(id, out var c) || c.Lv == 0;
            else if (id >= 700 && id <= 706) balls = inst;
            else throw new Rc(1);
            if ((balls ? u.Bl : u.Gd) < price) throw new Rc(9);
            if (balls) u.Bl -= price; else u.Gd -= price;
            Grant(u, id, 1, chid);
            return ShopReply(u, id, 1);
        }

        JsonObject BuyAppProd(Req r) {
            var u = U(r);
            if (r["RECEIPT"] == "" || !paid.Remove(u.Id, out int balls)) throw new Rc(1);
            u.Bl += balls;
            return ShopReply(u, 0, 0);
        }

        /// <summary>Payment notices answer "not paid" unless a test's SetPaid marked this user's payment.</summary>
        JsonObject PayBalls(string id, string key) {
            if (!Users.TryGetValue(id, out var u) || !paid.Remove(id, out int balls)) throw new Rc(1);
            u.Bl += balls;
            return O("RC", 0, key, u.Bl);
        }

        JsonObject BuyAnysdkProd(Req r) {
            if (r["product_id"] != "107" || !Users.ContainsKey(r["user_id"]) || !paid.Remove(r["user_id"], out int balls)) throw new Rc(1);
            var u = Users[r["user_id"]];
            u.CardDays += 30;
            u.Bl += balls;
            return O("RC", 0);
        }

        JsonObject Gamble(Req r) {
            var u = U(r);
            int chid = r.Int("CHID");
            if (u.Gp < GambleCost) throw new Rc(9);
            u.Gp -= GambleCost;
            var pick = GachaPool.OrderBy(x => rnd.Next()).Take(3).ToList();
            Grant(u, pick[0][0], pick[0][1], chid);
            return Bal(u, O("RC", 0, "ITID", pick[0][0], "ITCNT", pick[0][1], "GP", u.Gp,
                "MISS", pick.Skip(1).Select(x => O("ITID", x[0], "ITCNT", x[1]))));
        }

        JsonObject TutoRw(Req r) {
            var u = U(r);
            if (u.TutoRw) throw new Rc(1);
            u.TutoRw = true;
            u.Gd += 3000; u.Gp += GambleCost;                      // the menu tutorial's gacha draw
            return ShopReply(u, 200, 3000, GambleCost);
        }

        JsonObject RevRw(Req r) {
            var u = U(r);
            if (u.Rev) throw new Rc(1);
            u.Rev = true;
            u.Bl += 5;
            return ShopReply(u, 100, 5);
        }

        JsonObject EventDirectRw(Req r) {
            var u = U(r);
            int eidx = r.Int("EIDX");
            var e = Events.FirstOrDefault(x => x.Id == eidx);
            int success = e.Id == 0 ? 3 : u.Events.Contains(eidx) ? 2 : 0;
            if (success == 0) { u.Events.Add(eidx); Grant(u, e.Item, e.Cnt, u.Chid); }
            return Bal(u, O("RC", 0, "SUCCESS", success, "ITID", success == 0 ? e.Item : 0, "ITCNT", success == 0 ? e.Cnt : 0));
        }

        JsonObject ActiveCode(Req r) {
            var u = U(r);
            string code = r["CODE"].Trim();
            if (!Codes.TryGetValue(code, out var c)) throw new Rc(1, "激活码无效");
            if (!u.CodesUsed.Add(code)) throw new Rc(2, "激活码已使用");
            u.Mails.Add(new Mail { Key = nextKey++, Fid = "0", Txt = "", ItId = c[0], Cnt = c[1], At = Now });
            return O("RC", 0);
        }

        // ---- mail and friends ----
        JsonObject MailList(Req r) {
            var u = U(r);
            return O("RC", 0, "M", u.Mails.Select(m => O("KEY", m.Key, "FID", m.Fid, "TXT", m.Txt, "ITID", m.ItId, "CNT", m.Cnt,
                "DT", (int)(Now - m.At), "ISFRIREQMAIL", m.FriReq)));
        }

        Mail TakeMail(User u, Req r, bool friReq) {
            var m = u.Mails.FirstOrDefault(x => x.Key.ToString() == r["KEY"] && x.FriReq == friReq) ?? throw new Rc(10);
            u.Mails.Remove(m);
            return m;
        }

        JsonObject MailRecv(Req r) {
            var u = U(r);
            int chid = r.Int("CHID");
            var m = TakeMail(u, r, false);
            Grant(u, m.ItId, m.Cnt, chid);
            return ShopReply(u, m.ItId, m.Cnt);
        }

        void Befriend(User a, string id) {
            if (id == a.Id || !Users.TryGetValue(id, out var b)) return;
            a.Friends.Add(id); b.Friends.Add(a.Id);
        }

        JsonObject AcceptFriendReq(Req r) {
            var u = U(r);
            bool acc = r.Bool("ISACC");
            var m = TakeMail(u, r, true);
            if (acc) Befriend(u, m.Fid);
            return ShopReply(u, 0, 0);
        }

        JsonObject Punch(Req r) {
            var u = U(r);
            string fid = r["FID"];
            if (fid == u.Id || !Users.TryGetValue(fid, out var f)) throw new Rc(1);
            int wait = PunchWait(u, fid);
            if (wait > 0) return O("RC", 0, "SUC", 1, "DT", wait, "ADDGP", 0);
            u.PunchAt[fid] = Now;
            f.Mails.Add(new Mail { Key = nextKey++, Fid = u.Id, Txt = u.Nick + "#送给你一个拳头", ItId = 300, Cnt = 1, At = Now });
            u.Gp += SocialGp;
            return O("RC", 0, "SUC", 0, "DT", 0, "ADDGP", SocialGp);
        }

        JsonObject Inv(Req r) {
            var u = U(r);
            if (r["MD5"] != Md5($"{u.Id}_IDD_{u.Sk}_372Q{u.InvCnt}")) throw new Rc(2);
            string fid = r["FID"];
            if (fid == "" || fid == u.Id) throw new Rc(1);
            u.InvCnt++;
            if (u.Invited.Add(fid) && Users.TryGetValue(fid, out var f) && !f.Friends.Contains(u.Id))
                f.Mails.Add(new Mail { Key = nextKey++, Fid = u.Id, Txt = u.Nick + "#邀请你成为好友", At = Now, FriReq = true });
            int idx = Array.IndexOf(InvInfo, u.InvCnt);
            int[] rw = { 0, 0 };
            if (idx >= 0) { rw = new[] { InvItems[2 * idx], InvItems[2 * idx + 1] }; u.InvRidx.Add(idx); Grant(u, rw[0], rw[1], u.Chid); }
            u.Gp += SocialGp;
            return Bal(u, O("RC", 0, "NOW", (int)Now, "INVCNT", u.InvCnt, "INVRIDX", idx, "ADDGP", SocialGp, "ITID", rw[0], "ITCNT", rw[1]));
        }

        JsonObject AutoAddFriend(Req r) {
            var u = U(r);
            foreach (var id in r["FRIIDS"].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) Befriend(u, id);
            return O("RC", 0);
        }

        // ---- account ----
        JsonObject Withdraw(Req r) {
            var u = U(r);
            if (r["MD5"] != Md5($"{u.Id}_ur_{r["NOW"]}_hero{u.Sk}")) throw new Rc(2);
            Users.Remove(u.Id);
            foreach (var k in Accounts.Where(a => a.Value.UserId == u.Id).Select(a => a.Key).ToList()) Accounts.Remove(k);
            return O("RC", 0);
        }

        // Sent with the literal SK 00000 right after registration, so it goes by ID alone.
        JsonObject ChangeNickname(Req r) {
            string id = r["ID"], n = r["NICKNAME"].Trim();
            if (id == "" || n == "" || Users.Values.Any(x => x.Id != id && x.Nick == n)) throw new Rc(1);
            var u = GetOrCreate(id);
            u.Nick = n; u.NickSet = true;
            return O("RC", 0);
        }
    }
}
