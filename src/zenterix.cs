/*
 * Runs the launch screen: it plays a logo frame animation, reports launch progress, checks the app
 * version and then starts a login. Start sends progress "90" and begins Net_Version, which waits
 * two seconds and then asks the server for the current version. CallBack_AccVersion then either
 * offers an update download or runs RemoveLogo. RemoveLogo sends progress "91" and picks a login
 * by Globle.Platform_Channel. The PC path offers a guest login; on success it saves the user and
 * loads the splash scene, and on failure it offers the login again.
 */
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;

public class zenterix : MonoBehaviour
{
	private string[] ActivatorTexture = new string[]
	{
		"LG00002", "LG00004", "LG00006", "LG00008", "LG00010", 
		"LG00012", "LG00014", "LG00016", "LG00018", "LG00020", 
		"LG00022", "LG00024", "LG00026"
	};

	public GameObject background;

	public GameObject ApplePanel;

	public bool isPlay = true;

	public float fireRate = 0.2f;
	public bool ActivateWait;
	public UITexture TextureUI;
	public GameObject Updata;

	private int textureIndex;

	private float nextFire;
	public UILabel version;

	private void Start()
	{
		SetPart("90");
		ActivateWait = true;
		StartCoroutine(Net_Version(CallBack_AccVersion));
	}
	public void SetPart(string info)
	{
		// The coroutine is started by name, with info passed as its one argument.
		StartCoroutine("AccSetTutorialPart", info);
	}
	public IEnumerator AccSetTutorialPart(string info)
	{
		string url = Util_Setting.Get_ServerUrl() + "/acc/clientinfo.kfb";

		WWWForm form = new WWWForm();
		form.AddField("MAC", Globle.Mac);
		form.AddField("INFO", info);
		form.AddField("UID", Globle.User_Info.userid);

		WWW www = new WWW(url, form);
		// The response is awaited but not read here.
		yield return www;
	}
	// Update is called once per frame
	private void Update()
	{
		if (ActivateWait)
		{
			// Thirteen frames at a fireRate of 0.2 seconds each make the animation last about 2.6
			// seconds, loaded one per interval from the Resources folder 13.
			if (this.textureIndex < this.ActivatorTexture.Length)
			{
				if (Time.time > this.nextFire)
				{
					this.nextFire = Time.time + this.fireRate;
					TextureUI.mainTexture = (Texture)Resources.Load("13/" + this.ActivatorTexture[this.textureIndex], typeof(Texture2D));
					this.textureIndex++;
				}
				return;
			}
			// After the last frame, isPlay is set true on every frame while ActivateWait stays
			// true.
			isPlay = true;
		}
		else
		{
			return;
		}
	}

	public IEnumerator Net_Version(NMRequestCallback callback)
	{
		yield return new WaitForSeconds(2.0f);
		string url = Util_Setting.Get_ServerUrl() + "/acc/version.kfb";

		WWWForm form = new WWWForm();
		form.AddField("NUMBER", Globle.Channel);


		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}

	private void CallBack_AccVersion(WWW www)
	{
		if (www.error != null)
		{
			// No version to compare: the login goes on as with no newer one.
			StartCoroutine(RemoveLogo());
			return;
		}
		
		JSONNode root = JSON.Parse(www.text);
		// System.Version compares each part as a number, so a label of 1.2.9 against a server
		// 1.2.10 offers the update. A text it cannot parse throws here.
		if (root["RC"].AsInt == 0 && new Version(version.text) < new Version(root["version"].Value))
		{
			UIMessage.UI_Message.OpenMessage_Yes_No("更新", "以后再说", "有新版本可以更新啦！", delegate(bool bo)
			{
				if (bo)
				{
					// Any earlier download at the target path is deleted before UpdataProject
					// starts writing a new one.
					if (System.IO.File.Exists(Globle.WriteablePath + "/Bird.apk"))
					{
						System.IO.File.Delete(Globle.WriteablePath + "/Bird.apk");
					}
					Updata.SetActive(true);
					Updata.GetComponent<UpdataProject>().Downlocal(root["url"].Value, Globle.WriteablePath + "/Bird.apk");
				}
				else
				{
					StartCoroutine(RemoveLogo());
				}
			});
		}
		else
		{
			StartCoroutine(RemoveLogo());
		}
	}

