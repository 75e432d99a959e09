using UnityEngine;
using Xunit;

// Prices against balances before a purchase is offered, and the dragonball top-ups, which the
// payment stand-ins answer "not paid".
public class ShopTests
{
    static void Price(PAY_TYPE pay, int price, SHOP_ITEM item, SHOP_TYPE type)
    {
        Buy_Info buy = BaseGame.buyinfo[BaseGame.buy_select];
        buy.buy_pay = pay;
        buy.buy_price = price;
        buy.buy_item = item;
        buy.buy_item_type = type;
        buy.buy_count = 1;
    }

    [Fact]
    public void AskingToBuyWithTooLittleOpensTheTopUpOfThatCurrency()
    {
        Rig.Fresh();
        menu_popup popup = Rig.Popup();
        GameParms.SetCoin(999);
        GameParms.Set_Dragonball(29);

        Price(PAY_TYPE.DRAGONBALL, 30, SHOP_ITEM.COIN_2, SHOP_TYPE.GAME_PAY);
        popup.Check_PopupType(Message_State.PAY_BUY_ASK);
        Assert.Equal(Message_State.GOTO_DRAGONBALL, Rig.Showing(popup));

        Price(PAY_TYPE.COIN, 1000, SHOP_ITEM.CHR_2, SHOP_TYPE.CHR_BODY);
        popup.Check_PopupType(Message_State.CHR_UP_ASK);
        Assert.Equal(Message_State.GOTO_COIN, Rig.Showing(popup));

        // Exactly the price is enough; asking spends nothing.
        GameParms.Set_Dragonball(30);
        Price(PAY_TYPE.DRAGONBALL, 30, SHOP_ITEM.COIN_2, SHOP_TYPE.GAME_PAY);
        popup.Check_PopupType(Message_State.PAY_BUY_ASK);
        Assert.Equal(Message_State.PAY_BUY_ASK, Rig.Showing(popup));
        Assert.Equal(30, GameParms.Get_Dragonball());
        Assert.Equal(999, GameParms.GetCoin());
    }

    [Fact]
    public void DragonballTopUpsThatAreNotPaidCreditNothing()
    {
        Rig.Fresh();
        menu_popup popup = Rig.Popup();
        Rig.Add<QQMainPanel>("QQMainPanel");
        Rig.Add<anysdk.AnySDKInterface>("AnySDKMain");
        GameParms.Set_Dragonball(3);
        Data_NetWork.Instance.logindata = new Login_Data { SK = 5 };

        // An Android pay answer (QQ / mobile operator) that the server turns down credits nothing.
        Rig.Call(GameObject.Find("QQMainPanel").GetComponent<QQMainPanel>(), "CallBack_Pay", Rig.Reply("{\"RC\":9,\"ball\":500}"));
        Assert.Equal(3, GameParms.Get_Dragonball());

        // AnySDK: a product button of the pay panel.
        GameObject panel = Rig.Obj("ShopPayPanel", null, false);
        ShopPayPanel shop = panel.AddComponent<ShopPayPanel>();
        GameObject[] buttons = new GameObject[6];
        for (int i = 0; i < 6; i++)
            buttons[i] = Rig.Obj("btn", Rig.Obj((11 + i) + "_shop_dragonball", panel));
        shop.pay_01 = buttons[0]; shop.pay_02 = buttons[1]; shop.pay_03 = buttons[2];
        shop.pay_04 = buttons[3]; shop.pay_05 = buttons[4]; shop.pay_06 = buttons[5];
        panel.SetActive(true);
        Engine.RunFrames(1);
        buttons[5].SendMessage("OnClick");
        Engine.RunFrames(3);
        Assert.Equal(3, GameParms.Get_Dragonball());
        // The "支付成功！" message only comes with a paid answer.
        Assert.Equal(Message_State.INIT, Rig.Showing(popup));
    }
}
