/*
 * Runs the options panel. It shows stored on/off settings as coloured ON/OFF buttons, toggles and
 * saves them, sends the push setting and account withdrawal to the server, and posts activation
 * codes. Button handlers either toggle a setting through Set_Option or open a confirm popup. The
 * popup's answer comes back through Evnet_Popup while the panel is shown. Server replies land in
 * Event_NetWork, which finishes the push toggle or moves the withdraw flow on through
 * Change_State.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class menu_option : MonoBehaviour 
{
	/// <summary>
	/// Stage of the logout/withdraw flow; only Change_State writes it.
	/// </summary>
	WITHDRAW_STATE m_state = WITHDRAW_STATE.NONE;
	
	public UILabel m_sub_text = null;
	public UIButton[] m_button = null;
	public GameObject[] content = null;

	public GameObject    AC = null;
	public UILabel       AC_label = null;
	public UILabel       AC_MSG = null;


	///################################
	/// 디폴트 함수들
	///################################

	public void Show_Option () 
	{
		// The settings are redrawn from saved data only when the second content page is active.
		if( content[1].active )
		{
			Init_Option();
		}

		Util.Move_Panel( gameObject, true );
		// Show_Option and Hide_Option must stay paired. Subscribing twice without an unsubscribe
		// would make each popup answer run Evnet_Popup twice.
		menu_popup.instance.successEvent += Evnet_Popup;
	}
	void Hide_Option () 
	{
		menu_popup.instance.successEvent -= Evnet_Popup;
		Util.Move_Panel( gameObject, false );
		BaseGame.sound.Play_OneShot( Re_Sound.EFF_BUTTON );

		if( Application.loadedLevelName == Scene_Type.Menu_Main.ToString() )
		{
			BaseGame.uicontrol.Set_UiActive(gameObject.name, false );
		}
	}
	
	///################################
	/// 초기화 함수들
	///################################
	
	void Init_Option()
	{
		for( int i = 0; i < m_button.Length; i++  )
		{
			// The loop index is cast to OPTION_STATE and also indexes option, so button order,
			// enum order and saved slots must line up (sound 0, effect 1, push 2, quality 3, as
			// used below). Passing true keeps this redraw from saving or playing sounds.
			Set_Option((OPTION_STATE)i, SaveLoad.instance.Get_Data().option[i], true );
		}
	
		m_sub_text.text = string.Format( "当前版本号:" + Util_Setting.Get_Version() );
	}
	void Set_Option( OPTION_STATE _state, bool _isSet, bool _isinit )
	{
		int select = (int)_state;
		UILabel text_label = m_button[select].GetComponentInChildren<UILabel>();
		UISprite tn_image =  m_button[select].GetComponentInChildren<UISprite>();
		Color tn_color = new Color();

		if( _isSet )
		{
			text_label.text = "ON";
			tn_color =  new Color( 0.375f, 0.26f, 0.69f  );
		}
		else
		{
			text_label.text = "OFF";
			tn_color = new Color( 0.22f, 0.25f  , 0.27f );
		}

		tn_image.color = tn_color;
		// Giving default, hover and pressed the same colour keeps the button from changing colour
		// when touched; UpdateColor applies it at once.
		m_button[select].defaultColor = tn_color;
		m_button[select].hover        = tn_color;
		m_button[select].pressed      = tn_color;
		m_button[select].UpdateColor(true, false );

		// Only a user toggle writes the new value into save data and saves it. Turning sound or
		// effects on also plays a sample as feedback.
		if( !_isinit )
		{
			SaveLoad.instance.Get_Data().option[select] = _isSet;
			SaveLoad.instance.Save_Data();

			if( _isSet )
			{
				if( _state == OPTION_STATE.SOUND )
				{
					BaseGame.sound.Play_Music(Re_Sound.BGM_MENU, false );
				}
				else if( _state == OPTION_STATE.EFFECT )
				{
					BaseGame.sound.Play_OneShot( Re_Sound.EFF_BUTTON );
				}
			}
		}
	}

	///////////////////////////////////
	/// 옵션 버튼 클릭시 호출되는 함수들
	///////////////////////////////////

	void Set_Sound()
	{
		Set_Option(OPTION_STATE.SOUND, !SaveLoad.instance.Get_Data().option[0], false );

		// Set_Option has already saved the flipped value, so this reads the new state: on restarts
		// menu music, off stops it.
		if( SaveLoad.instance.Get_Data().option[0] )
		{
			BaseGame.sound.Play_Music(Re_Sound.BGM_MENU, true );
		}
		else
		{
			BaseGame.sound.Stop_Music();
		}
	}
	void Set_Effect()
	{
		Set_Option(OPTION_STATE.EFFECT, !SaveLoad.instance.Get_Data().option[1], false );
	}
	void Set_Push()
	{
		// Push is not flipped here. The inverted value goes to the server, and the local toggle
		// happens only when ACC_OPTPUSH succeeds in Event_NetWork.
		Network_Mgmt.Instance.param[0] = (!SaveLoad.instance.Get_Data().option[2]).ToString();
		Network_Mgmt.Instance.Request_Process( NetState.ACC_OPTPUSH, Event_NetWork );
	}
	void Set_Quality()
	{
		Set_Option(OPTION_STATE.QUALITY, !SaveLoad.instance.Get_Data().option[3], false );
	}

	void Set_Tutorial()
	{
		// Tutorial, logout and withdraw only open confirm popups; the chosen action runs later
		// from Evnet_Popup.
		menu_popup.instance.Set_Popup(Message_State.GOTO_TUTORIAL);
	}
	void Set_Logout()
	{
		menu_popup.instance.Set_Popup(Message_State.GAME_LOGOUT);
	}
	void Set_GameWithDraw()
	{
		menu_popup.instance.Set_Popup(Message_State.GAME_WITHDRAW);
	}
	void Set_Copy()
	{
	}
	void Set_Help()
	{
		Application.OpenURL( Util_Setting.HelpUrl );
	}

	void ShowAC ()
	{
		AC.SetActive(true);
		// Clears the code field so each opening starts empty.
		AC_label.text = "";
	}

	void HideAC ()
	{
		AC.SetActive(false);
	}

	void SetAC ()
	{
		long index_time = Util.Get_NowTime();			
		StartCoroutine( Net_AccAC( index_time, CallBack_AccAC ) );
	}

	/// <summary>
	/// Posts the user id, the login SK value and the code typed into AC_label as a form. It waits
	/// for the request to finish, then hands the WWW to the callback whatever the outcome.
	/// </summary>
	public IEnumerator Net_AccAC( long _time, NMRequestCallback callback)
	{
		print("发送激活码id:" + Util_Setting.Get_UserId() + "CODE" + AC_label.text);
		string url = Util_Setting.Get_ServerUrl() + "/acc/activecode.kfb";
		string _id = Util_Setting.Get_UserId();
		int _sk = Data_NetWork.Instance.logindata.SK;
	
		WWWForm form = new WWWForm();
		form.AddField("ID", _id );
		form.AddField("SK", _sk.ToString() );
		form.AddField("CODE", AC_label.text );

		WWW www = new WWW(url, form);			
		yield return www;
		
		callback(www);
	}

	void CallBack_AccAC( WWW www )
	{
		// On a transport error nothing is written to AC_MSG.
		if( www.error == null )
		{
			print("返回激活码" + www.text);
			
			JSONNode total_node = JSON.Parse( www.text );

			// RC "0" shows the fixed reward-in-mail message, and RC "1" to "4" show the server's
			// ERR text. Any other RC leaves AC_MSG as it was.
			switch( (string)total_node["RC"] )
			{
				case "0":
				AC_MSG.text = "请到邮件收取奖励";
				break;
				
				case "1":
				AC_MSG.text = (string)total_node["ERR"];	
				break;
				
				case "2":
				AC_MSG.text = (string)total_node["ERR"];
				break;
				
				case "3":
				AC_MSG.text = (string)total_node["ERR"];
				break;
				
				case "4":
				AC_MSG.text = (string)total_node["ERR"];
				break;
			}
		}
	}



	
	///################################
	/// 서버연동
	///################################
	void Change_State(WITHDRAW_STATE _state )
	{
		m_state = _state;
		
		switch( _state )
		{
			// Withdrawal is two-step: the popup answer only sends ACC_WITHDRAW, and GAME_WITHDRAW
			// runs after the server reports success.
			case WITHDRAW_STATE.SERVER_WITHDRAW:
			  Network_Mgmt.Instance.Request_Process( NetState.ACC_WITHDRAW, Event_NetWork );
			break;

			case WITHDRAW_STATE.GAME_LOGOUT:
			  Util_Game.Set_LoadingImg(true);
			  // Logout and withdraw both clear both save stores before the scene change. Logout
			  // returns to the title scene. Withdraw goes to the login scene, clears the tourist
			  // flag and calls the Android logout.
			  SaveLoad.instance.Reset();
			  SaveLoad_Other.instance.Reset();
			  Util.Next_Scenes( Scene_Type.Menu_Title );
			break;

			case WITHDRAW_STATE.GAME_WITHDRAW:
			  Util_Game.Set_LoadingImg(true);
			  SaveLoad.instance.Reset();
			  SaveLoad_Other.instance.Reset();
			  Util.Next_Scenes( Scene_Type.LoginSystem );
				Globle.is_tourist = false; 
				QQMainPanel.StartLogin = true;
				QQMainPanel.CallAndroidLogout();
			break;
		}
	}
	
	///################################
	/// 이벤트 함수들
	///################################
	void Evnet_Popup(  Message_State _state, bool _success )
	{
		switch( _state )
		{
			case Message_State.GAME_LOGOUT:
			  Change_State(WITHDRAW_STATE.GAME_LOGOUT);
			break;

			case Message_State.GAME_WITHDRAW:
			  Change_State(WITHDRAW_STATE.SERVER_WITHDRAW);
			break;

			case Message_State.GOTO_TUTORIAL:
			  Util.Next_Scenes(Scene_Type.Game_Tutorial);
			break;
		}
	}

	///################################
	/// 네트워크 함수
	///################################
	
	void Event_NetWork( NetState _state, NetProcess _process )
	{
		// Event_Minus runs first for every reply, whatever its state or result.
		Network_Mgmt.Instance.Event_Minus();
		
		if( _state == NetState.ACC_OPTPUSH )
		{
			if (  _process == NetProcess.Success )
			{
				Set_Option(OPTION_STATE.PUSH, !SaveLoad.instance.Get_Data().option[2], false );
				
				// After push is turned on, a notice is shown if the saved user info marks messages
				// as blocked.
				if( SaveLoad.instance.Get_Data().userinfo.message_blocked && SaveLoad.instance.Get_Data().option[2] )
				{
					//##Text_034
					//현재 푸시가 차단되어 있습니다. \n실제 푸시를 받으시려면 [설정]-[푸시메시지]를 허용으로 변경주세요. \n푸쉬설정 기능은 [옵션]의 설정을 통해 변경이 가능 하십니다.	
					menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, Text_Game.Get_text( TestType.Common, "TEXT_034", 0) );
				}
			}
		}
		else if ( _state == NetState.ACC_WITHDRAW )	
		{
			if (  _process == NetProcess.Success )
			{
				Change_State(WITHDRAW_STATE.GAME_WITHDRAW);
			}
		}
	}
}
