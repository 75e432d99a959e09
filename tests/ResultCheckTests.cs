using UnityEngine;
using Xunit;

// menu_result_new CHECK_RESULTDATA: a run's coins and orbs are reported only when the two ways
// the run counted them agree.
public class ResultCheckTests
{
    static menu_result_new Result()
    {
        Rig.Fresh();
        BaseGame.game_type = GAME_TYPE.ENDLESS;
        BaseGame.game_count = new float[15];
        Data_NetWork.Instance.logindata = new Login_Data();
        GameObject go = Rig.Obj("53_game_result_new", null, false);
        menu_result_new result = go.AddComponent<menu_result_new>();
        result.m_missionpanel = new[] { Rig.Obj("mission", go), Rig.Obj("dungeon", go) };
        result.m_punch_cnt = Rig.Add<UILabel>("punch", go);
        result.m_dungeon_cnt = Rig.Add<UILabel>("dungeon_cnt", go);
        result.m_dungeon_sub = Rig.Add<UILabel>("dungeon_sub", go);
        result.m_btn_retrylabel = Rig.Add<UILabel>("retry", go);
        Rig.Add<UILabel>("12_result_text_stage");
        go.SetActive(true);
        // A run: 30 coins and 10 orbs picked up.
        for (int i = 0; i < 10; i++)
        {
            Game_Mgmt.instance.Get_Coin(1);
            Game_Mgmt.instance.Get_Coin(5);
            Game_Mgmt.instance.Get_Coin(10);
            Game_Mgmt.instance.Get_Orb(1);
        }
        return result;
    }

    static void Refused(menu_result_new result, menu_popup popup)
    {
        result.gameObject.SendMessage("Init_Result");
        Assert.Equal(Message_State.NET_ILLEGALDATA, Rig.Showing(popup));
        Assert.Equal(RESLUTNEW_STATE.CHECK_RESULTDATA, result.m_state);
        // Nothing was requested.
        Assert.Equal(0, Network_Mgmt.Instance.retrycount);
    }

    [Fact]
    public void EditedCoinOrOrbTotalsAreRefusedAndNothingIsSent()
    {
        menu_result_new result = Result();
        menu_popup popup = Rig.Popup();
        result.gameObject.SendMessage("Init_Result");
        Assert.NotEqual(Message_State.NET_ILLEGALDATA, Rig.Showing(popup));
        Assert.Equal(NetState.PLAY_FINISH, Network_Mgmt.Instance.net_state);

        // The coin total changed without a pickup.
        result = Result();
        popup = Rig.Popup();
        BaseGame.game_sdata[(int)SGAME_DATA.COIN] += 50;
        Refused(result, popup);

        // The orb pickup count changed.
        result = Result();
        popup = Rig.Popup();
        BaseGame.game_count[(int)MCOUNT_TYPE.ORB] += 5;
        Refused(result, popup);

        // Both counts raised, but into one half of the pair only: more than 100 apart.
        result = Result();
        popup = Rig.Popup();
        BaseGame.game_sdata[(int)SGAME_DATA.ORB_2] += 101;
        BaseGame.game_count[(int)MCOUNT_TYPE.ORB] += 101;
        Refused(result, popup);
    }
}
