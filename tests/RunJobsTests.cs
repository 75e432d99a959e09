using Xunit;
using UnityEngine;

// Jobs of a run: the tutorial, the world map, the gateway, a stage run to its result, revive, pause,
// endless, dungeon and the rank-up popup.
public class RunJobsTests
{
    // A returning player (tutorial done, already first in the week's ranking, so that a run
    // doesn't bring up the rank-up popup) whose server record holds these coins, at the main menu.
    static GameServer.User Returning(int coins, System.Action<GameServer.User> setup = null)
    {
        var u = new GameServer.User { Id = Globle.Mac, Nick = "游客", Tuto = 111, Gd = coins, WeekBest = 1000000 };
        if (setup != null)
            setup(u);
        lock (Play.Server.Lock)
            Play.Server.Users[Globle.Mac] = u;
        Play.ToMainMenu();
        return u;
    }

    // World map, stage 1, start: the run's mission popup in Game_Main, tapped away.
    static void StartStage()
    {
        Play.Do("send 11_menu_bottom Set_Start", "wait 0.5", "click 30_world_map/stage_info_0/m_stage_btn", "wait 0.5",
            "send 55_game_gateway Set_GameStart", "wait 3", "send 05_game_mission Set_GameReady", "wait 3.5");
    }

    // Runs a second at a time until the game reaches that state (at most max seconds).
    static void WaitFor(GAME_STATE state, int max = 300)
    {
        for (int i = 0; i < max && BaseGame.game_state != state; i++)
            Play.Do("wait 1");
    }

    static int Lock(System.Func<int> f)
    {
        lock (Play.Server.Lock) return f();
    }

    // 9
    [Fact]
    public void TutorialReportsItsProgressAndRewardAndEndsInTheMainMenu()
    {
        lock (Play.Server.Lock)
            Play.Server.Users.Remove(Globle.Mac);
        Play.ToMainMenu();

        Assert.True(Application.loadedLevelName == "Menu_Main", Play.Screen.ToString());
        lock (Play.Server.Lock)
        {
            Assert.True(Play.User.Tuto >= 111);
            Assert.True(Play.User.TutoRw);
            Assert.Equal(1000 + 3000, Play.User.Gd);
        }
    }

    // 28
    [Fact]
    public void WorldMapOpensTheStagesUpToTheFirstWithoutStars()
    {
        Returning(5000, u => u.Stages[0] = new GameServer.Stage { Pt = 2500, Rw = true, St = 2 });

        Play.Do("send 11_menu_bottom Set_Start", "wait 0.5");
        Assert.Contains("is disabled", Play.Do("click 30_world_map/stage_info_2/m_stage_btn"));
        Play.Do("click 30_world_map/stage_info_1/m_stage_btn", "wait 0.5");
        Assert.Equal(GAME_STATE.STAGE_INFO, BaseGame.game_state);
        Assert.Contains("m_label_stage \"2\"", Play.Do("show 55_game_gateway"));
    }

    // 29
    [Fact]
    public void GatewayBuysARunItemWithCoinsAndStartsTheRun()
    {
        var u = Returning(5000);
        Play.Do("send 11_menu_bottom Set_Start", "wait 0.5", "click 30_world_map/stage_info_0/m_stage_btn", "wait 0.5",
            "send 56_game_gateway_shop Set_BuyItem_02", "send 56_game_gateway_shop Set_BuyItem_Btn", "wait 1");
        Assert.Equal(5000 - Util_Game.Get_ItemPrice(512), Lock(() => u.Gd));
        Assert.Equal(1, Lock(() => u.Items[512]));
        Assert.Contains("01_top_coin_num \"" + (5000 - Util_Game.Get_ItemPrice(512)) + "\"", Play.Do("show 10_menu_top"));

        Play.Do("send 55_game_gateway Set_GameStart", "wait 3");
        Assert.Equal("Game_Main", Application.loadedLevelName);
        Assert.Equal(4, Lock(() => u.Pn));
        Assert.Equal(0, Lock(() => u.PkGn));
    }

