// Stands in for the ShareSDK for Unity plug-in (cn.sharesdk.unity3d): there is no sharing service, so every share reports a failure.
using System.Collections;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        QZone = 6,
        WeChatTimeline = 23
    }

    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3
    }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public class ShareSDK : MonoBehaviour
    {
        public static void setCallbackObjectName(string objectName)
        {
        }

        public static void open(string appKey)
        {
        }

        public static void setPlatformConfig(PlatformType type, Hashtable configInfo)
        {
        }

        // What would be shared is logged: the title and the image file.
        public static void shareContent(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
        {
            Debug.Log("ShareSDK " + type + ": " + content["title"] + " " + content["image"]);
            Hashtable error = new Hashtable();
            error["error_code"] = -1;
            error["error_msg"] = "no sharing service";
            if (resultHandler != null)
                resultHandler(ResponseState.Fail, type, null, error, true);
        }
    }

    public class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return JsonSerializer.Serialize(json, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }
    }
}
