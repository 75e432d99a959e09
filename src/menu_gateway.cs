/*
 * Drives the pre-game gateway panel. It reads BaseGame.game_stage to pick dungeon, endless, arena
 * or mission play, fills the stage and cost labels, and sends the start request to the server. A
 * start comes either from the start button through Set_GameStart, which plays a fist animation and
 * waits one second, or, for arena stages, from Update when the ten-second countdown runs out. Both
 * paths reach Change_State(NET_START), and the callback Event_NetWork goes to the game scene on
 * success or back to INIT otherwise. BaseGame.gateway_state and gateway_type are shared with the
 * shop, mission, dungeon and skill sub-panels.
 */
using UnityEngine;
using System.Collections;

public class menu_gateway : MonoBehaviour {

	public UILabel m_label_stage;
	public UILabel m_text_sub;
	public UILabel m_label_punch;

	public UILabel m_text_time;
	public GameObject exit_btn;

	public menu_gateway_shop m_shop_scrite;
	public menu_gateway_mission m_mission_scrite;
	public menu_gateway_skill m_skill_scrite;
	public menu_gateway_dungeon m_dungeon_scrite;
	/// <summary>
	/// PlayAndStart scans these sprites and animates only the first one whose sprite is
	/// "com_icon_fist".
	/// </summary>
	public UISprite[] joomuk;

    /// <summary>
    /// True while PlayAndStart runs, so Set_GameStart cannot start a second coroutine during the
    /// one-second wait.
    /// </summary>
    private bool isJoomuk =false;

	/// <summary>
	/// Seconds left on the arena countdown; it is set back to 10 when the countdown expires.
	/// </summary>
	public float buy_time = 10.0f;
	/// <summary>
	/// Set to true only for arena stages (10000 and up) by Init_StageInfo; Update counts down only
	/// while it is true.
	/// </summary>
	public bool isFight = false;
	public void Show_GateWay()
	{
		// Labels and game_type are set before the panel moves in, so the panel never shows the
		// previous stage's data.
		Init_StageInfo();
		Util.Move_Panel(gameObject, true, false);
	}
	
	void Hide_GateWay()
	{
		Util.Move_Panel(gameObject, false, false);

		// The panel is deactivated through uicontrol only in the main menu scene; in other scenes
		// it is only moved out.
		if( Application.loadedLevelName ==  Scene_Type.Menu_Main.ToString())
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}

    void Update()
    {
		if( isFight)
		{
			if( buy_time > 0.0f)
			{
				// The label is truncated before the decrement, so the first frame shows 10 and 3.7
				// seconds shows "3".
				m_text_time.text = ((int)buy_time).ToString();
				buy_time -= Time.deltaTime;
			}
			else
			{
				m_text_time.text = "0";
				// The timer and isFight are reset before NET_START, so the next frame does not
				// send another start request.
				buy_time = 10.0f;
				isFight = false;
				Change_State(GATEWAY_STATE.NET_START);
			}
		}
    }

