/*
 * Drives the game scene through a chain of GAME_STATE values held in the shared BaseGame static
 * fields. Start resets the state and enters GAME_CHECK, and each step calls Change_GameState
 * again: GAME_CHECK, then GAME_LOAD, then GAME_INIT, then GAME_MISSION, where the chain stops
 * until outside code moves it on. Before a new state is handled, Regame_state hides the UI of the
 * state being left. Load_GameData caches scene objects into BaseGame fields, which GAME_INIT
 * needs, and OnDestroy clears them again.
 */
using UnityEngine;

// 게임 처리
public class Game_Control : MonoBehaviour 
{	
	void Awake()
	{
		// Registers this component as the shared controller only when no controller is set; Start
		// repeats the check.
		if( BaseGame.gamecontrol == null)
		{	
			BaseGame.gamecontrol = GetComponent<Game_Control>();
		}
	}

	void Start()
	{
		if( BaseGame.gamecontrol == null)
		{	
			BaseGame.gamecontrol = GetComponent<Game_Control>();
		}

		// Resetting to NULL first means Change_GameState cannot return early, even if the state
		// left over from an earlier scene is already GAME_CHECK.
		BaseGame.game_state = GAME_STATE.NULL;
		Change_GameState(GAME_STATE.GAME_CHECK);
	}

	// 이벤트 발생
	void OnDestroy()
	{
		// 메모리 제거
		Destroy_GameData();
	}

	void OnApplicationPause(bool pause)
	{
		// Going to the background pauses play only in the GAME state, while the key handler below
		// also pauses in GAME_READY.
		if( BaseGame.game_state == GAME_STATE.GAME && pause == true)
		{
			if( BaseGame.isPause == false)
			{
				Game_Mgmt.instance.Set_Pause();
			}
		}
		else
		{

		}
	}

