using GameServer;
using UnityEngine;
using Xunit;

// The main menu's shops and welfare: what is bought is paid on the server,
// and what is not paid is not credited.
public class MenuShopTests
{
    static User Me
    {
        get { return MainMenuTests.Tourist(); }
    }

    static void Balances(User me)
    {
        lock (Play.Server.Lock)
        {
            Assert.Equal(me.Gd, GameParms.GetCoin());
            Assert.Equal(me.Bl, GameParms.Get_Dragonball());
            Assert.Equal(me.Gd.ToString(), MainMenuTests.Label("10_menu_top/01_top_coin_num"));
            Assert.Equal(me.Bl.ToString(), MainMenuTests.Label("10_menu_top/01_top_dragonball_num"));
        }
    }

    [Fact]
    public void CharacterIsBoughtWithDragonballsThenTrainedWithCoins()
    {
        MainMenuTests.ToMainMenu(u => { u.Chars.Remove(601); u.Chars.Remove(602); u.Bl = 115; u.Gd = 1000; });
        // 602 costs 120 dragonballs: the top-up offered instead is turned down.
        Play.Do("send 11_menu_bottom Set_Chr", "send 14_menu_chr Set_Chr_02", "send 14_menu_chr Set_Buy_Item",
            "send 60_menu_popup Set_No", "send 14_menu_chr Set_Chr_01", "send 14_menu_chr Set_Buy_Item",
            "send 60_menu_popup Set_Yes", "wait 1");
        // 601 costs 110 dragonballs, bought once; the success popup is followed by the training offer.
        Assert.Equal(1, Me.Chars[601].Lv);
        Assert.Equal(5, Me.Bl);
        Assert.Equal(1, Util_Game.Get_Chrlevel(1));
        Assert.Equal(Message_State.CHR_UP_ASK, menu_popup.instance.Get_State());

        // Training to level 2: 400 coins.
        Play.Do("send 60_menu_popup Set_Yes", "wait 3");
        Assert.Equal(2, Me.Chars[601].Lv);
        Assert.Equal(600, Me.Gd);
        Assert.Equal(2, Util_Game.Get_Chrlevel(1));
        Assert.Equal("2", MainMenuTests.Label("06_chr_info_lv_value"));
        Balances(Me);
    }

    [Fact]
    public void EquipmentUpgradeAndSkillArePaidInCoins()
    {
        MainMenuTests.ToMainMenu(u => { u.Chid = 600; u.Chars[600] = new Chr { Lv = 1 }; u.Gd = 5000; });
        Play.Do("send 11_menu_bottom Set_Chr", "send 14_menu_chr Set_Chr_00", "send 14_menu_chr Set_Item_00",
            "send 14_menu_chr Set_Buy_Item", "send 60_menu_popup Set_Yes", "wait 1", "send 60_menu_popup Set_No",
            "send 14_menu_chr Set_Skill_01", "send 14_menu_chr Set_Buy_Item", "send 60_menu_popup Set_Yes", "wait 1");
        // Equipment 500: 800 coins for the first level; skill 401: 600 coins.
        Assert.Equal(1, Me.Chars[600].Eq[0]);
        Assert.Equal(1, Me.Chars[600].SklCnt[1]);
        Assert.Equal(3600, Me.Gd);
        Assert.Equal(1, Util_Game.Get_ChrItemlevel(0, 0));
        Assert.Equal(1, Util_Game.Get_ChrSkillCount(0, 1));
        Balances(Me);
    }

    [Fact]
    public void LockedPetIsBoughtWithDragonballsThenUpgradedWithCoins()
    {
        MainMenuTests.ToMainMenu(u => { u.Pets.Remove(701); u.Bl = 50; u.Gd = 5000; });
        Play.Do("send 11_menu_bottom Set_Pet", "send 21_shop_pet Set_BuyPet_01", "send 21_shop_pet Set_BuyPet",
            "send 60_menu_popup Set_Yes", "wait 1");
        // Unlocking 701 at once: 20 dragonballs; then the upgrade offer: 2000 coins.
        Assert.Equal(1, Me.Pets[701]);
        Assert.Equal(30, Me.Bl);
        Assert.Equal(Message_State.PET_UP_ASK, menu_popup.instance.Get_State());
        Play.Do("send 60_menu_popup Set_Yes", "wait 3");
        Assert.Equal(2, Me.Pets[701]);
        Assert.Equal(3000, Me.Gd);
        Assert.Equal(2, Util_Game.Get_PetLevel(1));
        Balances(Me);
    }

    [Fact]
    public void CoinsAreBoughtWithDragonballs()
    {
        MainMenuTests.ToMainMenu(u => { u.Bl = 20; u.Gd = 100; });
        Play.Do("send 10_menu_top Shop_Coin", "send 24_shop_coin Set_CoinBuy_00", "send 60_menu_popup Set_Yes", "wait 1");
        // 2000 coins for 8 dragonballs.
        Assert.Equal(12, Me.Bl);
        Assert.Equal(2100, Me.Gd);
        Balances(Me);
    }

