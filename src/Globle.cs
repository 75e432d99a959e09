/*
 * Static state shared across the whole process and across scenes. It holds the writable storage
 * path, the sales channel, user and device identity, guest tutorial and fight progress, and a
 * table of mission counters that ClearMission resets.
 */
using UnityEngine;

public class Globle
{
    /// <summary>
    /// Every platform branch returns Application.persistentDataPath, so the value is the same on
    /// all platforms. ControlCenter keeps its image cache under this path.
    /// </summary>
    static public string WriteablePath
    {
        get
        {
            string path = null;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    path = Application.persistentDataPath;
                    break;
                case RuntimePlatform.IPhonePlayer:
                    path = Application.persistentDataPath;
                    break;
                default:
                    path = Application.persistentDataPath;
                    break;
            }
            return path;
        }
    }
    public static PlatformChannel Platform_Channel = PlatformChannel.MobilePay;
    public static string Channel = "010086";
    public static UserInfo User_Info = new UserInfo();

    /// <summary>
    /// Mac。
    /// </summary>
    public static string Mac = SystemInfo.deviceUniqueIdentifier;
    /// <summary>
    /// 标识是否为游客。
    /// </summary>
    public static bool is_tourist = false;

    /// <summary>
    /// 存档版本号 (登录时写入 save[SAVE_STATE.SAVE_DATA])
    /// </summary>
    public static byte VERNo_Value = 1;

    /// <summary>
    /// 邮件标识
    /// </summary>
    public static bool Mail_Is = false;
    /// <summary>
    /// 任务类型记录数组
    /// </summary>
    public static float[] MissionCount = new float[47];

    /// <summary>
    /// 新手引导进度(游客)
    /// </summary>
    public static int TutorialRate = 0;

    /// <summary>
    /// 当前闯关ID(游客)
    /// </summary>
    public static int FightID = 0;
    /// <summary>
    /// 点击挑战按钮   单独使用
    /// </summary>
    public static bool isFightHouse = false;

    /// <summary>
    /// MissionID, MissionContent and otherUser have no initializer, so they stay null until some
    /// code assigns them.
    /// </summary>
    public static string MissionID;
    public static string MissionContent;
    public static RankFriendInfo otherUser;
    /// <summary>
    /// 清空所有任务记数标识
    /// </summary>
    public static void ClearMission()
    {
        // The loop runs over the array's own length, so all 47 counters are set back to zero.
        for (int i = 0; i < Globle.MissionCount.Length; i++)
        {
            Globle.MissionCount[i] = 0.0f;
        }
    }
}
