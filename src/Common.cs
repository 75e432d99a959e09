/*
 * Static helpers that hash strings to lowercase hex MD5, join friend ids into a comma-separated
 * list, and convert between DateTime and milliseconds counted from 1970-01-01 09:00. The two time
 * conversions undo each other.
 */
using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;

public class Common
{
    /// <summary>
    /// The epoch is set at 09:00, so stamps count from 1970-01-01 09:00 wall-clock time, which
    /// matches the nine-hour shift in convertServerTimeToLocalTime.
    /// </summary>
    static private DateTime javaTimeStart = DateTime.Parse("1970-01-01 09:00:00");

    /// <summary>
    /// md5编码
    /// </summary>
    public static string Get_MD5(string str)
    {
        byte[] bytes = Encoding.Default.GetBytes(str);
        try
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] textBytes = md5.ComputeHash(bytes);
            string retString = String.Empty;
            foreach (byte data in textBytes)
            {
                // Bytes below 16 would print as a single hex digit, so a leading zero is added:
                // 0x0A becomes "0a". This keeps the result at 32 characters.
                if (data < 16)
                {
                    retString = retString + "0" + data.ToString("x");
                }
                else
                {
                    retString += data.ToString("x");
                }
            }
            return retString;
        }
        catch
        {
            throw;
        }
    }

    public static long ConvertJavaTimeStamp(DateTime time)
    {
        TimeSpan ts = time - javaTimeStart;
        long javaTimeStamp = Convert.ToInt64(ts.TotalMilliseconds);
        return javaTimeStamp;
    }

    public static string Get_FrinedList(long[] _fid)
    {
        string fidstr;
        if (_fid.Length > 0)
        {
            fidstr = String.Format("{0}", _fid[0]);
            for (int i = 1; i < _fid.Length; i++)
            {
                // Each pass rebuilds the whole string. Input {5,7,9} gives "5,7,9", and an empty
                // array gives an empty string.
                fidstr = String.Format("{0},{1}", fidstr, _fid[i]);
            }
        }
        else
        {
            fidstr = String.Empty;
        }
        return fidstr;
    }

    public static DateTime convertServerTimeToLocalTime(long serverTicks)
    {
        // The input is in milliseconds, and multiplying by 10000 turns it into 100-nanosecond
        // ticks. For example, 0 gives 1970-01-01 09:00.
        TimeSpan timeToAdd = new TimeSpan(serverTicks * 10000);
        DateTime toatlTime = new DateTime(1970, 1, 1, 0, 0, 0);
        DateTime addTime = toatlTime.Add(timeToAdd);
        addTime = addTime.AddHours(9);
        DateTimeOffset jstOffset = new DateTimeOffset(addTime, new TimeSpan(9, 0, 0));
        return jstOffset.DateTime;
    }
}
