// Stands in for the game's Android side (com.unity3d.player.UnityPlayer.currentActivity, reached through AndroidJavaClass): no QQ account is signed in and nothing is paid.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }

    public class UnityPlayerActivity
    {
        // The object holding QQMainPanel, which the Android side answers (UnitySendMessage).
        public const string CallbackObject = "QQMainPanel";

        // QQ sign-in with no QQ account: the answer "ret 1" lets the game go on as a tourist.
        public void UnityCallAndroid_Login(string arg)
        {
            UnitySendMessage(CallbackObject, "AndroidCallUnity_Login", "{\"ret\":1}");
        }

        public void UnityCallAndroid_Logout(string arg)
        {
        }

        // Not paid: no payment answer is sent.
        public void UnityCallAndroid_Pay(string arg)
        {
            Debug.Log("Android pay: not paid");
        }

        // No QQ account, so no friends to send.
        public void UnityCallAndroid_Friends(string arg)
        {
        }

        public UnityPlayerActivity getPackageManager()
        {
            return this;
        }

        public object getLaunchIntentForPackage(string packageName)
        {
            return null;
        }

        public void startActivity(object intent)
        {
        }

        private static void UnitySendMessage(string objectName, string method, string arg)
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null)
                go.SendMessage(method, arg);
        }
    }
}

namespace updata.com.updataproject
{
    // The APK installer: it is handed the downloaded package, and nothing is installed here.
    public class AutoInstall
    {
        private static string url;

        public static void setUrl(string url)
        {
            AutoInstall.url = url;
        }

        public static void install(object activity)
        {
            Debug.Log("Android installer: " + url + " (not installed)");
        }
    }
}