	public IEnumerator RemoveLogo()
	{
		yield return new WaitForSeconds(0.1f);
		this.isPlay = false;
		SetPart("91");
		// Two channels call the same Android login, one asks the SDK component on the AnySDKMain
		// object, and PC goes to the guest login prompt.
		switch (Globle.Platform_Channel)
		{
			case PlatformChannel.Tencent:
				QQMainPanel.CallAndroidLogin();
				break;
			case PlatformChannel.AnySDK:
				GameObject.Find("AnySDKMain").GetComponent<anysdk.AnySDKInterface>().login();
				break;
			case PlatformChannel.MobilePay:
				QQMainPanel.CallAndroidLogin();
				break;
			case PlatformChannel.PC:
				NetQuickLogin();
				break;
			case PlatformChannel.AndGame:
				// This channel starts no login from here.
				break;
		}
	}
	public void NetQuickLogin()
	{
		UIMessage.UI_Message.OpenMessage("游客登录", "QQ账号登录后，您的游戏关卡进度才可以同步到其它手机，建议您尽快登录QQ账号。", delegate(bool bo)
		{
			UserInfo userInfo = SaveLoad.instance.Get_UserInfo();
			// A saved userid of the text "NULL" means no account yet, so a guest account is
			// requested by MAC; otherwise the saved name and password are used.
			if (userInfo.userid == "NULL")
			{
				long _time = Util.Get_NowTime();
				StartCoroutine(Net_AccQuickLogin(_time, CallBack_AccQuickLogin));
			}
			else
			{
				NetLogin(userInfo.username, userInfo.password);
			}
		});
	}
	public void NetLogin(string username, string password)
	{
		long _time = Util.Get_NowTime();
		StartCoroutine(Net_AccLogin(_time, CallBack_AccLogin, username, password));
	}
	public IEnumerator Net_AccLogin(long _time, NMRequestCallback callback, string username, string password)
	{
		print("发送报文 loading");
		string url = Util_Setting.Get_LoginUrl() + "/login/userLogin.kfb";

		WWWForm form = new WWWForm();
		form.AddField("MD5", "SKIP_LOGIN_MD5_1871");
		form.AddField("USERNAME", username);
		form.AddField("PASSWORD", password);


		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	private void CallBack_AccLogin(WWW www)
	{
		if (www.error == null)
		{
			NWParser parser = new NWParser();
			UserInfo userInfo = parser.ParserAccLoginFromJsonString(www.text);
			if (userInfo != null)
			{
				print("用户ID" + userInfo.userid + "用户名" + userInfo.username);
				Globle.User_Info.userid = userInfo.userid;
				// The nickname is a fixed guest prefix followed by the user id.
				Globle.User_Info.nickname = "游客" + userInfo.userid;
				SaveLoad.instance.setUser_Info(userInfo);
				SaveLoad.instance.Save_Data();
				
				Application.LoadLevelAsync(Scene_Type.Menu_Splash.ToString());
				return;
			}
		}
		// A failed login offers the login again.
		NetQuickLogin();
	}
	public IEnumerator Net_AccQuickLogin(long _time, NMRequestCallback callback)
	{
		
		print("发送报文 loading");
		string url = Util_Setting.Get_LoginUrl() + "/login/tryPlay.kfb";

		WWWForm form = new WWWForm();
		form.AddField("MD5", "SKIP_LOGIN_MD5_1871");
		form.AddField("MAC", Globle.Mac);

		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	private void CallBack_AccQuickLogin(WWW www)
	{
		if (www.error == null)
		{
			print("接收报文 loading");
			NWParser parser = new NWParser();
			UserInfo userInfo = parser.ParserAccLoginQuickFromJsonString(www.text);
			if (userInfo != null)
			{
				Globle.User_Info.userid = userInfo.userid;
				Globle.User_Info.nickname = "游客" + userInfo.userid;
				SaveLoad.instance.setUser_Info(userInfo);
				SaveLoad.instance.Save_Data();
				Application.LoadLevelAsync(Scene_Type.Menu_Splash.ToString());
				// Unlike the password login, a successful quick login also deactivates this
				// object.
				gameObject.SetActive(false);
				return;
			}
		}
		else{
			print("error 接收报文 loading");
		}
		// A failed quick login offers the login again.
		NetQuickLogin();
	}
}
