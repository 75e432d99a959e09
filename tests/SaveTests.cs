/*
 * Checks that a new install boots as a guest with default options, then sets an account, an
 * option, a stage star, a week number and a week reply in one session, quits, reloads, and checks
 * that all of them survive. The week reply is passed to the network manager's callback only after
 * the WEEK_GETWEEK process has been marked started.
 */
using UnityEngine;
using Xunit;

// The local saves: what a new install reads and what survives leaving the game.
public class SaveTests
{
    const string Week = "{\"RC\":0,\"MS\":[{\"GN\":3,\"MID\":107,\"VL\":20,\"RWID\":200,\"RWVL\":50,"
        + "\"MID2\":100,\"VL2\":10,\"RWID2\":100,\"RWVL2\":1,\"PUNCH\":2}],"
        + "\"AC\":[{\"AIDX\":1,\"TID\":207,\"AID\":11,\"VL\":500,\"RWID\":200,\"RWVL\":300}]}";

    [Fact]
    public void SavedAccountWeekAndRecordsComeBackAfterRestart()
    {
        Rig.Fresh();
        // A new install: no account yet, so the boot logs in as a new guest.
        Assert.Equal("NULL", SaveLoad.instance.Get_UserInfo().userid);
        Assert.True(SaveLoad.instance.Get_Data().option[0]);

        SaveLoad.instance.setUser_Info(new UserInfo { userid = "u42", username = "bird", password = "pw" });
        SaveLoad.instance.Get_Data().option[0] = false;
        SaveLoad.instance.Get_Data().stage_data[3].star = 2;
        Data_NetWork.Instance.logindata = new Login_Data { WK = 7 };
        Network_Mgmt net = Network_Mgmt.Instance;
        net.Set_NetProcess(NetState.WEEK_GETWEEK, NetProcess.Start);
        // The reply has one MS entry for stage 3 (GN) and one AC entry at AIDX 1.
        Rig.Call(net, "CALLBACK_WEEKGETWEEK", Rig.Reply(Week));
        Assert.Equal(NetProcess.Success, net.net_process);
        Util.Set_ApplicationQuit();
        Assert.True(Engine.QuitRequested);

        Rig.Reload();
        UserData data = SaveLoad.instance.Get_Data();
        Assert.Equal("u42", data.userinfo.userid);
        Assert.Equal("bird", data.userinfo.username);
        Assert.Equal("pw", data.userinfo.password);
        Assert.False(data.option[0]);
        Assert.Equal(2, data.stage_data[3].star);
        Assert.Equal(7, data.weekData);
        // These are the MS entry's fields in order, MID through RWVL2; its PUNCH of 2 is checked
        // in the other save instead.
        Assert.Equal(new[] { 107, 20, 200, 50, 100, 10, 100, 1 }, data.stage_data[3].data);
        // The AC row comes back in a different order: AID, TID, VL, RWID, RWVL.
        Assert.Equal(new[] { 11, 207, 500, 200, 300 }, SaveLoad.instance.Get_WeekInfo(1).data);
        Assert.Equal(2, SaveLoad_Other.instance.Get_Stagepunch()[3]);
        Assert.Equal(1, SaveLoad_Other.instance.Get_Data().save[(int)SAVEOTHER_STATE.SAVE_DATA]);
    }
}
