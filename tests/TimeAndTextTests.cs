using System;
using UnityEngine;
using Xunit;

// Request signatures, the server's millisecond clock, the energy timer and the texts built from
// times and server lists.
public class TimeAndTextTests
{
    [Fact]
    public void Md5IsThirtyTwoLowercaseHexDigitsWithLeadingZerosKept()
    {
        // Bytes 00, 04 and 09 of this digest need their leading zero.
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", Common.Get_MD5(""));
        Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", Common.Get_MD5("The quick brown fox jumps over the lazy dog"));
    }

    [Fact]
    public void ServerMillisecondsAndLocalTimesConvertBothWays()
    {
        // The clock starts at 1970-01-01 09:00 wall time.
        Assert.Equal(0L, Common.ConvertJavaTimeStamp(new DateTime(1970, 1, 1, 9, 0, 0)));
        Assert.Equal(86401500L, Common.ConvertJavaTimeStamp(new DateTime(1970, 1, 2, 9, 0, 1, 500)));
        long server = 1700000000123L;
        Assert.Equal(server, Common.ConvertJavaTimeStamp(Common.convertServerTimeToLocalTime(server)));
        Assert.InRange(Util.Get_NowTime() - Common.ConvertJavaTimeStamp(DateTime.Now), -1000L, 0L);
    }

    // menu_top.Update_Paddle when the refill is overdue: one energy per 300 s past, up to 5; the
    // server gives the wait in seconds (Set_BeforeTime makes it a time).
    [Fact]
    public void OverdueEnergyIsRefilledPerFiveMinutesUpToFive()
    {
        Rig.Fresh();
        GameObject go = Rig.Obj("10_menu_top", null, false);
        menu_top top = go.AddComponent<menu_top>();
        top.m_Joomuck = new UISprite[5];
        for (int i = 0; i < 5; i++)
            top.m_Joomuck[i] = Rig.Add<UISprite>("fist" + i, go);
        top.m_joomuck_plus = Rig.Add<UILabel>("01_top_joomuck_plus", go);

        // 310 s overdue: the one due now and one more 300 s later, 290 s left to the next.
        Util_Game.Set_Joomuck(2);
        Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(-310);
        top.Update_Paddle();
        Assert.Equal(4, Util_Game.Get_Joomuck());
        Assert.InRange(Data_NetWork.Instance.joomucktime - Util.Get_NowTime() / 1000, 289L, 290L);
        Assert.Equal("com_icon_fist", top.m_Joomuck[3].spriteName);
        Assert.Equal("com_icon_fist_off", top.m_Joomuck[4].spriteName);

        // Long overdue never passes 5.
        Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(-3000);
        top.Update_Paddle();
        Assert.Equal(5, Util_Game.Get_Joomuck());
        top.Update_Paddle();
        Assert.Equal("+0", top.m_joomuck_plus.text);
    }

    [Fact]
    public void TimesAndListsBecomeTheTextsShown()
    {
        // Punch wait (menu_message, menu_main), dungeon reset (menu_worldmap), run time missions.
        Assert.Equal("00:59", Util.Convert_TimeText(59));
        Assert.Equal("1:00:05", Util.Convert_TimeText(3605));
        Assert.Equal("00:00", Util.Convert_TimeText(-4));
        Assert.Equal("26:03:09", Util.Convert_HourText(26 * 3600 + 189));
        Assert.Equal("01:05.25", Util_Game.Get_MissionSub(MISSION_TYPE.S_TIME_LIMITE, 65.25f, 0));
        // The invite milestones and rewards of the login reply (INV_INFO, INV_ITINFO).
        Assert.Equal(new[] { 5, 10, 20 }, Util.Get_Split("5, 10,,20"));
        Assert.Empty(Util.Get_Split(""));
    }
}