    // 30
    [Fact]
    public void StageRunEndsInTheResultWithTheScoreTheServerStored()
    {
        var u = Returning(1000);
        StartStage();
        Play.Do("press 00_game_ui_panel/201_jump_btn", "wait 0.1");
        Assert.Equal(CHR_STATE.JUMP_UP, BaseGame.chrscript.Chr_State);
        Assert.Equal(1, BaseGame.game_count[(int)MCOUNT_TYPE.JUMP]);
        Play.Do("release 00_game_ui_panel/201_jump_btn", "wait 1", "press 00_game_ui_panel/200_punch_btn");
        Assert.Equal(CHR_STATE.PUNCH1, BaseGame.chrscript.Chr_State);

        WaitFor(GAME_STATE.GAME_REVIVAL);
        Play.Do("send 02_game_revival Set_Exit", "wait 8");
        string result = Play.Do("show 53_game_result_new");
        int pt = Lock(() => u.Stages[0].Pt);
        Assert.True(pt > 0, Play.Screen.ToString());
        Assert.Equal(Util_Game.Get_TotalScore(), pt);
        Assert.Contains("m_gameScore \"" + string.Format("{0:###,###,###,##0}", pt) + "\"", result);
    }

    // 30: the result's retry button, through the retry shop, starts the next run on the server
    [Fact]
    public void RetryFromTheResultStartsANewRunOnTheServer()
    {
        var u = Returning(1000);
        StartStage();
        WaitFor(GAME_STATE.GAME_REVIVAL);
        Play.Do("send 02_game_revival Set_Exit", "wait 8", "send 53_game_result_new Set_Result_Retry", "wait 1");
        Assert.NotNull(GameObject.Find("54_game_result_shop"));
        int energy = Lock(() => u.Pn);

        Play.Do("send 54_game_result_shop Set_Retry", "wait 3");
        Assert.Equal(energy - 1, Lock(() => u.Pn));
        Assert.NotEqual(0, Lock(() => u.Pk));
        Assert.Equal("Game_Main", Application.loadedLevelName);
        Assert.Equal(GAME_STATE.GAME_MISSION, BaseGame.game_state);
    }

    // 32
    [Fact]
    public void ReviveWithCoinsGoesBackIntoTheRunAndTheServerCharges()
    {
        var u = Returning(5000);
        StartStage();
        WaitFor(GAME_STATE.GAME_REVIVAL);
        Play.Do("send 02_game_revival Set_RevivalBtn", "wait 0.5");
        Assert.Equal(GAME_STATE.GAME, BaseGame.game_state);
        Assert.Equal(CHR_STATE.REVIVAL, BaseGame.chrscript.Chr_State);

        WaitFor(GAME_STATE.GAME_REVIVAL);
        // A second revive would be charged too: 7200 in all is more than the coins.
        Play.Do("send 02_game_revival Set_RevivalBtn", "wait 0.5");
        Assert.Equal(Message_State.GOTO_COIN, Rig.Showing(menu_popup.instance));
        Play.Do("send 60_menu_popup Set_No", "send 02_game_revival Set_Exit", "wait 8");
        int coins = (int)BaseGame.game_count[(int)MCOUNT_TYPE.COIN];
        Assert.Equal(5000 - Util_Game.Get_ItemPrice(599) + coins + Lock(() => u.Stages[0].St) * 100, Lock(() => u.Gd));
    }

