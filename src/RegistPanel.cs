/*
 * Runs account registration in three server steps. Clicking a credential input clears the error
 * label and, if the username field is not selected, asks checkUsername whether the name is free,
 * which sets isName. The register button validates lengths and password match locally, and posts
 * userRegist only when isName is true. On success, the user is saved and the nickname dialog is
 * shown. That dialog's Yes button posts changenickname to the game server; a success stores the
 * nickname and loads Menu_Splash.
 */
using System.Collections;
using UnityEngine;

public class RegistPanel : MonoBehaviour
{

    public UIInput userName;
    public UIInput password;
    public UIInput againPassword;
    public UIInput nickName;

    public GameObject btnRegist;
    public GameObject btnReturn;

    public GameObject returnPanel;
    public GameObject Message;
    public GameObject NickName;

    public UILabel errorMessage;
    public UILabel NicknameerrorMessage;
    /// <summary>
    /// Set only by the username check callback and read by Regist_OnClick. It starts false, so
    /// registration cannot proceed until a check has returned a non-null result.
    /// </summary>
    bool isName;
    bool isNicheng;
    // Use this for initialization
    void Start()
    {
        SetErrorMesage(Vector2.zero, string.Empty);
        UIEventListener.Get(btnRegist).onClick += Regist_OnClick;
        UIEventListener.Get(btnReturn).onClick += Return_OnClick;
        UIEventListener.Get(Message.transform.FindChild("BtnYes").gameObject).onClick += Message_OnClick;
        UIEventListener.Get(Message.transform.FindChild("BtnNo").gameObject).onClick += Message_OnClick;
        UIEventListener.Get(NickName.transform.FindChild("BtnYes").gameObject).onClick += Message_OnClick;
        UIEventListener.Get(userName.gameObject).onClick += Input_OnClick;
        UIEventListener.Get(password.gameObject).onClick += Input_OnClick;
        UIEventListener.Get(againPassword.gameObject).onClick += Input_OnClick;
    }

    /// <summary>
    /// The label is cleared first, so a taken-name message from the check callback appears after
    /// this click. The check is sent only when userName.selected is false at the time of the click.
    /// </summary>
    void Input_OnClick(GameObject go)
    {
        SetErrorMesage(Vector2.zero, string.Empty);
        if (userName.selected == false)
        {
            ExamineUserName();
        }
    }

    /// <summary>
    /// The Yes buttons of both the Message and NickName dialogs route here and send the nickname
    /// request. Only BtnNo closes the Message dialog.
    /// </summary>
    void Message_OnClick(GameObject go)
    {
        if (go.name == "BtnYes")
        {
            ExamineNicheng();
        }
        if (go.name == "BtnNo")
        {
            Message.SetActive(false);
        }
    }

    void Regist_OnClick(GameObject go)
    {
        // Checks run in order and stop at the first failure; for example, a 5-character name fails
        // here even if the passwords also differ. Length 6 passes, since only lengths below 6 are
        // rejected. Each message's y offset places it beside its field.
        if (userName.text.Length < 6)
        {
            SetErrorMesage(new Vector2(-190f, 42f), "*用户名长度必需大于6位！");
        }
        else if (password.text.Length < 6)
        {
            SetErrorMesage(new Vector2(-190f, -42f), "*密码长度必需大于6位！");
        }
        else if (password.text != againPassword.text)
        {
            SetErrorMesage(new Vector2(-190f, -126f), "*两次输入密码不一致！");
        }
        else
        {
            // When isName is false, the click ends here without setting any message.
            if (isName == true){
                NetRegist();
            }
        }
    }

    void Return_OnClick(GameObject go)
    {
        if (returnPanel != null)
        {
            gameObject.SetActive(false);
            returnPanel.SetActive(true);
        }
    }

    //验证用户名合法性
    public void ExamineUserName()
    {
        long _time = Util.Get_NowTime();//获取当前时间戳
        StartCoroutine(Net_AccExamineUserName(_time, CallBack_AccExamineUserName));
    }

