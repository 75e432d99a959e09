/*
 * Plays an arena match against a second player that this test acts out over a TcpClient to
 * GameServer.Server.SocketPort, using NetPackage framing, while Play.Do drives the game itself.
 * The match runs from the fight list through the countdown and the run to the result popup, then
 * the coins are checked against the server. The second test hands packages straight to
 * menu_match's handler instead.
 */
using System.IO;
using System.Net.Sockets;
using Xunit;
using UnityEngine;

// The arena: the game against a second player who speaks the fight socket's framing from here.
public class ArenaTests
{
    // The next package of that command the server sends to the second player.
    static PackageCmd Read(Stream s, int cmd)
    {
        // Packages of other commands are read and dropped; with the ReadTimeout set below, a
        // silent server makes the read throw.
        while (true)
        {
            byte[] head = new byte[4];
            ReadFull(s, head, 0, 4);
            // The 4-byte big-endian length counts only the bytes after it: a header of 0,0,0,12
            // means 12 more bytes, and UnPackage gets all 16.
            int len = head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3];
            byte[] all = new byte[4 + len];
            head.CopyTo(all, 0);
            ReadFull(s, all, 4, len);
            PackageCmd p = NetPackage.UnPackage(all);
            if (p.Cmd == cmd)
                return p;
        }
    }

    static void Send(Stream s, string body, int cmd)
    {
        byte[] p = NetPackage.CombinationPackage(body, cmd);
        s.Write(p, 0, p.Length);
    }

    static void ReadFull(Stream s, byte[] b, int at, int n)
    {
        // Read may return fewer bytes than asked: asking for 10 and getting 6 then 4 takes two
        // reads; a 0 means the connection closed.
        for (int k; n > 0; at += k, n -= k)
            if ((k = s.Read(b, at, n)) == 0)
                throw new EndOfStreamException();
    }

    // Frames until the socket's answer has brought that up (at most 5 s).
    static void WaitFor(System.Func<bool> shown)
    {
        for (int i = 0; i < 50 && !shown(); i++)
        {
            // Sleeping lets the socket's answer arrive in real time while each wait runs frames;
            // on timeout it just returns.
            System.Threading.Thread.Sleep(100);
            Play.Do("wait 0.1");
        }
    }

    [Fact]
    public void ArenaFightAgainstASecondPlayerShowsTheWinAndTheServersTotals()
    {
        lock (Play.Server.Lock)
        {
            Play.Server.Users["rival2"] = new GameServer.User { Id = "rival2", Nick = "对手二" };
            Play.Server.Users[Globle.Mac] = new GameServer.User { Id = Globle.Mac, Nick = "游客", Tuto = 111, Gd = 5000, WeekBest = 1000000 };
            Play.Server.Users[Globle.Mac].Fights.Add(new System.Text.Json.Nodes.JsonObject { ["nickName"] = "对手一", ["over"] = true });
            // A row whose image has three parts, newest first
            Play.Server.Users[Globle.Mac].Fights.Add(new System.Text.Json.Nodes.JsonObject { ["nickName"] = "对手三", ["img"] = "a,b,c" });
        }
        Play.ToMainMenu();
        using (TcpClient rival = new TcpClient("127.0.0.1", GameServer.Server.SocketPort))
        {
            Stream s = rival.GetStream();
            s.ReadTimeout = 10000;
            // The rival sends its id, then waits for the server's reply to command 10000 before
            // the player acts.
            Send(s, "[\"rival2\"]", 10000);
            Send(s, "[0]", 10003);
            Read(s, 10000);

            Play.Do("send 11_menu_bottom Set_Fight", "wait 0.5", "send 72_menu_fight Show_FightList");
            WaitFor(() => GameObject.Find("72_menu_fight/fightGrid/fightlist0") != null);
            item_fight[] rows = GameObject.Find("72_menu_fight/fightGrid").GetComponentsInChildren<item_fight>();
            // The rows come out in the reverse of the order in which they were added.
            Assert.Equal(new[] { "对手三", "对手一" }, System.Array.ConvertAll(rows, r => r.m_nickname.text));
            Play.Do("send 72_menu_fight CoinFight0", "wait 0.5");
            // Sent to the rival after the player joins with CoinFight0; it is checked below to
            // start with the current stage.
            string match = Read(s, 10002).Str;
            // Start tapped just before the countdown ends: one start, one punch.
            int pn;
            // Taken before starting, so the start can be shown to cost exactly one.
            lock (Play.Server.Lock) pn = Play.User.Pn;
            for (int i = 0; i < 600 && (GameObject.Find("55_game_gateway") == null || GameObject.Find("55_game_gateway").GetComponent<menu_gateway>().buy_time >= 1f); i++)
                Play.Do("wait 0.03");
            Play.Do("send 55_game_gateway Set_GameStart", "wait 4");
            Assert.Equal("Game_Main", Application.loadedLevelName);
            lock (Play.Server.Lock) Assert.Equal(pn - 1, Play.User.Pn);
            Assert.StartsWith("[" + BaseGame.game_stage + ",", match);

            // Up to 300 game seconds for the run to end in the revival state.
            for (int i = 0; i < 300 && BaseGame.game_state != GAME_STATE.GAME_REVIVAL; i++)
                Play.Do("wait 1");
            Play.Do("send 02_game_revival Set_Exit", "wait 1");
            // The run is over: the popup waits for the opponent's result.
            Assert.NotNull(GameObject.Find("73_match_popup/Match_Panel_1"));
            Assert.Null(GameObject.Find("73_match_popup/Match_Panel_0"));
            // The rival's result for the same stage, which the popup waits for.
            Send(s, "[" + BaseGame.game_stage + ",0,true,0]", 10004);
            WaitFor(() => GameObject.Find("73_match_popup/Match_Panel_2") != null);
        }
        // Once the socket is closed, rival2 is removed so that other tests don't see it.
        lock (Play.Server.Lock)
            Play.Server.Users.Remove("rival2");

        string result = Play.Do("show 73_match_popup");
        Assert.True(result.Contains("result2_victory [fight_victory]"), result);
        Assert.Contains("result2_score0_label \"" + Util_Game.Get_TotalScore() + "\"", result);
        // The entry fee 388 and the reward 1000, as the server's totals have them.
        Assert.Equal(5000 - 388 + 1000, GameParms.GetCoin());
        lock (Play.Server.Lock)
        {
            Assert.Equal(GameParms.GetCoin(), Play.User.Gd);
            Assert.Equal(GameParms.Get_Dragonball(), Play.User.Bl);
        }
    }

    // The opponent is the entry that isn't the player, whichever comes first
    [Fact]
    public void MatchAndResultTakeTheOpponentByItsId()
    {
        Play.ToMainMenu();
        // Only the popup is shown and no match takes place on the server; the two packages below
        // go straight to its handler.
        Util.SendMessage_UiPanel("73_Match_popup", "Show_Match");
        Play.Do("wait 0.1");
        menu_match match = GameObject.Find("73_Match_popup").GetComponent<menu_match>();
        string me = "{\"appId\":\"" + Globle.User_Info.userid + "\",\"nickName\":\"我\",\"img\":\"\",\"point\":9,\"over\":false}";
        string rival = "{\"appId\":\"rival3\",\"nickName\":\"对手\",\"img\":\"\",\"point\":5,\"over\":true}";
        // Rig.Call runs the socket handler directly; the rival's entry comes first in both
        // packages.
        Rig.Call(match, "menu_match_SocketMessageEvent", new PackageCmd(10002, "[10001,[" + rival + "," + me + "]]"));
        Assert.Equal("rival3", Globle.otherUser.ID);
        Rig.Call(match, "menu_match_SocketMessageEvent", new PackageCmd(10005, "[true,[" + rival + "," + me + "],4000,5]"));
        Play.Do("wait 0.1");
        Assert.Equal("对手", match.result2_nickname1_label.text);
    }
}
