/*
 * Frames a string and an integer command into a byte packet, and parses such packets back into
 * PackageCmd objects. Each packet is a 16-byte header of four big-endian 32-bit fields (length,
 * serial ID, res, cmd) followed by the UTF-8 text; UnPackage reads the same layout that
 * CombinationPackage writes.
 */
using UnityEngine;

public class NetPackage {
    public NetPackage() {
        
    }

    private static int PackageNumber = 0;    //数据包数量
    private static bool isBigEndian = SystemInformation.IsBigEndian(); //系统字节序       返回布尔值

    //组合数据包返回字节数组  对Str,Icmd进行组合。
    public static byte[] CombinationPackage(string str, int icmd) {
        byte[] serialnum = new byte[4]; //序列ID
        byte[] res = new byte[4];

        byte[] mcmd = System.BitConverter.GetBytes(icmd);    //大端CMD Dest码，,BitConverter方法用于把字节数组转成其它数据类型，或者把其它数据类型转成字节数组
        byte[] text = System.Text.Encoding.UTF8.GetBytes(str);    //加文字  把字符串编码UTF8
        byte[] length = new byte[4];

        // Counts every field after the length field itself, so "hi" with command 5 gives 4+4+4+2 =
        // 14, inside an 18-byte packet.
        length = System.BitConverter.GetBytes(serialnum.Length + res.Length + mcmd.Length + text.Length);    //总长度

        // BitConverter follows the host byte order, so on little-endian hosts the integers are
        // flipped to keep the wire order big-endian.
        if (!isBigEndian) {     //判断是否是大端字节序 Array静态方法Reverse
            System.Array.Reverse(length);
            System.Array.Reverse(serialnum);
            System.Array.Reverse(mcmd);
            System.Array.Reverse(res);
        }

        byte[] end = new byte[16 + text.Length];

        length.CopyTo(end, 0);    //length从0号位置开始放入end中
        serialnum.CopyTo(end, 4);    //serialnum从4号位置开始放入end中
        res.CopyTo(end, 8);
        mcmd.CopyTo(end, 12);
        text.CopyTo(end, 16);
        // Logs the whole packet decoded as UTF-8, header bytes included.
        Debug.Log(System.Text.Encoding.UTF8.GetString(end));
        return end;
    }

    //解包
    public static PackageCmd UnPackage(byte[] bys) {
        byte[] length = new byte[4];
        System.Buffer.BlockCopy(bys, 0, length, 0, 4);        //长度
        byte[] serialnum = new byte[4];
        System.Buffer.BlockCopy(bys, 4, serialnum, 0, 4);    //序列ID
        byte[] res = new byte[4];
        System.Buffer.BlockCopy(bys, 8, res, 0, 4);
        byte[] mdccmd = new byte[4];
        System.Buffer.BlockCopy(bys, 12, mdccmd, 0, 4);    //cmd

        if (!isBigEndian) {     //大端
            System.Array.Reverse(length);
            System.Array.Reverse(serialnum);
            System.Array.Reverse(mdccmd);
            System.Array.Reverse(res);
        }

        // The length field includes the 12 bytes of serial ID, res and cmd, so subtracting 12
        // leaves the text size.
        int textLength = System.BitConverter.ToInt32(length, 0) - 12;  //字符串大小
        // Bytes past the declared text are ignored.
        if (textLength < 0 || textLength > bys.Length - 16) {
            throw new System.ArgumentException("Package length field does not match the received data.", "bys");
        }

        byte[] text = new byte[textLength];

        System.Buffer.BlockCopy(bys, 16, text, 0, text.Length);

        return new PackageCmd(System.BitConverter.ToInt32(mdccmd, 0), System.Text.Encoding.UTF8.GetString(text));
    }
}
