/*
 * Builds just enough of a run by hand (two missions, a game_ui with a score label, a fever slider
 * and a star count) and drives Game_Mgmt.instance directly, reading results back from BaseGame's
 * static fields. Run has to come first in every test because it calls Rig.Fresh and replaces the
 * static mission and count arrays that Game_Mgmt writes to.
 */
using UnityEngine;
using Xunit;

// In-run rules of Game_Mgmt: mission counting and judging, fever filling and wearing off.
public class RunRulesTests
{
    /// <summary>
    /// Only missions given a real type are put into PLAY; an S_NULL slot keeps the state init left
    /// it in. The star count goes straight onto game_ui.
    /// </summary>
    static Game_Mgmt Run(MISSION_TYPE first, int firstGoal, MISSION_TYPE second, int secondGoal, int stars)
    {
        Rig.Fresh();
        BaseGame.game_state = GAME_STATE.GAME;
        // Fifteen slots, indexed by casting MCOUNT_TYPE.
        BaseGame.game_count = new float[15];
        BaseGame.mission = new Missions[2];
        MISSION_TYPE[] types = { first, second };
        int[] goals = { firstGoal, secondGoal };
        for (int i = 0; i < 2; i++)
        {
            BaseGame.mission[i].init();
            // The index prefix makes names such as "03_mission_text_title" for mission 0 and
            // "13_mission_text_title" for mission 1.
            BaseGame.mission[i].title = Rig.Add<UILabel>(i + "3_mission_text_title");
            BaseGame.mission[i].label = Rig.Add<UILabel>(i + "4_mission_text_sub");
            BaseGame.mission[i].mark = Rig.Add<UISprite>(i + "5_mission_mark");
            BaseGame.mission[i].Set_Data(types[i], goals[i], SHOP_ITEM.NULL, 0);
            if (types[i] != MISSION_TYPE.S_NULL)
                BaseGame.mission[i].state = MISSION_STATE.PLAY;
        }
        GameObject ui = Rig.Obj("00_game_ui_panel", null, false);
        BaseGame.gameui = ui.AddComponent<game_ui>();
        BaseGame.gameui.m_label_score = Rig.Add<UILabel>("score", ui);
        // With no star sprites, only the m_current_star value set below matters.
        BaseGame.gameui.m_star = new UISprite[0];
        BaseGame.gameui.m_gauge_fever = Rig.Add<UISlider>("03_fever_gauge", ui);
        BaseGame.gameui.m_current_star = stars;
        return Game_Mgmt.instance;
    }

    [Fact]
    public void CountMissionPassesOnReachingItsGoalAndFailsOnlyAtTheEnd()
    {
        Game_Mgmt game = Run(MISSION_TYPE.S_TRAP, 3, MISSION_TYPE.S_COIN, 5, 3);
        // Goal 3: after two traps the mission stays in PLAY; the third reaches 3 and switches it
        // to SUCCESS with the check icon.
        game.Plus_Count(MCOUNT_TYPE.TRAP, 1);
        game.Plus_Count(MCOUNT_TYPE.TRAP, 1);
        Assert.Equal(MISSION_STATE.PLAY, BaseGame.mission[0].state);
        game.Plus_Count(MCOUNT_TYPE.TRAP, 1);
        Assert.Equal(MISSION_STATE.SUCCESS, BaseGame.mission[0].state);
        Assert.Equal("com_icon_check", BaseGame.mission[0].mark.spriteName);
        // Four of five coins: the coin mission stays in PLAY, so the overall result is still
        // false.
        for (int i = 0; i < 4; i++)
            game.Get_Coin(1);
        Assert.Equal(4f, BaseGame.game_count[(int)MCOUNT_TYPE.COIN]);
        Assert.Equal(MISSION_STATE.PLAY, BaseGame.mission[1].state);
        Assert.False(game.Check_MissionResult());

        // Passing true judges the run as over: the unmet coin mission turns FAIL with the cross
        // icon.
        game.Check_Mission(true);
        Assert.Equal(MISSION_STATE.FAIL, BaseGame.mission[1].state);
        Assert.Equal("com_icon_cross", BaseGame.mission[1].mark.spriteName);
        Assert.False(game.Check_MissionResult());

        // One mission alone: its success is enough.
        game = Run(MISSION_TYPE.S_COIN, 2, MISSION_TYPE.S_NULL, 0, 0);
        // Goal 2 with an empty second slot: one coin is not enough, the second one is.
        game.Get_Coin(1);
        Assert.False(game.Check_MissionResult());
        game.Get_Coin(1);
        Assert.True(game.Check_MissionResult());
    }

