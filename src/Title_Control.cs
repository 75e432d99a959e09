/*
 * Runs the title screen: it fits the background to the screen, sets up the GUI, then walks a chain
 * of states that fetches the notice, logs in, refreshes weekly data when needed and loads the
 * friends ranking. Change_State issues each server request through Network_Mgmt, and Event_NetWork
 * picks the next state from the reply. Once NEXT_MAINMENU is reached, three coroutine requests run
 * in turn (month card, rank award, tutorial progress), each callback starting the next, and the
 * tutorial reply picks the scene to load.
 */
using UnityEngine;
using System.Collections;

public class Title_Control : MonoBehaviour
{
    public UIRoot root;
    public Camera camera;
    public UISprite back_img;
    bool _isTokenCheck;

    void Start()
    {
        // A height-to-width ratio of about 0.75, such as 1024×768 landscape (768/1024 = 0.75),
        // stretches the background to a height of 620; other shapes keep its scale.
        float aspect = (float)Screen.height / (float)Screen.width;
        if (aspect >= 0.745f && aspect <= 0.755f)
        {
           back_img.transform.localScale = new Vector3(back_img.transform.localScale.x, 620, 1);
        }

        Util_Setting.Set_GuiStting(root, camera);
        // Stops the screen from dimming or sleeping from here on.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // ネットを解除
        Network_Mgmt.Instance.Event_Empty();

        // Init asks for the notice first; its reply goes on to Notice_View or Game_Init, which goes
        // straight on to SERVER_LOGIN.
        Change_State(Title_State.Init);
    }

    /// <summary>
    /// States that need no server reply call Change_State again at once, so SERVER_FRINVLIST_END,
    /// SERVER_CHECK_SENDFAIL and PUSH_CHECK pass straight through to NEXT_MAINMENU. States that
    /// send a request stop and wait for Event_NetWork. Notice_View only opens the URL panel and
    /// leaves the next step to it.
    /// </summary>
    public void Change_State(Title_State _state)
    {
        switch (_state)
        {
            case Title_State.Init:
                Text_Game.Init_text(TestType.Common);
                BaseGame.Init();
                // The title music plays once, without looping.
                BaseGame.sound.Play_Music(Re_Sound.BGM_TITLE, false);
                Change_State(Title_State.Notice_Init);
                break;
            case Title_State.Notice_Init:
                Network_Mgmt.Instance.Request_Process(NetState.ACC_NOTICE, Event_NetWork);
                break;
            case Title_State.Notice_View:
                Util.SendMessage_UiPanel("52_menu_urlview", "Init_UrlView");
                break;
            case Title_State.Game_Init:
                Change_State(Title_State.SERVER_LOGIN);
                break;
            case Title_State.SERVER_LOGIN:
                Network_Mgmt.Instance.Request_Process(NetState.ACC_LOGIN, Event_NetWork);
				// The version value is written and saved as soon as the login request is sent,
				// before its reply arrives.
				SaveLoad.instance.Get_Data().save[(int)SAVE_STATE.SAVE_DATA] = Globle.VERNo_Value;
				SaveLoad.instance.Save_Data();
                break;
            case Title_State.SERVER_FRINVLIST:
                Network_Mgmt.Instance.Request_Process(NetState.FriendsRank, Event_NetWork);
                break;
            case Title_State.SERVER_FRINVLIST_END:
                Change_State(Title_State.SERVER_CHECK_SENDFAIL);
                break;
            case Title_State.SERVER_CHECK_SENDFAIL:
				Change_State(Title_State.PUSH_CHECK);
                break;
            case Title_State.PUSH_CHECK:
                Change_State(Title_State.NEXT_MAINMENU);
                break;
            case Title_State.NEXT_MAINMENU:
				BaseGame.isRankingUpdate = true;

                BaseGame.next_state = GAME_STATE.MENU_INIT;

                long time = Util.Get_NowTime();
                // Starts the month card, rank award and tutorial chain; each request sends the SK
                // from logindata, so a successful login must come first.
                StartCoroutine(Net_AccMonthcard(time, CallBack_AccMonthcard));
                break;
            case Title_State.SERVER_WEEK:
                Network_Mgmt.Instance.Request_Process(NetState.WEEK_GETWEEK, Event_NetWork);
                break;

            case Title_State.SERVER_REMOVE_SENDFAIL:
                SaveLoad.instance.Save_Data();
                Change_State(Title_State.SERVER_CHECK_SENDFAIL);
                break;
        }
    }

