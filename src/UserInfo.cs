/*
 * Holds one user's account fields; string defaults are placeholders or empty, while username and
 * password start null.
 */
using System.Security.Cryptography;
using UnityEngine;

public class UserInfo
{
    public bool message_blocked = false;
    public string userid = "NULL";
    public string username { get; set; }
    public string password { get; set; }
    public string nickname = "游客";
    public string picurl = string.Empty;
    public string hashed_talk_user_id = "NULL";
    public string accessToken = string.Empty;
}
