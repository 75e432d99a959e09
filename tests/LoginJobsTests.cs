using Xunit;
using UnityEngine;

// Jobs of the start and the login: from the logo to the main menu.
public class LoginJobsTests
{
    [Fact]
    public void TouristStartReachesTheMainMenuWithTheServersBalances()
    {
        Play.ToMainMenu();

        string log = Play.Screen.ToString();
        Assert.True(Application.loadedLevelName == "Menu_Main", log);
        string top = Play.Do("show 10_menu_top");
        Assert.Contains("01_top_coin_num \"" + Play.User.Gd + "\"", top);
        Assert.Contains("01_top_dragonball_num \"" + Play.User.Bl + "\"", top);
        Assert.True(Globle.is_tourist);
    }
}
