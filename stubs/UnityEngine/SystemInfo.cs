// Stands in for Unity's UnityEngine.SystemInfo.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        static string id;

        // A stable hex id for this machine, user and save folder (Unity gives a per-device hash; each save folder is a device).
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id == null)
                {
                    byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName + "/" + Application.persistentDataPath));
                    id = Convert.ToHexString(h).ToLowerInvariant();
                }
                return id;
            }
        }

        public static string deviceName { get { return Environment.MachineName; } }
    }
}