	/// <summary>
	/// Recursive: a case may call this again, so one call from Start runs several states in turn,
	/// and regame_state always holds the state just before the current one.
	/// </summary>
	public void Change_GameState(GAME_STATE _game_state)
	{
		// Asking for the current state again does nothing, so the old state is not hidden and the
		// new one is not run a second time.
		if( BaseGame.game_state == _game_state)
		{
			return;
		}

		BaseGame.regame_state = BaseGame.game_state;
		BaseGame.game_state = _game_state;

		// Runs before the switch, so the old state's UI is hidden before the new state shows its
		// own.
		Regame_state(BaseGame.regame_state);

		switch( _game_state )
		{
		case GAME_STATE.GAME_CHECK:
			{
				Change_GameState(GAME_STATE.GAME_LOAD);
			}
			break;
		case GAME_STATE.GAME_LOAD:
			{
				// Game 상태
				Load_GameData();

				camera_script.instance.Change_State(CAMERA_STATE.INIT);

				Change_GameState(GAME_STATE.GAME_INIT);
			}
			break;
		case GAME_STATE.GAME_INIT:
			{
				BaseGame.isGameEnd = false;
				camera_script.instance.Change_State(CAMERA_STATE.ACTIVE);

				BaseGame.effectfont.Init_Effect();

                // DUNGEON and ENDLESS both pass false, and every other game type passes true.
                if (BaseGame.game_type == GAME_TYPE.DUNGEON)
                {
                    Game_Mgmt.instance.Init_Game(false);
                }
                else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
                {
                    Game_Mgmt.instance.Init_Game(false);
                }
                else
                {
                    Game_Mgmt.instance.Init_Game(true);
                }

                BaseGame.gameui.Init_GameUi();

				BaseGame.boardcontrol.Init_Board(true);
				BaseGame.bgcontrol.Set_GameStart();

				BaseGame.luckbagcontrol.Create_LuckBagList();

                BaseGame.meteocontrol.Init_Meteo();

				if( BaseGame.sound.Play_MusicIsPlaying() == true)
				{
					BaseGame.sound.Stop_Music();
				}

				BaseGame.gameui.Show_GameUi();

				Change_GameState(GAME_STATE.GAME_MISSION);
			}
			break;
		case GAME_STATE.GAME_MISSION:
			{
				Util.SendMessage_UiPanel("05_game_mission", "Init_MissionPopup");
			}
			break;
		case GAME_STATE.GAME_REVIVAL:
			{
                // Guests skip the revival offer and go straight to the result state, which sends
                // them back to the title scene.
                if (BaseGame.isGuest)
                {
                    Change_GameState(GAME_STATE.GAME_RESULT);
                }
                else
                {
                    BaseGame.sound.Play_Music(Re_Sound.BGM_GAMEOVER, true);

                    Util.SendMessage_UiPanel("02_game_revival", "Init_Revival");

                    BaseGame.luckbagcontrol.Create_LuckBag();
                }
            }
			break;
		case GAME_STATE.GAME_READY:
			{
				// The ready menu is found by name the first time it is needed and then kept in
				// BaseGame.menuready.
				if( BaseGame.menuready == null)
				{	
					BaseGame.menuready = GameObject.Find("00_game_ready").GetComponent<menu_ready>();
				}
						
				BaseGame.menuready.Set_Ready(READY_STATE.READY_START);
			}
			break;
		case GAME_STATE.GAME:
			{
				BaseGame.boardcontrol.Action_MapMove(true);

				if( BaseGame.game_type == GAME_TYPE.DUNGEON)
				{
					BaseGame.sound.Play_Music(Re_Sound.BGM_DUNGEON, true);
				}
				else if( BaseGame.game_type == GAME_TYPE.ENDLESS)
				{
					BaseGame.sound.Play_Music(Re_Sound.BGM_DUNGEON, true);
				}
				else
				{
					// Picks one of two adjacent tracks: Random.Range with ints excludes the upper
					// bound, so the track is BGM_INGAME1 or BGM_INGAME2.
					BaseGame.sound.Play_Music((Re_Sound)((int)Re_Sound.BGM_INGAME1 + Random.Range(0, 2)), true);
				}
			}
			break;
		case GAME_STATE.GAME_RESULT:
			{
                BaseGame.meteocontrol.Stop_Meteo();

				BaseGame.boardcontrol.Action_MapMove(false);

				if (BaseGame.isGuest == true)
				{
					// 게스트 게임오버 시 메뉴로!
					Util.Next_Scenes(Scene_Type.Menu_Title);	
				}
                else if (Globle.isFightHouse == true)
                {
                    // 대전
                    Util.SendMessage_UiPanel("73_match_popup", "Show_Result1");
                }
                else
                {
                    // 결과 창!
                    Util.SendMessage_UiPanel("53_game_result_new", "Init_Result");
                }
			}
			break;
		case GAME_STATE.GAME_CLEAR:
			{
				menu_gameclear.instance.Set_ClearPopup();

				Game_Mgmt.instance.m_gamecombo.Hide_Combo();

				// Starts fever time only when the character is not already in FEVER_MOVE.
				if( BaseGame.chrscript.Chr_State != CHR_STATE.FEVER_MOVE)
				{
					Game_Mgmt.instance.Set_FeverTime(true, false);
				}
				
				BaseGame.chrscript.gamepet.Change_State(PET_STATE.ENDMOVE);
			}
			break;
		case GAME_STATE.MENU_SCENE:
			{
				// Both scene states load the same Menu_Main scene, and only next_state tells that
				// scene whether to open the main menu or the world map.
				BaseGame.next_state = GAME_STATE.MENU_MAIN;
				Util.Next_Scenes(Scene_Type.Menu_Main);
			}
			break;
		case GAME_STATE.WORLD_SCENE:
			{
				BaseGame.next_state = GAME_STATE.WORLD_MAP;
				Util.Next_Scenes(Scene_Type.Menu_Main);
			}
			break;
		}
	}

