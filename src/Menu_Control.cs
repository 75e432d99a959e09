/*
 * Drives the menu screens as a state machine kept in BaseGame.game_state. Change_MenuState saves
 * the old state in regame_state, lets Regame_state hide that state's panel, then shows the new
 * state's panel by message. Some states call it again at once, so Start runs GAME_CHECK,
 * MENU_INIT, NOTICE and MENU_MAIN in one chain unless a notice or the world map stops it. Awake
 * registers the first instance in BaseGame.menucontrol, and the back, home and menu keys route
 * through the same states.
 */
using UnityEngine;
//음식앱인지 Event Receive

public class Menu_Control : MonoBehaviour 
{
	//상태 체크
	void Awake() 
	{
		// Only the first instance registers. OnDestroy clears the slot only if it still points
		// here, so destroying a second instance leaves the first registered.
		if (BaseGame.menucontrol == null)
			BaseGame.menucontrol  = this;		
	}


	//초기화
	void Start()
    {
		BaseGame.game_state 	= GAME_STATE.NULL;
		Change_MenuState(GAME_STATE.GAME_CHECK);
	}

	void OnDestroy()
	{
		if (BaseGame.menucontrol == this)
			BaseGame.menucontrol = null;
    }


	//메인 상태 변경
	public void Change_MenuState(GAME_STATE _game_state)
    {       		
		// The old state is saved before the overwrite. Regame_state then reads the already updated
		// game_state to decide which panels to hide.
		BaseGame.regame_state 		= BaseGame.game_state;
        BaseGame.game_state 		= _game_state;
		Regame_state(BaseGame.regame_state);


		switch (_game_state)
		{
            case GAME_STATE.GAME_CHECK:
                {
					BaseGame.Init();           
                        if (BaseGame.next_state == GAME_STATE.WORLD_MAP)
                        {
                            Util.SendMessage_UiPanel("12_menu_main", "Hide_MainMenu");
                            Change_MenuState(GAME_STATE.WORLD_MAP);
                        }
                        else
                        {
                            Change_MenuState(GAME_STATE.MENU_INIT);
                        }
                }
                break;

            case GAME_STATE.MENU_INIT: 
				{
                    //숨겨진 카운트 목록을 리셋시킨다.
                    Change_MenuState(GAME_STATE.NOTICE);

                    // Runs only after the nested NOTICE call above has finished its whole chain.
                    Util_Game.Init_WCountIndex();
				}
				break;

            case GAME_STATE.NOTICE: 
                {
					if(Data_NetWork.Instance.noticedata == null)
					{
						Change_MenuState(GAME_STATE.MENU_MAIN);
					}
					else
					{
						// Unviewed notices open the URL view and leave the state at NOTICE.
						// isViewNotice is then set, so later visits go straight to MENU_MAIN.
						if(Data_NetWork.Instance.noticedata.NT.Count > 0 && !BaseGame.isViewNotice)
						{ 
							Util.SendMessage_UiPanel("52_menu_urlview", "Init_UrlView");
						}
						else
						{
							Change_MenuState(GAME_STATE.MENU_MAIN);
						}
						
						BaseGame.isViewNotice = true;
					}
                }
                break;

            case GAME_STATE.MENU_MAIN:
                {
                    Util.SendMessage_UiPanel("12_menu_main", "Init_MainMenu");


                    // Starts the menu music only if it is not already playing, so returning to the
                    // menu does not restart it.
                    if (!BaseGame.sound.Play_MusicIsPlaying(Re_Sound.BGM_MENU))
                        BaseGame.sound.Play_Music(Re_Sound.BGM_MENU, true);              
                }
				break;

			case GAME_STATE.MENU_CHR:
				{
					Util.SendMessage_UiPanel("14_menu_chr", "Show_Chracter");
				}
				break;

            case GAME_STATE.MENU_PET:
                {
                    Util.SendMessage_UiPanel("21_shop_pet", "Show_Pet");
                }
                break;

			case GAME_STATE.WORLD_MAP:
                {
                    // Coming back from STAGE_INFO leaves the map as it is, since Regame_state
                    // hides the map after STAGE_INFO only for GAME_LOAD, GAME_INIT or MENU_MAIN.
                    if (BaseGame.regame_state != GAME_STATE.STAGE_INFO)
                    {
                        if (!BaseGame.sound.Play_MusicIsPlaying(Re_Sound.BGM_MENU))
                            BaseGame.sound.Play_Music(Re_Sound.BGM_MENU, true);  
                        
                        Util.SendMessage_UiPanel("30_world_map", "Show_WorldMap");
                    }
                }
				break;

            case GAME_STATE.STAGE_INFO:
                {
                    Util.SendMessage_UiPanel("55_game_gateway", "Show_GateWay");
                    Util.SendMessage_UiPanel("56_game_gateway_shop", "Set_StageNow");
                }
                break;

            //게임시작
            case GAME_STATE.GAME_SCENE:
                {
					Util.Next_Scenes(Scene_Type.Game_Main);
				}
				break;

		}
	}




	//상태값에 대한 메뉴 및 상태값 처리
	private void Regame_state(GAME_STATE _state)
	{
		
		switch (_state)
		{
			case GAME_STATE.MENU_MAIN: 
			{
				Util.SendMessage_UiPanel("12_menu_main", "Hide_MainMenu");
			}
			break;

			case GAME_STATE.MENU_CHR:
			{
				Util.SendMessage_UiPanel("14_menu_chr", "Hide_Chracter");
			}
			break;

			case GAME_STATE.MENU_PET:
			{
				Util.SendMessage_UiPanel("21_shop_pet", "Hide_Pet");
			}
			break;

			case GAME_STATE.WORLD_MAP:

				// The world map is hidden only on the way to MENU_MAIN; any other next state keeps
				// it shown.
				if(BaseGame.game_state == GAME_STATE.MENU_MAIN)
				{
					Util.SendMessage_UiPanel("30_world_map", "Hide_WorldMap");
				}
				break;

            case GAME_STATE.STAGE_INFO:
                {
                    if (BaseGame.game_state == GAME_STATE.GAME_LOAD || BaseGame.game_state == GAME_STATE.GAME_INIT ||
                        BaseGame.game_state == GAME_STATE.MENU_MAIN)
                    {
                        Util.SendMessage_UiPanel("30_world_map", "Hide_WorldMap");
                        Util.SendMessage_UiPanel("55_game_gateway", "Hide_GateWay");
                        Util.SendMessage_UiPanel("55_game_gateway", "Set_HideStageRank");
                    }
                }
                break;
		}
	}


	void Update() 
	{
		Update_KeyButton();
	}

	private void Update_KeyButton()
	{
		// During play or ready, the key pauses once. Elsewhere it returns to MENU_MAIN, and on
		// MENU_MAIN it opens the exit popup.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
		{
			if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.game_state == GAME_STATE.GAME_READY)
			{
				if (!BaseGame.isPause)
				{
					Game_Mgmt.instance.Set_Pause();
				}
			}
			else if(BaseGame.game_state != GAME_STATE.MENU_MAIN)
			{
				BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
			}
            else
            {
                menu_popup.instance.Set_Popup(Message_State.GAME_EXIT);
            }   
		}             
	}
}