    public IEnumerator Net_AccExamineUserName(long _time, NMRequestCallback callback)
    {
        print("发送报文 loading");
        string url = Util_Setting.Get_LoginUrl() + "/login/checkUsername.kfb";

        WWWForm form = new WWWForm();
        form.AddField("USERNAME", userName.text);


        WWW www = new WWW(url, form);
        yield return www;
        callback(www);//进行回调
    }

    void CallBack_AccExamineUserName(WWW www)
    {
        print("接收报文 loading");
        //解析处理 
        NWParser parser = new NWParser();

        // Uses the registration parser for the availability reply; a non-null result is treated as
        // a free name.
        UserInfo userinfo = parser.ParserAccRegistFromJsonString(www.text);
        if (userinfo != null)
        {
            isName = true;
        }
        else
        {
            isName = false;
            SetErrorMesage(new Vector2(-190f, 42f), "*该用户名已经被注册！");

        }
    }

    void SetErrorMesage(Vector2 vec2, string str)
    {

        errorMessage.transform.localPosition = new Vector3(vec2.x, vec2.y, 0);
        errorMessage.GetComponent<UILabel>().text = str;
    }

    //发REGIST报文
    public void NetRegist()
    {
        long _time = Util.Get_NowTime();//获取当前时间戳
        StartCoroutine(Net_AccRegist(_time, CallBack_AccRegist));
    }

    public IEnumerator Net_AccRegist(long _time, NMRequestCallback callback)
    {
        print("发送报文 loading");
        string url = Util_Setting.Get_LoginUrl() + "/login/userRegist.kfb";

        WWWForm form = new WWWForm();
        form.AddField("MD5", "SKIP_LOGIN_MD5_1871");
        form.AddField("USERNAME", userName.text);
        form.AddField("PASSWORD", password.text);
        form.AddField("MAC", Globle.Mac);


        WWW www = new WWW(url, form);
        yield return www;
        callback(www);//进行回调
    }
    void CallBack_AccRegist(WWW www)
    {
        print("接收报文 loading");
        //解析处理
        NWParser parser = new NWParser();

        UserInfo userinfo = parser.ParserAccRegistFromJsonString(www.text);
        // The new userid must reach Globle.User_Info before the nickname dialog opens, because the
        // nickname request sends it as ID.
        if (userinfo != null)
        {
            SaveLoad.instance.setUser_Info(userinfo);
            SaveLoad.instance.Save_Data();
            Globle.User_Info.userid = userinfo.userid;
            NickName.SetActive(true);
        }
    }

    //验证昵称合法性
    public void ExamineNicheng()
    {
        long _time = Util.Get_NowTime();//获取当前时间戳
        StartCoroutine(Net_AccExamineNicheng(_time, CallBack_AccExamineNicheng));
    }

    public IEnumerator Net_AccExamineNicheng(long _time, NMRequestCallback callback)
    {
        print("发送报文 loading");
        string url = Util_Setting.Get_ServerUrl() + "/acc/changenickname.kfb";

        WWWForm form = new WWWForm();
        form.AddField("ID", Globle.User_Info.userid);
        form.AddField("SK", "00000");
        form.AddField("NICKNAME", nickName.text);


        WWW www = new WWW(url, form);
        yield return www;
        callback(www);//进行回调
    }

    void CallBack_AccExamineNicheng(WWW www)
    {
        print("接收报文 loading");
        //解析处理 
        NWParser parser = new NWParser();

        // Same parser again. Null keeps the dialog open with a retry message, while success
        // records the nickname and loads Menu_Splash.
        UserInfo userinfo = parser.ParserAccRegistFromJsonString(www.text);
        if (userinfo != null)
        {
            isNicheng = true;
            Globle.User_Info.nickname = nickName.text;
            NicknameerrorMessage.text = string.Empty;
            Application.LoadLevelAsync(Scene_Type.Menu_Splash.ToString());
        }
        else
        {
            NicknameerrorMessage.text = "昵称重复 请重新输入";
        }
    }
}