	// 이전 상태 UI 제어
	private void Regame_state(GAME_STATE _state)
	{
		switch( _state )
		{
		case GAME_STATE.GAME_RESULT:
			{
				Util.SendMessage_UiPanel("53_game_result_new", "Hide_Result");
				// Leaving the result for GAME_INIT keeps the game UI, because GAME_INIT sets it up
				// again and shows it.
				if( BaseGame.game_state != GAME_STATE.GAME_INIT)
				{	
					BaseGame.gameui.Hide_GameUi();
				}
			}
			break;
		case GAME_STATE.GAME:
			{
				// Leaving play for the result or the revival offer keeps the game UI on screen;
				// any other next state hides it.
				if( BaseGame.game_state != GAME_STATE.GAME_RESULT && BaseGame.game_state != GAME_STATE.GAME_REVIVAL)
				{	
					BaseGame.gameui.Hide_GameUi();
				}
			}
			break;
		case GAME_STATE.GAME_READY:
			{
				if( BaseGame.menuready == null)
				{	
					BaseGame.menuready = GameObject.Find("00_game_ready").GetComponent<menu_ready>();
				}
				BaseGame.menuready.Hide_Ready();
			}
			break;
		}
	}
	
	// 키 처리
	void Update()
	{
		Update_KeyButton();
    }

	private void Update_KeyButton()
	{
		if (Input.GetKeyDown(KeyCode.Escape) || // PC
			Input.GetKeyDown(KeyCode.Menu) ||	// Android
			Input.GetKeyDown(KeyCode.Home))		// Android
		{
			// During play or ready, the key only pauses, and pressing it while already paused does
			// nothing; in any other state it opens the exit popup.
			if( BaseGame.game_state == GAME_STATE.GAME || BaseGame.game_state == GAME_STATE.GAME_READY)
			{
				if( BaseGame.isPause == false)
				{
					Game_Mgmt.instance.Set_Pause();
				}
			}
			else
			{
				menu_popup.instance.Set_Popup( Message_State.GAME_EXIT);
			}
		}
	}

	// Board 정보
	private void	Load_GameData()
	{
		// Each lookup runs only while its field is null, so Local_Start runs once per cached
		// object until Destroy_GameData clears the fields.
		if( BaseGame.gameui == null)
		{	
			BaseGame.gameui = GameObject.Find("00_game_ui_panel").GetComponent<game_ui>();
	 	}
	
		if( BaseGame.bgcontrol == null)
		{	
			BaseGame.bgcontrol = GameObject.Find("Bg_Control").GetComponent<Bg_Control>();
		}
		
		if( BaseGame.boardcontrol == null)
	 	{	
			BaseGame.boardcontrol = GameObject.Find("Board_Control").GetComponent<Board_Control>();
			BaseGame.boardcontrol.Local_Start();
		}

		if( BaseGame.garbagecontrol == null)
	 	{	
			BaseGame.garbagecontrol = GameObject.Find("Garbage_Control").GetComponent<Garbage_Control>();
			BaseGame.garbagecontrol.Local_Start();
		}

		if( BaseGame.luckbagcontrol == null)
		{
			BaseGame.luckbagcontrol = GameObject.Find("LuckBag_Control").GetComponent<LuckBag_Control>();
		}

		if( BaseGame.meteocontrol == null)
		{
			BaseGame.meteocontrol = GameObject.Find("Meteo_Control").GetComponent<Meteo_Control>();
		}

		if( BaseGame.effectfont == null)
		{	
			BaseGame.effectfont = GameObject.Find("GameEffect_Manager").GetComponent<effect_font>();
			BaseGame.effectfont.Local_Start();
		}
	}

	private void	Destroy_GameData()
	{
		// Clearing these fields makes the next Load_GameData find the objects again and call
		// Local_Start again; gamecontrol and menuready are not cleared here.
		BaseGame.gameui = null; 

		BaseGame.bgcontrol = null; 
		BaseGame.boardcontrol = null; 

		BaseGame.garbagecontrol = null;
		BaseGame.luckbagcontrol = null;
        BaseGame.meteocontrol = null;

        BaseGame.effectfont = null; 
	}
}
