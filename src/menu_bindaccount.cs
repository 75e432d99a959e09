/*
 * Binds the current account to a new username and password after server checks that the username
 * is free and that the nickname is accepted. Each request runs as a coroutine that posts a WWWForm
 * and passes the WWW result to a callback. The callback parses it with NWParser, and a non-null
 * UserInfo counts as success. isName, set by the username check, gates Set_Bind; a nickname
 * success then calls NetBind, whose callback stores and saves the returned user info.
 */
using UnityEngine;
using System.Collections;

public class menu_bindaccount : MonoBehaviour {

	public UIInput       userName;													//用户名
	public UIInput       password;												    //密码
	public UIInput       againPassword;												//确认密码
	public UIInput       nickName;												    //昵称
	public UILabel       errorMessage;											    //错误信息

	public GameObject    btnBind;												    //账户绑定按钮
	public GameObject    btnReturn;												    //返回按钮

	private bool         isName;													//验证用户名是否重复
	private bool         isNicheng;													//验证昵称是否重复
	
	public void BindPanelOn()
	{
		setPos(true);
	}

	void Start( )
	{
		UIEventListener.Get(userName.gameObject).onClick += Input_OnClick;
		UIEventListener.Get(password.gameObject).onClick += Input_OnClick;
		UIEventListener.Get(againPassword.gameObject).onClick += Input_OnClick;
	}

	private void Input_OnClick(GameObject go)
	{
		errorMessage.text = string.Empty;
		// Clicking a field while the username box is not selected starts a username availability
		// check; clicking into the username box to edit it drops the last check.
		if(!userName.selected)
		{
			//检测
			ExamineUserName();	
		}
		else
		{
			isName = false;
		}
	}
	
	void Update()
	{
	}
	
	public void setPos(bool ispos)
	{
		if(ispos)
		{
			// BindPanelOn uses the origin position and Set_Cancel uses x 1110; both keep z at -5.
			transform.localPosition = new Vector3(0,0,-5);
		}
		else
		{
			transform.localPosition = new Vector3(1110,0,-5);
		}
			
	}
	
	
	/// <summary>
	/// 设置返回按钮按钮
	/// </summary>
	private void Set_Cancel()
	{	
		setPos (false);
		// Cancel also deactivates the object, and BindPanelOn only moves it, so it must be
		// reactivated before it can be shown again.
		gameObject.SetActive (false);
	}
	/// <summary>
	/// 设置绑定账户按钮
	/// </summary>
	private void Set_Bind()
	{
		// Checks run in this order and stop at the first failure. A username or password of 6
		// characters passes and one of 5 fails, and a nickname needs at least 3 characters.
		if(userName.text.Length < 6)
		{
			errorMessage.text = "*用户名长度必需大于6位！";
		}
		else if(password.text.Length < 6)
		{
			errorMessage.text = "*密码长度必需大于6位！";
		}
		else if(password.text != againPassword.text)
		{
			errorMessage.text = "*两次输入密码不一致！";
		}
		else if(nickName.text.Length < 3)
		{
			errorMessage.text = "*昵称长度必需大于3位！";
		}
		else
		{
			// Until a username check has succeeded, a valid form does nothing and shows no
			// message.
			if(!isName)
				return;
			ExamineNicheng();
		}
	}
	
	/// <summary>
	/// 验证用户名是否重复
	/// </summary>
	public void ExamineUserName()
	{
		long 		 time = Util.Get_NowTime( );
		
		// StartCoroutine runs the coroutine up to its first yield at once, so the form holds the
		// username typed when the check was started.
		StartCoroutine( Net_AccExamineUserName( time, new NMRequestCallback(CallBack_AccExamineUserName) ) );
	}

	public IEnumerator Net_AccExamineUserName( long _time, NMRequestCallback callback )
	{
		print("发送报文 loading");
		string url = Util_Setting.Get_LoginUrl() + "/login/checkUsername.kfb";

		WWWForm form = new WWWForm();
		form.AddField("USERNAME",userName.text);

		WWW www = new WWW(url,form);
	    yield return www;
		callback(www);
	}

	void CallBack_AccExamineUserName(WWW www)
	{
		print("接收报文 loading");
		NWParser p = new NWParser();
		UserInfo user = p.ParserAccRegistFromJsonString(www.text);
		// A parsed user marks the name as free. A null parse, including an unreadable reply, shows
		// the taken-name error and leaves isName unchanged.
		if(user != null)
		{
			isName = true;
		}
		else
		{
			errorMessage.text = "*该用户名已经被注册！";
		}
	}

	public void NetBind()
	{
		long 		 time = Util.Get_NowTime( );
		
		StartCoroutine( Net_AccBind( time, new NMRequestCallback(CallBack_AccBind) ) );
	}	

	public IEnumerator Net_AccBind( long _time, NMRequestCallback callback )
	{
		print("发送报文 binding");
		string url = Util_Setting.Get_LoginUrl() + "/login/bind.kfb";
		
		WWWForm form = new WWWForm();
		// USERNAME and PASSWORD come from the saved user info, and NUSERNAME and NPASSWORD from
		// the typed fields.
		form.AddField("MD5","SKIP_LOGIN_MD5_1871");
		form.AddField("USERNAME",SaveLoad.instance.Get_UserInfo().username);
		form.AddField("PASSWORD",SaveLoad.instance.Get_UserInfo().password);

		form.AddField("NUSERNAME", userName.text);
		form.AddField("NPASSWORD", password.text);

		WWW www = new WWW(url,form);
		
		yield return www;
		callback(www);
	}
	
	private void CallBack_AccBind(WWW www)
	{
		print("接收报文 binding");
		
		NWParser p = new NWParser();
		UserInfo user = p.ParserAccRegistFromJsonString(www.text);
		if(user  != null)
		{
			// Only a successful parse replaces and saves the local user info; a failed bind gives
			// the player no message.
			SaveLoad.instance.setUser_Info(user);
			SaveLoad.instance.Save_Data();
		}
	}
	
	/// <summary>
	/// 查检昵称
	/// </summary>
	public void ExamineNicheng()
	{
		long 		 time = Util.Get_NowTime( );
		
		StartCoroutine( Net_AccExamineNicheng( time, new NMRequestCallback(CallBack_AccExamineNicheng) ) );
	}

	public IEnumerator Net_AccExamineNicheng( long _time, NMRequestCallback callback )
	{

		print("发送报文 loading");
		string url = Util_Setting.Get_ServerUrl() + "/acc/changenickname.kfb";
		
		WWWForm form = new WWWForm();
		form.AddField("ID",Globle.User_Info.userid);
		form.AddField("SK","00000");
		form.AddField("NICKNAME",nickName.text);
		WWW www = new WWW(url,form);
		
		yield return www;
		callback(www);
	}
	
	void CallBack_AccExamineNicheng(WWW www)
	{
		print("接收报文 loading");
		NWParser p = new NWParser();
		UserInfo user = p.ParserAccRegistFromJsonString(www.text);
		if(user != null)
		{
			// Bind starts only after the nickname is accepted, so the full chain is username
			// check, then nickname check, then bind.
			isNicheng = true;
			errorMessage.text = "";
			NetBind();
		}
		else
		{
			errorMessage.text = "昵称重复 请重新输入";
		}
	}

}