    // 33
    [Fact]
    public void PauseStopsTimeContinueCountsDownAndMainMenuFinishesTheRun()
    {
        var u = Returning(1000);
        StartStage();
        Play.Do("key Escape");
        Assert.NotNull(GameObject.Find("01_game_pause"));
        Assert.Equal(0f, Time.timeScale);
        float x = GameObject.Find("Map_0").transform.position.x;
        Play.Do("wait 1");
        Assert.Equal(x, GameObject.Find("Map_0").transform.position.x);

        // continue: the pause panel's button that goes through the ready countdown
        Play.Do("send 01_game_pause Set_Exit", "wait 1");
        Assert.Null(GameObject.Find("01_game_pause"));
        Assert.True(BaseGame.isPause);
        Play.Do("wait 2.5");
        Assert.False(BaseGame.isPause);
        Assert.Equal(GAME_STATE.GAME, BaseGame.game_state);

        Play.Do("key Escape", "send 01_game_pause Set_Mainmneu", "wait 3");
        Assert.Equal("Menu_Main", Application.loadedLevelName);
        Assert.Equal(0, Lock(() => u.Pk));
        Assert.True(Lock(() => u.Stages[0].Pt) > 0);
    }

    // 34
    [Fact]
    public void EndlessRunEndsInTheEndlessResultAndTheServersBest()
    {
        var u = Returning(1000);
        Play.Do("send 11_menu_bottom Set_Infinity", "wait 0.5", "send 71_menu_infinity Set_Start", "wait 0.5",
            "send 55_game_gateway Set_GameStart", "wait 3");
        Assert.Equal(GAME_TYPE.ENDLESS, BaseGame.game_type);
        WaitFor(GAME_STATE.GAME_REVIVAL);
        Play.Do("send 02_game_revival Set_Exit", "wait 8");

        string result = Play.Do("show 53_game_result_new");
        Assert.Contains("12_result_text_stage \"无尽模式\"", result);
        int best = Lock(() => u.EndlessBest);
        Assert.True(best > 0);
        Assert.Contains("m_gameScore \"" + string.Format("{0:###,###,###,##0}", best) + "\"", result);
    }

    // 35
    [Fact]
    public void DungeonTriesAreCountedByTheServerUpToTheDailyLimit()
    {
        var u = Returning(1000, x => { x.DCnt = 2; x.DDay = (long)(Play.Server.Clock() - System.DateTime.UnixEpoch).TotalDays; });
        Play.Do("send 11_menu_bottom Set_Start", "wait 0.5", "click 30_world_map/dungeon_info_0/m_stage_btn", "wait 0.5",
            "send 55_game_gateway Set_GameStart", "wait 3");
        Assert.Equal(GAME_TYPE.DUNGEON, BaseGame.game_type);
        Assert.Equal(3, Lock(() => u.DCnt));

        Play.Do("send 05_game_mission Set_GameReady", "wait 3.5", "key Escape", "send 01_game_pause Set_Mainmneu", "wait 3",
            "send 11_menu_bottom Set_Start", "wait 0.5", "click 30_world_map/dungeon_info_0/m_stage_btn", "wait 0.5");
        Assert.Equal(Message_State.NET_DUNGEON_EXCEED, Rig.Showing(menu_popup.instance));
        Assert.Equal(GAME_STATE.WORLD_MAP, BaseGame.game_state);
    }

    // 45
    [Fact]
    public void RunThatOvertakesAPlayerShowsTheRankUpPopup()
    {
        lock (Play.Server.Lock)
            Play.Server.Users["rival"] = new GameServer.User { Id = "rival", Nick = "对手", WeekBest = 50 };
        try
        {
            var u = Returning(1000, x => x.WeekBest = 0);
            StartStage();
            WaitFor(GAME_STATE.GAME_REVIVAL);
            Play.Do("send 02_game_revival Set_Exit", "wait 3");

            string popup = Play.Do("show 68_overrank_popup");
            Assert.Contains("m_scorevalue \"" + string.Format("{0:###,###,###,###}", Lock(() => u.WeekBest)) + "\"", popup);
            Assert.Contains("m_nickname \"对手\"", popup);
        }
        finally
        {
            lock (Play.Server.Lock)
                Play.Server.Users.Remove("rival");
        }
    }
}
