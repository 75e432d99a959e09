/*
 * Sends the game's server requests and turns their responses into client state, as one Unity
 * component found or created on demand through Instance. A caller passes a NetState and a handler
 * to Request_Process. That call subscribes the handler, marks the request started (loading image,
 * attempt count, 11-second timeout coroutine) and runs a request coroutine whose response comes
 * back to a matching CALLBACK_ method. Each callback either parses the response, writes it into
 * Data_NetWork, SaveLoad, GameParms and Util_Game, and reports Success, or it reports DataError or
 * ConnectError. Set_NetProcess(NetProcess) stops the timeout, hides the loading image, notifies
 * state_event and then resets the attempt count or shows error popups. Only one request is tracked
 * at a time, through net_state and net_process.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Network_Mgmt : MonoBehaviour {
	
	//서버관련
	public	bool					IsDebug;
	/// <summary>
	/// Receives (net_state, process) from every call of the one-argument Set_NetProcess, before
	/// that method resets the attempt count or shows popups. Request_Process adds handlers;
	/// Event_Minus, Event_Empty and OnDestroy remove them.
	/// </summary>
	public event Action< NetState,NetProcess> state_event;
	/// <summary>
	/// Changed only by the two-argument Set_NetProcess. Follow-up requests started from callbacks
	/// (rankings, friend info) therefore report under the state of the request that started them.
	/// </summary>
	[HideInInspector] public NetState		net_state;
	/// <summary>
	/// Stays Start while a request is pending. TimeOutDelay, Retry_NetProcess and
	/// Set_NetworkConnectError read it to decide whether to act.
	/// </summary>
	[HideInInspector] public NetProcess		net_process;
	[HideInInspector] public int			retry_count;
	/// <summary>
	/// Caller-filled request inputs. The shown requests read only param[0], passing it through
	/// unchanged for push option, achievement reward, mail, app-product and event-reward requests.
	/// </summary>
	[HideInInspector] public string[]		param = new string[ 4 ];
	
	/// <summary>
	/// Each Net_ method it returns is run as a coroutine on this component and hands the finished
	/// WWW to the callback passed with it.
	/// </summary>
	private NMRequest		_nmrequest	= new NMRequest();
	private static			Network_Mgmt	_instance;
	
	/// <summary>
	/// Shared JSON parser; CALLBACK_SHOPBUYAPPPROD is the one callback that uses its own instance
	/// instead.
	/// </summary>
	private NWParser		parser				= new NWParser();
	/// <summary>
	/// Holds only the handler from the latest Request_Process call, because it is overwritten each
	/// time. Retry_NetProcess re-registers it and Event_Minus removes it.
	/// </summary>
	private event Action< NetState,NetProcess> save_state_event;
	
	/// <summary>
	/// Set when PLAY_FINISH is requested and cleared by the first ranking response after it, so
	/// only that response checks for a rank-up.
	/// </summary>
	private bool			GameIsFinish	= false;
	
	public static Network_Mgmt Instance
	{
		get
		{
			// An existing Network_Mgmt in the scene is reused first; only when none exists is a
			// GameObject named "Network_Control" created to carry a new one.
			if( _instance == null )
			{
				_instance = FindObjectOfType( typeof( Network_Mgmt ) ) as Network_Mgmt;
				
				if( _instance == null )
				{
					_instance	= new GameObject( "Network_Control" ).AddComponent<Network_Mgmt>();
				}
			}
			
			return _instance;
		}
		set
		{
			_instance	= value;
		}
	}
	
	public void Event_Empty()
	{
		// Drops every subscriber at once, including handlers registered by other screens, not just
		// the latest one.
		state_event	= null;
	}
	
	public void Event_Minus()
	{
		// Removes one registration of the latest handler. If retries or repeated requests added it
		// several times, the remaining copies still fire.
		state_event	-= save_state_event;
	}


	void	OnDestroy()
	{
		// Clearing the static cache here lets the next Instance access find or create a fresh
		// component instead of returning this destroyed one.
		state_event	= null;
		_instance	= null;
	}
	
	void	Awake()
	{
		// Starting at zero makes the first request show the loading image.
		retrycount	= 0;
	}
	
	public int retrycount
	{
		get
		{
			return retry_count;
		}
		set
		{
			retry_count	= value;
		}
	}

	#region 이벤트등록,요청
	public 	void	Request_Process(NetState _state,Action< NetState,NetProcess> _state_event)
	{
        
		// Subscriptions accumulate: every call adds _state_event again, including calls from
		// Retry_NetProcess, so a handler added twice runs twice per notification.
		state_event				+= _state_event;
		save_state_event		= null;
		save_state_event		= _state_event;
		
		// The request is marked Start before the switch, so the loading image and timeout start
		// even for a state the switch does not handle. Such a request then ends as TimeOut after
		// 11 seconds without any network call.
		Set_NetProcess( _state , NetProcess.Start );
        	
		// 요청 파라미터 사전처리
		long _nowtime			= Util.Get_NowTime();											// 현재 시간값
		// Turns the saved character slot into the id form the requests take, the inverse of the ID
		// - ITEMS.CHR_0 mapping in Set_SendSaveData.
		int _chrindex			= SaveLoad.instance.Get_Data().selectchr + ITEMS.CHR_0;			// 캐릭터 인덱스
		// Used only by the ACC_EVENTDIRECTRW case.
		string _itemtar			= Instance.param[ 0 ];
		
		switch( _state)
		{
		case NetState.ACC_NOTICE:
			{
				
				StartCoroutine( _nmrequest.Net_Accnotice( _nowtime,CALLBACK_ACCNOTICE ) );
			}
			break;
			
		case NetState.ACC_LOGIN:
			{	
				// The MD5 signs the user id and _nowtime in a fixed format, and the same _nowtime
				// is passed alongside it.
				string _md5		= Common.Get_MD5( string.Format("{0}_goodluck_{1}_gg" , Util_Setting.Get_UserId() , _nowtime));				
				StartCoroutine( _nmrequest.Net_Acclogin( Util_Setting.Get_UserId() , _nowtime , _md5 ,CALLBACK_LOGIN ) );

			}
			break;

			
		case NetState.ACC_ATTRW:
			{
				StartCoroutine( _nmrequest.Net_AccattRw( _chrindex , CALLBACK_ATTENDANCES ) );
			}
            break;

		case NetState.FriendsRank:
            {
                // The friend-info callback reports FRISuccess rather than Success, which makes
                // Set_NetProcess rebuild the main-menu friend ranking.
                StartCoroutine( _nmrequest.Net_Frinfo(null,CALLBACK_FRINFO));
            }
            break;
		case NetState.TotalRank:
            {
                // Outside a finished game GameIsFinish is false, so CALLBACK_AllRank only stores
                // the list.
                StartCoroutine( _nmrequest.Net_AllRank( CALLBACK_AllRank ) );
            }
            break;
		case NetState.InviteFriends:
            {
				//초대 친구리스트 받아오기
                StartCoroutine( _nmrequest.Net_FrinvRw(CALLBACK_FRINVRW));
            }
            break;

		case NetState.Mission:
			{
				StartCoroutine(_nmrequest.Net_Mission(CALLBACK_ACCMission));
			}
            break;

		case NetState.Notice:
			{
				StartCoroutine(_nmrequest.Net_Notice(CallBack_ACCNotice));
			}
			break;

		case NetState.Monthcard:
			{
				StartCoroutine(_nmrequest.Net_Monthcard(CALLBACK_ACCMonthcard));
			}
			break;

		case NetState.MonthcardReward:
			{
				// MonthcardReward, ReceiveGrankReward and InfinityReward share CALLBACK_ACCACHRW
				// with ACC_ACHRW. Each reward result is therefore stored as achrwdata and applied
				// through Set_ComResultData.
				StartCoroutine(_nmrequest.Net_MonthcardReward(CALLBACK_ACCACHRW));
			}
			break;

		case NetState.ReceiveGrankReward:
			{
				StartCoroutine(_nmrequest.Net_ReceiveGrankReward(CALLBACK_ACCACHRW));
			}
			break;

		case NetState.Infinity:
			{
				StartCoroutine(_nmrequest.Net_Infinity(CALLBACK_ACCInfinity));
			}
			break;
		
		case NetState.InfinityReward:
			{
				StartCoroutine(_nmrequest.Net_ReceiveInfinityReward(CALLBACK_ACCACHRW));
			}
			break;

		case NetState.ACC_OPTPUSH:
			{
				StartCoroutine( _nmrequest.Net_AccoptPush( param[ 0 ],CALLBACK_ACCOPTPUSH ) );
			}
            break;
		
		case NetState.ACC_WITHDRAW:
            {
            	// The signature includes the session key from the last login response, so this
            	// needs a successful ACC_LOGIN earlier in the session.
            	int _sk					= Data_NetWork.Instance.logindata.SK;
				string _md5				= Common.Get_MD5( string.Format("{0}_ur_{1}_hero{2}" , Util_Setting.Get_UserId() , _nowtime , _sk ) );
				
				StartCoroutine( _nmrequest.Net_Accwithdraw( _nowtime , _md5 , CALLBACK_ACCWITHDRAW ) );
            }
            break;

		case NetState.WEEK_GETWEEK:
			{
				StartCoroutine( _nmrequest.Net_WeekgetWeek( CALLBACK_WEEKGETWEEK ) );
			}
			break;
		
		case NetState.ACC_ACHLIST:
            {
				StartCoroutine( _nmrequest.Net_AccachList( CALLBACK_ACCACHLIST ) );
            }
            break;
			
		case NetState.ACC_ACHRW:
            {
				StartCoroutine( _nmrequest.Net_AccachRw( _chrindex,param[ 0 ],CALLBACK_ACCACHRW) );
            }
            break;

		case NetState.RANK_WEEKRW:
			{
				StartCoroutine( _nmrequest.Net_RankweekRw( _chrindex,CALLBACK_RANKWEEKRW) );
			}
			break;

		case NetState.FR_INV:
			{
				// invate_cnt is set at login and replaced by each CALLBACK_FRINV, so every invite
				// is signed with the count from the previous reply. selectedUserId must be set by
				// the caller beforehand.
				int _inv_cnt	= Data_NetWork.Instance.invate_cnt;
				int _sk			= Data_NetWork.Instance.logindata.SK;
				string _md5		= Common.Get_MD5( string.Format("{0}_IDD_{1}_372Q{2}" , Util_Setting.Get_UserId() , _sk , _inv_cnt ) );
				string _sel_id	= Data_NetWork.Instance.selectedUserId;
				StartCoroutine( _nmrequest.Net_Frinv( _inv_cnt,_sel_id, _md5,CALLBACK_FRINV) );
			}
			break;
		
		case NetState.MAIL_LIST:
			{
				StartCoroutine( _nmrequest.Net_Maillist( CALLBACK_MAILLIST ) );
			}
			break;

		case NetState.MAIL_RECV:
			{
				StartCoroutine( _nmrequest.Net_Mailrecv( _chrindex,param[ 0 ],CALLBACK_MAILRECV ) );
			}
			break;

        case NetState.MAIL_RECV_ITEM:
            {
                StartCoroutine( _nmrequest.Net_MailrecvItem( _chrindex, param[ 0 ], CALLBACK_MAILRECVITEM ) );
            }
            break;

        case NetState.MAIL_PUNCH:
            {
                StartCoroutine( _nmrequest.Net_Mailpunch( param[ 0 ] , CALLBACK_MAILPUNCH ) );
            }
            break;

		case NetState.SHOP_BUY:
			{
				int _marketidx			= Util_Setting.Get_Market_Index();
				// All purchase details come from the BaseGame.buyinfo entry at buy_select, which
				// must point at the chosen entry before the request.
				int _buyitem			= (int)BaseGame.buyinfo[ BaseGame.buy_select ].buy_item;
				bool _buy_im			= BaseGame.buyinfo[ BaseGame.buy_select ].buy_immediately;
				int _buypercent			= BaseGame.buyinfo[ BaseGame.buy_select ].buy_dc_percent;
				int _buyprice			= BaseGame.buyinfo[ BaseGame.buy_select ].buy_price;
				
				StartCoroutine( _nmrequest.Net_Shopbuy( _chrindex,_buyitem,_marketidx,_buy_im,_buypercent,_buyprice,CALLBACK_SHOPBUY ) );					
			}
			break;

		case NetState.SHOP_BUYAPPPROD:
			{
				StartCoroutine( _nmrequest.Net_ShopbuyAppProd( _chrindex,param[ 0 ],CALLBACK_SHOPBUYAPPPROD ) );					
			}
			break;

		case NetState.ACC_TUTORW:
			{
				StartCoroutine( _nmrequest.Net_AcctutoRw( CALLBACK_ACCTUTORW ) );
			}
			break;

		case NetState.ACC_REVRW:
			{
				StartCoroutine( _nmrequest.Net_AccrevRw( CALLBACK_ACCREVRW ) );
			}
			break;
		case NetState.PLAY_START:
			{
				Globle.ClearMission();

				//내순위를 가져온다
				RankFriendInfo _myrank = Data_NetWork.Instance.ALLFriendsinfo.Find(
					(rank)=>
					{
						// UserRank holds the player's rank before the game. CALLBACK_AllRank
						// compares against it after PLAY_FINISH to decide whether the rank-up
						// effect is shown. A player not in ALLFriendsinfo (or before it is
						// loaded) has no rank to compare: 0, so no rank-up is shown.
						return rank.ID == Globle.User_Info.userid;
					});
				Data_NetWork.Instance.UserRank = _myrank != null ? _myrank.Rank : 0;

				// Character id and level are taken fresh from the saved selection; the pet id is
				// BaseGame.sel_pet offset by ITEMS.PET_0.
				int _selectchr		= SaveLoad.instance.Get_Data().selectchr;
				_chrindex			= _selectchr + ITEMS.CHR_0;
				int _petindex		= (int)BaseGame.sel_pet + ITEMS.PET_0;
				int _chrlv			= Util_Game.Get_Chrlevel( _selectchr );
				
				StartCoroutine( _nmrequest.Net_Playstart( _chrindex,_chrlv,_petindex,CALLBACK_PLAYSTART ) );
			}
			break;
		
		case NetState.PLAY_FINISH:
			{
				// Arms the rank-up comparison in CALLBACK_AllRank, which CALLBACK_PLAYFINISH
				// triggers after a successful finish.
				GameIsFinish			= true;
				// Signed over the gamekey stored by CALLBACK_PLAYSTART, so a PLAY_START must have
				// succeeded first.
				string _md5				= Common.Get_MD5( string.Format("{0}_dae_{1}_bak" , Util_Setting.Get_UserId() , Data_NetWork.Instance.gamekey) );
				
				StartCoroutine( _nmrequest.Net_Playfinish( Data_NetWork.Instance.gamekey,_md5,CALLBACK_PLAYFINISH ) );
				// Both requests start together with the same key and signature; only
				// CALLBACK_PLAYFINISH reports a result or updates state.
				StartCoroutine( _nmrequest.Net_PlayfinishMission( Data_NetWork.Instance.gamekey , _md5 , CALLBACK_PLAYFINISHMission ) );
			}
			break;

		case NetState.ACC_EVENTDIRECTRW:
			{
				StartCoroutine( _nmrequest.Net_AccEventDirectRw( _itemtar,CALLBACK_ACCEVENTDIRECTRW) );
			}
			break;

		case NetState.ACC_GAMBLE:
			{
				StartCoroutine( _nmrequest.Net_AccGamble( _chrindex,CALLBACK_ACCGAMBLE) );
			}
			break;

		case NetState.PLAY_BOAST:
			{
				string _userid			= Data_NetWork.Instance.selectedUserId;
				
				StartCoroutine( _nmrequest.Net_PlayBoast( _userid,CALLBACK_PLAYBOAST) );
			}
			break;

		case NetState.PLAY_STARTDUNGEON:
			{
				int _selectchr		= SaveLoad.instance.Get_Data().selectchr;
				_chrindex			= _selectchr + ITEMS.CHR_0;
				int _petindex		= (int)BaseGame.sel_pet + ITEMS.PET_0;
				int _chrlv			= Util_Game.Get_Chrlevel( _selectchr );
				
				StartCoroutine( _nmrequest.Net_PlayStartDungeon( _chrindex,_chrlv,_petindex,CALLBACK_PLAYSTARTDUNGEON ) );
			}
			break;
		
		case NetState.PLAY_FINISHDUNGEON:
			{
				// Uses the gamekey stored by CALLBACK_PLAYSTARTDUNGEON.
				string _md5				= Common.Get_MD5( string.Format("{0}_dae_{1}_bak" , Util_Setting.Get_UserId() , Data_NetWork.Instance.gamekey) );
				
				StartCoroutine( _nmrequest.Net_PlayFinishDungeon( Data_NetWork.Instance.gamekey,_md5,CALLBACK_PLAYFINISHDUNGEON ) );
			}
			break;

		case NetState.ACC_ACIVITYLIST:
			{
				StartCoroutine( _nmrequest.Net_AccActivitylist( CALLBACK_ACTICITYLIST) );
			}
			break;
		}	
	}
	
	/// <summary>
	/// Only Start has an effect beyond recording the values. Any other process passed here is
	/// stored without stopping the timer or notifying subscribers.
	/// </summary>
	public void	Set_NetProcess( NetState _state ,NetProcess _process )
	{
		net_state			= _state;
		net_process			= _process;
		
		if( _process == NetProcess.Start )
		{
			if( retrycount == 0 )
			{
				Util_Game.Set_LoadingImg(true);		
			}
			
			// retrycount counts attempts at the current request; it goes back to 0 on Success,
			// FRISuccess or a DataError (which is not retried). A TimeOut or ConnectError leaves it
			// above zero, so a retry does not show the loading image a second time.
			++retrycount;
			
			// Started by name, so the one-argument Set_NetProcess can stop it by name.
			Set_TimeOutDelay( net_state );		
		}
	}

	
	/// <summary>
	/// Ends the tracked request: every outcome, including Start passed here, hides the loading
	/// image and notifies subscribers.
	/// </summary>
	public void	Set_NetProcess( NetProcess process )
	{
		net_process			= process;
		
		if( process != NetProcess.Start )
		{
			// StopCoroutine with a string stops the TimeOutDelay coroutines this component started
			// by that name. Passing Start keeps the timer running.
			StopCoroutine( "TimeOutDelay" );
		}			
		
		Util_Game.Set_LoadingImg(false);		
		
		if( state_event != null )
		{
			// Subscribers run before the switch. During the notification retrycount still counts
			// the finished attempt, and DataError popups have not appeared yet.
			state_event( net_state , process );
		}		
	
		switch( process )
		{
		case NetProcess.Success:
			{
				retrycount				= 0;
			}
			break;
			
		case NetProcess.DataError:
			{
				retrycount				= 0;
				Check_ErrorState();
			}
			break;
			
		case NetProcess.TimeOut:
		case NetProcess.ConnectError:
			{
				// A request under NetState.NULL fails silently; retrycount is left above zero so a
				// retry keeps the loading image hidden.
				if( net_state != NetState.NULL )
				{
					menu_popup.instance.Set_Popup( Message_State.NET_NOTCONNECT );
				}
			}
			break;
		
		case NetProcess.FRISuccess:
			{
				retrycount				= 0;
				
				// GameObject.Find only sees active objects, so the friend ranking is rebuilt only
				// while the main-menu panel is shown.
				if( GameObject.Find( "12_menu_main" ) )
				{
					Util.SendMessage_UiPanel( "12_menu_main","Create_FriendsRank" );
				}
			}
			break;
		}
	}

	
	public	void	Retry_NetProcess()
	{
		// A DataError is not retried; TimeOut and ConnectError are, as is a still-pending Start.
		if( net_process == NetProcess.DataError )
		{
			return;
		}
		
		// Reissues the last state with the last handler, and Request_Process subscribes that
		// handler once more.
		Request_Process( net_state,save_state_event );
	}

	
	void	Check_ErrorState() 
    {		
		// Reacts to the error code in Data_NetWork.Instance.errorMsg, which
		// Set_NetworkConnectError also writes.
		switch( Data_NetWork.Instance.errorMsg )
		{
		case RC_RESPONSE.CANNOT_START_NO_PUNCH:
			{
				// Running out of this resource opens the joomuck shop panel instead of showing a
				// popup.
				Util.SendMessage_UiPanel( "23_shop_joomuck" , "Show_Joomuck" );
				break;
			}
			
		case RC_RESPONSE.WRONG_SESSION_KEY:
			{
				// A session-key mismatch shows a popup with fixed text.
				menu_popup.instance.Set_PopupText( Message_State.NET_SESSIONFAIL , "您已经在另一设备登录..." );
				break;
			}

		case RC_RESPONSE.NOT_ENOUGH_MONEY:
			{
				menu_popup.instance.Set_Popup( Message_State.NET_NOMONEY );
				break;
			}
		
		case RC_RESPONSE.WRONG_WEEK:
			{
				menu_popup.instance.Set_Popup( Message_State.NET_WRONGWEEK );
				break;
			}

		case RC_RESPONSE.BLOCK_USER:
			{
				menu_popup.instance.Set_Popup( Message_State.NET_BLOCKID );
			}
			break;

		case RC_RESPONSE.WRONG_GAME:
			{
			}
			break;
			
		case RC_RESPONSE.DELETED_MAIL:
			{
				menu_popup.instance.Set_Popup( Message_State.NET_DELETED_MAIL );
			}
			break;
		
		case RC_RESPONSE.DUNGEON_EXCEED:
			{
				menu_popup.instance.Set_Popup( Message_State.NET_DUNGEON_EXCEED );
			}
			break;

		default:
			{
				//친구리스트를 제외한 오류는 팝업노출
				if( net_state != NetState.FriendsRank && Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString() )
				{
					menu_popup.instance.Set_Popup( Message_State.NET_ERROR );
				}
			}
			break;
		}       
    }

	//Set Tutorial Info 
	public  void 	SetPart(string info) 
	{
		// Runs outside the request tracking: no loading image, no timeout and no state change or
		// notification.
		StartCoroutine("AccSetTutorialPart", info);
	}
	
	public IEnumerator AccSetTutorialPart(string info)
	{
		// Posts MAC, INFO and UID as a form to the server's client-info path and waits for
		// completion; the response is never read.
		string url	= Util_Setting.Get_ServerUrl() + "/acc/clientinfo.kfb";
		
		WWWForm form			= new WWWForm();
		form.AddField( "MAC"  , Globle.Mac );
		form.AddField( "INFO" , info );
        form.AddField( "UID"  , Globle.User_Info.userid );
        
		WWW www = new WWW( url, form );
		yield return www;
	}
	
	#endregion
	
	#region 타임아웃처리
	
	public void 	Set_TimeOutDelay( NetState _index )
	{
		StartCoroutine( "TimeOutDelay" , _index );
	}
	
	IEnumerator 	TimeOutDelay( NetState _index  )
	{
		yield return new WaitForSeconds( 11f );
		
		// A stale timer does nothing. Example: a Mission request starts at 0 s and a Notice
		// request at 2 s. At 11 s the first timer sees net_state Notice, not Mission, and exits;
		// only the second timer can report TimeOut.
		if( net_state == _index && net_process == NetProcess.Start )
		{
			Set_NetProcess( NetProcess.TimeOut );
		}
	}
	
	/// <summary>
	/// 네트워크 연결 실패 예외처리.
	/// </summary>
	void	Set_NetworkConnectError()
	{
		// Only the first ConnectError after a Start is reported. If CALLBACK_AllRank and
		// CALLBACK_FRINFO, started together after a game finish, both fail, only the first one
		// notifies.
		if( net_process == NetProcess.ConnectError ){
			return;
		}
		
		Set_NetProcess( NetProcess.ConnectError );
		// Set after subscribers were notified, so a handler reading errorMsg during the
		// ConnectError notification sees the earlier value.
		Data_NetWork.Instance.errorMsg		= RC_RESPONSE.NET_CONNECTERROR;
	}

	#endregion
	
	#region ACCOUNT CC

	void CALLBACK_ACCNOTICE(WWW www)
	{
		// Callback pattern used throughout: a transport error reports ConnectError, a null parse
		// result reports DataError, and otherwise data is stored before Success is reported.
		if( www.error == null )
		{	
			if( IsDebug )
			{
				Debug.Log( "[1]公告返回 CALLBACK_ACCNOTICE " + www.text );
			}
			NOTICE_DATA _robj 			= parser.parseAccnoticeFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.noticedata		= _robj;
				foreach( NT_DATA _nt in Data_NetWork.Instance.noticedata.NT )
				{
					// notice_event becomes 100 if any entry has EIDX 100; otherwise it keeps
					// whatever value it had before this response.
					if( _nt.EIDX == 100 )
					{
						Data_NetWork.Instance.notice_event		= _nt.EIDX;
					}
				}
				
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
	}

	void CALLBACK_LOGIN(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "[2]登陆返回 CALLBACK_LOGIN <<<addCallback>>>\n" + www.text );
			}
			
			Login_Data _robj 			= parser.parseLoginFromJsonString( www.text );
			
			if( _robj != null  )
			{
				// Stored first because later requests read its SK (ACC_WITHDRAW, FR_INV) and
				// CALLBACK_WEEKGETWEEK reads its WK.
				Data_NetWork.Instance.logindata		= _robj;
				
				// Applied before Success so subscribers already see the loaded player data.
				Set_SendSaveData(_robj);
				
				Set_NetProcess( NetProcess.Success );
                
				// Reports tutorial part "94" through the untracked SetPart post.
				SetPart("94");
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}
	
	/// <summary>
	/// Shared by the login and both dungeon callbacks; DNEXTDT goes through Util.Set_BeforeTime, as
	/// the PNDT times do.
	/// </summary>
	private void	Set_DengeonInfo( DUNGEON_INFO _info )
	{
		Data_NetWork.Instance.dungeon_maxcnt		= _info.DLIMIT;
		Data_NetWork.Instance.dungeon_cnt			= _info.DCNT;
		Data_NetWork.Instance.dungeon_jumuck		= _info.DPUNCH;
		Data_NetWork.Instance.dungeon_time			= Util.Set_BeforeTime( _info.DNEXTDT );
	}

	private void	Set_SendSaveData( Login_Data logindata )
	{
        // 초기 데이터셋팅
		SaveLoad.instance.Init_SerVerData();					
		// Init_SerVerData runs before any server value is applied, so the values below are written
		// after it.
		GameParms.Set_Dragonball( logindata.BL );		
		GameParms.SetCoin( logindata.GD );				
		Util_Game.Set_Joomuck( logindata.PN );				
		Data_NetWork.Instance.joomucktime	= Util.Set_BeforeTime(logindata.PNDT);
        
        // 던전 데이터셋팅
		Set_DengeonInfo( logindata.DUNGEONINFO );
        
        // 게임 포인트 셋팅
		Util_Game.Init_GamePoint( logindata.GP );
		
        // 푸시셋팅
		SaveLoad.instance.Get_Data().option[ (int)OPTION_STATE.PUSH ]			= logindata.PUSH;
		
        // 스테이지 데이터셋팅
		int _lastcommon				= 0;
		int _scount					= logindata.G.Count;
		int _sgindex				= 0;
		
		for( int ix = 0 ; ix < _scount ; ix++ )
		{
			_sgindex						= logindata.G[ix].GN;			// 완료된 스테이지 인덱스 + 1

			// GN values of 9998 and above are skipped. All others index stage_data directly, so
			// they must be below its length.
			if( _sgindex	< 9998 )
			{
					SaveLoad.instance.Get_Data().stage_data[ _sgindex ].star	= Util_Game.Get_ResultStarCount( _sgindex ,logindata.G[ ix ].PT,logindata.G[ ix ].RW );
					SaveLoad.instance.Get_Data().stage_data[ _sgindex ].score	= logindata.G[ ix ].PT;
			}
		}
			
		// Finds the first stage with zero stars; if none has zero stars, _lastcommon stays 0.
		for( int ix = 0 ; ix < SaveLoad.instance.Get_Data().stage_data.Length ; ix++ )
		{
			if( SaveLoad.instance.Get_Data().stage_data[ ix ].star == 0 )
			{
				_lastcommon						= ix;
				break;
			}
		}

		// Example: if stars sit at stages 0–2 and stage 3 has none, stage_index is 3. If no stage,
		// or stage 0, has zero stars, G.Count - 1 is used: 5 entries give 4, and 0 entries give
		// -1, clamped to 0.
		if( _lastcommon == 0 )
		{
			_lastcommon						= logindata.G.Count - 1;
			if( _lastcommon < 0 )
			{
				_lastcommon					= 0;
			}
		}
		
		BaseGame.stage_index	= _lastcommon;
		
        // 캐릭터 데이터셋팅
		int _chrCount	= logindata.CH.Count;
		
		int _itemCount	= 0;
		int _chrIndex	= 0;
		int _itemIndex	= 0;
		
		// Clears the first shop_item_gap character levels, so characters missing from CH end up at
		// level 0.
		for( int ix = 0 ; ix < BaseGame.shop_item_gap ; ix++ )
		{
			Util_Game.Set_ChrLevel( ix , 0 );
		}
		
		for( int ix = 0 ; ix < _chrCount ; ix++ )
		{
			// Server ids map to local slots by offset: characters from ITEMS.CHR_0, equipment from
			// ITEMS.ABILITY_MASK and skills from ITEMS.SKILL_CPUNCH.
			_chrIndex					= logindata.CH[ ix ].ID - ITEMS.CHR_0;
			Util_Game.Set_ChrLevel( _chrIndex , logindata.CH[ ix ].LV );
			
			_itemCount					= logindata.CH[ ix ].EQ.Count;
			for( int ik = 0 ; ik < _itemCount ; ik++ )
			{
				_itemIndex				= logindata.CH[ ix ].EQ[ ik ].ID - ITEMS.ABILITY_MASK;
				Data_NetWork.Instance.chr_data[ _chrIndex ].item_level[ _itemIndex ]		= logindata.CH[ ix ].EQ[ ik ].LV;
			}
			
			_itemCount					= logindata.CH[ ix ].SKL.Count;
			for( int ik = 0 ; ik < _itemCount ; ik++ )
			{
				_itemIndex				= logindata.CH[ ix ].SKL[ ik ].ID - ITEMS.SKILL_CPUNCH;
				Data_NetWork.Instance.chr_data[ _chrIndex ].skill_level[ _itemIndex ]		= logindata.CH[ ix ].SKL[ ik ].LV;
				Data_NetWork.Instance.chr_data[ _chrIndex ].skill_count[ _itemIndex ]		= logindata.CH[ ix ].SKL[ ik ].CNT;
			}
		}

		// A selected character left at level 0 falls back to slot 0.
		if( Util_Game.Get_Chrlevel( SaveLoad.instance.Get_Data().selectchr ) < 1 )
		{
			SaveLoad.instance.Get_Data().selectchr			= 0;
		}

        // 펫 데이터셋팅
		_chrCount		= logindata.PET.Count;
		
		// Pet levels are set only for the pets listed in PET; no reset loop runs first.
		for( int ix = 0 ; ix < _chrCount ; ix++ )
		{
			_itemIndex				= logindata.PET[ ix ].ID - ITEMS.PET_0;
			Util_Game.Set_PetLevel( _itemIndex , logindata.PET[ ix ].LV );
		}
		
		// A selected pet left below level 1 falls back to slot 0.
		if( Util_Game.Get_PetLevel( SaveLoad.instance.Get_Data().selectpet ) < 1 )
		{
			SaveLoad.instance.Get_Data().selectpet			= 0;
		}
		
        // 아이템 데이터셋팅
		_chrCount			= logindata.IT.Count;
		
		for( int ix = 0 ; ix < _chrCount ; ix++ )
		{
			// Purchased item counts are indexed by ID - ITEMS.SHOP_JUMP.
			_itemIndex										= logindata.IT[ ix ].ID - ITEMS.SHOP_JUMP;
			Data_NetWork.Instance.menuitem_buy[ _itemIndex ]	= logindata.IT[ ix ].CNT;
		}
		
        // 기타
		Data_NetWork.Instance.invate_cnt						= logindata.INV_CNT;
		Data_NetWork.Instance.isTurorialMenu					= logindata.isTutorialMenu;
	}
	void CALLBACK_ATTENDANCES(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "签到请求返回 <<<addCallback>>>\n" + www.text );
			}
			
			ATTENDANCES_DATA _robj 			= parser.parseAttendancesFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Data_NetWork.Instance.attrwdata	=			_robj;
				
				// Game points from attendance are added to the current total, not replacing it.
				Util_Game.Add_GamePoint( _robj.ADDGP );				
				Set_NetProcess( NetProcess.Success );
                
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}
	
	//전체친구 순위
	void CALLBACK_AllRank(WWW www)
	{
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "请求全服信息返回 Net_Frinfo <<<addCallback>>>\n" + www.text );
			}
			
			List<RankFriendInfo> _robj 			= parser.parseFrinAllFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Data_NetWork.Instance.ALLFriendsinfo				= _robj;
				// Success is reported before the rank check. After a game finish net_state is
				// still PLAY_FINISH, so subscribers get a second Success for it.
				Set_NetProcess( NetProcess.Success );
                
				if(GameIsFinish) 
				{
					// Cleared first so a later TotalRank response does not repeat the comparison.
					GameIsFinish					= false;
					var mySelf = _robj.Find((rank)=> { return rank.ID == Globle.User_Info.userid; } );
					
					// A smaller rank number is better, so a decrease means the player moved up.
					// mySelf is null if the player is missing from the list: no rank-up then.
					if( mySelf != null && mySelf.Rank < Data_NetWork.Instance.UserRank)
					{
						Util.SendMessage_UiPanel( "53_game_result_new" , "SetOverrankTrue"  );
						Util.SendMessage_UiPanel("68_overrank_popup" , "animationStart");
						
						//비교할대상은 밑 순위로 판단. 내가 10,000위면, 10,001인덱스와 비교했을때 어떤게 더 우수한지 판단하는것이기 떄문임. 
						menu_overrank_popup.MenuRankEffect.SetData(mySelf, _robj.Find((rank) => { return rank.Rank == mySelf.Rank + 1; }));
					}
					
					// Saves the new rank as the baseline for the next finished game (0 when missing,
					// as at PLAY_START).
					Data_NetWork.Instance.UserRank = mySelf != null ? mySelf.Rank : 0;
				}
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}
	
	//친구 순위
	void	CALLBACK_FRINFO(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "[3]请求好友信息返回 Net_Frinfo <<<addCallback>>>\n" + www.text );
			}
			
			List< RankFriendInfo> _robj 	= parser.parseFrinfoFromJsonString(www.text );
			
			if( _robj != null  )
			{
				Data_NetWork.Instance.MainFriendsinfo			= _robj;
				// Builds the friend data before FRISuccess triggers the main-menu panel refresh.
				Util_Game.Create_FrData();
				
				Set_NetProcess( NetProcess.FRISuccess );
				
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}

	//任务
	void CALLBACK_ACCMission(WWW www)
	{
		if( www.error == null )
		{	
			if( IsDebug )
			{
				Debug.Log( "任务返回 CALLBACK_ACCMission " + www.text );
			}
			List< Mission > _robj 			= parser.ParseMissionFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.Missions		= _robj;
				// Flags the mission list as newly loaded.
				Data_NetWork.Instance.Missions_update = true;
				print(Data_NetWork.Instance.Missions_update ?  "true":"false");
				Set_NetProcess( NetProcess.Success );
			}
			else
			{
				print("任务返回错误");
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
	}

	//公告
	void CallBack_ACCNotice(WWW www)
	{
		if( www.error == null )
		{	
			if( IsDebug )
			{
				Debug.Log( "公告返回 CALLBACK_ACCMission " + www.text );
			}
			List< Notice > _robj 			= parser.ParseNoticeFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.Notices		= _robj;
				Set_NetProcess( NetProcess.Success );
			}
			else
			{
				print("公告返回错误");
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
	}

	//月卡
	void CALLBACK_ACCMonthcard(WWW www)
	{
		if( www.error == null )
		{	
			if( IsDebug )
			{
				Debug.Log( "月卡奖励返回 CALLBACK_ACCMonthcard " + www.text );
			}
			MONTHCARD_DATA _robj 			= parser.ParseMonthcardFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.Monthcard		= _robj;
                
				Set_NetProcess( NetProcess.Success );
			}
			else
			{
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void CALLBACK_ACCInfinity(WWW www)
	{
		if( www.error == null )
		{	
			if( IsDebug )
			{
				Debug.Log( "无限排行返回 CALLBACK_ACCInfinity " + www.text );
			}
			List< RankFriendInfo > _robj 			= parser.parseFrinInfinityFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.InfinityFriendsinfo		= _robj;
				Set_NetProcess( NetProcess.Success );
			}
			else
			{
				print("无限排行返回错误");
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void	CALLBACK_ACCOPTPUSH(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( " CALLBACK_ACCOPTPUSH <<<addCallback>>>\n" + www.text );
			}
			
			int _rc 					= parser.parseRcFromJsonString( www.text );
			
			// Success only when the parsed result code is 0; any other code is a DataError.
			if( _rc == 0  )
			{
				if( _rc == 0 )
				{
					Set_NetProcess( NetProcess.Success );
				}else{
					Set_NetProcess( NetProcess.DataError );
				}
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void CALLBACK_ACCWITHDRAW(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "CALLBACK_ACCWITHDRAW <<<addCallback>>>\n" + www.text );
			}
			int _rc 					= parser.parseRcFromJsonString( www.text );
			
			// Result code 0 means success; anything else goes through Check_ErrorState.
			if( _rc == 0 )
			{
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
	}


	void CALLBACK_WEEKGETWEEK(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "CALLBACK_WEEKGETWEEK <<<addCallback>>>\n" + www.text );
			}
			
			WEEK_DATA  _robj 			= parser.parseWeekFromJsonString( www.text );
			
			if( _robj != null  )
			{
				SaveLoad.instance.Set_MissionData(_robj);
				SaveLoad_Other.instance.Set_MissionPunch(_robj);
				
				// weekData is copied from the login response's WK, not from this response.
				SaveLoad.instance.Get_Data().weekData						= Data_NetWork.Instance.logindata.WK;
				_robj														= null;
				
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}

	void CALLBACK_ACCACHLIST(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "Net_AccachList <<<addCallback>>>\n" + www.text );
			}
			
			ACHLIST_DATA  _robj 			= parser.parseAccachListFromJsonString( www.text );
			
			if( _robj != null  )
			{
				// The parsed list is not stored; it only decides between Success and DataError.
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void CALLBACK_ACCACHRW(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "<<<addCallback>>>\n" + www.text );
			}
			ACHRW_DATA _robj 			= parser.parseAchRwFromJsonString( www.text );
			
			if( _robj != null  )
			{
				// Shared by four reward requests, so achrwdata always holds the latest of them.
				Data_NetWork.Instance.achrwdata		= _robj;
				
				Set_ComResultData( _robj.SHOPDATA );
				// Refreshes the coin display even in the tutorial scene, where Set_ComResultData
				// skips it.
				GameParms.Refresh_Coin_Dragonball();
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}

	void CALLBACK_RANKWEEKRW(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "CALLBACK_RANKWEEKRW <<<addCallback>>>\n" + www.text );
			}
			
			WEEKRW_DATA _robj 			= parser.parseRankweekRwFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Data_NetWork.Instance.weekrwdata		= _robj;
				// Weekly ranking rewards are applied through the same shop-result path.
				Set_ComResultData( _robj.SHOPDATA );
				
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void CALLBACK_FRINVRW(WWW www)
	{
		if(www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("邀请好友列表请求返回 CALLBACK_FRINV <<<addCallback>>>\n" + www.text);
			}
			
			var rcFriendList = parser.ParseRcFriendJsonString(www.text);
			if( rcFriendList != null )
			{
				// The parsed invite list is handed to FriendsSystem before Success is reported.
				FriendsSystem.Instance.SetFriendsFromJSON(rcFriendList); 

				Set_NetProcess(NetProcess.Success); 
			}else{
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
	}

	//친구초대
	void CALLBACK_FRINV(WWW www)
	{
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "邀请好友请求返回 CALLBACK_FRINV <<<addCallback>>>\n" + www.text );
			}
			
			FRINV_DATA _robj 			= parser.parseFrinvFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Data_NetWork.Instance.frinvdata		= _robj;				
				// Keeps the invite count in step with the server for the next FR_INV signature.
				Data_NetWork.Instance.invate_cnt	= _robj.INVCNT;
				Util_Game.Add_GamePoint( _robj.ADDGP );

				Set_ComResultData( _robj.SHOPDATA );
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}

	//mail
	void CALLBACK_MAILLIST(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "Mail信息列表请求返回 CALLBACK_MAILLIST <<<addCallback>>>\n" + www.text );
			}
			
			List< MailData > _robj 			= parser.parseMaillistFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Data_NetWork.Instance.MailDatas			= _robj;
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
	}

	void CALLBACK_MAILRECV(WWW www)
	{
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "Mail信息处理返回 CALLBACK_MAILRECV <<<addCallback>>>\n" + www.text );
			}
			
			ShopBuy_Data _robj 			= parser.parseShopbuyAppProdFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Set_ComResultData( _robj );
				Set_NetProcess( NetProcess.Success );
				
				// Re-fetches friend info afterwards. Its FRISuccess arrives with net_state still
				// MAIL_RECV and without a timeout.
				ASK_FRINFO();
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void CALLBACK_MAILRECVITEM(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "Mail信息处理返回 CALLBACK_MAILRECV <<<addCallback>>>\n" + www.text );
			}
			
			ShopBuy_Data _robj 			= parser.parseShopbuyAppProdFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Set_ComResultData( _robj );
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void CALLBACK_MAILPUNCH(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "Mail请求返回 CALLBACK_MAILPUNCH <<<addCallback>>>\n" + www.text );
			}
			
			PUNCH_DATA _robj 			= parser.parseMailpunchFromJsonString( www.text );
            
			if( _robj != null  )
			{
				Data_NetWork.Instance.punchdata		= _robj;
				
				Util_Game.Add_GamePoint( _robj.ADDGP );

				// Also adds 1 to the SENDPUNCH counter after applying the points.
				Util_Game.Plus_WCount( WCOUNT_TYPE.SENDPUNCH , 1 );
				
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}
	#endregion
	
	#region SHOP
    //阳光,龙珠购买
	void CALLBACK_SHOPBUY(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "商店购买请求返回 CALLBACK_SHOPBUY <<<addCallback>>>\n" + www.text );
			}
			
			ShopBuy_Data _robj 			= parser.parseShopbuyAppProdFromJsonString( www.text );
			
			if( _robj != null  )
			{
				// Points are added before the balances and item are applied.
				Util_Game.Add_GamePoint( _robj.ADDGP );
				Set_ComResultData( _robj );
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}

	void CALLBACK_SHOPBUYAPPPROD(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "苹果购买返回 CALLBACK_SHOPBUYAPPPROD <<<addCallback>>>\n" + www.text );
			}
			
			NWParser		_parser		= new NWParser();
			// Parses with a separate NWParser instance rather than the shared field.
			ShopBuy_Data _robj 			= _parser.parseShopbuyAppProdFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Util_Game.Add_GamePoint( _robj.ADDGP );

				Set_ComResultData( _robj );
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}
	#endregion

	#region TUTORIAL
	void CALLBACK_ACCTUTORW(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "<<<addCallback>>>\n" + www.text );
			}
			
			ShopBuy_Data  _robj 			= parser.parseShopbuyAppProdFromJsonString( www.text );
			
			if( _robj != null  )
			{
				// Kept in rtnitemdata, whether the request came through Request_Process or
				// TutorialReward.
				Data_NetWork.Instance.rtnitemdata		= _robj;
				
				Util_Game.Add_GamePoint( _robj.ADDGP );
				Set_ComResultData( _robj );
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}
	
    /// <summary>
    /// Common result applier: coin, dragonball and joomuck totals are overwritten with server
    /// values, not adjusted.
    /// </summary>
    private void	Set_ComResultData( ShopBuy_Data _result )
    {
        GameParms.SetCoin( _result.GD );               
        GameParms.Set_Dragonball( _result.BL );
        Util_Game.Set_Joomuck( _result.PN );		
		Data_NetWork.Instance.joomucktime	= Util.Set_BeforeTime(_result.PNDT);
		
        // Non-base items are granted by count through Plus_GetItem; for base items the save data
        // is written directly.
        if( !Util_Game.Check_BaseItem( _result.ITID ) )
        {
            Util_Game.Plus_GetItem( _result.ITID  , _result.ITCNT );
        }else{
            SaveLoad.instance.Save_Data();
        }
		
        // The coin display refresh is skipped while the tutorial scene is loaded.
        if( Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString() )
        {
            GameParms.Refresh_Coin_Dragonball();
        }
    }

	void CALLBACK_ACCREVRW(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "CALLBACK_ACCREVRW <<<addCallback>>>\n" + www.text );
			}
			
			ShopBuy_Data  _robj 			= parser.parseShopbuyAppProdFromJsonString( www.text );
			
			if( _robj != null  )
			{
				Data_NetWork.Instance.reviewdata		= _robj;

				Set_ComResultData( _robj );

				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}

	#endregion
	
	#region GAME
	void	CALLBACK_PLAYSTART(WWW www)
	{
		if( www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "游戏开始返回 CALLBACK_PLAYSTART <<<addCallback>>>\n" + www.text );
			}
            
            GAMES_DATA _robj 			= parser.parsePlaystartFromJsonString( www.text );
            
			if( _robj != null )
			{
				Data_NetWork.Instance.joomucktime					= Util.Set_BeforeTime( _robj.PNDT );
				Util_Game.Set_Joomuck(  _robj.PN );
				
				// This key signs and identifies the matching PLAY_FINISH request.
				Data_NetWork.Instance.gamekey						= _robj.PK;
				Util_Game.Add_GamePoint( _robj.ADDGP );
                
                SaveLoad.instance.Save_Data();
				
				// Stores the GateRank returned at game start.
				Data_NetWork.Instance.allrank_info	= _robj.GateRank;	

				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
    }
    
	void	CALLBACK_PLAYFINISH(WWW www)
	{
		if( www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "游戏完成请求返回 CALLBACK_PLAYFINISH <<<addCallback>>>\n" + www.text );
			}
			
			GAMEF_DATA _robj 			= parser.parsePlayfinishFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.gameenddata		= _robj;
				
				Data_NetWork.Instance.joomucktime		= Util.Set_BeforeTime( _robj.PNDT );
				Util_Game.Set_Joomuck(  _robj.PN );
				
				GameParms.SetCoin( _robj.GD );               
				GameParms.Set_Dragonball( _robj.BL );
				
				Util_Game.Add_GamePoint( _robj.ADDGP );
				
				// Each of the three reward slots is granted only when its item is not a base item.
				if( !Util_Game.Check_BaseItem( _robj.RWIT0ID ) )
				{
					Util_Game.Plus_GetItem( _robj.RWIT0ID , _robj.RWIT0CNT );
				}
				
				if( !Util_Game.Check_BaseItem( _robj.RWIT1ID ) )
				{
					Util_Game.Plus_GetItem( _robj.RWIT1ID , _robj.RWIT1CNT );
				}

				if( !Util_Game.Check_BaseItem( _robj.GRWITID ) )
				{

					Util_Game.Plus_GetItem( _robj.GRWITID , _robj.GRWITCNT );
				}
				
				// Success comes first, then both ranking requests run concurrently. Their results
				// report under net_state PLAY_FINISH, and no timeout guards them.
				Set_NetProcess( NetProcess.Success );
				StartCoroutine( _nmrequest.Net_AllRank(CALLBACK_AllRank) );
				StartCoroutine( _nmrequest.Net_Frinfo(null,CALLBACK_FRINFO) );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}

	public	void	ASK_FRINFO()
	{
		// Untracked: no Start, loading image or timeout, so only the result notification reaches
		// subscribers.
		StartCoroutine( _nmrequest.Net_Frinfo(null,CALLBACK_FRINFO) );
	}
	
	void	CALLBACK_PLAYFINISHMission(WWW www)
	{
			
	}

	void 	CALLBACK_ACCEVENTDIRECTRW(WWW www)
	{
		if( www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "<<<CALLBACK_ACCEVENTDIRECTRW addCallback>>>\n" + www.text );
			}
			
			EVENTDIRECT_DATA _robj 		= parser.parseEventDirectRwFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.eventdirectdata		= _robj;
				
				Set_ComResultData( _robj.SHOPDATA );
				
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void 	CALLBACK_ACCGAMBLE(WWW www)
	{
		if( www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "抽奖请求返回 <<<CALLBACK_ACCGAMBLE addCallback>>>\n" + www.text );
			}
			
			ACCGAMBLE_DATA _robj 		= parser.parseAccGambleFromJsonString( www.text );
			
			if( _robj != null )
			{
				// Game points are replaced by SHOPDATA.GP rather than added, and the won item is
				// granted without the base-item check.
				Util_Game.Init_GamePoint( _robj.SHOPDATA.GP );				
				Util_Game.Plus_GetItem( _robj.SHOPDATA.ITID  , _robj.SHOPDATA.ITCNT );
                
				Data_NetWork.Instance.accgambledata	= _robj;
                
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}
	
	void 	CALLBACK_PLAYBOAST(WWW www)
	{
		if( www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "<<<CALLBACK_PLAYBOAST addCallback>>>\n" + www.text );
			}
			
			ShopBuy_Data _robj 		= parser.parsePlayBoastFromJsonString( www.text );
			
			if( _robj != null )
			{
				// Only the point bonus is applied; the other result fields are not read.
				Util_Game.Add_GamePoint( _robj.ADDGP );
                
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}

	void	CALLBACK_PLAYSTARTDUNGEON(WWW www)
	{
		if( www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "开始请求无限关卡返回<<<CALLBACK_PLAYSTARTDUNGEON addCallback>>>\n" + www.text );
			}
			
			DUNGEONS_DATA _robj 			= parser.parsePlayStartDungeonFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.joomucktime					= Util.Set_BeforeTime( _robj.PNDT );
				Util_Game.Set_Joomuck(  _robj.PN );
				
				Data_NetWork.Instance.gamekey						= _robj.PK;
				Util_Game.Add_GamePoint( _robj.ADDGP );
				
				// Dungeon limits and counters are refreshed before the save.
				Set_DengeonInfo( _robj.DUNGEONINFO );
				
                SaveLoad.instance.Save_Data();
                
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}
		}else{
			Set_NetworkConnectError();
		}
    }
    
	void	CALLBACK_PLAYFINISHDUNGEON(WWW www)
	{
		if( www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "完成无限关卡请求返回 <<<CALLBACK_PLAYFINISHDUNGEON addCallback>>>\n" + www.text );
			}
			
			DUNGEONF_DATA _robj 			= parser.parsePlayFinishDungeonFromJsonString( www.text );
			
			if( _robj != null )
			{
				Data_NetWork.Instance.joomucktime		= Util.Set_BeforeTime( _robj.PNDT );
				Util_Game.Set_Joomuck(  _robj.PN );
				
				GameParms.SetCoin( _robj.GD );               
				GameParms.Set_Dragonball( _robj.BL );
				
				// Refreshes dungeon limits and counts from the finish response before saving.
				Set_DengeonInfo( _robj.DUNGEONINFO );
				
                SaveLoad.instance.Save_Data();
                
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}		
		}else{
			Set_NetworkConnectError();
		}
	}
	
	public	void	TutorialReward()
	{
		// Bypasses Request_Process: no loading image or timeout. The Success from
		// CALLBACK_ACCTUTORW is reported under whatever net_state was last set.
		StartCoroutine( _nmrequest.Net_AcctutoRw(CALLBACK_ACCTUTORW));
	}
	
	void	CALLBACK_ACTICITYLIST(WWW www)
	{	//callback
		if(www.error == null )
		{
			if( IsDebug )
			{
				Debug.Log( "活动排行返回 <<<CALLBACK_ACTICITYLIST addCallback>>>\n" + www.text );
			}
			
			List< ACTIVITY_RANK > _robj 			= parser.parseAcivityListFromJsonString( www.text );
			
			if( _robj != null  )
			{
				// The ranking list replaces the previous one.
				Data_NetWork.Instance.activity_rank		= _robj;
				
				Set_NetProcess( NetProcess.Success );
			}else{
				Set_NetProcess( NetProcess.DataError );
			}			
		}else{
			Set_NetworkConnectError();
		}
	}
	#endregion
}
