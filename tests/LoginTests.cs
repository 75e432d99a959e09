/*
 * Drives the game from boot through its login paths against the game server reached through Play,
 * then checks the scene, the shown screens and the server's records. Each test starts the engine
 * again with Play.Boot or Play.ToMainMenu, feeds script commands to Play.Do and asserts on the
 * text it returns. Shared static settings (Globle.Platform_Channel, Globle.Mac, Globle.Channel,
 * Play.Server.Version) are changed inside try blocks and put back in finally, so the next test
 * starts from the usual setup. Server dictionaries are read and written under Play.Server.Lock.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start and the login: from the logo to the main menu.
public class LoginTests
{
    [Fact]
    public void TouristStartReachesTheMainMenuWithTheServersBalances()
    {
        Play.ToMainMenu();

        // The screen dump is only the failure message, so a wrong scene reports what was on
        // screen.
        string log = Play.Screen.ToString();
        Assert.True(Application.loadedLevelName == "Menu_Main", log);
        // Each label in the show output is printed with its text in quotes, so the expected text
        // is quoted here too, and both top-bar values must equal the server's record for the
        // player.
        string top = Play.Do("show 10_menu_top");
        Assert.Contains("01_top_coin_num \"" + Play.User.Gd + "\"", top);
        Assert.Contains("01_top_dragonball_num \"" + Play.User.Bl + "\"", top);
        Assert.True(Globle.is_tourist);
    }

    // A name nobody has taken yet on the server stand-in (it lives as long as the test process).
    static string NewName(string prefix)
    {
        // Format "N" gives 32 hex digits with no hyphens. Keeping the first 8 turns "player" into
        // "player" plus 8 hex digits, so a name left over from an earlier test is not met again.
        return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
    }

    // The account scene (where the game goes after a withdrawal).
    static void AccountScene()
    {
        // The engine is booted first, and then the LoginSystem scene is loaded by name instead of
        // going through the logo.
        Play.Boot();
        Application.LoadLevel(Scene_Type.LoginSystem.ToString());
        // A tenth of a second lets the new scene start before panels are clicked.
        Play.Do("wait 0.1");
    }

    [Fact]
    public void TheVersionCheckFindsNoNewerVersionAndTheStartGoesOn()
    {
        Play.Boot();
        // Three seconds give the logo time to finish the version check before the UIMessage dialog
        // is dumped.
        string shown = Play.Do("wait 3", "show UIMessage");
        Assert.DoesNotContain("有新版本", shown);
        Assert.Contains("\"游客登录\"", shown);
    }

    [Fact]
    public void ANewerVersionIsDownloadedAndHandedToTheInstaller()
    {
        // A server version above the client's makes the logo report an update. The finally block
        // sets it back to ClientVersion so later boots see no update.
        Play.Server.Version = "1.2.0";
        try
        {
            Play.Boot();
            Assert.Contains("text \"有新版本可以更新啦！\"", Play.Do("wait 3", "show UIMessage"));
            // The download target sits under the game's writeable path, and the installer line
            // must name the same path.
            string apk = Globle.WriteablePath + "/Bird.apk";
            Assert.Contains("Android installer: " + apk, Play.Do("click UIMessage/Message/Yes", "wait 1"));
            // The file must hold what the server serves for version 1.2.0, which shows the
            // download wrote the server's package.
            Assert.StartsWith("runner-game 1.2.0", File.ReadAllText(apk));
            // Found already downloaded whole, it is handed to the installer all the same.
            Play.Do();
            ((UpdataProject)UnityEngine.Object.FindObjectOfType(typeof(UpdataProject))).Downlocal("http://play.server.example:" + Play.Server.HttpPort + GameServer.Server.PackagePath, apk);
            // One engine second lets the direct Downlocal call run before the screen is read
            // again.
            Engine.RunSeconds(1);
            Assert.Contains("Android installer: " + apk, Play.Screen.ToString());
        }
        finally
        {
            Play.Server.Version = GameServer.Server.ClientVersion;
        }
    }

    // A failed or cancelled QQ login leaves the next login answer handled
    [Fact]
    public void AFailedQQLoginLeavesTheNextOneHandled()
    {
        Play.Boot();
        // The login answer is delivered to QQMainPanel as if it came from Android, with a ret of 2
        // rather than a success.
        Play.Do("send QQMainPanel AndroidCallUnity_Login {\"ret\":2}");
        Assert.Contains("title \"游客登录\"", Play.Do("wait 3", "show UIMessage"));
    }

    // With the server out of reach the logo still offers the login, and offers it again when it fails
    [Fact]
    public void AnUnreachableServerStillLeadsToTheLoginAndOffersItAgain()
    {
        // The channel is kept so finally can restore it. PC is set for this run only.
        PlatformChannel platform = Globle.Platform_Channel;
        try
        {
            Globle.Platform_Channel = PlatformChannel.PC;
            Play.Boot();
            // Pointing play.server.example at loopback port 1 makes the game's requests to the
            // server fail from here on.
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "play.server.example=127.0.0.1:1");
            Assert.Contains("title \"游客登录\"", Play.Do("wait 3", "show UIMessage"));
            // Pressing ok tries the login, which fails, so the same login prompt must come back.
            Assert.Contains("title \"游客登录\"", Play.Do("click UIMessage/Message/ok", "wait 1", "show UIMessage"));
        }
        finally
        {
            Globle.Platform_Channel = platform;
        }
    }

    // The guest login sends the device's id: another device gets a guest of its own, this one its own again
    [Fact]
    public void EachDeviceGetsAGuestOfItsOwn()
    {
        PlatformChannel platform = Globle.Platform_Channel;
        // Both the channel and the device id are global, so both are saved and restored.
        string mac = Globle.Mac;
        try
        {
            Globle.Platform_Channel = PlatformChannel.PC;
            var ids = new System.Collections.Generic.List<string>();
            // The first and third runs use the same device, so they must get the same guest, and
            // the middle run must get a different one.
            foreach (string device in new[] { mac, "another-device", mac })
            {
                Globle.Mac = device;
                Play.Boot();
                // Three seconds reach the login prompt, ok sends the guest login, and one more
                // second waits for the answer.
                Play.Do("wait 3", "click UIMessage/Message/ok", "wait 1");
                // The id saved locally after the login is the guest id the server gave.
                ids.Add(SaveLoad.instance.Get_UserInfo().userid);
            }
            Assert.NotEqual(ids[0], ids[1]);
            Assert.Equal(ids[0], ids[2]);
        }
        finally
        {
            Globle.Platform_Channel = platform;
            Globle.Mac = mac;
        }
    }

    // Put off at the logo, the tourist login is asked with its title, and the update again by the title's login
    [Fact]
    public void APutOffUpdateIsAskedForAtTheTitle()
    {
        Play.Server.Version = "1.2.0";
        try
        {
            Play.Boot();
            // Answering No at the update question must lead on to the tourist-login prompt instead
            // of the download.
            Assert.Contains("title \"游客登录\"", Play.Do("wait 3", "click UIMessage/Message/No", "wait 1", "show UIMessage"));
            // ok logs in, and five seconds let the game reach the title scene.
            Play.Do("click UIMessage/Message/ok", "wait 5");
            Assert.Equal("Menu_Title", Application.loadedLevelName);
            // At the title, menu_popup must show the version-up message state.
            Assert.Equal(Message_State.NET_VERSIONUP, Rig.Showing(menu_popup.instance));
        }
        finally
        {
            Play.Server.Version = GameServer.Server.ClientVersion;
        }
    }

    [Fact]
    public void APlayerLogsInWithNameAndPassword()
    {
        string name = NewName("player");
        // The account is written straight into the server's table under its lock, with UserId
        // equal to the name.
        lock (Play.Server.Lock) Play.Server.Accounts[name] = new GameServer.Account { UserId = name, Password = "secret1" };
        AccountScene();

        // secret2 is a wrong password for this account, so the first attempt must be refused.
        Play.Do("click MainPanel/BtnLogin", "wait 0.1", "type LoginPanel/username " + name, "type LoginPanel/password secret2",
            "click LoginPanel/BtnLogin", "wait 0.2");
        Assert.Contains("errorMessage \"*用户名或密码不正确！\"", Play.Do("show LoginPanel"));

        // The typed username stays in its field, so only the password is typed again.
        Play.Do("type LoginPanel/password secret1", "click LoginPanel/BtnLogin", "wait 0.2");
        Assert.Equal("Menu_Splash", Application.loadedLevelName);
        Assert.Equal(name, SaveLoad.instance.Get_UserInfo().userid);
        // The nickname the game holds must come from the server's Users record, which is keyed by
        // the name because UserId was set to it.
        lock (Play.Server.Lock) Assert.Equal(Play.Server.Users[name].Nick, Globle.User_Info.nickname);
    }

    [Fact]
    public void ANewAccountIsRegisteredUnderAFreeNameWithItsNickname()
    {
        // Three fresh names: one registered beforehand, one free for the new account, and one for
        // its nickname.
        string taken = NewName("taken"), name = NewName("newbie"), nick = NewName("nick");
        lock (Play.Server.Lock) Play.Server.Accounts[taken] = new GameServer.Account { UserId = taken, Password = "secret1" };
        AccountScene();

        // Clicking the name field after typing sends the name check, and the taken name must get
        // the panel's error.
        Play.Do("click MainPanel/BtnRegist", "wait 0.1", "type RegistPanel/userName " + taken, "click RegistPanel/userName", "wait 0.2");
        Assert.Contains("errorMessage \"*该用户名已经被注册！\"", Play.Do("show RegistPanel"));

        // The sequence registers the free name with the password entered twice, then sets the
        // nickname and confirms it.
        string shown = Play.Do("type RegistPanel/userName " + name, "click RegistPanel/userName", "wait 0.2",
            "type RegistPanel/password secret1", "type RegistPanel/againPassword secret1", "click RegistPanel/btnRegist", "wait 0.2",
            "type RegistPanel/nickName " + nick, "click RegistPanel/NickName/BtnYes", "wait 0.2");
        Assert.True(Application.loadedLevelName == "Menu_Splash", shown);
        lock (Play.Server.Lock)
        {
            Assert.Equal("secret1", Play.Server.Accounts[name].Password);
            // The nickname is looked up through the account's UserId, which need not equal the
            // login name.
            Assert.Equal(nick, Play.Server.Users[Play.Server.Accounts[name].UserId].Nick);
        }
        Assert.Equal(nick, Globle.User_Info.nickname);
    }

    [Fact]
    public void TheAnySdkChannelSignsInTheDevicesAccountAndReachesTheMainMenu()
    {
        PlatformChannel platform = Globle.Platform_Channel;
        string channel = Globle.Channel;
        try
        {
            Globle.Platform_Channel = PlatformChannel.AnySDK;
            Play.ToMainMenu();
            Assert.True(Application.loadedLevelName == "Menu_Main", Play.Screen.ToString());
            // On AnySDK the player's id is the device's unique identifier, and the player is not a
            // tourist.
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, Globle.User_Info.userid);
            Assert.False(Globle.is_tourist);
            // The server's record for the player must hold the channel id the SDK reports.
            Assert.Equal(anysdk.AnySDK.getChannelId(), Play.User.Channel);
        }
        finally
        {
            Globle.Platform_Channel = platform;
            Globle.Channel = channel;
        }
    }

    [Fact]
    public void TheServerLoginSendsANewPlayerToTheTutorialAndAReturningOneToTheMenu()
    {
        // Tuto 0 must send the player to the tutorial scene, and a non-zero value like 111 must
        // send the player to the main menu.
        foreach (int tuto in new[] { 0, 111 })
        {
            Play.Boot();
            lock (Play.Server.Lock)
            {
                GameServer.User user;
                // The tourist's record is keyed by Globle.Mac and is created if the server has
                // none yet.
                if (!Play.Server.Users.TryGetValue(Globle.Mac, out user))
                    Play.Server.Users[Globle.Mac] = user = new GameServer.User { Id = Globle.Mac };
                user.Tuto = tuto;
            }
            Play.Do("wait 3", "click UIMessage/Message/ok", "wait 5");
            Assert.Equal(tuto == 0 ? "Game_Tutorial" : "Menu_Main", Application.loadedLevelName);
        }
    }

    // The tutorial progress can't be had: the connection popup, whose OK goes on from the title
    [Fact]
    public void AFailedTutorialProgressRequestAsksToRetry()
    {
        Play.Boot();
        // The current host map is kept so the connection can be restored before the retry.
        string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
        Play.Do("wait 3", "click UIMessage/Message/ok");
        // The loop waits frame by frame for the text it looks for, but stops after 300 frames so
        // it can't run forever.
        for (int i = 0; i < 300 && !Play.Screen.ToString().Contains("月卡"); i++)
            Engine.Frame();
        // Breaking the host mapping at this point makes the tutorial progress request fail.
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "play.server.example=127.0.0.1:1");
        Play.Do("wait 0.5");
        Assert.Equal(Message_State.NET_NOTCONNECT, Rig.Showing(menu_popup.instance));
        // The mapping is restored before OK is pressed, so the retry can reach the server.
        Environment.SetEnvironmentVariable("UNITY_HOST_MAP", map);
        Play.Do("click 60_menu_popup/popup_obj_0/10_popup_ok_btn", "wait 3");
        Assert.NotEqual("Menu_Title", Application.loadedLevelName);
    }
}
