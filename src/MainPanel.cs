/*
 * Drives the first login menu with three buttons. Quick login reuses or creates an account, while
 * the other two swap this panel for the login or registration panel. Quick login checks the saved
 * UserInfo: a userid other than "NULL" sends the saved username and password to userLogin,
 * otherwise the device MAC is posted to tryPlay to get a guest account. Each request is a
 * coroutine that waits on WWW and passes the result to its callback. The callback fills
 * Globle.User_Info, saves the user through SaveLoad and starts loading Menu_Splash.
 */
using UnityEngine;
using System.Collections;

public class MainPanel : MonoBehaviour {

    public GameObject btnQuick;
    public GameObject btnLogin;
    public GameObject btnRegist;
    public GameObject LoginPanel;
    public GameObject RegistPanel;
	// Use this for initialization
	void Start () {

        UIEventListener.Get(this.gameObject.transform.FindChild("BtnQuick").gameObject).onClick += MainPanel_OnClick;
        UIEventListener.Get(this.gameObject.transform.FindChild("BtnLogin").gameObject).onClick += MainPanel_OnClick;
        UIEventListener.Get(this.gameObject.transform.FindChild("BtnRegist").gameObject).onClick += MainPanel_OnClick;
	}

    /// <summary>
    /// Dispatch is by GameObject name, so these strings must match the child names looked up in
    /// Start.
    /// </summary>
    void MainPanel_OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "BtnQuick":
                this.NetQuickLogin();
                break;

            case "BtnLogin":
               LoginPanel.SetActive(true);
               this.gameObject.SetActive(false);
                break;

            case "BtnRegist":
                RegistPanel.SetActive(true);
                this.gameObject.SetActive(false);
                break;
        }
    }

    //快速登陆
    public void NetQuickLogin()
    {
        UserInfo userinfo = SaveLoad.instance.Get_UserInfo();
        // A returning user is detected only by userid differing from the literal "NULL". An empty
        // or null userid also differs, so it takes this branch too.
        if (userinfo.userid != "NULL")
        {
            NetLogin(userinfo.username, userinfo.password);
        }
        else
        {
            long _time = Util.Get_NowTime();//获取当前时间戳
            StartCoroutine(Net_AccQuickLogin(_time, CallBack_AccQuickLogin));
        }
        
    }

    //登陆
    public void NetLogin(string username,string password)
    {
        long _time = Util.Get_NowTime();//获取当前时间戳
        StartCoroutine(Net_AccLogin(_time, CallBack_AccLogin,username,password));
    }

    //发LOGIN报文
    public IEnumerator Net_AccLogin(long _time, NMRequestCallback callback,string username,string password)
    {
        print("发送报文 loading");
        string url = Util_Setting.Get_LoginUrl() + "/login/userLogin.kfb";

        WWWForm form = new WWWForm();
        form.AddField("MD5", "SKIP_LOGIN_MD5_1871");
        form.AddField("USERNAME", username);
        form.AddField("PASSWORD", password);

        WWW www = new WWW(url, form);
        yield return www;
        callback(www);//进行回调
    }
    //LOGIN回调函数
    void CallBack_AccLogin(WWW www)
    {
        // On a transport error or a null parse result, the callback returns with no feedback,
        // leaving the menu open.
        if (www.error == null)
        {
            //解析处理
            NWParser parser = new NWParser();
            UserInfo userinfo = parser.ParserAccLoginFromJsonString(www.text);
            if (userinfo != null)
            {
                print("用户ID" + userinfo.userid + "用户名" + userinfo.username);
                Globle.User_Info.userid = userinfo.userid;
                Globle.User_Info.nickname = userinfo.nickname;
                SaveLoad.instance.setUser_Info(userinfo);
                SaveLoad.instance.Save_Data();
                Application.LoadLevelAsync(Scene_Type.Menu_Splash.ToString());
            }
        }
    }

    //发QUICKLOGIN报文
    public IEnumerator Net_AccQuickLogin(long _time, NMRequestCallback callback)
    {
        print("发送报文 loading");
        string url = Util_Setting.Get_LoginUrl() + "/login/tryPlay.kfb";

        WWWForm form = new WWWForm();
        form.AddField("MD5", "SKIP_LOGIN_MD5_1871");
        form.AddField("MAC", Globle.Mac);

        WWW www = new WWW(url, form);
        yield return www;
        callback(www);//进行回调
    }
    //QUCIKLOGIN回调函数
    void CallBack_AccQuickLogin(WWW www)
    {
        if (www.error == null)
        {
            print("接收报文 loading");
            //解析处理 
            NWParser parser = new NWParser();
            UserInfo userinfo = parser.ParserAccLoginQuickFromJsonString(www.text);
            if (userinfo != null)
            {
                Globle.User_Info.userid = userinfo.userid;
                // Guest accounts get a display name built from the prefix 游客 and the userid; for
                // example, userid 1024 gives 游客1024. The name is set only on Globle.User_Info, not
                // on the parsed userinfo passed to SaveLoad.
                Globle.User_Info.nickname = "游客" + userinfo.userid;
                SaveLoad.instance.setUser_Info(userinfo);
                SaveLoad.instance.Save_Data();
                Application.LoadLevelAsync(Scene_Type.Menu_Splash.ToString());
                // Deactivating this panel after the load starts stops it from taking further
                // clicks while the scene loads.
                gameObject.SetActive(false);
            }

            //登陆成功装载场景
        }
        else
        {
            print("error 接收报文 loading");
        }
    }
}