	void Init_StageInfo()
	{
		exit_btn.SetActive(true);
		m_text_time.gameObject.SetActive(false);
		isFight = false;
		Globle.isFightHouse = false;
		// Stage ranges: negative is dungeon, exactly 9999 is endless, 10000 and up is arena, and 0
		// to 9998 is a mission index. For example, 10003 gives arena with the exit hidden and the
		// countdown running, and 4 gives a mission labelled "5".
		if(BaseGame.game_stage < 0 )
		{
			BaseGame.game_type = GAME_TYPE.DUNGEON;
			m_label_punch.text = string.Format("-{0}", Data_NetWork.Instance.dungeon_jumuck);
			m_label_stage.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "DUNGEON_000", 0));
		}
		else if(BaseGame.game_stage ==  9999)
		{
			BaseGame.game_type = GAME_TYPE.ENDLESS;
			m_label_punch.text = "-1";
			m_label_stage.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "ENDLESS_000", 0));
		}
		else if(BaseGame.game_stage >= 10000)
		{
			// Arena also uses GAME_TYPE.ENDLESS, so everything that later branches on game_type
			// treats it like endless play.
			BaseGame.game_type = GAME_TYPE.ENDLESS;
			m_label_punch.text = "-1";
			m_label_stage.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "PVP_000", 0));
			exit_btn.SetActive(false);
			m_text_time.gameObject.SetActive(true);
			isFight = true;
			Globle.isFightHouse = true;
		}
		else
		{
			BaseGame.game_type = GAME_TYPE.MISSION;
			int[] stage_punch = SaveLoad_Other.instance.Get_Stagepunch();

			// The stage number indexes the cost array directly, so the array must cover every
			// mission stage.
			m_label_punch.text = string.Format("-{0}", stage_punch[BaseGame.game_stage]);
			m_label_stage.text = string.Format("{0}", BaseGame.game_stage+1);
		}
	}

	public void Change_State(GATEWAY_STATE _state)
	{
		// The shared state is written before the switch, so the other panels see NET_START as soon
		// as the request is sent.
		BaseGame.gateway_state = _state;
		switch(_state)
		{
		case GATEWAY_STATE.INIT:
			break;
		case GATEWAY_STATE.NET_START:
			// The used-item list is cleared before every start request, for every game type.
			BaseGame.Use_itemlist.Clear();
			if(BaseGame.game_type == GAME_TYPE.DUNGEON)
			{
				// Only dungeon play sends PLAY_STARTDUNGEON. Endless, arena and mission play all
				// send PLAY_START.
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_STARTDUNGEON, Event_NetWork);
			}
			else if(BaseGame.game_type == GAME_TYPE.ENDLESS)
			{
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_START, Event_NetWork);
			}
			else
			{
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_START, Event_NetWork);
			}
			break;
		case GATEWAY_STATE.NET_START_COMPLETE:
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_SCENE);
			break;
		case GATEWAY_STATE.NET_START_ERROR:
			Change_State(GATEWAY_STATE.INIT);
			break;

		}
	}

	void Event_NetWork(NetState _state, NetProcess _process)
	{
		// Event_Minus runs for every callback before the state is checked; callbacks for other
		// states are ignored.
		Network_Mgmt.Instance.Event_Minus();
		
		switch(_state)
		{
		case NetState.PLAY_START:
		case NetState.PLAY_STARTDUNGEON:
			{
				if(_process == NetProcess.Success)
				{
					Change_State(GATEWAY_STATE.NET_START_COMPLETE);
				}
				else
				{
					// A failure returns to INIT, which lets Set_GameStart accept a new tap.
					Change_State(GATEWAY_STATE.INIT);
				}
			}
			break;
		}
	}
	/// <summary>
	/// Hides this panel and the current sub-panel. Endless and arena return to the main menu, and
	/// all other types return to the world map.
	/// </summary>
	void Set_Exit()
	{
		Hide_GateWay();
		Set_HideStageRank();

		if(BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
		}
		else
		{
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.WORLD_MAP);
		}
	}

	void Set_HideStageRank()
	{
		// Any gateway_type other than shop, mission or dungeon falls through to the skill panel.
		if(BaseGame.gateway_type == GATEWAY_TYPE.SHOP)
		{
			m_shop_scrite.Hide_StageRank();
		}
		else if(BaseGame.gateway_type == GATEWAY_TYPE.MISSION)
		{
			m_mission_scrite.Hide_StageRank();
		}
		else if(BaseGame.gateway_type == GATEWAY_TYPE.DUNGEON)
		{
			m_dungeon_scrite.Hide_StageRank();
		}
		else
		{
			m_skill_scrite.Hide_StageRank();
		}
	}
	void Set_GameStart()
	{
		// Taps are accepted only in INIT. After NET_START, further taps are ignored until the
		// callback sets the state again.
		if(BaseGame.gateway_state == GATEWAY_STATE.INIT)
		{
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
            if (!isJoomuk)
            {
                // A tapped start ends the arena countdown, so it sends no second start.
                isFight = false;
                StartCoroutine(PlayAndStart());
            }
		}
	}

    /// <summary>
    /// Dungeon play needs a count above 10 from Get_Joomuck, and other types need one above 0.
    /// canPlay decides only whether the fist animates, because NET_START is sent after one second
    /// either way.
    /// </summary>
    IEnumerator PlayAndStart()
    {
        bool canPlay = false;
        isJoomuk = true;

        if (BaseGame.game_type == GAME_TYPE.DUNGEON)
        {
            if (Util_Game.Get_Joomuck() > 10)
            {
                canPlay = true;
            }
        }
        else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
        {
            if (Util_Game.Get_Joomuck() > 0)
            {
                canPlay = true;
            }
        }
        else if (Util_Game.Get_Joomuck() > 0)
        {
            canPlay = true;
        }

        if (canPlay)
        {
            for (int i = 0; i < joomuk.Length; i++)
            {
                if (joomuk[i].spriteName == "com_icon_fist")
                {
                    joomuk[i].GetComponent<TweenPosition>().Reset();
                    joomuk[i].GetComponent<TweenAlpha>().Reset();
                    joomuk[i].GetComponent<TweenScale>().Reset();
                    joomuk[i].GetComponent<TweenPosition>().Play(true);
                    joomuk[i].GetComponent<TweenAlpha>().Play(true);
                    joomuk[i].GetComponent<TweenScale>().Play(true);
                    joomuk[i].GetComponent<TweenPosition>().Reset();
                    joomuk[i].GetComponent<TweenAlpha>().Reset();
                    joomuk[i].GetComponent<TweenScale>().Reset();
                    joomuk[i].GetComponent<TweenPosition>().Play(true);
                    joomuk[i].GetComponent<TweenAlpha>().Play(true);
                    joomuk[i].GetComponent<TweenScale>().Play(true);
                    // The break limits the animation to one fist per start.
                    break;
                }
            }
        }
        yield return new WaitForSeconds(1);

        // isJoomuk is cleared before the request, so a failed start lets the player tap again.
        isJoomuk = false;
        Change_State(GATEWAY_STATE.NET_START);
    }


	/// <summary>
	/// Switches sub-panels by hiding the current one and sending Set_StageNow to the target panel
	/// by its object name.
	/// </summary>
	void Set_Gateway_Shop()
	{
		Set_HideStageRank();
		Util.SendMessage_UiPanel("56_game_gateway_shop", "Set_StageNow");
	}

	void Set_Gateway_Skill()
	{
		Set_HideStageRank();
		Util.SendMessage_UiPanel("58_game_gateway_skill", "Set_StageNow");
	}
	void Set_Gateway_Mission()
	{
		Set_HideStageRank();

		// Dungeon and endless (including arena) both use the dungeon panel; only mission play uses
		// the mission panel.
		if(BaseGame.game_type == GAME_TYPE.DUNGEON)
		{
			Util.SendMessage_UiPanel("59_game_gateway_dungeon", "Set_StageNow");
		}
		else if(BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			Util.SendMessage_UiPanel("59_game_gateway_dungeon", "Set_StageNow");
		}
		else
		{
			Util.SendMessage_UiPanel("57_game_gateway_mission", "Set_StageNow");
		}
	}

}
