/*
 * Holds a decoded command code and its text, as returned by NetPackage.UnPackage; both values can
 * be changed after construction.
 */
using UnityEngine;

public class PackageCmd  {
    private int cmd;    //类型
    private string str;    //数据

    public PackageCmd(int cmd, string str) {
        this.cmd = cmd;
        this.str = str;
    }

    public int Cmd {
        get {
            return cmd;
        }
        set {
            cmd = value;
        }
    }
    public string Str {
        get {
            return str;
        }
        set {
            str = value;
        }
    }
}
