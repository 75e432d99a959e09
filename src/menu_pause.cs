/*
 * Pauses a running game and handles the pause menu's choices. Set_Pause saves the game speed and
 * Time.timeScale and zeroes both; Set_Continue restores them. Choosing the main menu first reports
 * PLAY_FINISH to the server, and Event_NetWork then reads m_state to go on to the main menu.
 * Stopping the game goes straight to the result state.
 */
using UnityEngine;

public class menu_pause : MonoBehaviour 
{
	public UIButton m_mainbtn = null;
	PAUSE_STATE m_state;
	float m_saveGamespeed = 0;
	
	///#############################
	/// 디폴트 함수들
	///#############################
	
	public void Show_Pause () 
	{
		Util.Move_Panel( gameObject, true );
	}
	void Hide_Pause () 
	{
		Util.Move_Panel( gameObject, false );
		
		if( Application.loadedLevelName == Scene_Type.Game_Main.ToString() )
		{
			BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false );
		}
	}
	
	///#############################
	/// 디폴트 함수들
	///#############################
	
	public void Set_Pause()
	{
        if(BaseGame.isGuest)//무료계정 플레이할 경우
        {
		    // In guest play the main-menu button is disabled while paused.
		    m_mainbtn.isEnabled = false;
        }
		
        BaseGame.isPause = true;
		camera_script.instance.Set_Pause();
		Show_Pause();
		BaseGame.sound.Pause_MainPlay();
		
		// Speed is saved before being zeroed so Set_Continue can restore it.
		m_saveGamespeed = BaseGame.gamespeed;
		BaseGame.gamespeed = 0.0f;

		Stop_TimeScale(true);
	}
	
	void Stop_TimeScale( bool _isStop)
	{
		if( _isStop )
		{
			BaseGame.timeScale = Time.timeScale;
			Time.timeScale = 0.0f;
		}
		else
		{
			// A saved scale of zero is not restored. Paused at 1.0, it restores 1.0; paused while
			// already at 0, Time.timeScale is left as it is.
			if( BaseGame.timeScale > 0.0f )
			{
				Time.timeScale = BaseGame.timeScale;
			}
		}
	}
	
	
	public void Set_Continue()
	{
		Hide_Pause();
		Stop_TimeScale(false);
		BaseGame.gamespeed = m_saveGamespeed;
		BaseGame.sound.Reaume_MainPlay();
	}
	
	void Set_Exit()
	{
		Set_Continue();
		BaseGame.menuready.Set_Ready(READY_STATE.PAUSE_START);
	}
	
	void Set_StopGame()
	{
		// Time is restored first so the result state runs with time moving. Game speed is then
		// zeroed again and the pause flag cleared.
		Set_Continue();
		iTween.Stop();
		BaseGame.gamespeed = 0.0f;
		BaseGame.isPause   = false;
		
		Change_State(PAUSE_STATE.MENU_RESULT);
	}
	
	void Set_Mainmneu()
	{
		Change_State(PAUSE_STATE.MENU_MAIN);
	}
	
	public void Change_State( PAUSE_STATE _state )
	{
		m_state = _state;
		
		switch( _state )
		{
		case PAUSE_STATE.MENU_MAIN:
			BaseGame.isGameEnd = true;
			Network_Mgmt.Instance.Request_Process( NetState.PLAY_FINISH, Event_NetWork );
			break;
			
		case PAUSE_STATE.MENU_RESULT:
			BaseGame.isGameEnd = true;
			BaseGame.gamecontrol.Change_GameState( GAME_STATE.GAME_RESULT );
			break;
			
		case PAUSE_STATE.GOTO_MAIN:
			// Set_Continue runs here to restore the time scale before switching to the menu scene.
			Set_Continue();
			BaseGame.gamespeed = 0.0f;
			BaseGame.isPause   = false;
			BaseGame.gamecontrol.Change_GameState( GAME_STATE.MENU_SCENE );
			break;
			
		case PAUSE_STATE.GOTO_RESULT:
			BaseGame.menucontrol.Change_MenuState( GAME_STATE.GAME_RESULT );;
			break;
		}
	}
	
	///################################
	/// 네트워크 함수
	///################################
	
	void Event_NetWork( NetState _state, NetProcess _process )
	{
		Network_Mgmt.Instance.Event_Minus();
		
		switch( _state )
		{
		case NetState.PLAY_FINISH:
			if ( _process == NetProcess.Success )
			{
				// The main-menu exit goes on to the main menu; any other finish goes on to the
				// result.
				if( m_state == PAUSE_STATE.MENU_MAIN )
				{
					Change_State(PAUSE_STATE.GOTO_MAIN);
				}
				else
				{
					Change_State(PAUSE_STATE.GOTO_RESULT);
				}
			}
			break;
		}
	}
	
	void OnGUI() 
	{
	}
}
