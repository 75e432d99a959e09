/*
 * Handles the username and password login screen. The login button posts the trimmed input fields
 * to the userLogin endpoint through a coroutine. On success, the callback copies userid and
 * nickname into Globle.User_Info, saves the user and loads Menu_Splash; on failure, it shows an
 * error label. That label is cleared and moved to the origin on start and whenever either input is
 * clicked. The return button swaps this panel back for MainPanel.
 */
using UnityEngine;
using System.Collections;

public class LoginPanel : MonoBehaviour
{
    public GameObject btnReturn;
    public GameObject btnLogin;
    public GameObject MainPanel;
    public UIInput username;
    public UIInput password;
    public UILabel errorMessage;
    // Use this for initialization
    void Start()
    {
        SetErrorMesage(Vector2.zero, string.Empty);

        UIEventListener.Get(this.gameObject.transform.FindChild("BtnLogin").gameObject).onClick += Login_OnClick;
        UIEventListener.Get(btnReturn).onClick += Return_OnClick;
        UIEventListener.Get(username.gameObject).onClick += Input_OnClick;
        UIEventListener.Get(password.gameObject).onClick += Input_OnClick;
    }

    void Input_OnClick(GameObject go)
    {
         SetErrorMesage(Vector2.zero, string.Empty);
    }

    /// <summary>
    /// Moves the label as well as setting its text, so each caller chooses where the message sits.
    /// For example, (-190, -51) is the spot used for both login failures.
    /// </summary>
    void SetErrorMesage(Vector2 vec2, string str)
    {
        errorMessage.transform.localPosition = new Vector3(vec2.x, vec2.y, 0);
        errorMessage.GetComponent<UILabel>().text = str;
    }

    void Return_OnClick(GameObject go)
    {
        this.gameObject.SetActive(false);
        MainPanel.SetActive(true);
    }
    void Login_OnClick(GameObject go)
    {
        NetLogin();
    }

    //登陆
    public void NetLogin()
    {
        long _time = Util.Get_NowTime();//获取当前时间戳
        StartCoroutine(Net_AccLogin(_time, CallBack_AccLogin));
    }

    //发LOGIN报文
    public IEnumerator Net_AccLogin(long _time, NMRequestCallback callback)
    {
        print("发送报文 loading");
        string url = Util_Setting.Get_LoginUrl() + "/login/userLogin.kfb";

        WWWForm form = new WWWForm();
        form.AddField("MD5", "SKIP_LOGIN_MD5_1871");
        // Input is trimmed before sending, so leading or trailing spaces typed by the user are not
        // part of the credentials.
        form.AddField("USERNAME", username.text.Trim());
        form.AddField("PASSWORD", password.text.Trim());

        WWW www = new WWW(url, form);
        yield return www;
        callback(www);//进行回调
    }
    //LOGIN回调函数
    void CallBack_AccLogin(WWW www)
    {
        // A transport error and a null parse result both end in the same message at the same
        // position.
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
            else
            {
                SetErrorMesage(new Vector2(-190f, -51f), "*用户名或密码不正确！");
            }
        }
        else
        {
            SetErrorMesage(new Vector2(-190f, -51f), "*用户名或密码不正确！");
        }
    }
}