    [Fact]
    public void EnergyIsBoughtWithDragonballs()
    {
        MainMenuTests.ToMainMenu(u => { u.Bl = 20; u.Pn = 5; });
        Play.Do("send 10_menu_top Shop_Joomuck", "send 23_shop_joomuck Set_joomuckBuy_00", "send 60_menu_popup Set_Yes", "wait 1");
        // 5 energy for 6 dragonballs, shown as +5 over the full five.
        Assert.Equal(14, Me.Bl);
        Assert.Equal(10, Me.Pn);
        Assert.Equal(10, Util_Game.Get_Joomuck());
        Assert.Equal("+5", MainMenuTests.Label("10_menu_top/m_joomuck_plus"));
        Balances(Me);
    }

    [Fact]
    public void DragonballTopUpIsNotPaidSoNothingIsCredited()
    {
        MainMenuTests.ToMainMenu(u => u.Bl = 3);
        // The top bar's top-up: a tourist is asked to sign in with QQ first.
        Play.Do("send 10_menu_top Shop_DragonBall");
        Assert.Contains("方可购买道具", MainMenuTests.Label("UIMessage/Message/text"));
        // The top-up offered when dragonballs run short goes to the Android pay, which isn't paid.
        Play.Do("click UIMessage/Message/ok", "send 10_menu_top Shop_Coin", "send 24_shop_coin Set_CoinBuy_00", "wait 0.5");
        Assert.Equal(Message_State.GOTO_DRAGONBALL, menu_popup.instance.Get_State());
        Play.Do("send 60_menu_popup Set_Yes", "wait 2");
        Assert.Equal(3, Me.Bl);
        Balances(Me);
    }

    [Fact]
    public void APaidAnswerFromTheAndroidPayIsCreditedInTheMenu()
    {
        MainMenuTests.ToMainMenu(u => u.Bl = 3);
        Play.Server.SetPaid(Me.Id, 60);
        Play.Do("send QQMainPanel AndroidCallUnity_Pay {\"PayType\":\"Mobile\",\"AppID\":\"1\",\"OrderID\":\"7\",\"TradeID\":\"7\",\"OrderType\":\"1\"}",
            "wait 1");
        Assert.Equal(63, Me.Bl);
        Balances(Me);
    }

    [Fact]
    public void MonthCardIsCreditedOnlyWhenPaid()
    {
        MainMenuTests.ToMainMenu(u => { u.CardDays = 0; u.Bl = 5; });
        Play.Do("send 11_menu_bottom Set_Welfare", "send 70_menu_Welfare Buy_Mouthcard", "wait 2");
        // The game sent its own "paid" notice; no payment was made, so the server refuses it with
        // no card days and no dragonballs, and the game tells of no success.
        Assert.Equal(Message_State.INIT, Rig.Showing(menu_popup.instance));
        Assert.Equal(0, Me.CardDays);
        Assert.Equal(5, Me.Bl);
        Assert.Equal(0, Data_NetWork.Instance.Monthcard.COUNT);
        Balances(Me);

        // Paid: the card's days are credited and shown on the missions panel's activity tab.
        Play.Server.SetPaid(Me.Id, 0);
        Play.Do("send 70_menu_Welfare Buy_Mouthcard", "wait 2", "click 17_menu_wmission/Tabs/Activity");
        Assert.Equal("支付成功！", Rig.Text(menu_popup.instance));
        Assert.Equal(30, Me.CardDays);
        Assert.Equal("30", MainMenuTests.Label("17_menu_wmission/Content 3/UIGrid/monthcard/m_label_progress"));
    }

    [Fact]
    public void WeeklyRankRewardIsCollected()
    {
        MainMenuTests.ToMainMenu(u => { u.LastWeekRank = 2; u.RankRwGot = false; u.Bl = 5; });
        // The rank tab shows last week's rank.
        Play.Do("send 11_menu_bottom Set_Welfare", "wait 0.2", "click 70_menu_Welfare/Tabs/RankAward");
        Assert.Equal("2", MainMenuTests.Label("70_menu_Welfare/rank"));
        Play.Do("click 70_menu_Welfare/ReceiveRank_btn", "wait 1");
        // Second to fourth of last week: 5 dragonballs.
        Assert.True(Me.RankRwGot);
        Assert.Equal(10, Me.Bl);
        Assert.Equal("领取成功！", MainMenuTests.Label("60_menu_popup/popup_obj_0/00_popup_text_sub"));
        Balances(Me);
        // The tab opened again: the reward shows as received.
        Assert.Contains("is disabled", Play.Do("send 70_menu_Welfare Hide_Welfare", "send 11_menu_bottom Set_Welfare", "wait 0.2",
            "click 70_menu_Welfare/Tabs/RankAward", "click 70_menu_Welfare/ReceiveRank_btn"));
    }
}
