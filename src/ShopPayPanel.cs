/*
 * Turns a click on one of six pay buttons into an AnySDK purchase. Pay_OnClick picks the product
 * data from the clicked button's parent name, stores it in the shop field and hands it to AnySDK.
 * AnySDKIAP_EventPay later reads that same field to credit dragonballs, so it credits the product
 * that was clicked last.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;

public class ShopPayPanel : MonoBehaviour
{

    #region Variable

    public GameObject pay_01;
    public GameObject pay_02;
    public GameObject pay_03;
    public GameObject pay_04;
    public GameObject pay_05;
    public GameObject pay_06;

    /// <summary>
    /// Holds the last requested product between the purchase call and the payment callback; each
    /// click replaces it.
    /// </summary>
    private Shop shop;


    #endregion

    #region Function
    void Start()
    {
        UIEventListener.Get(pay_01).onClick += Pay_OnClick;
        UIEventListener.Get(pay_02).onClick += Pay_OnClick;
        UIEventListener.Get(pay_03).onClick += Pay_OnClick;
        UIEventListener.Get(pay_04).onClick += Pay_OnClick;
        UIEventListener.Get(pay_05).onClick += Pay_OnClick;
        UIEventListener.Get(pay_06).onClick += Pay_OnClick;
    }

    //AnySDK 支付回调 从pay工程中传出到isPay
    private void AnySDKIAP_EventPay(bool isPay)
    {
        if (isPay)
        {
            // The current count is read from the top bar label rather than from Data_NetWork, and
            // int.Parse throws if the label is not a plain integer.
            int ball = int.Parse(GameObject.Find("01_top_dragonball_num").GetComponent<UILabel>().text);
            // Example: if the label shows 20 and the 30-price pack grants 33, then 53 is stored
            // and shown.
            GameParms.Set_Dragonball(ball+shop.AddNumber);
            GameParms.Get_Dragonball();  //获得如意珠
            GameObject.Find("01_top_dragonball_num").GetComponent<UILabel>().text = (ball + shop.AddNumber).ToString();
            //刷新如意珠购买界面的如意珠数量
            Util.SendMessage_UiPanel("22_shop_dragonball", "Show_Dragonball");

        }
    }

    private void Pay_OnClick(GameObject go) {
        
        shop = new Shop();
        // The clicked button's parent name picks the pack. An unknown name leaves a Shop with null
        // strings and zero values, which is still sent.
        switch (go.transform.parent.name)
        {
            //如意珠购买
            case "11_shop_dragonball":
                shop.ProductID= "101";
                shop.ProductName = "如意珠";
                shop.ProductCount = 1;
                shop.ProductPrice = 10f;
                shop.AddNumber = 10;
                shop.Ext = "com.syritra.game.kr.kungfubird_01";
                break;
            case "12_shop_dragonball":
                shop.ProductID = "102";
                shop.ProductName = "如意珠";
                shop.ProductCount = 1;
                shop.ProductPrice = 30f;
                shop.AddNumber = 33;
                shop.Ext = "com.syritra.game.kr.kungfubird_02";
                break;
            case "13_shop_dragonball":
                shop.ProductID = "103";
                shop.ProductName = "如意珠";
                shop.ProductCount = 1;
                shop.ProductPrice = 50f;
                shop.AddNumber = 60;
                shop.Ext = "com.syritra.game.kr.kungfubird_03";
                break;
            case "14_shop_dragonball":
                shop.ProductID = "104";
                shop.ProductName = "如意珠";
                shop.ProductCount = 1;
                shop.ProductPrice = 100f;
                shop.AddNumber = 130;
                shop.Ext = "com.syritra.game.kr.kungfubird_04";
                break;
            case "15_shop_dragonball":
                shop.ProductID = "105";
                shop.ProductName = "如意珠";
                shop.ProductCount = 1;
                shop.ProductPrice = 300f;
                shop.AddNumber = 420;
                shop.Ext = "com.syritra.game.kr.kungfubird_05";
                break;
            case "16_shop_dragonball":
                shop.ProductID = "106";
                shop.ProductName = "如意珠";
                shop.ProductCount = 1;
                shop.ProductPrice = 50f;
                shop.AddNumber = 750;
                shop.Ext = "com.syritra.game.kr.kungfubird_06";
                break;
            default:
                break;
        }
        // This runs after the switch in every case, including the default.
        AnySDK(shop);
    }

    #region AnySDK
    // 调用AnySDK
    private void AnySDK(Shop shop)
    {
        Dictionary<string, string> productInfo = new Dictionary<string, string>();
        productInfo["Product_Id"] = shop.ProductID;
        productInfo["Product_Name"] = shop.ProductName;
        productInfo["Product_Price"] = shop.ProductPrice.ToString();
        productInfo["Product_Count"] = shop.ProductCount.ToString();
        productInfo["Role_Id"] = Globle.User_Info.userid;
        // The role and server fields are always sent as the fixed string "1".
        productInfo["Role_Name"] = "1";
        productInfo["Role_Grade"] ="1";
        productInfo["Role_Balance"] = "1";
        productInfo["Server_Id"] = "1";
        productInfo["EXT"] = shop.Ext;
        // The AnySDKMain object is looked up by name on each purchase, so it must exist in the
        // scene.
        GameObject.Find("AnySDKMain").GetComponent<anysdk.AnySDKInterface>().payForProduct(productInfo);
    }
    #endregion
    #endregion
}
