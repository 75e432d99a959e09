/*
 * Each test starts from Rig.Fresh, then either feeds JSON straight to NWParser or puts
 * Network_Mgmt into a request state and hands a file-backed reply to a private callback through
 * Rig.Call. The assertions read the shared Data_NetWork.Instance fields and the popup state from
 * Rig.Showing, so every case relies on Fresh clearing what the one before left behind.
 */
using UnityEngine;
using Xunit;

// Server replies with RC ≠ 0, unreachable hosts and timeouts: what NWParser returns and which
// popup or panel Network_Mgmt.Check_ErrorState brings up.
public class NetworkErrorTests
{
    [Fact]
    public void ParserGivesNothingOnAnErrorCodeAndKeepsTheCode()
    {
        Rig.Fresh();
        NWParser parser = new NWParser();
        // RC 4 maps to RC_RESPONSE.WRONG_WEEK: the parser returns null but still records the code
        // in errorMsg.
        Assert.Null(parser.parseLoginFromJsonString("{\"RC\":4}"));
        Assert.Equal(RC_RESPONSE.WRONG_WEEK, Data_NetWork.Instance.errorMsg);
        // 77 has no named member and is kept as a cast value; the tutorial parser signals failure
        // with -1 instead of returning the TUTO field.
        Assert.Equal(-1, parser.ParserAccTutorialFromJsonString("{\"RC\":77,\"TUTO\":5}"));
        Assert.Equal((RC_RESPONSE)77, Data_NetWork.Instance.errorMsg);

        // With RC 0 the fields are read and errorMsg goes back to SUCCESS.
        Assert.Equal(5, parser.ParserAccTutorialFromJsonString("{\"RC\":0,\"TUTO\":5}"));
        Assert.Equal(RC_RESPONSE.SUCCESS, Data_NetWork.Instance.errorMsg);
        Assert.Equal(23, parser.parseLoginFromJsonString("{\"RC\":0,\"SK\":23}").SK);
    }

    [Fact]
    public void MissionListKeepsATaskWithAnEmptyOrOddReward()
    {
        Rig.Fresh();
        // An empty reward string yields no awards and "1,50,2" yields exactly one, yet both tasks
        // stay in the list.
        var list = new NWParser().ParseMissionFromJsonString("{\"RC\":0,\"taskInfoList\":[{\"id\":1,\"taskReward\":\"\"},{\"id\":2,\"taskReward\":\"1,50,2\"}]}");
        Assert.Equal(2, list.Count);
        Assert.Empty(list[0].Mission_Award);
        Assert.Single(list[1].Mission_Award);
    }

    /// <summary>
    /// Sets the singleton to the given state with NetProcess.Start, the point from which the reply
    /// callbacks and the timeout proceed.
    /// </summary>
    static Network_Mgmt Request(NetState state)
    {
        Network_Mgmt net = Network_Mgmt.Instance;
        net.Set_NetProcess(state, NetProcess.Start);
        return net;
    }

    /// <summary>
    /// Codes 5 and 8 bring up no popup; for 8 the energy shop is checked at the end instead.
    /// </summary>
    [Theory]
    [InlineData(1, Message_State.NET_ERROR)]
    [InlineData(3, Message_State.NET_SESSIONFAIL)]
    [InlineData(4, Message_State.NET_WRONGWEEK)]
    [InlineData(5, Message_State.INIT)]
    [InlineData(8, Message_State.INIT)]
    [InlineData(9, Message_State.NET_NOMONEY)]
    [InlineData(10, Message_State.NET_DELETED_MAIL)]
    [InlineData(11, Message_State.NET_BLOCKID)]
    [InlineData(12, Message_State.NET_DUNGEON_EXCEED)]
    public void EachErrorCodeBringsUpItsPopup(int rc, Message_State popupState)
    {
        Rig.Fresh();
        menu_popup popup = Rig.Popup();
        GameObject joomuckShop = Rig.Obj("23_shop_joomuck");
        joomuckShop.AddComponent<menu_joomuck>();
        // Parked at y 1000, so only a move to 0 counts as the shop being opened.
        joomuckShop.transform.localPosition = new Vector3(0, 1000, 0);
        Network_Mgmt net = Request(NetState.ACC_LOGIN);
        NetProcess seen = NetProcess.Start;
        // Starts at Start, so if the event never fires the DataError check fails.
        net.state_event += (s, p) => seen = p;

        Rig.Call(net, "CALLBACK_LOGIN", Rig.Reply("{\"RC\":" + rc + "}"));

        Assert.Equal(NetProcess.DataError, seen);
        Assert.Null(Data_NetWork.Instance.logindata);
        Assert.Equal(popupState, Rig.Showing(popup));
        // Only code 3 is also checked for its message text.
        if (rc == 3)
            Assert.Equal("您已经在另一设备登录...", Rig.Text(popup));
        // No energy to start a run: the energy shop comes in instead of a popup.
        Assert.Equal(rc == 8 ? 0f : 1000f, joomuckShop.transform.localPosition.y);
    }

    [Fact]
    public void GenericErrorIsSilentForTheFriendRankingAndInTheTutorial()
    {
        Rig.Fresh();
        menu_popup popup = Rig.Popup();
        Network_Mgmt net = Request(NetState.FriendsRank);
        // RC 1 on the friend ranking ends in DataError with no popup.
        Rig.Call(net, "CALLBACK_FRINFO", Rig.Reply("{\"RC\":1}"));
        Assert.Equal(NetProcess.DataError, net.net_process);
        Assert.Equal(Message_State.INIT, Rig.Showing(popup));

        Rig.Fresh();
        // Registering an empty scene under the tutorial's name lets the game believe it is in the
        // tutorial without loading its content.
        Engine.RegisterScene(Scene_Type.Game_Tutorial.ToString(), () => { });
        Application.LoadLevel(Scene_Type.Game_Tutorial.ToString());
        Scenes.RegisterAll();   // the start's scenes back for the tests that play the game later
        popup = Rig.Popup();
        net = Request(NetState.ACC_LOGIN);
        // In the tutorial scene the generic code again shows nothing.
        Rig.Call(net, "CALLBACK_LOGIN", Rig.Reply("{\"RC\":1}"));
        Assert.Equal(Message_State.INIT, Rig.Showing(popup));
        // Only the generic popup is held back there.
        Rig.Call(net, "CALLBACK_LOGIN", Rig.Reply("{\"RC\":4}"));
        Assert.Equal(Message_State.NET_WRONGWEEK, Rig.Showing(popup));
    }

    [Fact]
    public void NoReplyIn11SecondsAsksToRetry()
    {
        Rig.Fresh();
        menu_popup popup = Rig.Popup();
        Network_Mgmt net = Request(NetState.Mission);
        // At 10.5 seconds the request is still Start; one second more crosses 11 and turns it into
        // TimeOut with the not-connected popup.
        Engine.RunSeconds(10.5f);
        Assert.Equal(NetProcess.Start, net.net_process);
        Assert.Equal(Message_State.INIT, Rig.Showing(popup));
        Engine.RunSeconds(1f);
        Assert.Equal(NetProcess.TimeOut, net.net_process);
        Assert.Equal(Message_State.NET_NOTCONNECT, Rig.Showing(popup));
    }
}
