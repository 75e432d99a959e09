/*
 * Configures ShareSDK and posts a fixed promotional message to WeChat Timeline or QZone. Start
 * opens the SDK and registers the settings for each platform, and this must happen before either
 * Share method is called. Each Share method builds the same content table, adds the cached
 * screenshot only when that file exists, and passes ShareResultHandler as the callback. The other
 * handlers log success, the failure code and message, or a cancellation in the same way.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System.IO;
using System;
public class Share : MonoBehaviour
{

    void Awake()
    {

    }

    //// Use this for initialization   
    void Start()
    {
        // Names the GameObject that the SDK sends its results back to.
        ShareSDK.setCallbackObjectName("ShareSDK");
        ShareSDK.open("api20");

        Hashtable wxConf = new Hashtable();
        wxConf.Add("app_key", "YOUR_WECHAT_APP_KEY");
        wxConf.Add("app_secret", "YOUR_WECHAT_APP_SECRET");
        wxConf.Add("redirect_uri", "http://www.sharesdk.cn");
        // Each platform gets its own Hashtable of settings, registered under its PlatformType
        // before any share to it.
        ShareSDK.setPlatformConfig(PlatformType.WeChatTimeline, wxConf);

        Hashtable qzoneConf = new Hashtable();
        qzoneConf.Add("app_id", "YOUR_QZONE_APP_ID");
        qzoneConf.Add("app_key", "YOUR_QZONE_APP_KEY");
        ShareSDK.setPlatformConfig(PlatformType.QZone, qzoneConf);
    }

    public void ShareWeChat()
    {
        // Both share methods build this path the same way, so they find the same cached
        // screenshot. string.GetHashCode can differ between runtimes, so the code that saves the
        // screenshot must build the name the same way in the same process.
        string local_path = Globle.WriteablePath + "/CutImageCache_" + "screenshot".GetHashCode() + ".png";
        Hashtable content = new Hashtable();
        content["content"] = "《功夫小鸟》集众家跑酷游戏之精华，更创新性的融入了技能系统与前后路线系统，大大增加了游戏的趣味性与玩家的操作性，使你一旦玩上就爱不释手。";  //这里填写要分享的信息
        if (File.Exists(local_path))
        {
            // Without the file, the share goes out with no image key at all.
            content["image"] = local_path;
        }
        content["title"] = "功夫小鸟";
        content["description"] = "《功夫小鸟》集众家跑酷游戏之精华，更创新性的融入了技能系统与前后路线系统，大大增加了游戏的趣味性与玩家的操作性，使你一旦玩上就爱不释手。";
        content["url"] = "http://fusion.qq.com/cgi-bin/qzapps/unified_jump?appid=YOUR_QQ_APP_ID&from=mqq&actionFlag=0&params=pname%3Dcom.tencent.tmgp.kfb%26versioncode%3D1%26channelid%3D%26actionflag%3D0";
        // type is passed as the string "2", not as a number.
        content["type"] = Convert.ToString(2);
        content["siteUrl"] = "http://sharesdk.cn";
        content["site"] = "功夫小鸟";
        content["musicUrl"] = "http://mp3.mwap8.com/destdir/Music/2009/20090601/ZuiXuanMinZuFeng20090601119.mp3";

        // Share results arrive later, in ShareResultHandler.
        ShareResultEvent callback = new ShareResultEvent(ShareResultHandler);
        ShareSDK.shareContent(PlatformType.WeChatTimeline, content, callback);
    }

    public void ShareQZone()
    {
        // This builds the same table as ShareWeChat and only the platform differs, so any change
        // to the content must be made in both methods.
        string local_path = Globle.WriteablePath + "/CutImageCache_" + "screenshot".GetHashCode() + ".png";
        Hashtable content = new Hashtable();
        content["content"] = "《功夫小鸟》集众家跑酷游戏之精华，更创新性的融入了技能系统与前后路线系统，大大增加了游戏的趣味性与玩家的操作性，使你一旦玩上就爱不释手。";  //这里填写要分享的信息
        if (File.Exists(local_path))
        {
            content["image"] = local_path;
        }
        content["title"] = "功夫小鸟";
        content["description"] = "《功夫小鸟》集众家跑酷游戏之精华，更创新性的融入了技能系统与前后路线系统，大大增加了游戏的趣味性与玩家的操作性，使你一旦玩上就爱不释手。";
        content["url"] = "http://fusion.qq.com/cgi-bin/qzapps/unified_jump?appid=YOUR_QQ_APP_ID&from=mqq&actionFlag=0&params=pname%3Dcom.tencent.tmgp.kfb%26versioncode%3D1%26channelid%3D%26actionflag%3D0";
        content["type"] = Convert.ToString(2);
        content["siteUrl"] = "http://sharesdk.cn";
        content["site"] = "功夫小鸟";
        content["musicUrl"] = "http://mp3.mwap8.com/destdir/Music/2009/20090601/ZuiXuanMinZuFeng20090601119.mp3";

        ShareResultEvent callback = new ShareResultEvent(ShareResultHandler);
        ShareSDK.shareContent(PlatformType.QZone, content, callback);
    }

    /// <summary>
    /// On Fail, the error table is read for error_code and error_msg. A state other than the three
    /// checked prints nothing.
    /// </summary>
    void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("success !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    void GetUserInfoResultHandler(ResponseState state, PlatformType type, Hashtable user, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("get user result :");
            // MiniJSON turns the user table into text for the log only.
            print(MiniJSON.jsonEncode(user));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// The end flag is not read, so each callback is logged on its own.
    /// </summary>
    void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        if (state == ResponseState.Success)
        {
            print("share result :");
            // The shareInfo table is logged as JSON only on success; on failure only the error
            // fields are printed.
            print(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    void GetFriendsResultHandler(ResponseState state, PlatformType type, ArrayList friends, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("share result :");
            // The friends list is serialized whole for the log.
            print(MiniJSON.jsonEncode(friends));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    void GetTokenResultHandler(ResponseState state, PlatformType type, Hashtable credential, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("share result :");
            // The credential table is logged as JSON and nothing else keeps it.
            print(MiniJSON.jsonEncode(credential));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
}
