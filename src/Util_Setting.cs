/*
 * Static app settings: market, currency and app type strings, store links, server endpoints and UI
 * scaling. Get_Maket_type always returns "google" and Get_Server always returns REAL, so every
 * switch on market or server takes those branches. Each endpoint getter picks a base address by
 * server type and appends a fixed path.
 */
using UnityEngine;


#region Util (common)

static class Util_Setting
{
    public static string HelpUrl = string.Empty;

    #region Common
    /// <summary>
    /// Reads Globle.User_Info.userid on every call, so it returns whatever that object holds at the
    /// time.
    /// </summary>
    public static string Get_UserId()
    {
        string _user = "1234567890";

        _user = Globle.User_Info.userid;

        return _user;
    }

    /// <summary>
    /// The string is chosen by market, but every branch yields the same one.
    /// </summary>
    public static string Get_Version()
    {
        string _version = string.Empty;
        string _market = Get_Maket_type();
        switch (_market)
        {
            case "apple":
                _version = "1.1.1";
                break;
            case "google":
                _version = "1.1.1";
                break;
            default:
                _version = "1.1.1";
                break;
        }

        return _version;
    }

    public static string Get_KakaoVer()
    {
        string _kakaover = "1.2.5";

        return _kakaover;
    }

    /// <summary>
    /// Configures the UIRoot with fixed height limits, then sets the camera's orthographic size
    /// from the screen size.
    /// </summary>
    public static void Set_GuiStting(UIRoot root, Camera camera)
    {
        root.automatic = true;
        root.manualHeight = 800;
        root.minimumHeight = 320;
        root.maximumHeight = 1500;

        float _height = Screen.height;
        float _width = Screen.width;

        // Swaps the sides so _width is always the longer one, giving the same result in portrait
        // and landscape.
        if (_height > _width)
        {
            _height = Screen.width;
            _width = Screen.height;
        }

        float _val1 = 800.0f / _width;
        float _val2 = 480.0f / _height;

        // Takes the larger ratio: 1280 × 720 gives 0.625 and about 0.667, so 0.667, while 800 ×
        // 480 gives 1.0 for both.
        float _camerasize = (_val1 > _val2) ? _val1 : _val2;

        camera.orthographicSize = _camerasize;
    }

    /// <summary>
    /// "apple" gives 0 and "google" gives 1; any other string falls back to 0.
    /// </summary>
    public static int Get_Market_Index()
    {
        int _index = 0;
        string _market = Get_Maket_type();

        switch (_market)
        {
            case "apple":
                _index = 0;
                break;
            case "google":
                _index = 1;
                break;
        }

        return _index;
    }

    public static string Get_Maket_type()
    {
		
		string _market = string.Empty;
        _market = "google";

        return _market;
    }

    public static string Get_Currency()
    {
        string _currency = string.Empty;

        _currency = "KRW";

        return _currency;
    }

    /// <summary>
    /// Gives "IOS" for "apple", "AND" for "google", and an empty string for any other market.
    /// </summary>
    public static string Get_App_type()
    {
        string _type = string.Empty;
        string _market = Get_Maket_type();
        switch (_market)
        {
            case "apple":
                _type = "IOS";
                break;
            case "google":
                _type = "AND";
                break;
        }

        return _type;
    }
    #endregion

    #region Account
    /// <summary>
    /// "/kfb" is always appended, so a server type with no case yields just "/kfb"; REAL and APPLE
    /// share one base.
    /// </summary>
    public static string Get_ServerUrl()
    {
        string _serverurl = string.Empty;
        switch (Get_Server())
        {
            case SERVER_TYPE.TEST:
                _serverurl = "http://192.168.2.254:8080";
                break;
            case SERVER_TYPE.INSPECTION:
                _serverurl = "http://203.0.113.10:8080";
                break;
            case SERVER_TYPE.REAL:
                _serverurl = "http://play.server.example";
                break;
            case SERVER_TYPE.NEWREAL:
                _serverurl = "http://203.0.113.30:8080";
                break;
            case SERVER_TYPE.APPLE:
                _serverurl = "http://play.server.example";
                break;
        }

        return _serverurl + "/kfb";
    }

    /// <summary>
    /// Same pattern as Get_ServerUrl, and TEST, REAL and NEWREAL share one base.
    /// </summary>
    public static string Get_NoticeUrl()
    {
        string _noticeurl = string.Empty;
        switch (Get_Server())
        {
            case SERVER_TYPE.TEST:
                _noticeurl = "http://203.0.113.20:3000";
                break;
            case SERVER_TYPE.INSPECTION:
                _noticeurl = "http://notice.server.example:3000/kfb";
                break;
            case SERVER_TYPE.REAL:
                _noticeurl = "http://203.0.113.20:3000";
                break;
            case SERVER_TYPE.NEWREAL:
                _noticeurl = "http://203.0.113.20:3000";
                break;
            case SERVER_TYPE.APPLE:
                _noticeurl = "http://203.0.113.10:8080";
                break;
        }

        return _noticeurl + "/kfb";
    }

    /// <summary>
    /// Appends "/kfb_login/" with its trailing slash; TEST, INSPECTION and NEWREAL share one base.
    /// </summary>
    public static string Get_LoginUrl()
    {
        string _loginurl = string.Empty;
        switch (Get_Server())
        {
            case SERVER_TYPE.TEST:
                _loginurl = "http://203.0.113.20:8080";
                break;
            case SERVER_TYPE.INSPECTION:
                _loginurl = "http://203.0.113.20:8080";
                break;
            case SERVER_TYPE.REAL:
                _loginurl = "http://203.0.113.10:8080";
                break;
            case SERVER_TYPE.NEWREAL:
                _loginurl = "http://203.0.113.20:8080";
                break;
            case SERVER_TYPE.APPLE:
                _loginurl = "http://203.0.113.40:8080";
                break;
        }

        return _loginurl + "/kfb_login/";
    }

    /// <summary>
    /// The TEST default is overwritten, so REAL is always returned and drives all three URL
    /// getters.
    /// </summary>
    public static SERVER_TYPE Get_Server()
    {
        SERVER_TYPE _servertype = SERVER_TYPE.TEST;
        _servertype = SERVER_TYPE.REAL;

        return _servertype;
    }

    /// <summary>
    /// Store page for the current market; a market with no case returns an empty string.
    /// </summary>
    public static string Get_DownLoadUrl()
    {
        string _url = string.Empty;
        string _market = Get_Maket_type();

        switch (_market)
        {
            case "apple":
                _url = "https://itunes.apple.com/kr/app/kungpubeodeu-for-kakao/idYOUR_APP_ID?mt=8";
                break;
            case "google":
                _url = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";
                break;
        }
        return _url;
    }

    /// <summary>
    /// Unlike the download link, the "google" review link adds a reviewId query parameter; the
    /// default branch returns empty.
    /// </summary>
    public static string Get_ReviewUrl()
    {
        string _reviewUrl = string.Empty;
        string _market = Get_Maket_type();

        switch (_market)
        {
            case "apple":
                _reviewUrl = "https://itunes.apple.com/kr/app/kungpubeodeu-for-kakao/idYOUR_APP_ID?mt=8";
                break;
            case "google":
                _reviewUrl = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME&reviewId=0";
                break;
            default:
                _reviewUrl = string.Empty;
                break;
        }
        return _reviewUrl;
    }

    #endregion


}
#endregion
