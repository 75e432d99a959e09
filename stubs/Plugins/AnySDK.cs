// Stands in for the AnySDK for Unity plug-in (namespace anysdk): the device's account signs in, and nothing is paid unless a test turns AnySDKIAP.answerPaid on.
using System.Collections.Generic;
using UnityEngine;

namespace anysdk
{
    public class AnySDK
    {
        // The object holding anysdk.AnySDKInterface, which the plug-in answers.
        public const string CallbackObject = "AnySDKMain";

        public static string getChannelId()
        {
            return "000000";
        }

        public static void log(string msg)
        {
            Debug.Log(msg);
        }

        internal static void Answer(string method, string arg)
        {
            GameObject go = GameObject.Find(CallbackObject);
            if (go != null)
                go.SendMessage(method, arg);
        }
    }

    public class AnySDKUser
    {
        // Sign-in reports the device's account signed in: its id and name come from the device.
        public static void login()
        {
            AnySDK.Answer("LoginCall", "{\"id\":\"" + SystemInfo.deviceUniqueIdentifier + "\",\"name\":\"" + SystemInfo.deviceName + "\",\"avatar\":\"\"}");
        }

        public static bool isFunctionSupported(string functionName)
        {
            return false;
        }

        public static void callFunction(string functionName)
        {
        }
    }

    public class AnySDKIAP
    {
        // Off: a payment is never made. Only a test's own call may turn it on, to have the next payments reported paid.
        public static bool answerPaid = false;

        private static string orderId = "";
        private static int orders;

        public static void resetPayStatus()
        {
        }

        public static string getOrderId()
        {
            return orderId;
        }

        public static void payForProduct(Dictionary<string, string> info)
        {
            orders++;
            orderId = "order" + orders;
            if (answerPaid)
                AnySDK.Answer("PayCallSuccess", orderId);
            else
                Debug.Log("AnySDK: not paid");
        }
    }
}
