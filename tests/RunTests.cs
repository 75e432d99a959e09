using Xunit;
using UnityEngine;

// A run: the tutorial, the world map, the gateway, a stage run to its result, a stage cleared,
// revive, pause, endless, dungeon and the rank-up popup.
public class RunTests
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

    // World map, stage 1 (or the one given), start: the run's mission popup in Game_Main, tapped away.
    static void StartStage(int stage = 0)
    {
        Play.Do("send 11_menu_bottom Set_Start", "wait 0.5", "click 30_world_map/stage_info_" + stage + "/m_stage_btn", "wait 0.5",
            "send 55_game_gateway Set_GameStart", "wait 3", "send 05_game_mission Set_GameReady", "wait 3.5");
    }

    // Plays as one who sees the road: a punch as each wall, trap or NPC comes within reach, while the run goes on.
    static void PlayBySight()
    {
        for (int i = 0; i < 30000 && BaseGame.game_state == GAME_STATE.GAME; i++)
        {
            float near = 9;
            foreach (System.Type t in new[] { typeof(game_wall), typeof(game_trap) })
                foreach (Component c in Object.FindObjectsOfType(t))
                    if (c.collider.enabled && c.transform.position.x > -0.3f) near = System.Math.Min(near, c.transform.position.x);
            foreach (Component c in Object.FindObjectsOfType(typeof(game_cannon)))
                if (c.collider.enabled && c.transform.position.x > -0.3f) near = System.Math.Min(near, c.transform.position.x - 0.1f);
            if (near < 0.6f && BaseGame.chrscript.Chr_State != CHR_STATE.PUNCH1)
                Play.Do("press 00_game_ui_panel/200_punch_btn", "release 00_game_ui_panel/200_punch_btn");
            Play.Do(near < 1.5f ? "wait 0.03" : "wait 0.1");
        }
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

    [Fact]
    public void TutorialIsPlayedByTapsFromTheWelcomeAndEndsInTheMainMenu()
    {
        lock (Play.Server.Lock)
            Play.Server.Users.Remove(Globle.Mac);
        Play.Boot();
        const string tap = "press TouchArea", up = "release TouchArea", popup = "show 50_tutorial_popup";
        // After the opening flight: the welcome, then the punch and the jump lessons as the bird runs into them.
        Assert.Contains("欢迎！", Play.Do("wait 3", "click UIMessage/Message/ok", "wait 5", popup));
        Assert.Contains("攻击按钮", Play.Do(tap, up, "wait 3", popup));
        Assert.Contains("跳跃按钮", Play.Do(tap, up, "wait 5", popup));
        // Holding the jump, the jump gauge, the warp; after the warp's second explanation the bird waits for a jump.
        Play.Do(tap, up, "wait 5", tap, up, "wait 5", tap, up, "wait 5", tap, up, "wait 1", tap, up, "wait 1",
            "press 00_game_ui_panel/201_jump_btn", "release 00_game_ui_panel/201_jump_btn", "wait 5");
        // The coins, the gauges and the reward, then the result screen's main-menu button.
        for (int i = 0; i < 11; i++)
            Play.Do(tap, up, "wait 1");
        Play.Do("wait 6", "click 53_game_result_new/01_result_btn_main", "wait 3");

        Assert.True(Application.loadedLevelName == "Menu_Main", Play.Screen.ToString());
        lock (Play.Server.Lock)
        {
            Assert.True(Play.User.Tuto >= 111);
            Assert.True(Play.User.TutoRw);
            Assert.Equal(1000 + 3000, Play.User.Gd);
        }
    }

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

    // The run starts with the player in no ranking list yet
    [Fact]
    public void RunStartsBeforeTheAllRankingIsLoaded()
    {
        Returning(1000);
        Data_NetWork.Instance.ALLFriendsinfo.Clear();
        Play.Do("send 11_menu_bottom Set_Start", "wait 0.5", "click 30_world_map/stage_info_0/m_stage_btn", "wait 0.5",
            "send 55_game_gateway Set_GameStart", "wait 3");
        Assert.Equal("Game_Main", Application.loadedLevelName);
    }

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

    // The course's decorations scroll left with the road, keeping their height and depth
    [Fact]
    public void DecorationsScrollLeftWithTheRoad()
    {
        Returning(1000, x => { for (int g = 0; g < 3; g++) x.Stages[g] = new GameServer.Stage { Pt = 6000, Rw = true, St = 3 }; });
        StartStage(3);
        var decos = System.Array.FindAll(Object.FindObjectsOfType(typeof(game_deco)), c => ((game_deco)c).State == OBJ_STATE.ACTIVE);
        Assert.NotEmpty(decos);
        var before = System.Array.ConvertAll(decos, c => ((Component)c).transform.localPosition);
        Play.Do("wait 0.3");
        for (int i = 0; i < decos.Length; i++)
        {
            if (((game_deco)decos[i]).State != OBJ_STATE.ACTIVE)
                continue;
            Vector3 now = ((Component)decos[i]).transform.localPosition;
            Assert.True(now.x < before[i].x, now.x + " after " + before[i].x);
            Assert.Equal(before[i].y, now.y);
            Assert.Equal(before[i].z, now.z);
        }
    }

    // A cleared stage played again for fewer stars keeps its best stars in the save
    [Fact]
    public void ReplayForFewerStarsKeepsTheStagesBestStars()
    {
        Returning(1000, u => u.Stages[0] = new GameServer.Stage { Pt = 4000, Rw = true, St = 3 });
        StartStage();
        WaitFor(GAME_STATE.GAME_REVIVAL);
        Play.Do("send 02_game_revival Set_Exit", "wait 8");
        Assert.Equal(0, Data_NetWork.Instance.gameenddata.ST);
        Assert.Equal(3, SaveLoad.instance.Get_Data().stage_data[0].star);
    }

    // A new best whose ranking request fails (the network gone after the finish) still ends in the result
    [Fact]
    public void NewBestShowsTheResultWhenTheRankingRequestFails()
    {
        Returning(1000);
        StartStage();
        WaitFor(GAME_STATE.GAME_REVIVAL);
        string map = System.Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
        Play.Do("send 02_game_revival Set_Exit");
        for (int i = 0; i < 300 && Network_Mgmt.Instance.net_state != NetState.PLAY_FINISH; i++)
            Play.Do("wait 0.03");
        System.Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "play.server.example=127.0.0.1:1");
        try
        {
            string result = Play.Do("wait 8", "show 53_game_result_new");
            Assert.Equal(Message_State.NET_NOTCONNECT, Rig.Showing(menu_popup.instance));
            Assert.Contains("m_gameScore \"" + string.Format("{0:###,###,###,##0}", BaseGame.score_total) + "\"", result);
            // the popup's retry, answered once the network is back, doesn't run the result again
            System.Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
            menu_result_new screen = (menu_result_new)Object.FindObjectOfType(typeof(menu_result_new));
            Assert.Equal(RESLUTNEW_STATE.INIT, screen.m_state);
            Play.Do("click 60_menu_popup/popup_obj_0/10_popup_ok_btn", "wait 1");
            Assert.Equal(RESLUTNEW_STATE.INIT, screen.m_state);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
        }
    }

    // The result's retry button, through the retry shop, starts the next run on the server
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

    [Fact]
    public void StagePlayedWellIsClearedWithThreeStarsAndOpensTheNextStage()
    {
        var u = Returning(1000);
        StartStage();
        PlayBySight();
        Assert.Equal(GAME_STATE.GAME_CLEAR, BaseGame.game_state);
        Assert.Equal(3, BaseGame.gameui.m_current_star);
        Assert.True(Game_Mgmt.instance.Check_MissionResult());

        Play.Do("wait 10", "click 53_game_result_new/01_result_btn_main", "wait 3", "send 11_menu_bottom Set_Start", "wait 0.5");
        Assert.Equal(3, Lock(() => u.Stages[0].St));
        Play.Do("click 30_world_map/stage_info_1/m_stage_btn", "wait 0.5");
        Assert.Contains("m_label_stage \"2\"", Play.Do("show 55_game_gateway"));
    }

    // From stage 4 the board is the level chunks', here in a week whose stage 4 asks for NPC; a good run on its HP alone
    // meets both missions and the first star
    [Fact]
    public void LevelChunkStagePlayedWellOpensTheNextStage()
    {
        // the stand-in's weeks run from a Monday (day 4); stage 4 pairs NPC with points in those whose number % 3 is 1
        var clock = Play.Server.Clock;
        long weeks = (4 - (MainMenuTests.Today - 4) / 7 % 3) % 3;
        Play.Server.Clock = () => clock().AddDays(7 * weeks);
        try
        {
            var u = Returning(5000, x => { for (int g = 0; g < 3; g++) x.Stages[g] = new GameServer.Stage { Pt = 6000, Rw = true, St = 3 }; });
            StartStage(3);
            Assert.True(Game_Mgmt.instance.Check_Set_Mission(MISSION_TYPE.S_NPC));
            PlayBySight();
            Play.Do("send 02_game_revival Set_Exit", "wait 8");
            Assert.True(Game_Mgmt.instance.Check_MissionResult());

            Play.Do("click 53_game_result_new/01_result_btn_main", "wait 3", "send 11_menu_bottom Set_Start", "wait 0.5");
            Assert.True(Lock(() => u.Stages[3].St) > 0);
            Play.Do("click 30_world_map/stage_info_4/m_stage_btn", "wait 0.5");
            Assert.Contains("m_label_stage \"5\"", Play.Do("show 55_game_gateway"));
        }
        finally
        {
            Play.Server.Clock = clock;
        }
    }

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

        // leaving the app pauses the run too
        Play.Do("leave", "back");
        Assert.NotNull(GameObject.Find("01_game_pause"));
        Play.Do("send 01_game_pause Set_Mainmneu", "wait 3");
        Assert.Equal("Menu_Main", Application.loadedLevelName);
        Assert.Equal(0, Lock(() => u.Pk));
        Assert.True(Lock(() => u.Stages[0].Pt) > 0);
    }

    [Fact]
    public void EndlessRunEndsInTheEndlessResultAndTheServersBest()
    {
        var u = Returning(1000);
        // With no score yet, the own row's reward box is off.
        Assert.Contains("rank_reward_btn (disabled)", Play.Do("send 11_menu_bottom Set_Infinity", "wait 0.5", "show 71_menu_infinity"));
        Play.Do("send 71_menu_infinity Set_Start", "wait 0.5",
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

    [Fact]
    public void EndlessRankingRewardIsCollectedOnce()
    {
        var u = Returning(1000, x => x.EndlessBest = int.MaxValue);
        string button = "click 71_menu_infinity/RankGrid/1/rank_reward_btn";
        Play.Do("send 11_menu_bottom Set_Infinity", "wait 0.5", button, "wait 0.5");
        // First: 10 dragonballs and 5000 coins.
        Assert.Equal("获得如意珠10\n获得金币5000", MainMenuTests.Label("60_menu_popup/popup_obj_0/00_popup_text_sub"));
        Assert.True(Lock(() => u.EndlessRwWeek) >= 0);
        // The list opened again: the reward's button stays off.
        Assert.Contains("is disabled", Play.Do("send 71_menu_infinity Hide_Infinity", "send 11_menu_bottom Set_Infinity", "wait 0.5", button));
    }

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

    // A run that overtakes the friend ranked above; the boast to that friend, confirmed, is sent to the server
    [Fact]
    public void BoastToTheFriendBelowIsSentOnYes()
    {
        lock (Play.Server.Lock)
            Play.Server.Users["boasted"] = new GameServer.User { Id = "boasted", Nick = "对手", WeekBest = 50, Friends = { Globle.Mac } };
        try
        {
            Returning(1000, x => { x.WeekBest = 0; x.Friends.Add("boasted"); });
            StartStage();
            WaitFor(GAME_STATE.GAME_REVIVAL);
            Play.Do("send 02_game_revival Set_Exit", "wait 8", "send 09_menu_boast Init_Boast", "wait 1", "send 09_menu_boast Send_Boast");
            Assert.Equal("要向\"对手\"炫耀一下吗？", Rig.Text(menu_popup.instance));

            Play.Do("click 60_menu_popup/popup_obj_0/11_popup_yes_btn", "wait 0.5");
            Assert.Equal(NetState.PLAY_BOAST, Network_Mgmt.Instance.net_state);
            Assert.Equal(NetProcess.Success, Network_Mgmt.Instance.net_process);
            Assert.Null(GameObject.Find("09_menu_boast"));
        }
        finally
        {
            lock (Play.Server.Lock)
                Play.Server.Users.Remove("boasted");
        }
    }

    // The world map asks for a review; the reward comes on coming back from the review page
    [Fact]
    public void WorldMapAsksForAReviewAndRewardsItOnComingBack()
    {
        var u = Returning(1000);
        Play.Do("send 11_menu_bottom Set_Start", "wait 0.5");
        Assert.Equal("给我们一个好评就能获得奖励，现在去评价吗？", Rig.Text(menu_popup.instance));

        Play.Do("click 60_menu_popup/popup_obj_0/11_popup_yes_btn", "leave", "back", "wait 0.5");
        Assert.Equal("获得如意珠 5颗！", Rig.Text(menu_popup.instance));
        Assert.Equal(5 + 5, Lock(() => u.Bl));
        Assert.Equal(3, SaveLoad.instance.Get_Data().save[3]);
    }
}
