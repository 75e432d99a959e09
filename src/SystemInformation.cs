/*
 * Detects the machine's byte order by writing the ushort 0xFF00 into two bytes of unmanaged memory
 * and checking which byte lands first.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>  
/// 测试计算机的数据存储结构：BigEndian是大端；LittleEndian是小端。  
/// </summary>  
public class SystemInformation  
{  
    /// <summary>  
    /// 处理器是否是大端。  
    /// </summary>  
    /// <returns>true：大端；false：小端。</returns>  
    public static bool IsBigEndian()  
    {  
        ushort b = 0xFF00;  
        byte[] bytes = ToBytes(b);  
        
        // Little-endian stores the low byte first, so 0xFF00 reads as 00 FF, while big-endian
        // gives FF 00.
        if ((bytes[0] == 0x00) && (bytes[1] == 0xFF))  
        {  
            return false;  
        }  
        else if ((bytes[0] == 0xFF) && (bytes[1] == 0x00))  
        {  
            return true;  
        }  
        else  
        {  
            // Any other byte pattern throws instead of being taken as either order.
            throw new ArithmeticException("Error occurs while judge system endian.");  
        }  
    }  
    /// <summary>  
    /// 无符号短整数转字节数组。  
    /// </summary>  
    /// <param name="value">值。</param>  
    /// <returns></returns>  
    private static byte[] ToBytes(ushort value)  
    {  
        IntPtr ptr = Marshal.AllocHGlobal(2);  
        try  
        {  
            Marshal.StructureToPtr(value, ptr, false);  
            byte[] bytes = new byte[2];  
            Marshal.Copy(ptr, bytes, 0, 2);  
            return bytes;  
        }  
        catch (Exception ex)  
        {  
            string message = string.Format("Error occurs while converting {0} to byte[2] array.", value);  
            throw new Exception(message, ex);  
        }  
        finally  
        {  
            // Runs on success and on failure, so the two-byte block is released before the bytes
            // are returned or the wrapped exception propagates.
            Marshal.FreeHGlobal(ptr);  
        }  
    }  
} 