    // サーバー側の通信結果を受け取り
    void Event_NetWork(NetState _state, NetProcess _process)
    {
        // Decrements the Network_Mgmt counter for every reply, before the reply is checked.
        Network_Mgmt.Instance.Event_Minus();

        switch (_state)
        {
            case NetState.ACC_LOGIN:
                // A failed login or missing login data leaves the title in this state, with
                // nothing further started here.
                if (_process == NetProcess.Success && Data_NetWork.Instance.logindata != null)
                {
                    // バージョンチェック
                    if (Data_NetWork.Instance.logindata.VR)
                    {
                        menu_popup.instance.Set_Popup(Message_State.NET_VERSIONUP);
                        return;
                    }

                    // Weekly data is fetched first when the saved week differs from the server's
                    // WK or the other save still holds 0; otherwise the friends ranking comes
                    // next.
                    if (SaveLoad.instance.Get_Data().weekData != Data_NetWork.Instance.logindata.WK || SaveLoad_Other.instance.Get_Data().save[(int)SAVEOTHER_STATE.SAVE_DATA] == 0)
                    {
                        Change_State(Title_State.SERVER_WEEK);
                    }
                    else
                    {
                        Change_State(Title_State.SERVER_FRINVLIST);
                    }
                }

                break;

            case NetState.ACC_NOTICE:
                if (_process == NetProcess.Success)
                {
                    if (Data_NetWork.Instance.noticedata.MAIN.JOB)
                    {
                        Change_State(Title_State.Notice_View);
                    }
                    else
                    {
                        Change_State(Title_State.Game_Init);
                    }
                }
                else
                {
                    // A failed notice request is skipped rather than retried.
                    Change_State(Title_State.Game_Init);
                }
                break;

            case NetState.WEEK_GETWEEK:
                {
                    // Week data is saved only on success; a failure stops the chain here.
                    if (_process == NetProcess.Success)
                    {
                        SaveLoad.instance.Save_Data();
                        Change_State(Title_State.SERVER_FRINVLIST);
                    }
                }
                break;

            case NetState.FriendsRank:
                // The ranking reply moves on whatever its outcome.
                Change_State(Title_State.SERVER_FRINVLIST_END);
                break;
        }
    }
	
	/// <summary>
	/// Posts the user ID and the login SK; the response goes to the callback even when the request
	/// failed.
	/// </summary>
	public IEnumerator Net_AccMonthcard(long _time, NMRequestCallback callback){
		string url =Util_Setting.Get_ServerUrl()+"/acc/getmonthcard.kfb";
		string id =Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;

		WWWForm form = new WWWForm();
		form.AddField ("ID",id);
		form.AddField("SK",sk.ToString());

		WWW www = new WWW(url,form);
		yield return www;
		
		callback(www);
	}
	
	private void CallBack_AccMonthcard(WWW www)
	{
		// On error the month card data keeps its earlier value, and the chain goes on to the rank
		// award either way.
		if(www.error == null){
			NWParser parser = new NWParser ();
			MONTHCARD_DATA _monthcard = parser.ParserAccMonthcardFromJsonString (www.text);
			
			MonoBehaviour.print("月卡"+www.text); //値を設定したのでサーバーから帰ってくるもの
			Data_NetWork.Instance.Monthcard = _monthcard;
		}
		
		long _time=Util.Get_NowTime();
		StartCoroutine(Net_AccRankaward(  _time,CallBack_AccRankaward));
		
	}

    #region 通信関連
    //　排行奖励受け取り
    public IEnumerator Net_AccRankaward(long _time, NMRequestCallback callback)
    {
        MonoBehaviour.print("发送排行榜奖励id:" + Util_Setting.Get_UserId());
        string url = Util_Setting.Get_ServerUrl() + "/acc/grankreward.kfb";
        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }

    private void CallBack_AccRankaward(WWW www)
    {
        // As with the month card, an error skips the update but not the next request.
        if (www.error == null)
        {
            NWParser parser = new NWParser();
            RANKAWARD_DATA _rankaward = parser.ParserAccRankawardFromJsonString(www.text);

            MonoBehaviour.print("排行奖励" + www.text); //値を設定したのでサーバーから帰ってくるもの
            Data_NetWork.Instance.rankward = _rankaward;
        }

		long _time=Util.Get_NowTime();

		StartCoroutine(Net_AccTutorialPart( _time,CallBack_AccTutorialPart));

    }

	public IEnumerator Net_AccTutorialPart(long _time, NMRequestCallback callback){
		MonoBehaviour.print("发送教学进度id:"+Util_Setting.Get_UserId());
		
		string url =Util_Setting.Get_ServerUrl()+"/acc/gettuto.kfb";
		string id =Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		WWWForm form = new WWWForm();
		form.AddField ("ID",id);
		form.AddField("SK",sk.ToString());
		
		WWW www = new WWW(url,form);

		
		yield return www;
		
		callback(www);
	}
	
	
	private void CallBack_AccTutorialPart(WWW www)
	{
		// On a request error the connection popup comes up; its OK retries the title's last
		// Network_Mgmt request (the friends ranking), whose reply leads back here.
		if(www.error == null){
			NWParser parser = new NWParser ();
			int TutorialRate = parser.ParserAccTutorialFromJsonString (www.text);
			
			MonoBehaviour.print("教学进度"+www.text); //値を設定したのでサーバーから帰ってくるもの
			Globle.TutorialRate = TutorialRate;
			// A progress of 0 sends the player to the tutorial scene; any other value goes to the
			// main menu.
			if(TutorialRate == 0)
			{
				//教学に行く
				Util.Next_Scenes(Scene_Type.Game_Tutorial);
			}
			else
			{
				//メインメニューに行く
				Util.Next_Scenes(Scene_Type.Menu_Main);
			}
		}else{
			menu_popup.instance.Set_Popup(Message_State.NET_NOTCONNECT);
		}
		
	}
	
	#endregion
}
