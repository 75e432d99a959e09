/*
 * Bridges the Android QQ layer and the game server. The static Call methods invoke named methods
 * on the current Android activity, and the activity answers through the AndroidCallUnity_ methods,
 * each of which parses a JSON string. A login reply fills Globle.User_Info and loads the splash
 * scene. A pay reply is forwarded to the server as a form post, and the dragonball total the
 * server returns is stored. A friends reply posts the friends' openids to the server.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using SimpleJSON;

public class QQMainPanel : MonoBehaviour
{
    /// <summary>
    /// Static gate shared by all instances, so only one login callback is handled at a time; it is
    /// reopened only when ret is neither 0 nor 1.
    /// </summary>
    public static bool StartLogin = true;

    public static void CallAndroid(string methodName,string parms)
    {
        // This works only where the Android Java bridge exists, and the using blocks dispose both
        // Java handles after the single call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(methodName, parms);
            }
        }
    }

    public static void CallAndroidLogin()
    {
        CallAndroid("UnityCallAndroid_Login", "LoginQQ");
    }

    public static void CallAndroidLogout()
    {
        CallAndroid("UnityCallAndroid_Logout", "LoginQQ");
    }

    public static  void CallAndroidPay() {
        CallAndroid("UnityCallAndroid_Pay", "true");
    }

    public void AndroidCallUnity_Pay(string str) {
        StartCoroutine(Net_Pay(str, CallBack_Pay));
    }

    IEnumerator Net_Pay(string str, NMRequestCallback callback) {
        JSONNode root = JSON.Parse(str);
        string url = string.Empty;
        WWWForm form = new WWWForm();
        // PayType chooses the endpoint and the fields; for any other value the url stays empty and
        // the form gets no fields.
        switch (root["PayType"].Value) {
            case "Tencent":
                url = Util_Setting.Get_ServerUrl() + "/shop/qqpay.kfb";
                form.AddField("openid", root["openid"].Value);
                form.AddField("openkey", root["openkey"].Value);
                form.AddField("pay_token", root["pay_token"].Value);
                form.AddField("appid", root["appid"].Value);
                form.AddField("ts", root["ts"].Value);
                form.AddField("pf", root["pf"].Value);
                form.AddField("pfkey", root["pfkey"].Value);
                form.AddField("zoneid", root["zoneid"].Value);
                break;
            case "Mobile":
                url = Util_Setting.Get_ServerUrl() + "/shop/cmcc.kfb";
                form.AddField("AppID", root["AppID"].Value);
                form.AddField("OrderID", root["OrderID"].Value);
                form.AddField("TradeID", root["TradeID"].Value);
                form.AddField("OrderType", root["OrderType"].Value);
                // On this branch the user id comes from Globle rather than from the JSON.
                form.AddField("ID", Globle.User_Info.userid);
                break;
        }
         WWW www = new WWW(url, form);
         // The coroutine waits for the post to finish before handing the WWW to the callback.
         yield return www;
         callback(www);
    }

    private void CallBack_Pay(WWW www) {
        print("接收报文 loading");
        string content = www.text.Trim(new char[] { '"' });
        JSONNode root = JSON.Parse(www.text);
        // Only an RC of 0 changes state, and the stored dragonball count is replaced by the
        // server's ball total, not added to it.
        int RC = root["RC"].AsInt;
        if (RC == 0){
            GameParms.Set_Dragonball(root["ball"].AsInt);
            GameParms.Refresh_Coin_Dragonball();
        }
    }

    public static void CallAndroidFriends()
    {
        QQMainPanel.CallAndroid("UnityCallAndroid_Friends", "d");
    }

    //回调获得来自于户端的好友并添加到服务器
    public void AndroidCallUnity_FriendsInfo(string str) {
        JSONNode root = JSON.Parse(str);
        string url = Util_Setting.Get_ServerUrl() + "/fr/autoaddfriend.kfb";
        string PlayerId = Util_Setting.Get_UserId();
        // The session key from the login data is sent along with the player id; FRIIDS carries the
        // openids value exactly as received.
        int SK = Data_NetWork.Instance.logindata.SK;

        WWWForm form = new WWWForm();
        form.AddField("ID", PlayerId);
        form.AddField("SK", SK.ToString());
        form.AddField("FRIIDS", root["openids"].Value);

        WWW www = new WWW(url, form);
    }

    /// <summary>
    /// 收到来自客户端的用户信息(登录后调用登录方法)
    /// </summary>
    /// <param name="str"></param>
    public void AndroidCallUnity_Login(string str)
    {
        //防止重复提交
        if (StartLogin)
        {
            StartLogin = false;
            JSONNode root = JSON.Parse(str);
            // ret 0 is a QQ account login and ret 1 is a guest login. For a guest, the device MAC
            // becomes the user id and its first six characters go into the nickname, so a Mac
            // shorter than six characters would throw.
            if (root["ret"].AsInt == 0) {
                Globle.User_Info.userid = root["openid"].Value; //用户Openid
                Globle.User_Info.nickname = root["nickname"].Value; //用户昵称
                // The small and large picture addresses are stored in one string, joined by a
                // comma with the small one first.
                Globle.User_Info.picurl = (string)root["pictureSmall"] + "," + (string)root["pictureLarge"]; //用户头像
                Globle.User_Info.accessToken = root["accessToken"];
                Application.LoadLevelAsync(Scene_Type.Menu_Splash.ToString());
            } else if (root["ret"].AsInt == 1) {
                Globle.User_Info.userid = Globle.Mac;
                Globle.User_Info.nickname = "游客" + Globle.Mac.Substring(0, 6);
                Globle.is_tourist = true;
                // For a guest, the scene loads only after the OK button on the notice is pressed.
                UIMessage.UI_Message.OpenMessage("游客登录", "QQ账号登录后，您的游戏关卡进度才可以同步到其它手机，建议您尽快登录QQ账号。", delegate(bool bo) {
                    Application.LoadLevelAsync(Scene_Type.Menu_Splash.ToString());
                });
            } else {
                // A failed or cancelled QQ login: the next login callback is handled again.
                StartLogin = true;
            }
            // SetPart runs after every callback that passes the gate, whatever ret was.
            SetPart("92");
        }
    }


    public void SetPart(string info) {
        // The coroutine is started by name, so it can also be stopped by name.
        StartCoroutine("AccSetTutorialPart", info);
    }

    public IEnumerator AccSetTutorialPart(string info)
    {
        //请求连接
        string url = Util_Setting.Get_ServerUrl() + "/acc/clientinfo.kfb";
        //长连接添加请求表单
        WWWForm form = new WWWForm();
        form.AddField("MAC", Globle.Mac);
        form.AddField("INFO", info);
        form.AddField("UID", Globle.User_Info.userid);
        // The reply is awaited but its content is never read.
        WWW www = new WWW(url, form);
        //获取服务器返回值
        yield return www;
    }
}
