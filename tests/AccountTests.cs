/*
 * Drives the options panel and the ways of leaving the game through Play.Do command strings. It
 * then checks the loaded level, the label texts, the options reloaded from file and the user kept
 * by Play.Server. Most tests open the panel through Options, and a wait after each request lets
 * the server's reply reach the menus before anything is compared.
 */
using System;
using UnityEngine;
using Xunit;

// The options panel and leaving: settings, the tutorial again, log out, withdraw, activation
// codes, quitting, and getting past a lost connection.
public class AccountTests
{
    /// <summary>
    /// The confirm button of the popup raised by the tutorial, log out, withdraw and quit steps.
    /// </summary>
    const string Yes = "click 60_menu_popup/popup_obj_0/11_popup_yes_btn";

    // The main menu with the options panel open (the bottom bar's option button).
    static void Options()
    {
        Play.ToMainMenu();
        Assert.True(Application.loadedLevelName == "Menu_Main", Play.Screen.ToString());
        Play.Do("send 11_menu_bottom Set_Option", "wait 0.5");
    }

    static string Label(int button)
    {
        // Button 2 is the push switch: the last test reads it after toggling push.
        return GameObject.Find("15_menu_option/m_button_" + button + "/Label").GetComponent<UILabel>().text;
    }

    // The options as saved on file.
    static bool[] SavedOptions()
    {
        Rig.Reload();
        return SaveLoad.instance.Get_Data().option;
    }

    [Fact]
    public void OptionsAreSwitchedOffAndPushOnlyOnceTheServerAgrees()
    {
        Options();
        bool push = Play.User.Push;

        Play.Do("send 15_menu_option Set_Sound", "send 15_menu_option Set_Effect", "send 15_menu_option Set_Quality",
            "send 15_menu_option Set_Push");
        // Push has not flipped yet because it waits for the server's answer, which the next wait
        // lets in.
        Assert.Equal(push, SaveLoad.instance.Get_Data().option[2]);
        Play.Do("wait 0.5");

        // If push was on, every label reads OFF and all four saved options are false.
        Assert.Equal(new[] { "OFF", "OFF", push ? "OFF" : "ON", "OFF" }, new[] { Label(0), Label(1), Label(2), Label(3) });
        Assert.Equal(new[] { false, false, !push, false }, SavedOptions());
        Assert.Equal(!push, Play.User.Push);

        // Signed in on another device since: the server's RC 3 brings up its own popup.
        lock (Play.Server.Lock) Play.User.Sk++;
        // The session counter no longer matches, so the server refuses and push stays as it was.
        Play.Do("send 15_menu_option Set_Push", "wait 0.5");
        Assert.Equal("您已经在另一设备登录...", Rig.Text(menu_popup.instance));
        Assert.Equal(!push, Play.User.Push);
    }

    [Fact]
    public void TheTutorialCanBePlayedAgain()
    {
        Options();
        Play.Do("send 15_menu_option Set_Tutorial", Yes, "wait 1");
        Assert.Equal("Game_Tutorial", Application.loadedLevelName);
    }

    [Fact]
    public void LoggingOutResetsTheSavesAndGoesBackToTheTitle()
    {
        Options();
        Play.Do("send 15_menu_option Set_Effect");
        // Effect is off before logging out, so the later true shows that the logout reset it.
        Assert.False(SavedOptions()[1]);

        Play.Do("send 15_menu_option Set_Logout", Yes, "wait 0.1");

        Assert.Equal("Menu_Title", Application.loadedLevelName);
        Assert.True(SavedOptions()[1]);
    }

    [Fact]
    public void WithdrawingTheAccountMakesTheServerForgetIt()
    {
        Options();
        // Read before withdrawing, since afterwards the saved user id is NULL.
        string id = Globle.User_Info.userid;

        Play.Do("send 15_menu_option Set_GameWithDraw", Yes, "wait 1");

        Assert.Equal("LoginSystem", Application.loadedLevelName);
        lock (Play.Server.Lock) Assert.False(Play.Server.Users.ContainsKey(id));
        Assert.Equal("NULL", SaveLoad.instance.Get_UserInfo().userid);
    }

    [Fact]
    public void AnActivationCodeIsRedeemedOnlyWhenTheServerKnowsIt()
    {
        Options();
        Play.Do("send 15_menu_option ShowAC");
        Assert.Contains("AC_MSG \"激活码无效\"", Play.Do("type 15_menu_option/AC_label NO-SUCH-CODE", "send 15_menu_option SetAC", "wait 0.2", "show 15_menu_option"));

        // A fresh code each run, so a code redeemed by an earlier run can't turn this into the
        // already-used case.
        string gift = "GIFT" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Play.Server.AddCode(gift, 201, 1);
        int mails = Play.User.Mails.Count;
        Assert.Contains("AC_MSG \"请到邮件收取奖励\"", Play.Do("type 15_menu_option/AC_label " + gift, "send 15_menu_option SetAC", "wait 0.2", "show 15_menu_option"));
        // once a player
        Assert.Contains("AC_MSG \"激活码已使用\"", Play.Do("send 15_menu_option SetAC", "wait 0.2", "show 15_menu_option"));
        // Two redemptions of the same code added exactly one mail.
        lock (Play.Server.Lock) Assert.Equal(mails + 1, Play.User.Mails.Count);
    }

    [Fact]
    public void TheBackKeyOnTheMainMenuOffersToLeaveAndYesQuits()
    {
        Play.ToMainMenu();
        Assert.Contains("\"确定要退出游戏吗？\"", Play.Do("key Escape", "wait 0.2", "show 60_menu_popup"));
        Assert.False(Engine.QuitRequested);
        Play.Do(Yes);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ARequestThatFoundNoServerIsRetriedFromThePopup()
    {
        Options();
        bool push = Play.User.Push;
        // The old value is put back before the retry, so the retried request goes to the usual
        // host; null removes the variable again.
        string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
        try
        {
            // Mapping play.server.example to port 1 on this machine makes the request fail to
            // connect.
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "play.server.example=127.0.0.1:1");
            Assert.Contains("\"网络连接失败，请检查网络后重试。\"", Play.Do("send 15_menu_option Set_Push", "wait 0.2", "show 60_menu_popup"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
        }
        // The failed request changed nothing; the OK click then resends it and push flips.
        Assert.Equal(push, Play.User.Push);

        Play.Do("click 60_menu_popup/popup_obj_0/10_popup_ok_btn", "wait 0.2");
        Assert.Equal(!push, Play.User.Push);
        Assert.Equal(push ? "OFF" : "ON", Label(2));
    }
}
