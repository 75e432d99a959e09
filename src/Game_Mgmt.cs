/*
 * Runs one round's rules on top of the shared BaseGame statics. Init_Game resets scores, counters,
 * missions, server-bought shop items and fever. Update then drains fever every frame and, in
 * NORMAL and ENDLESS modes, advances distance, the time mission and the score display on a frame
 * cycle. Hit reports from Set_GameScore, Get_Coin and Get_Orb go through Plus_Count, and each
 * count change re-checks the mission tied to it; a reached or expired goal runs Check_Mission,
 * which marks results and may move the game to GAME_CLEAR. Init_Game must run before any count is
 * added, because Plus_Count indexes game_count without a null check.
 */
using UnityEngine;

public class Game_Mgmt : MonoBehaviour
{
    /// <summary>
    /// Frame counter behind the Update cycle; in NORMAL mode it runs 1 to 9 and is then reset to 0.
    /// </summary>
    int m_reviewCnt;
    public game_combo m_gamecombo;
    static Game_Mgmt _instance;
    /// <summary>
    /// Lazily resolved singleton: the first read takes a Game_Mgmt already in the scene, or builds
    /// a new GameObject carrying one, and later reads return the cached reference.
    /// </summary>
    public static Game_Mgmt instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(Game_Mgmt)) as Game_Mgmt;
                if (_instance == null)
                {
                    _instance = new GameObject("Game_Mgmt").AddComponent<Game_Mgmt>();
                }
            }
            return _instance;
        }
    }
    public void Local_Start()
    {

    }
	// Update is called once per frame
	void Update ()
    {
        // While paused nothing advances, including the fever drain, so fever time does not run out
        // during a pause.
        if (BaseGame.isPause)
            return;

        // The tutorial runs this body even when game_state is not GAME.
        if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial)
        {
            Update_FeverTime();

            if(BaseGame.game_type == GAME_TYPE.NORMAL)
            {
                // Trace: the counter takes the values 1, 5 and 9 on the distance/time frames, and
                // at 9 it also refreshes the score and the distance/score missions before
                // resetting to 0. That gives 3 distance/time updates and 1 score refresh every 9
                // frames.
                m_reviewCnt++;
                if (m_reviewCnt % 4 == 1)
                {
                    Update_DistanceScore();
                    Update_MissionTime();
                }
                if (m_reviewCnt > 8)
                {
                    BaseGame.gameui.Update_GameScore();
                    m_reviewCnt = 0;
                    Update_Mission_Other(MISSION_TYPE.S_DISTANCE);
                    Update_Mission_Other(MISSION_TYPE.S_DISTANCE_LIMITE);
                    Update_Mission_Other(MISSION_TYPE.S_SCORE);
                }
            }
            if(BaseGame.game_type == GAME_TYPE.ENDLESS)
            {
                // This branch never resets the counter, so once it passes 8 the score display
                // refreshes every frame, while distance still updates when the counter modulo 4 is
                // 1.
                m_reviewCnt++;
                if (m_reviewCnt % 4 == 1)
                    Update_DistanceScore();
                if (m_reviewCnt > 8)
                {
                    BaseGame.gameui.Update_GameScore();
                }
            }
        }
    }
    void Update_DistanceScore()
    {
        // Guarded because game_count is null until Init_Game has run, and because a stopped or
        // negative speed adds no distance.
        if(BaseGame.game_count != null && BaseGame.gamespeed > 0)
        {
            // Only the current frame's deltaTime is used although this runs on 3 of every 9
            // frames. At a steady 60 fps with gamespeed 1, each call adds 130/60 ≈ 2.17, or about
            // 43 per second.
            float _value = BaseGame.gamespeed * Time.deltaTime * 130f;
            Plus_Count(MCOUNT_TYPE.DISTANCE, _value);
            Util_Game.Plus_SCount(SGAME_DATA.DISTANCE, _value);
            Plus_Count(MCOUNT_TYPE.DISTANCE_LIMITE, _value);
        }
    }

    //게임시작 초기화
    public void Init_Game(bool _isSetmission)
    {
        // One-time setup keyed on chrscript: a later Init_Game, such as a restart, keeps the
        // character, the count array and the mission slots, and only resets their values below.
        if (BaseGame.chrscript == null)
        {
            //게임에 필요한 변수들
            BaseGame.chrscript = GameObject.Find("Chr").GetComponent<chr_script>();
            // Fifteen slots, indexed by MCOUNT_TYPE; Init_GameData and Set_Count rely on the same
            // size.
            BaseGame.game_count = new float[15];
            if (BaseGame.game_type == GAME_TYPE.NORMAL)
            {
                // Mission slots exist only for NORMAL games; Check_Set_Mission returns false while
                // the array is null.
                BaseGame.mission = new Missions[2];
                for (int i = 0; i < BaseGame.mission.Length; i++)
                {
                    BaseGame.mission[i].init();
                    // The tutorial scene has no mission labels, so the title, label and mark
                    // references stay unset there, and the mission UI code further down is skipped
                    // in that scene.
                    if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
                    {
                        BaseGame.mission[i].title = GameObject.Find(i.ToString() + "3_mission_text_title").GetComponent<UILabel>();
                        BaseGame.mission[i].label = GameObject.Find(i.ToString() + "4_mission_text_sub").GetComponent<UILabel>();
                        BaseGame.mission[i].mark = GameObject.Find(i.ToString() + "5_mission_mark").GetComponent<UISprite>();
                    }
                }
            }
        }

        // sel_pet must be read before Set_FeverTime below, which uses it to size the fever gauge.
        BaseGame.sel_pet = (PET_TYPE)SaveLoad.instance.Get_Data().selectpet;

        BaseGame.gamespeed_level = 0;

        BaseGame.score = 0;
        BaseGame.score_total = 0;
        BaseGame.score_distance = 0;
        BaseGame.score_npc = 0;
        BaseGame.score_combo = 0;

        BaseGame.cntFreeRevival = 0;

        // The tutorial skips shop items, mission setup and the counter reset; its counts start
        // from the freshly made array or from earlier values.
        if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
        {
            Util_Game.Init_GameUseItem();

            if (BaseGame.game_type == GAME_TYPE.NORMAL)
            {
                //미션 세팅
                Set_MissionData(_isSetmission);
                Set_mission(BaseGame.mission);
            }
            //서버에서 받은 게임아이템에 대한 처리
            for (int i = 0; i < 15; i++)
            {
                // Each item bought from the server is spent one at a time: one use is taken here,
                // the item is marked selected for this round and saved, and its use is recorded
                // under the id ITEMS.SHOP_JUMP + i.
                if (Data_NetWork.Instance.menuitem_buy[i] > 0)
                {
                    Data_NetWork.Instance.menuitem_buy[i]--;
                    Util_Game.Set_SelItem(i, true);
                    SaveLoad.instance.Get_Data().menuitem_select[i] = 1;
                    Util_Game.Plus_GameUseItem(ITEMS.SHOP_JUMP + i, 1);
                }
                else
                {
                    Util_Game.Set_SelItem(i, false);
                    SaveLoad.instance.Get_Data().menuitem_select[i] = 0;
                }
            }
            // Saved once after the loop, so every menuitem_select change from this round is
            // written in a single save.
            SaveLoad.instance.Save_Data();

            effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_NOR, Vector3.zero, false);
            effect_sprite.Instance.Init_FixedEffect();

            Init_GameData();
        }
        // Looked up by name only on the first call and cached afterwards.
        if(m_gamecombo == null)
            m_gamecombo = GameObject.Find("00_combo_gauge").GetComponent<game_combo>();
        m_gamecombo.Init_Combo();

        BaseGame.chrscript.Init_Chr(true);

        // Init_FeverTime clears isfever first, so Set_FeverTime(false, false) only recomputes the
        // gauge maximum and does not send the fever-end state to the character.
        Init_FeverTime();
        Set_FeverTime(false, false);
        BaseGame.gameui.Update_GameScore();
        BaseGame.gameui.Update_GaugeFever();
    }
    //게임변수 세팅
    public void Set_Count(MCOUNT_TYPE _type, float _value)
    {
        // No bounds check: the enum value must be below the 15 slots of game_count.
        BaseGame.game_count[(int)_type] = _value;
    }
    //게임변수 초기화
    public void Init_GameData()
    {
        for (int i = 0; i < 15; i++)
        {
            Set_Count((MCOUNT_TYPE)i, 0);
        }
        // game_sdata is cleared over its SGAME_DATA.TOTAL (16) slots while game_count has 15.
        for(int i=0; i<(int)SGAME_DATA.TOTAL;i++)
            BaseGame.game_sdata[i] = 0f;
    }
    //게임변수에 값 더하기
    public void Plus_Count(MCOUNT_TYPE _type, float _value)
    {
        // The float total keeps fractions, but each mirrored WCOUNT_TYPE counter gets the value
        // cast to int, so a call with 0.7 adds 0 there.
        BaseGame.game_count[(int)_type] += _value;
        switch (_type)
        {
            case MCOUNT_TYPE.FEVER:
                Util_Game.Plus_WCount(WCOUNT_TYPE.FEVER, (int)_value);
                Update_Mission_Other(MISSION_TYPE.S_FEVER);
                break;
            case MCOUNT_TYPE.WALL:
                Util_Game.Plus_WCount(WCOUNT_TYPE.WALL, (int)_value);
                Update_Mission_Other(MISSION_TYPE.S_WALL);
                break;
            case MCOUNT_TYPE.TRAP:
                Util_Game.Plus_WCount(WCOUNT_TYPE.TRAP, (int)_value);
                Update_Mission_Other(MISSION_TYPE.S_TRAP);
                break;
            case MCOUNT_TYPE.NPC:
                Util_Game.Plus_WCount(WCOUNT_TYPE.NPC, (int)_value);
                Update_Mission_Other(MISSION_TYPE.S_NPC);
                break;
            // Coins update no mission here; Get_Coin refreshes S_COIN itself after calling this.
            case MCOUNT_TYPE.COIN:
                Util_Game.Plus_WCount(WCOUNT_TYPE.COIN, (int)_value);
                break;
            case MCOUNT_TYPE.JUMP:
                Update_Mission_Other(MISSION_TYPE.S_JUMP);
                break;
            case MCOUNT_TYPE.WARP:
                Update_Mission_Other(MISSION_TYPE.S_WARP);
                break;
            case MCOUNT_TYPE.LUCKBAG:
                Update_Mission_Other(MISSION_TYPE.S_LUCKBAG);
                Util_Game.Plus_WCount(WCOUNT_TYPE.LUCKBAG, (int)_value);
                break;
            case MCOUNT_TYPE.JUMPSTAY:
                Update_Mission_Other(MISSION_TYPE.S_JUMPSTAY);
                break;
        }
    }
    //미션 생성(랜덤)
    void Set_MissionRandom(int _index)
    {
        // Builds a random mission for one slot. Slot 1 never gets a time-limit mission (it becomes
        // S_NULL instead) and is redrawn through Util.Except_Random when it matches slot 0's type.
        // Slot 0 must therefore be set first.
        int _goal = 0;
        // Random.Range with ints excludes the upper bound, so the type is drawn from S_WALL to
        // S_JUMPSTAY.
        MISSION_TYPE _mission = (MISSION_TYPE)Random.Range((int)MISSION_TYPE.S_WALL, (int)MISSION_TYPE.TOTAL);
        if(_index == 1)
        {
            if (_mission == MISSION_TYPE.S_TIME_LIMITE)
                _mission = MISSION_TYPE.S_NULL;
            else if (BaseGame.mission[0].type == _mission)
                _mission = (MISSION_TYPE)Util.Except_Random((int)MISSION_TYPE.S_WALL, (int)MISSION_TYPE.TOTAL, (int)BaseGame.mission[0].type);
        }

        switch(_mission)
        {
            case MISSION_TYPE.S_NULL:
                _goal = 0;
                break;
            case MISSION_TYPE.S_COMBO:
                // Goal ranges, with the integer upper bound excluded: combo 15–25 in steps of 5,
                // distance 4000–7600 in steps of 400, score 1000–2900 in steps of 100, time 90–270
                // in steps of 30, and counted events 30–90 in steps of 10. Any type not listed
                // keeps a goal of 0.
                _goal = Random.Range(3, 6) * 5;
                break;
            case MISSION_TYPE.S_DISTANCE:
                _goal = Random.Range(10, 20) * 400;
                break;
            case MISSION_TYPE.S_SCORE:
                _goal = Random.Range(10, 30) * 100;
                break;
            case MISSION_TYPE.S_TIME_LIMITE:
                _goal = Random.Range(3, 10) * 30;
                break;
            case MISSION_TYPE.S_WALL:
            case MISSION_TYPE.S_NPC:
            case MISSION_TYPE.S_FEVER:
            case MISSION_TYPE.S_TRAP:
            case MISSION_TYPE.S_COIN:
                _goal = Random.Range(3, 10) * 10;
                break;
        }
        BaseGame.mission[_index].Set_Data(_mission, _goal, SHOP_ITEM.NULL, 0);
    }
    //게임 스테이지에 따른 미션 설정
    void Set_MissionData(bool isSetmission)
    {
        // Takes the row for the current stage from the mission table: slot 0 is filled from the
        // MID/VL/RWID/RWVL columns and slot 1 from their "2" columns. game_stage must be a valid
        // row index.
        int _stage = BaseGame.game_stage;
        int[][] _mission = Util_Game.Get_MissionData();
        if( isSetmission)
        {
            BaseGame.mission[0].Set_Data((MISSION_TYPE)_mission[_stage][(int)MISSION_VALUE.MID], _mission[_stage][(int)MISSION_VALUE.VL],
                                            (SHOP_ITEM)_mission[_stage][(int)MISSION_VALUE.RWID], _mission[_stage][(int)MISSION_VALUE.RWVL]);
            BaseGame.mission[1].Set_Data((MISSION_TYPE)_mission[_stage][(int)MISSION_VALUE.MID2], _mission[_stage][(int)MISSION_VALUE.VL2],
                                            (SHOP_ITEM)_mission[_stage][(int)MISSION_VALUE.RWID2], _mission[_stage][(int)MISSION_VALUE.RWVL2]);
        }
        else
        {
            BaseGame.mission[0].Set_Data(MISSION_TYPE.S_NULL, 0, SHOP_ITEM.NULL, 0);
            BaseGame.mission[1].Set_Data(MISSION_TYPE.S_NULL, 0, SHOP_ITEM.NULL, 0);
        }
    }
    //설정된 미션에 있나 체크
    public bool Check_Set_Mission(MISSION_TYPE _mission)
    {
        // Also returns true for S_NULL whenever either slot is empty, which Check_MissionResult
        // relies on.
        if (BaseGame.mission == null)
            return false;
        if ((BaseGame.mission[0].type == _mission ) || (BaseGame.mission[1].type == _mission ))
            return true;
        return false;
    }
    public int Index_Mission(MISSION_TYPE mission)
    {
        // Returns the first matching slot, or -1 when neither matches; callers check
        // Check_Set_Mission first so the result can index the array.
        int _index = -1;
        for (int i = 0; i < 2; i++)
        {
            if (BaseGame.mission[i].type == mission)
            {
                _index = i;
                break;
            }
        }
        return _index;
    }
    //미션 텍스트화면 세팅
    void Set_mission_pos(Missions[] _mission)
    {
        // Counts the active missions to pick row heights: two missions sit at y = 11 and y = -11,
        // and one mission, or none, leaves every row at y = 0. Only y changes; x and z are kept.
        int _cnt = 0;
        Vector3 _vec;
        float y_default = 0f;
    
        for (int i = 0; i < 2; i++)
        {
            if (BaseGame.mission[i].type != MISSION_TYPE.S_NULL)
                _cnt++;
        }

        for (int i = 0; i < 2; i++ )
        {
            if (_cnt == 1 && i == 0)
                y_default = 0f;
            else if (_cnt == 2)
            {
                if (i == 0)
                    y_default = 11f;
                else
                    y_default = -11f;
            }
            //--title--
            _vec = BaseGame.mission[i].title.transform.localPosition;
            BaseGame.mission[i].title.transform.localPosition = new Vector3(_vec.x, y_default, _vec.z);
            //--sub--
            _vec = BaseGame.mission[i].label.transform.localPosition;
            BaseGame.mission[i].label.transform.localPosition = new Vector3(_vec.x, y_default, _vec.z);
            //--mark--
            _vec = BaseGame.mission[i].mark.transform.localPosition;
            BaseGame.mission[i].mark.transform.localPosition = new Vector3(_vec.x, y_default, _vec.z);
        }
    }

    
    /// <summary>
    /// Must run after Set_MissionData. Empty slots are hidden through alpha 0. Active ones are
    /// shown, put in PLAY, and keep their result mark hidden until Check_Mission settles them.
    /// </summary>
    void Set_mission(Missions[] _mission)
    {
        Set_mission_pos(_mission);

        for (int i = 0; i < 2; i++)
        {
            if (BaseGame.mission[i].type == MISSION_TYPE.S_NULL)
            {
                BaseGame.mission[i].title.alpha = 0;
                BaseGame.mission[i].label.alpha = 0;
                BaseGame.mission[i].mark.alpha = 0;
            }
            else
            {
                BaseGame.mission[i].title.alpha = 1;
                BaseGame.mission[i].label.alpha = 1;
                BaseGame.mission[i].mark.alpha = 1;
                Set_MissionState(i, MISSION_STATE.PLAY);
                BaseGame.mission[i].mark.enabled = false;
                BaseGame.mission[i].title.text = Text_Game.Get_MissionTitle(BaseGame.mission[i].type);
                // Limit missions start by showing the full goal as what remains; other missions
                // start at 0 out of the goal.
                if (BaseGame.mission[i].type == MISSION_TYPE.S_TIME_LIMITE)
                {
                    BaseGame.mission[i].label.text = Util_Game.Get_MissionSub(BaseGame.mission[i].type, BaseGame.mission[i].type_goal, 
                                                                            BaseGame.mission[i].type_goal);
                }
                else if (BaseGame.mission[i].type == MISSION_TYPE.S_DISTANCE_LIMITE)
                {
                    BaseGame.mission[i].label.text = Util_Game.Get_MissionSub(BaseGame.mission[i].type, BaseGame.mission[i].type_goal,
                                                                            BaseGame.mission[i].type_goal);
                }
                else
                {
                    BaseGame.mission[i].label.text = Util_Game.Get_MissionSub(BaseGame.mission[i].type, 0f, BaseGame.mission[i].type_goal);
                }
            }
        }
    }
    //시간관련 미션
    void Update_MissionTime()
    {
        // Time counts only while the mission is in PLAY, so it stops once Check_Mission settles
        // it.
        if (Check_Set_Mission(MISSION_TYPE.S_TIME_LIMITE))
        {
            int _index = Index_Mission(MISSION_TYPE.S_TIME_LIMITE);
            if (BaseGame.mission[_index].state == MISSION_STATE.PLAY)
            {
                // Runs on 3 of every 9 frames. At a steady 60 fps each call adds 3/60 = 0.05, so
                // 20 calls add about 1.0 per second.
                Plus_Count(MCOUNT_TYPE.TIME, Time.deltaTime * 3f);
                // The TIME count read here is the one added to just above.
                float _timeF = BaseGame.mission[_index].type_goal - BaseGame.game_count[(int)MCOUNT_TYPE.TIME];

                // Remaining time is clamped to 0 for display once the goal is passed, and
                // Check_Mission settles the missions at that moment.
                if(_timeF <= 0)
                {
                    _timeF = 0;
                    Check_Mission(false);
                }
                BaseGame.mission[_index].label.text = Util_Game.Get_MissionSub(BaseGame.mission[_index].type, _timeF, 0);
            }
        }
    }
    /// <summary>
    /// Shared progress step for count-based missions. It runs only when the type is set and still
    /// in PLAY, reads the count slot that Util.Index_Mission gives for the type, settles the
    /// missions once the goal is reached, and rewrites the label.
    /// </summary>
    public void Update_Mission_Other(MISSION_TYPE _type)
    {
        if (Check_Set_Mission(_type))
        {
            int _index = Index_Mission(_type);
            if (BaseGame.mission[_index].state == MISSION_STATE.PLAY)
            {
                // Example: a wall goal of 30 with a count of 32 gives a remaining value of -2,
                // which is clamped to 0 and triggers Check_Mission. The shown progress is capped
                // at 30 of 30.
                float _count = BaseGame.mission[_index].type_goal - BaseGame.game_count[Util.Index_Mission(_type)];
                float _counttext = BaseGame.game_count[Util.Index_Mission(_type)];
                if (_counttext > BaseGame.mission[_index].type_goal)
                    _counttext = BaseGame.mission[_index].type_goal;

                if (_count <= 0)
                {
                    _count = 0;
                    Check_Mission(false);
                }

                // Distance-limit missions show what remains; all other types show progress toward
                // the goal.
                if (_type == MISSION_TYPE.S_DISTANCE_LIMITE)
                {
                    BaseGame.mission[_index].label.text = Util_Game.Get_MissionSub(BaseGame.mission[_index].type, _count,
                                                                            BaseGame.mission[_index].type_goal);
                }
                else
                {
                    BaseGame.mission[_index].label.text = Util_Game.Get_MissionSub(BaseGame.mission[_index].type, _counttext,
                                                                            BaseGame.mission[_index].type_goal);
                }
            }
        }
    }

    //미션 체크하기
    public void Check_Mission(bool _isgameend) //false->게임중,  true->게임 ended
    {
        // When a limit mission is set, every mission still in PLAY is settled on this call,
        // whether or not the game has ended.
        if (Check_Set_Mission(MISSION_TYPE.S_TIME_LIMITE) || Check_Set_Mission(MISSION_TYPE.S_DISTANCE_LIMITE))//시간 or 거리 제한에 따른 미션
        {
            for (int i = 0; i < 2; i++)
            {
                if (BaseGame.mission[i].state == MISSION_STATE.PLAY)
                {
                    // If both limit types were set, the distance-limit slot wins as the one judged
                    // by the reversed rule.
                    int index = Index_Mission(MISSION_TYPE.S_TIME_LIMITE);
                    if (Check_Set_Mission(MISSION_TYPE.S_DISTANCE_LIMITE))
                        index = Index_Mission(MISSION_TYPE.S_DISTANCE_LIMITE);
                    if (i == index)
                    {
                        // The limit mission succeeds only while its count is still below the goal.
                        // Example: goal 90 with TIME at 90.2 is a FAIL, and TIME at 50 is a
                        // SUCCESS.
                        if (BaseGame.mission[i].type_goal > BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)])
                        {
                            Set_MissionState(i, MISSION_STATE.SUCCESS);
                        }
                        else
                        {
                            Set_MissionState(i, MISSION_STATE.FAIL);
                        }
                    }
                    else
                    {
                        // The other mission succeeds only if its count has reached the goal at
                        // this moment; otherwise it fails right away.
                        if (BaseGame.mission[i].type_goal <= BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)])
                        {
                            Set_MissionState(i, MISSION_STATE.SUCCESS);
                        }
                        else
                        {
                            Set_MissionState(i, MISSION_STATE.FAIL);
                        }
                    }
                }
            }
        }
        else//일반 미션
        {
            // Without a limit mission, a mission is marked SUCCESS as soon as its goal is reached,
            // but it can only become FAIL when the game ends.
            for (int i = 0; i < 2; i++)
            {
                if (BaseGame.mission[i].type != MISSION_TYPE.S_NULL 
                    && BaseGame.mission[i].state == MISSION_STATE.PLAY)
                {
                    if (BaseGame.mission[i].type_goal <= BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)])
                    {
                        Set_MissionState(i, MISSION_STATE.SUCCESS);
                    }
                    else if (_isgameend)
                    {
                        Set_MissionState(i, MISSION_STATE.FAIL);
                    }
                }
            }
        }

        // Shows the result mark for each settled mission: a check sprite for SUCCESS, a cross for
        // FAIL.
        for (int i = 0; i < 2; i++)
        {
            if (BaseGame.mission[i].state == MISSION_STATE.SUCCESS || BaseGame.mission[i].state == MISSION_STATE.FAIL)
            {
                BaseGame.mission[i].mark.enabled = true;
                if (BaseGame.mission[i].state == MISSION_STATE.SUCCESS)
                {
                    BaseGame.mission[i].mark.spriteName = "com_icon_check";
                    BaseGame.mission[i].mark.color = Util.Get_Color(26, 215, 232);
                }
                else
                {
                    BaseGame.mission[i].mark.spriteName = "com_icon_cross";
                    BaseGame.mission[i].mark.color = Util.Get_Color(92, 96, 61);
                }
            }
        }

        // A cleared mission set ends the round early only with more than 2 stars. With 1 or 2
        // stars the game goes on and the state does not change here.
        if (!_isgameend && Check_MissionResult() == true)
        {
            if (BaseGame.gameui.m_current_star > 2)
            {
                BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_CLEAR);
            }
            else if (BaseGame.gameui.m_current_star == 1)
            {
                //미션이 완료됐지만 내 별수가 1인경우 별수를 하나 더 모을 수 있는 방법이 없다;
            }
        }
    }
    //미션 세팅완료
    void Set_MissionState(int _index, MISSION_STATE _state)
    {
        BaseGame.mission[_index].state = _state;
    }
    //미션 체크하고 결과 true or false
    public bool Check_MissionResult() 
    {
        // Counts successes: when either slot is S_NULL one success is enough, otherwise both
        // missions must have succeeded.
        int _cnt = 0;
        for (int i = 0; i < 2; i++)
        {
            if (BaseGame.mission[i].state == MISSION_STATE.SUCCESS)
                _cnt++;
        }

        if (Check_Set_Mission(MISSION_TYPE.S_NULL))//제로미션일 경우
        {
            if(_cnt > 0)
                return true;
        }
        else//일반 미션 2개
        {
            if (_cnt > 1)
                return true;
        }
        return false;
    }

    //게임 멈춤
    public void Set_Pause()
    {
        // Sent only when playing and not already paused, so repeated calls do not re-send the
        // pause message.
        if (BaseGame.game_state == GAME_STATE.GAME && !BaseGame.isPause)
        {
            Util.SendMessage_UiPanel("01_game_pause", "Set_Pause");
        }
    }

    //콤보 시작
    public void Init_Combo()
    {
        // m_gamecombo is set only inside Init_Game, which must therefore have run first.
        m_gamecombo.Init_Combo();
    }
    //콤보 추가
    public void Plus_Combo()
    {
        // Combo only grows in the GAME state, so hits outside it add nothing to the combo.
        if (BaseGame.game_state == GAME_STATE.GAME)
            m_gamecombo.Plus_Combo();
    }

    //피버타임 초기화
    public void Init_FeverTime()
    {
        // Resets the count of finished fevers, which controls how slowly later fevers fill in
        // Set_GameScore.
        BaseGame.fever_active_cnt = 0;
        BaseGame.fever_cnt = 0;
        BaseGame.isfever = false;
    }
    //피버타임 시작 or 종료
    public void Set_FeverTime(bool _isSet, bool _isskill)
    {
        // 스킬샆의 세팅된 형태로 피버타임시간 얻어옴
        if(_isskill)
        {
            // The gauge maximum is recomputed on every call, before fever_cnt is set from it, so a
            // skill fever takes its length from the cloud skill's level.
            int _level = Util_Game.Get_ChrSkilllevel(BaseGame.sel_chr, ITEMS.SKILL_CLOUD - ITEMS.SKILL_CPUNCH);
            int _skill = ITEMS.SKILL_CLOUD;
            BaseGame.fever_cntMax = Util_Game.Get_SkillUseTime(_skill, _level);
        }
        else//아니면 펫 능력치 레벨에 따른 피버타임을 얻어옴
        {
            BaseGame.fever_cntMax = Util_Game.Get_PetFeverTime(ITEMS.PET_0 + (int)BaseGame.sel_pet);
        }

        // Starting fills the gauge to the maximum and it drains from there; stopping empties it,
        // and the character gets the end state only if a fever was running.
        if (_isSet)
        {
            BaseGame.fever_cnt = BaseGame.fever_cntMax;
            BaseGame.chrscript.Change_ChrState(CHR_STATE.FEVER_START);
        }
        else
        {
            BaseGame.fever_cnt = 0;
            if(BaseGame.isfever)
                BaseGame.chrscript.Change_ChrState(CHR_STATE.FIVER_END);
        }
        BaseGame.isfever = _isSet;
        BaseGame.gameui.Update_GaugeFever();
    }
    /// <summary>
    /// Sets the gauge directly without clamping or starting fever, unlike Plus_Fever.
    /// </summary>
    public void Set_FeverValue(float _value)
    {
        BaseGame.fever_cnt = _value;
        BaseGame.gameui.Update_GaugeFever();
    }
    //피버타임 업데이트
    public void Update_FeverTime()
    {
        if (BaseGame.isfever)
        {
            // Clamped before draining in case the maximum shrank while fever was running.
            if (BaseGame.fever_cnt > BaseGame.fever_cntMax)
                BaseGame.fever_cnt = BaseGame.fever_cntMax;

            BaseGame.fever_cnt -= Time.deltaTime;
            // The fever ends once the gauge goes below 0, and the count of finished fevers grows,
            // capped at 9, which keeps the later fill divisor at 10 or less.
            if (BaseGame.fever_cnt < 0f)
            {
                Set_FeverTime(false, false);
                BaseGame.fever_active_cnt++;
                if (BaseGame.fever_active_cnt > 9)
                    BaseGame.fever_active_cnt = 9;
            }

            BaseGame.gameui.Update_GaugeFever();
        }
    }
    //게임스코어 설정
    public void Set_GameScore(string _crashname)
    {
        // Fever gain per hit as a share of the gauge maximum. Any crash name not listed keeps 1
        // and still gains fever and shows the score effects.
        float _per_add = 1f;
        switch (_crashname)
        {
            case "wall":
                // Example: with a maximum of 10, a ball, bomb or NPC adds 2 and a wall adds 1, so
                // five ball hits fill the gauge before any fever has ended.
                _per_add = BaseGame.fever_cntMax / 10f;
                Plus_Count(MCOUNT_TYPE.WALL, 1);
                Plus_Combo();
                BaseGame.score_combo += instance.Get_ComboScore();
                break;
            case "ball":
                _per_add = BaseGame.fever_cntMax / 5f;
                // Ball hits add fever and the TRAP count but no score here.
                Plus_Count(MCOUNT_TYPE.TRAP, 1);
                break;
            case "bomb_01":
                _per_add = BaseGame.fever_cntMax / 5f;
                break;
            case "npc_body":
                _per_add = BaseGame.fever_cntMax / 5f;
                Plus_Count(MCOUNT_TYPE.NPC, 1);
                // An NPC hit gives 80 when the NPC count is exactly 1 and 40 otherwise, scaled by
                // the pet multiplier.
                BaseGame.score_npc += (int)(((BaseGame.game_count[(int)MCOUNT_TYPE.NPC] == 1f)? 80: 40) * Set_PetScore());
                break;
            case "meteo":
                BaseGame.score_combo += 500;
                break;
        }
        float _fever = 1f;
        // The gauge fills only outside fever, and each finished fever divides the gain by one
        // more, so after one fever a ball adds 2 / 2 = 1.
        if (!BaseGame.isfever)
        {
            // After two fevers, a wall with a maximum of 10 gives 1 / 3 of a point; having the
            // SHOP_FEVER item selected doubles it.
            if (BaseGame.fever_active_cnt > 0)
                _fever = _per_add / (BaseGame.fever_active_cnt + 1);
            else
                _fever = _per_add;

            if (Util_Game.Check_SelItem(ITEMS.SHOP_FEVER - ITEMS.SHOP_JUMP))
                Plus_Fever(_fever * 2f);
            else
                Plus_Fever(_fever);
        }
        // The effects show the current combo score for every crash name, including ones that added
        // no score.
        BaseGame.effectfont.Set_FontEffect(true, BaseGame.chrscript.Get_Position(), true);
        BaseGame.effectfont.Set_ScoreEffect(BaseGame.chrscript.Get_Position(), instance.Get_ComboScore(), true);
	}
    //피버타임 값 더하기
    public void Plus_Fever(float _value)
    {
        // Reaching the maximum clamps the gauge and starts fever, which sets fever_cnt to the
        // freshly computed maximum.
        BaseGame.fever_cnt += _value;
        if (BaseGame.fever_cnt >= BaseGame.fever_cntMax)
        {
            BaseGame.fever_cnt = BaseGame.fever_cntMax;
            Set_FeverTime(true, false);
        }
        BaseGame.gameui.Update_GaugeFever();
    }
    //게임스코어추가 - Pet, item, gamecombo에 따라 계산되는 값
    public int Get_ComboScore()
    {
        // Score is 10 plus 5 for each combo step counted from one, times the pet multiplier; a
        // combo of 2 gives 25, and hand item level 2 adds 20% for 30.
        int _score = (int)((10f + (Util_Game.Get_SCount(SGAME_DATA.COMBO) + 1) * 5f) * Set_PetScore());
        // Each level of the HAND equipment adds 10% of the base score, truncated to an int.
        int _chritem_level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, (int)SHOP_EQUIPMENT.HAND);
        if(_chritem_level > 0)
        {
            _score += (int)(_score * (0.1f * _chritem_level));
        }

        return _score;
    }
    float Set_PetScore()
    {
        // The multiplier is 1 unless fever is running with the TURTLE pet, in which case it is
        // that pet's ability value at its level.
        float _score_per = 1f;
        if (BaseGame.isfever && BaseGame.sel_pet == PET_TYPE.TURTLE)
        {
            int _level = Util_Game.Get_PetLevel((int)BaseGame.sel_pet);
            _score_per = Util_Game.Get_Ability(ITEMS.PET_0 + (int)BaseGame.sel_pet, _level);
        }
        return _score_per;
    }

    //코인 얻기
    public void Get_Coin(int _count)
    {
        // Adds to this round's count, to the stored SGAME_DATA coin total, and then refreshes the
        // coin mission.
        Plus_Count(MCOUNT_TYPE.COIN, _count);
        Util_Game.Plus_SCount(SGAME_DATA.COIN, _count);
        Update_Mission_Other(MISSION_TYPE.S_COIN);
    }
    //골드(orb) 얻기
    public void Get_Orb(int _count)
    {
        // Orbs are added to the round count and the stored total, but no mission tracks them.
        Plus_Count(MCOUNT_TYPE.ORB, _count);
        Util_Game.Plus_SCount(SGAME_DATA.ORB, _count);
    }
}
