/*
 * Runs a scripted in-game tutorial as a state machine keyed on TUTORIAL_STATE.
 * Change_TutorialState stores the new step and runs that step's actions: it moves buttons and a
 * pointing hand, shows or hides popup text, sets the character's state, and reports progress to a
 * server. Steps advance in three ways: outside callers use Set_NextEvnet or Set_ChaneEvnet, Update
 * polls the character and meteor positions, and the network callback moves on after the final
 * write. Get_ActionAllow lets the character code ask whether an action is permitted at the current
 * step. The LOAD step must run first, because it sets up the board, background, game and effects
 * before any other step uses them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Tutorial_Control : MonoBehaviour
{
	/* ++++++++++++++++++++++++++++++++ public property ++++++++++++++++++++++++++++++++ */
	public GAME_STATE game_state;
	public float whichlevel;
	public float[] Mappos;

	/* ++++++++++++++++++++++++++++++++ private property ++++++++++++++++++++++++++++++++ */
	// Tutorial
	private float tutorial_time;
	/// <summary>
	/// Holds the current step. Change_TutorialState writes it before running that step's actions,
	/// Update polls it every frame, and Get_ActionAllow compares its integer value against fixed
	/// ranges, so reordering the enum changes behaviour.
	/// </summary>
	public TUTORIAL_STATE m_state;
	/// <summary>
	/// Holds the pointing hand sprite. Set_Indecate hides it by setting alpha to 0 rather than
	/// deactivating it, and every placement moves its parent transform, not the sprite itself.
	/// </summary>
	private UISprite m_indicate;
	public tutorial_popup tutorialpopup;
	public LuckBag_Control lc;
	public GameObject LuckBag;
	public GameObject LuckBagReward;
	public Meteo_Control mc;
	public menu_result_shop mrs;
	public GameObject UI_Main;
	public menu_result_new mrn;
	public BoxCollider menu_result_new_main_btn;
	public BoxCollider menu_result_new_retry_btn;
	/// <summary>
	/// Lists the buttons that Set_Result_Shop_Button_true enables or disables, matched by
	/// GameObject name.
	/// </summary>
	public Collider[] btn;
	public BoxCollider[] result_item_btn;
	public GameObject HandLabel;
	public GameObject map0;
    public GameObject point;

    /// <summary>
    /// Latches after the first meteor warning in TUTORIAL_56_2, so the popup is not raised again on
    /// later frames.
    /// </summary>
    public bool isMeteo = false;

	// network
	void Event_NetWork(NetState _state, NetProcess _process)
	{
		// Runs before the state check, so it happens for every reply, whatever the state or
		// outcome.
		Network_Mgmt.Instance.Event_Minus();
		switch (_state)
		{
		case NetState.ACC_TUTORW :

			// A successful write goes on from the reward popup to the end of the tutorial; any
			// failure ends the tutorial and leaves the scene too.
			if (_process == NetProcess.Success)
			{
				// 설정한 값을 가져옴
				Change_TutorialState(TUTORIAL_STATE.TUTORIAL_END);
			}
			else
			{
				Change_TutorialState(TUTORIAL_STATE.TUTORIAL_END);
			}

			break;
		}
	}

	void Awake()
	{
		// Caches this component and the scene's controllers in BaseGame statics, where the other
		// game scripts reach them. TUTORIAL_END clears tutorialcontrol again.
		BaseGame.tutorialcontrol = gameObject.GetComponent<Tutorial_Control>();
		BaseGame.boardcontrol = GameObject.Find("Board_Control").GetComponent<Board_Control>();
		BaseGame.bgcontrol = GameObject.Find("Bg_Control").GetComponent<Bg_Control>();
		BaseGame.effectfont = GameObject.Find("GameEffect_Manager").GetComponent<effect_font>();
		BaseGame.gameui = GameObject.Find("00_game_ui_panel").GetComponent<game_ui>();
		tutorialpopup = GameObject.Find("50_tutorial_popup").GetComponent<tutorial_popup>();
		// The hand sprite is found by name here, and every later step positions it through this
		// cached reference.
		m_indicate = GameObject.Find("00_com_hand_sprite").GetComponent<UISprite>();

        // Only non-guests touch the network manager, matching TUTORIAL_END, which sends guests to
        // a different scene.
        if (BaseGame.isGuest == false)
            Network_Mgmt.Instance.Event_Empty();
	}

	void Start()
	{
        // Resets the meteor warning latch so that it can fire once per scene load.
        isMeteo = false;

		camera_script.instance = null;
        camera_script.instance.Local_Start();

		// LOAD runs the board and game setup and then immediately chains into VIEW, so after this
		// line m_state is VIEW, not LOAD.
		Change_TutorialState(TUTORIAL_STATE.LOAD);

        // The meteors are initialised here but only start moving at TUTORIAL_56.
        mc.Init_Meteo ();

		map0.transform.localPosition=new Vector3 (-3.0f, 0.0f);
		
		// sound
        BaseGame.sound.Play_Music((Re_Sound)((int)Re_Sound.BGM_INGAME1 + UnityEngine.Random.Range(0, 2)), true);
	}

	/// <summary>
	/// 탭 버튼 활성화, 비활성화
	/// </summary>
	/// <param name="_isActive">If set to <c>true</c> true.</param>
	void Set_Warp_Btn(bool _isActive)
	{
		// Hides the gauge by moving it to x = -1000 rather than deactivating it, so the object
		// stays findable by name and Get_ObjectPos still works on it.
		Transform warp_Transform = GameObject.Find("05_warp_gauge").GetComponent<Transform>();
		if (_isActive)
		{
			// The z value is -50/100, which is -0.5.
			warp_Transform.localPosition = new Vector3(-200.0f, -193.0f, -50.0F / 100.0f);
		}
		else
		{
			warp_Transform.localPosition = new Vector3(-1000.0f, -193.0f, -50.0F / 100.0f);
		}
	}

	/// <summary>
	/// 탭 버튼 활성화, 비활성화
	/// </summary>
	/// <param name="_isActive">If set to <c>true</c> true.</param>
	void Set_Jump_Btn(bool _isActive)
	{
		// Shown and hidden by position in the same way as the warp gauge. Steps that point at the
		// jump button read its position back through Get_ObjectPos.
		Transform jump_Transform = GameObject.Find("201_jump_btn").GetComponent<Transform>();
		if (_isActive)
		{
			jump_Transform.localPosition = new Vector3(-335.0f, -189.0f, -50.0F / 100.0f);
		}
		else
		{
			jump_Transform.localPosition = new Vector3(-1000.0f, -189.0f, -50.0F / 100.0f);
		}
	}

	/// <summary>
	/// 탭 인디게이션 활성화, 비활성화
	/// </summary>
	/// <param name="_pos">Position.</param>
	/// <param name="_isActive">If set to <c>true</c> is active.</param>
	void Set_Indecate(Vector3 _pos, float _sidevalue, bool _isActive)
	{
		// Visibility is controlled only through alpha. The hand is still moved when _isActive is
		// false, so hiding steps also relocate it.
		m_indicate.alpha = _isActive ? 1 : 0;
		// The offset puts the hand beside its target. For example, a button at (100, -50) with
		// _sidevalue 3 gives (118, -20, -5).
		_pos.x = _pos.x + 15.0f + _sidevalue;
		_pos.y = _pos.y + 30.0f;
		_pos.z = -5.0f;
		// Because the parent is moved, any rotation set on the sprite itself, as in TUTORIAL_39,
		// is kept.
		m_indicate.transform.parent.transform.localPosition = _pos;
	}

	/// <summary>
	/// Sets the object pos.
	/// </summary>
	/// <returns>The object pos.</returns>
	/// <param name="_name">Name.</param>
	Vector3 Get_ObjectPos(string _name)
	{
		// Returns the position relative to the object's own parent. The hand therefore lands
		// correctly only when the target and the hand's parent share a coordinate space.
		Transform _tmpTransform = GameObject.Find(_name).GetComponent<Transform>();
		return _tmpTransform.localPosition;
	}

	/// <summary>
	/// 각 동작 허용
	/// </summary>
	/// <returns><c>true</c>, if action allow was set, <c>false</c> otherwise.</returns>
	/// <param name="_state">State.</param>
	public bool Get_ActionAllow(CHR_STATE _state)
	{
		// Any action or step not matched below is refused.
		bool _Acttion = false;
		switch (_state)
		{
		case CHR_STATE.PUNCH1 :
			// TutorialRate is set by ReplaceTUTO to values of 100 and up. After the first such
			// call, this first branch decides instead of the step ranges in the else-if.
			if( Globle.TutorialRate >= 1 )
			{
				// Since && binds tighter than ||, this reads as state >= 57 or state == 54. Both
				// outcomes grant the punch here.
				if( (int)m_state >= 57 || (int)m_state > 53 && (int)m_state < 55 )
				{
					_Acttion = true;
				}else{
					_Acttion = true;
				}
				
			}else if (((int)m_state >= 5 && (int)m_state < 9) ||
				((int)m_state >= 57 && (int)m_state <= 61))
			{
				_Acttion = true;
			}
			break;
		case CHR_STATE.JUMP_UP :
			if( Globle.TutorialRate >= 1 ){
				// This uses the same grouping as the punch test. Once the rate is set, jumping is
				// refused at step value 54 and at 57 and above, and allowed at every other step.
				if( (int)m_state >= 57 || (int)m_state > 53 && (int)m_state < 55 )
				{
					_Acttion = false;
				}else{
					_Acttion = true;
				}
			}else if(((int)m_state >= 9 && (int)m_state < 13) ||
				((int)m_state >= 15 && (int)m_state < 19))
			{
				_Acttion = true;
			}
			break;
		case CHR_STATE.JUMP_WARP1 :
			// Warp jumping is allowed only while the step is exactly TUTORIAL_15_2.
			if ( m_state == TUTORIAL_STATE.TUTORIAL_15_2 && (int)m_state < 24)
			{
				_Acttion = true;
			}
			break;
		}
		return _Acttion;
	}

	/// <summary>
	/// 튜토리얼 상태 변경
	/// </summary>
	/// <param name="_game_state">Game state.</param>
	public void Change_TutorialState(TUTORIAL_STATE _game_state)
	{
		// Assigned before the switch so that a nested call, such as LOAD into VIEW or 26 into 27,
		// leaves m_state at the last step entered.
		m_state = _game_state;
        switch (_game_state)
        {
            case TUTORIAL_STATE.LOAD:
                Set_Jump_Btn(false);
                Set_Warp_Btn(false);
                Set_Indecate(Vector3.zero, 0.0f, false);
                // Other scripts can read this flag to tell the tutorial apart from normal play.
                // TUTORIAL_END sets it back to false.
                BaseGame.isTutorial = true;
                BaseGame.boardcontrol.Init_Board(false);
                BaseGame.boardcontrol.Resist_BoardList();
                BaseGame.boardcontrol.Set_Obejct_Tutorial();
                BaseGame.bgcontrol.Set_GameStart();
                Game_Mgmt.instance.Init_Game(false);
                BaseGame.effectfont.Init_Effect();
                // Recursing here makes LOAD a one-frame step. Update never sees it.
                Change_TutorialState(TUTORIAL_STATE.VIEW);
                break;

            case TUTORIAL_STATE.VIEW:
                Set_Jump_Btn(true);
                BaseGame.chrscript.Chr_Power = true;
                BaseGame.boardcontrol.Action_MapMove(true);
                // Starting fever here puts the character into FEVER_START. Update then waits in
                // VIEW until the character reaches RUN.
                Set_TutorialFeverTime();
                break;

            // tutorial 1 state
            case TUTORIAL_STATE.TUTORIAL_1:
                // Each ReplaceTUTO call stores a progress value and posts it to the server, unless
                // the tutorial was opened from the menu.
                ReplaceTUTO(100);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_000"));
                break;

            case TUTORIAL_STATE.TUTORIAL_1_2:
                tutorialpopup.Hide_Popup();
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                break;

            // tutorial 2 state
            case TUTORIAL_STATE.TUTORIAL_2_0:
                ReplaceTUTO(101);
                Set_Indecate(Get_ObjectPos("200_punch_btn"), 0.0f, true);
                point.SetActive(true);
                point.GetComponent<UISprite>().spriteName = "ingame_btn_attack";
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_001"));
                break;

            case TUTORIAL_STATE.TUTORIAL_2_2:
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                // Switches to RUN and then to PUNCH1, in that order, so the punch starts from a
                // running character.
                BaseGame.chrscript.Change_ChrState(CHR_STATE.PUNCH1);
                tutorialpopup.Hide_Popup();
                break;

            case TUTORIAL_STATE.TUTORIAL_5:
                break;

            case TUTORIAL_STATE.TUTORIAL_5_2:
                Set_Indecate(Get_ObjectPos("200_punch_btn"), 0.0f, false);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.PUNCH1);
                tutorialpopup.Hide_Popup();
                break;

            // tutorial 3 state
            case TUTORIAL_STATE.TUTORIAL_6:
                ReplaceTUTO(102);

                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                Set_Jump_Btn(true);
                Set_Indecate(Get_ObjectPos("201_jump_btn"), 0.0f, true);
                point.GetComponent<UISprite>().spriteName = "ingame_btn_jump";

                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_003"));
                break;

            case TUTORIAL_STATE.TUTORIAL_6_2:
                Set_Indecate(Get_ObjectPos("201_jump_btn"), 0.0f, false);

                tutorialpopup.Hide_Popup();
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_UP);
                break;

            case TUTORIAL_STATE.TUTORIAL_8:
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                break;

            case TUTORIAL_STATE.TUTORIAL_9:
                ReplaceTUTO(103);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                Set_Indecate(Get_ObjectPos("201_jump_btn"), 0.0f, true);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_005"));
                // Fills the jump hold to its maximum before the long jump lesson.
                BaseGame.chrscript.Change_JumpStay(BaseGame.chrscript.Get_JumpStayMax());

                break;

            case TUTORIAL_STATE.TUTORIAL_10:
                Set_Indecate(Get_ObjectPos("201_jump_btn"), 0.0f, false);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_UP);
                // Simulates a held jump button. TUTORIAL_12 releases it.
                BaseGame.isjumpPress = true;
                tutorialpopup.Hide_Popup();
                break;

            case TUTORIAL_STATE.TUTORIAL_11:
                break;

            case TUTORIAL_STATE.TUTORIAL_12:
                BaseGame.isjumpPress = false;
                // A time scale of 0 freezes scaled time. Time.deltaTime becomes 0, so the
                // Update_Time countdown also stops until TUTORIAL_12_1 restores 1.
                Time.timeScale = 0.0f;
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_007"));
                break;

            case TUTORIAL_STATE.TUTORIAL_12_1:
                tutorialpopup.Hide_Popup();
                Time.timeScale = 1.0f;
                break;

            case TUTORIAL_STATE.TUTORIAL_14:
                Set_Warp_Btn(true);
                Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0.0f, true);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_008"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_15:
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_009"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);

                break;

            case TUTORIAL_STATE.TUTORIAL_15_2:
                tutorialpopup.Hide_Popup();
                break;

            case TUTORIAL_STATE.TUTORIAL_17:
                Set_Indecate(Vector3.zero, 0.0f, false);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_010"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_18:
                Set_Indecate(Vector3.zero, 0.0f, false);
                // Stops the scrolling map, and nothing in these steps turns it back on.
                BaseGame.boardcontrol.Action_MapMove(false);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_011"));

                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_19:
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_012"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_20:
                ReplaceTUTO(106);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_013"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_21:
                ReplaceTUTO(107);
                point.SetActive(false);
                // Hides the point sprite that earlier steps used, before pointing at the HP gauge.
                Set_Indecate(Get_ObjectPos("01_hp_gauge"), 0.0f, true);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_014"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_22:
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_015"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_23:
                ReplaceTUTO(108);
                // The side values shift the hand sideways: +3 here and -10 for the fever gauge.
                Set_Indecate(Get_ObjectPos("02_jump_gauge"), 3.0f, true);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_016"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_24:
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_017"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_25:
                ReplaceTUTO(109);
                Set_Indecate(Get_ObjectPos("03_fever_gauge"), -10.0f, true);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_018"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_26:
                // TUTORIAL_26 has no actions of its own and passes straight to 27.
                Change_TutorialState(TUTORIAL_STATE.TUTORIAL_27);
                break;

            case TUTORIAL_STATE.TUTORIAL_27:
                ReplaceTUTO(110);
                // Asks the network manager for the tutorial reward before the reward popup below
                // is shown.
                Network_Mgmt.Instance.TutorialReward();

                // 얻은 보상
                string rewardstr = string.Format(Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_021"), "3000", "铜币");

                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_022"), rewardstr);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_28:
                ReplaceTUTO(111);
                // Stops the game music before the result screen appears.
                if(BaseGame.sound.Play_MusicIsPlaying())
                    BaseGame.sound.Stop_Music();
                
                tutorialpopup.Hide_Popup();
                UI_Main.SetActive(false);
                mrn.gameObject.SetActive(true);
                mrn.SetTurorialResult();
                // Both result buttons start disabled. The coroutine started below later leaves
                // only the main button enabled.
                menu_result_new_main_btn.enabled = false;
                menu_result_new_retry_btn.enabled = false;
                // Parks the hand far off to the left until Set_TUTORIAL_28 places it 4.5 seconds
                // later.
                m_indicate.transform.parent.transform.localPosition = new Vector3(-1110.0f, -90f, 0.0f);
                StartCoroutine(Set_TUTORIAL_28());
                break;

            case TUTORIAL_STATE.TUTORIAL_29:
                break;

            case TUTORIAL_STATE.TUTORIAL_39:
                mrn.gameObject.SetActive(false);
                // Turns off the result item colliders so that the shop steps can only be driven
                // through the enabled button.
                foreach (BoxCollider item in result_item_btn) {
                    item.enabled=false;
                }
               

               
                HandLabel.SetActive(true);
                Set_Result_Shop_Button_true("01_result_btn_skill");
                Set_Indecate(Get_ObjectPos("01_result_btn_skill"), 0.0f, true);
                // Set_Indecate above already moved the hand. The line after the label text
                // overrides that spot with a fixed position tuned for this screen.
                HandLabel.transform.localPosition = new Vector3(145.7295f, 0f, -1f);
                HandLabel.GetComponentInChildren<UILabel>().text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_024");
                // Rotates the hand a quarter turn. TUTORIAL_41 turns it back to 0 degrees.
                m_indicate.transform.localEulerAngles=new Vector3(0f, 0f, -90f);

                m_indicate.transform.parent.transform.localPosition = new Vector3(-64.0f, 170.0f, -1.0f);
                break;

            case TUTORIAL_STATE.TUTORIAL_40:
                Set_Result_Shop_Button_true("60_main_skill_1");
                Set_Indecate(Get_ObjectPos("60_main_skill_1"), 0.0f, true);
                HandLabel.transform.localPosition = new Vector3(145.7295f, 0f, -1f);
                HandLabel.GetComponentInChildren<UILabel>().text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_025");
                m_indicate.transform.parent.transform.localPosition = new Vector3(-90.0f, 70.0f, 0.0f);

                break;

            case TUTORIAL_STATE.TUTORIAL_41:
                Set_Result_Shop_Button_true("20_result_shop_buy");
                Set_Indecate(Get_ObjectPos("20_result_shop_buy"), 0.0f, true);
                HandLabel.transform.localPosition = new Vector3(12.0f, 87f, -1f);
                HandLabel.GetComponentInChildren<UILabel>().text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_026");
                m_indicate.transform.localEulerAngles=new Vector3(0f, 0f, 0f);

                m_indicate.transform.parent.transform.localPosition = new Vector3(225f, -40f, 0.0f);
                break;

            case TUTORIAL_STATE.TUTORIAL_42:
                Set_Result_Shop_Button_true("00_result_btn_retry");
                Set_Indecate(Get_ObjectPos("00_result_btn_retry"), 0.0f, true);
                HandLabel.transform.localPosition = new Vector3(12.0f, 87f, -1f);
                HandLabel.GetComponentInChildren<UILabel>().text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_027");
                m_indicate.transform.parent.transform.localPosition = new Vector3(283.0f, -116.0f, 0.0f);
                break;

            case TUTORIAL_STATE.TUTORIAL_SEVER_COMPLETE:
                // Marks the tutorial as finished in the local login data before the write request,
                // so the request carries the updated state.
                Data_NetWork.Instance.logindata.TUTO = 2;
                // The reply comes back to Event_NetWork, which ends the tutorial whether the write
                // succeeded or failed.
                Network_Mgmt.Instance.Request_Process(NetState.ACC_TUTORW, Event_NetWork);
                // Reads the item name and count from rtnitemdata as it is at this moment, before
                // the reply above is handled.
                string severcomplete = string.Format(Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_021"), Util_Game.Get_ItemName(Data_NetWork.Instance.rtnitemdata.ITID), Data_NetWork.Instance.rtnitemdata.ITCNT);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_022"), severcomplete);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_END:
                BaseGame.isTutorial = false;
                // Clears the static reference set in Awake, so other scripts no longer reach this
                // object once it leaves the scene.
                BaseGame.tutorialcontrol = null;
                // Drops the tutorial text table, so no Get_text calls for TestType.Tutorial should
                // follow.
                Text_Game.Clear_text(TestType.Tutorial);
                if (BaseGame.isGuest)
                    Util.Next_Scenes(Scene_Type.Game_Main);
                else
                    Util.Next_Scenes(Scene_Type.Menu_Main);

                break;

            case TUTORIAL_STATE.TUTORIAL_49:
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_030"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_50:
                // A negative value is passed for the jump hold, unlike the maximum used at
                // TUTORIAL_9.
                BaseGame.chrscript.Change_JumpStay(-60f);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_030"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_50_2:
                tutorialpopup.Hide_Popup();
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                break;

            case TUTORIAL_STATE.TUTORIAL_51:
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_031"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_51_2:
                tutorialpopup.Hide_Popup();
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                break;

            case TUTORIAL_STATE.TUTORIAL_52:
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_032"));
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                break;

            case TUTORIAL_STATE.TUTORIAL_52_2:
                // Shows the luck bag object before the step that asks the player to punch it.
                lc.gameObject.SetActive(true);
                tutorialpopup.Hide_Popup();
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                break;

            case TUTORIAL_STATE.TUTORIAL_53:
                // Places the bag in front of the character for the punch lesson.
                LuckBag.transform.localPosition = new Vector3(2.1f, -0.23f, 0f);
                point.SetActive(true);
                point.GetComponent<UISprite>().spriteName = "ingame_btn_attack";
                Set_Indecate(Get_ObjectPos("200_punch_btn"), 0.0f, true);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_033"));
                break;

            case TUTORIAL_STATE.TUTORIAL_53_2:
                point.SetActive(false);
                // Moves the reward object into view once the bag step is done.
                LuckBagReward.transform.localPosition = new Vector3(23f, 0f, 0f);
                Set_Indecate(Get_ObjectPos("200_punch_btn"), 0.0f, false);
                tutorialpopup.Hide_Popup();
                break;

            case TUTORIAL_STATE.TUTORIAL_54:
                ReplaceTUTO(104);
                Set_Warp_Btn(true);
                Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0.0f, true);
                point.SetActive(true);
                point.GetComponent<UISprite>().spriteName = "game_btn_jump_on";
                // Enlarges the point sprite to 60 by 60 for the warp icon. Later steps do not
                // reset this scale.
                point.transform.localScale = new Vector3(60f, 60f, 1f);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_034"));
                break;

            case TUTORIAL_STATE.TUTORIAL_54_2:
                Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0.0f, false);
                point.SetActive(false);
                BaseGame.chrscript.Change_ChrState (CHR_STATE.RUN);
                // Uses the same RUN-then-action order as the punch and jump steps, here starting
                // the first warp jump.
                BaseGame.chrscript.Change_ChrState (CHR_STATE.JUMP_WARP1);
                tutorialpopup.Hide_Popup();
                break;

            case TUTORIAL_STATE.TUTORIAL_55:
                ReplaceTUTO(105);
                Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0.0f, true);
                point.SetActive(true);
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_035"));
                break;

            case TUTORIAL_STATE.TUTORIAL_55_2:
                Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0.0f, false);
                point.SetActive(false);
                BaseGame.chrscript.Change_ChrState (CHR_STATE.RUN);
                // Starts the second warp jump after the second warp prompt.
                BaseGame.chrscript.Change_ChrState (CHR_STATE.JUMP_WARP2);
                tutorialpopup.Hide_Popup();
                break;

            case TUTORIAL_STATE.TUTORIAL_56:
                // Starts the meteors. Update then watches their positions while the step is
                // TUTORIAL_56_2.
                mc.Start_Meteo();
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_036"));
                break;

            case TUTORIAL_STATE.TUTORIAL_56_2:
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                tutorialpopup.Hide_Popup();
                break;

            case TUTORIAL_STATE.TUTORIAL_56_3:
                BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
                tutorialpopup.Hide_Popup();
                break;

            case TUTORIAL_STATE.TUTORIAL_57:
                // Stops the meteors before the final popup and the result screen.
                mc.Stop_Meteo();
                BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                        Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_038"));
                break;
            case TUTORIAL_STATE.TUTORIAL_58:
                tutorialpopup.Hide_Popup();
                UI_Main.SetActive(false);
                mrn.gameObject.SetActive(true);
                // Unlike TUTORIAL_28, the main button is enabled right away and the retry button
                // stays off.
                menu_result_new_main_btn.enabled = true;
                menu_result_new_retry_btn.enabled = false;
                HandLabel.SetActive(true);
                Set_Result_Shop_Button_true("01_result_btn_main");
                Set_Indecate(Get_ObjectPos("01_result_btn_main"), 0.0f, true);
                HandLabel.transform.localPosition = new Vector3(12.0f, 87f, -1f);
                HandLabel.GetComponentInChildren<UILabel>().text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_039");
                // Overrides the Set_Indecate placement with a fixed spot next to the main button.
                m_indicate.transform.parent.transform.localPosition = new Vector3(-190.0f, -90f, 0.0f);
                break;

            case TUTORIAL_STATE.TUTORIAL_60:
                if (BaseGame.isGuest)
                    Change_TutorialState(TUTORIAL_STATE.TUTORIAL_END);
                else
                    Change_TutorialState(TUTORIAL_STATE.TUTORIAL_END);

                break;
        }
	  }

	public void Set_TutorialFeverTime()
	{
		// Fills fever as 1 of a maximum of 10 and refreshes the gauge, then puts the character
		// into the fever start state.
		BaseGame.fever_cntMax = 10;
		BaseGame.fever_cnt = 1;
		BaseGame.isfever = true;
		BaseGame.gameui.Update_GaugeFever ();
		BaseGame.chrscript.Change_ChrState (CHR_STATE.FEVER_START);


	}

	public void Set_NextEvnet()
	{
		// Moves to the enum value one higher than the current step. Whichever state is declared
		// next runs, so the enum order defines the lesson sequence.
		Change_TutorialState((TUTORIAL_STATE)((int)m_state + 1));
	}

	public void Set_ChaneEvnet(string _name)
	{
		// Maps a step name to its state and runs it. Names not listed here are ignored without
		// changing the step.
		switch (_name)
		{
		case "TUTORIAL_2_0":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_2_0);
			break;
		case "TUTORIAL_5":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_5);
			break;
		case "TUTORIAL_6":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_6);
			break;
		case "TUTORIAL_8":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_8);
			break;
		case "TUTORIAL_9":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_9);
			break;
		case "TUTORIAL_12":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_12);
			break;
		case "TUTORIAL_14":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_14);
			break;
		case "TUTORIAL_17":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_17);
			break;
		case "TUTORIAL_18":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_18);
			break;
		case "TUTORIAL_20":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_20);
			break;
		case "TUTORIAL_49":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_49);
			break;
		case "TUTORIAL_50":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_50);
			break;
		case "TUTORIAL_51":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_51);
			break;
		case "TUTORIAL_52":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_52);
			break;
		case "TUTORIAL_53":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_53);
			break;
		case "TUTORIAL_54":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_54);
			break;
		case "TUTORIAL_55":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_55);
			break;
		case "TUTORIAL_56":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_56);
			break;
		case "TUTORIAL_57":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_57);
			break;
		}
	}

	void Update()
	{
		// Mirrors the shared game state each frame, which makes it visible on this component.
		game_state = BaseGame.game_state;

		switch (m_state)
		{
		case TUTORIAL_STATE.VIEW:
			// 1 스테이지 이동이 끝날때 튜토리얼 상태 변경
			if (BaseGame.chrscript.Chr_State == CHR_STATE.RUN)
			{
				Set_NextEvnet();
			}
			break;

		// tutorial-1
		case TUTORIAL_STATE.TUTORIAL_1:
			break;
		case TUTORIAL_STATE.TUTORIAL_1_2:
			break;

		// tutorial-2
		case TUTORIAL_STATE.TUTORIAL_2_2:
			break;

		// tutorial-6
		case TUTORIAL_STATE.TUTORIAL_6:
			break;
		case TUTORIAL_STATE.TUTORIAL_6_2:
			break;

		// tutorial-8
		case TUTORIAL_STATE.TUTORIAL_8:
			break;

		// tutorial-50
		case TUTORIAL_STATE.TUTORIAL_50:
			break;
		case TUTORIAL_STATE.TUTORIAL_50_2:
			break;

		// tutorial-51
		case TUTORIAL_STATE.TUTORIAL_51:
			break;
		case TUTORIAL_STATE.TUTORIAL_51_2:
			break;

		// tutorial-52
		case TUTORIAL_STATE.TUTORIAL_52:
			break;
		case TUTORIAL_STATE.TUTORIAL_52_2:
			break;

		// tutorial-53
		case TUTORIAL_STATE.TUTORIAL_53_2:
			break;

		// tutorial-54
		case TUTORIAL_STATE.TUTORIAL_54_2:
			break;

		// tutorial-55
		case TUTORIAL_STATE.TUTORIAL_55_2:
			break;
		// tutorial-56
		case TUTORIAL_STATE.TUTORIAL_56_2:
            // The latch is tested only before the loop. If several meteors have passed x = 1.2 in
            // the same frame, the popup is set once per such meteor within that frame.
            if (!isMeteo)
            {
                for (int i = 0; i < mc.m_meteo_list.Length; i++)
                {
                    // A meteor's local x below 1.2 counts as close to the character. The character
                    // is stopped and the warning is shown.
                    if (mc.m_meteo_list[i].transform.localPosition.x < 1.2f)
                    {
                        BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
                        tutorialpopup.Set_Popup(Text_Game.Get_text(TestType.Tutorial, "TITLE"),
                                               Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_037"));
                        isMeteo = true;
                    }
                }
            }
            break;
		case TUTORIAL_STATE.TUTORIAL_56_3:
			break;
		}

		// Runs the countdown every frame, whatever the current step.
		Update_Time();
	}

    void Set_TutorialTime(float _time) { tutorial_time = _time; }
    void Update_Time()
    {
        // The countdown is inactive at zero or below. It advances exactly one step when it first
        // crosses below zero, and the negative value left behind keeps it from firing again.
        if (tutorial_time > 0.0f)
        {
            tutorial_time -= Time.deltaTime;
            if (tutorial_time < 0.0f)
                Set_NextEvnet();
        }
    }

	public void Set_Result_Shop_Button_true(string truebtn){
		for(int i=0;i<btn.Length;i++){
			// Every listed button is disabled first. Only those whose GameObject name equals
			// truebtn are re-enabled. With no match, all stay disabled.
			btn[i].gameObject.GetComponent<UIButton>().isEnabled=false;
			if(truebtn==btn[i].name)
				btn[i].gameObject.GetComponent<UIButton>().isEnabled=true;
		}
	}

	public void ReplaceTUTO(int tuto){
		// Progress is saved only when the tutorial was not opened from the menu. Get_ActionAllow
		// keeps using the earlier TutorialRate otherwise.
		if (Data_NetWork.Instance.isTurorialMenu == false) {
			long _nowTime = Util.Get_NowTime ();
			// Stores the value before the request starts, because Net_AccSetTutorialPart reads
			// Globle.TutorialRate when it builds the form.
			Globle.TutorialRate = tuto;
			StartCoroutine (Net_AccSetTutorialPart (_nowTime, CallBack_AccSetTutorialPart));
		} 
	}

	public IEnumerator Net_AccSetTutorialPart(long _time, NMRequestCallback callback)
	{
		print ("修改教学进度id:"+Util_Setting.Get_UserId());
		// Sends the user ID, SK value and progress value as a POST form to the server's tutorial
		// update path.
		string _url = Util_Setting.Get_ServerUrl() + "/acc/updatetuto.kfb";
		string _id = Util_Setting.Get_UserId();
		int _sk = Data_NetWork.Instance.logindata.SK;
		WWWForm _form = new WWWForm();
		_form.AddField("ID", _id);
		_form.AddField("SK", _sk.ToString());
		_form.AddField("TUTO",Globle.TutorialRate);
		// Waits for the WWW request to complete. The callback then runs whether or not the request
		// reported an error.
		WWW _www = new WWW(_url, _form); yield return _www; 
		callback(_www);

	}

	private void CallBack_AccSetTutorialPart(WWW www)
	{}

    IEnumerator Set_TUTORIAL_28()
    {
		// WaitForSeconds uses scaled time, so this delay would stretch or stop if Time.timeScale
		// changed while the result screen is up.
		yield return new WaitForSeconds(4.5f);
		// Leaves only the main result button enabled and points the hand at it, the same layout
		// TUTORIAL_58 sets directly.
		Set_Result_Shop_Button_true("01_result_btn_main");
        Set_Indecate(Get_ObjectPos("01_result_btn_main"), 0.0f, true);
        m_indicate.transform.parent.transform.localPosition = new Vector3(-190.0f, -90f, 0.0f);
		HandLabel.SetActive(true);
		HandLabel.transform.localPosition = new Vector3(12.0f, 87f, -1f);
		HandLabel.GetComponentInChildren<UILabel>().text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_039");
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_RESULT);
		// Clears the result screen's tutorial flag after the hand and label are in place.
		mrn.TutorialUpdate=false;
    }
}