    [Fact]
    public void ReachingADistanceLimitDecidesEveryMissionAtOnce()
    {
        // Within the limit when the coins are in: both pass (two stars: no clear yet).
        Game_Mgmt game = Run(MISSION_TYPE.S_DISTANCE_LIMITE, 100, MISSION_TYPE.S_COIN, 2, 2);
        // 60 of the 100 limit with no coins yet leaves the limit mission in PLAY; it only succeeds
        // once the coin goal is met.
        game.Plus_Count(MCOUNT_TYPE.DISTANCE_LIMITE, 60);
        game.Update_Mission_Other(MISSION_TYPE.S_DISTANCE_LIMITE);
        Assert.Equal(MISSION_STATE.PLAY, BaseGame.mission[0].state);
        game.Get_Coin(2);
        Assert.Equal(MISSION_STATE.SUCCESS, BaseGame.mission[0].state);
        Assert.Equal(MISSION_STATE.SUCCESS, BaseGame.mission[1].state);
        Assert.True(game.Check_MissionResult());
        Assert.Equal(GAME_STATE.GAME, BaseGame.game_state);

        // The limit reached first: the limit and the unfinished coin mission both fail.
        game = Run(MISSION_TYPE.S_DISTANCE_LIMITE, 100, MISSION_TYPE.S_COIN, 2, 2);
        // One of two coins, then the distance reaches 100: the limit and the coin mission both
        // turn FAIL.
        game.Get_Coin(1);
        game.Plus_Count(MCOUNT_TYPE.DISTANCE_LIMITE, 100);
        game.Update_Mission_Other(MISSION_TYPE.S_DISTANCE_LIMITE);
        Assert.Equal(MISSION_STATE.FAIL, BaseGame.mission[0].state);
        Assert.Equal(MISSION_STATE.FAIL, BaseGame.mission[1].state);
    }

    [Fact]
    public void FeverStartsWhenTheGaugeFillsEndsAfterItsTimeAndRefillsSlowerAfterwards()
    {
        // An S_FEVER mission with goal 1, passed by the first fever.
        Game_Mgmt game = Run(MISSION_TYPE.S_FEVER, 1, MISSION_TYPE.S_NULL, 0, 0);
        BaseGame.effectfont = Rig.Add<effect_font>("GameEffect_Manager");
        // Starting a fever touches the character and its pet, so an inactive chr_script is built
        // with a CLOUD pet that carries a Renderer and a BoneAnimation.
        GameObject chr = Rig.Obj("Chr", null, false);
        BaseGame.chrscript = chr.AddComponent<chr_script>();
        GameObject petObj = Rig.Obj("pet", chr);
        petObj.AddComponent<Renderer>();
        game_pet pet = petObj.AddComponent<game_pet>();
        pet.pet_animation = petObj.AddComponent<SmoothMoves.BoneAnimation>();
        pet.Set_Pet(PET_TYPE.CLOUD);
        BaseGame.chrscript.gamepet = pet;
        BaseGame.game_type = GAME_TYPE.DUNGEON;
        // Init_FeverTime sets fever_cntMax, used below as the fever's length in seconds; requiring
        // more than 1 keeps the half-second margins meaningful.
        game.Init_FeverTime();
        game.Set_FeverTime(false, false);
        float max = BaseGame.fever_cntMax;
        Assert.True(max > 1f);

        // A trap gives a fifth of the gauge.
        for (int i = 0; i < 4; i++)
            game.Set_GameScore("ball");
        Assert.False(BaseGame.isfever);
        // Four traps at a fifth each: 4 × 0.2 = 0.8 on the slider, checked to 3 decimals, still no
        // fever.
        Assert.Equal(0.8f, BaseGame.gameui.m_gauge_fever.sliderValue, 3);
        // The fifth trap fills the gauge: fever starts, fever_cnt becomes the full max, and the
        // trap, fever and mission counts all register it.
        game.Set_GameScore("ball");
        Assert.True(BaseGame.isfever);
        Assert.Equal(max, BaseGame.fever_cnt);
        Assert.Equal(CHR_STATE.FEVER_START, BaseGame.chrscript.Chr_State);
        Assert.Equal(5f, BaseGame.game_count[(int)MCOUNT_TYPE.TRAP]);
        Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.FEVER]);
        Assert.Equal(MISSION_STATE.SUCCESS, BaseGame.mission[0].state);

        // A trap during the fever leaves fever_cnt at max.
        game.Set_GameScore("ball");
        Assert.Equal(max, BaseGame.fever_cnt);
        // fever_cnt runs down in seconds: at max − 0.5 the fever is still on, one second later it
        // has ended with FIVER_END and one fever counted.
        Engine.RunSeconds(max - 0.5f);
        Assert.True(BaseGame.isfever);
        Engine.RunSeconds(1f);
        Assert.False(BaseGame.isfever);
        Assert.Equal(CHR_STATE.FIVER_END, BaseGame.chrscript.Chr_State);
        Assert.Equal(1f, BaseGame.fever_active_cnt);

        // After one fever the gain is halved.
        game.Set_GameScore("ball");
        // Before the fever each trap was worth max/5 of fever_cnt (five of them reached max); now
        // one trap gives max/10, checked to 4 decimals.
        Assert.Equal(max / 10f, BaseGame.fever_cnt, 4);
    }
}
