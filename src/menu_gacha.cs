/*
 * A three-box prize draw: the player picks a box, the ACC_GAMBLE reply decides the prizes, and the
 * boxes open one after another with tweens. Change_State is the central state machine. Select_Btn
 * starts a draw only from INIT and only when gamepoint covers at least one
 * BaseGame.gachause_point. SETDATA_ITEM puts the won item in the chosen box and MISS items in the
 * others, and Update paces the reveal through VIEW_ITEM and VIEW_SELECT with m_updateDelay.
 * VIEW_END shows a reward popup, and confirming it returns to SET_DATA for another draw.
 * Init_Gacha must run before Change_State, because SET_DATA uses the arrays it caches.
 */
using UnityEngine;
using SimpleJSON;
using System.Diagnostics;

public class menu_gacha : MonoBehaviour
{
    public GameObject[] m_gacha_box;
    public GameObject[] m_close_obj;
    public GameObject[] m_open_obj;
    public UIPanel[] m_item_obj;
    public UIPanel m_gacha_help;
    public UILabel m_gacha_cnt;
    public UILabel m_gacha_point;

    /// <summary>
    /// Per-box effect sprites and tweens, cached once by Init_Gacha from fixed child names. They
    /// are null until the panel is first shown.
    /// </summary>
    private UISprite[] m_boxopen_fx;
    private UISprite[] m_rayopen_fx;
    private UISprite[] m_congrats_fx;
    private TweenAlpha[] m_boxopen_tweenalpha;
    private TweenScale[] m_congrats_tweenscale;
    private TweenRotation[] m_rayopen_tweenrotation;
    private TweenPosition[] m_reward_tweenposition;
    private TweenScale[] m_reward_tweenscale;

    /// <summary>
    /// Box index the player picked, from 0 to 2. It decides which box gets SHOPDATA.
    /// </summary>
    private int m_select_box;
    private GACHA_STATE m_state;

    /// <summary>
    /// Step counter inside VIEW_ITEM and VIEW_SELECT, reset to 0 on entering each.
    /// </summary>
    private int m_updateIndex;
    /// <summary>
    /// Box reveal order. SETDATA_ITEM writes the unpicked boxes into the first two slots and the
    /// picked box into the last; for example, picking box 1 gives {0, 2, 1}.
    /// </summary>
    private int[] m_item_index = { 0, 1, 2 };
    private int m_select_boxCnt = 3;
    /// <summary>
    /// Time accumulated since the last reveal step. It is compared with m_updateDelayMax.
    /// </summary>
    private float m_updateDelay;
    private float m_updateDelayMax = 3f;

    #region 카드
    /// <summary>
    /// Caches and resets the boxes before sliding the panel in, so the panel never shows stale
    /// reveal state.
    /// </summary>
    private void Show_Gacha()
    {
        Init_Gacha();
        Util.Move_Panel(gameObject, true);
    }

    private void Hide_Gacha()
    {
        Util.Move_Panel(gameObject, false);

        BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
    }

    /// <summary>
    /// The caching runs only once, guarded by m_boxopen_fx being null. The reward tween arrays are
    /// sized by m_gacha_box.Length but filled from m_item_obj, so m_item_obj must not be longer
    /// than m_gacha_box.
    /// </summary>
    private void Init_Gacha()
    {
        if (m_boxopen_fx == null)
        {
            m_boxopen_fx = new UISprite[m_gacha_box.Length];
            m_rayopen_fx = new UISprite[m_gacha_box.Length];
            m_congrats_fx = new UISprite[m_gacha_box.Length];
            m_boxopen_tweenalpha = new TweenAlpha[m_gacha_box.Length];
            m_congrats_tweenscale = new TweenScale[m_gacha_box.Length];
            m_rayopen_tweenrotation = new TweenRotation[m_gacha_box.Length];
            m_reward_tweenposition = new TweenPosition[m_gacha_box.Length];
            m_reward_tweenscale = new TweenScale[m_gacha_box.Length];

            for (int i = 0; i < m_gacha_box.Length; i++)
            {
                m_boxopen_fx[i] = ObjectTools.FindChild(m_gacha_box[i], "00_box_open_fx").GetComponent<UISprite>();
                m_rayopen_fx[i] = ObjectTools.FindChild(m_gacha_box[i], "00_ray_open_fx").GetComponent<UISprite>();
                m_congrats_fx[i] = ObjectTools.FindChild(m_gacha_box[i], "00_congrats_fx").GetComponent<UISprite>();
                // Effects start fully transparent and become visible only during the reveal.
                m_boxopen_fx[i].alpha = 0f;
                m_rayopen_fx[i].alpha = 0f;
                m_congrats_fx[i].alpha = 0f;
                m_boxopen_tweenalpha[i] = m_boxopen_fx[i].gameObject.GetComponent<TweenAlpha>();
                m_congrats_tweenscale[i] = m_congrats_fx[i].gameObject.GetComponent<TweenScale>();
                m_rayopen_tweenrotation[i] = m_rayopen_fx[i].gameObject.GetComponent<TweenRotation>();
            }

            for (int i = 0; i < m_item_obj.Length; i++)
            {
                m_reward_tweenposition[i] = m_item_obj[i].GetComponent<TweenPosition>();
                m_reward_tweenscale[i] = m_item_obj[i].GetComponent<TweenScale>();
            }
        }

        Change_State(GACHA_STATE.SET_DATA);
    }

    /// <summary>
    /// Integer division means a draw needs at least one full gachause_point, and gachause_point
    /// must be non-zero. For example, with a cost of 100, 250 points gives 2 and starts the draw,
    /// while 90 gives 0 and shows TEXT_010.
    /// </summary>
    private void Select_Btn(int _index)
    {
        if (m_state == GACHA_STATE.INIT)
        {
            BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
            if ((Data_NetWork.Instance.gamepoint / BaseGame.gachause_point) > 0)
            {
                m_select_box = _index;
                Change_State(GACHA_STATE.SERVER_GACHA);
            }
            else
            {
                string msg = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_010", 0));
                menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, msg);
            }
        }
    }

    private void Set_GaChaHelp(bool _isActive)
    {
        if (_isActive)
        {
            m_gacha_help.alpha = 1;
        }
        else
        {
            m_gacha_help.alpha = 0;
        }
    }

    /// <summary>
    /// Shows the raw points and the number of whole draws they cover, using the same integer
    /// division as Select_Btn.
    /// </summary>
    private void Init_PointData()
    {
        m_gacha_point.text = string.Format("{0}", Data_NetWork.Instance.gamepoint);
        m_gacha_cnt.text = string.Format("{0}", Data_NetWork.Instance.gamepoint / BaseGame.gachause_point);
    }
    #endregion

    #region 네트워크
    public void Change_State(GACHA_STATE _state)
    {
        UnityEngine.Debug.Log("======= GACHA_STATE Change_State _state = " + _state);
        m_state = _state;
        switch (_state)
        {
            case GACHA_STATE.INIT:
                break;
            case GACHA_STATE.SET_DATA:
                // Returns all three boxes to closed: effects transparent, open objects hidden,
                // item panels invisible. Each tween is reset and disabled so it only plays once
                // the reveal enables it.
                for (int i = 0; i < m_select_boxCnt; i++)
                {
                    m_boxopen_fx[i].alpha = 0f;
                    m_rayopen_fx[i].alpha = 0f;
                    m_congrats_fx[i].alpha = 0f;
                    m_open_obj[i].SetActive(false);
                    m_close_obj[i].SetActive(true);
                    m_item_obj[i].alpha = 0f;
                    m_boxopen_tweenalpha[i].Reset();
                    m_congrats_tweenscale[i].Reset();
                    m_rayopen_tweenrotation[i].Reset();
                    m_reward_tweenposition[i].Reset();
                    m_reward_tweenscale[i].Reset();

                    m_boxopen_tweenalpha[i].enabled = false;
                    m_congrats_tweenscale[i].enabled = false;
                    m_rayopen_tweenrotation[i].enabled = false;
                    m_reward_tweenposition[i].enabled = false;
                    m_reward_tweenscale[i].enabled = false;
                }
                Init_PointData();
                Set_GaChaHelp(false);
                Change_State(GACHA_STATE.INIT);
                break;
            case GACHA_STATE.SERVER_GACHA:
                // Sends ACC_GAMBLE with Event_NetWork as the callback. The state stays
                // SERVER_GACHA until the reply arrives, so Select_Btn ignores taps in the
                // meantime.
                Network_Mgmt.Instance.Request_Process(NetState.ACC_GAMBLE, Event_NetWork);
                break;
            case GACHA_STATE.SERVER_COMPLETE:
                Change_State(GACHA_STATE.SETDATA_ITEM);
                break;
            case GACHA_STATE.SERVER_ERROR:
                // Adds gamepoint_plus to gamepoint before counting draws, and the message appears
                // only if the sum covers less than one draw. Either way the state returns to INIT
                // so the player can retry.
                int point = Data_NetWork.Instance.gamepoint + Data_NetWork.Instance.gamepoint_plus;
                int count = point / BaseGame.gachause_point;
                if (count < 1)
                {
                    string msg = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_010", 0));
                    menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, msg);
                }

                Change_State(GACHA_STATE.INIT);
                break;
            case GACHA_STATE.SETDATA_ITEM:
                // index walks MISS separately from i. Box i gets SHOPDATA if it is the picked box
                // and the next MISS entry otherwise, so picking box 0 puts MISS[0] in box 1 and
                // MISS[1] in box 2. MISS therefore needs at least two entries.
                int index = 0;
                for (int i = 0; i < m_select_boxCnt; i++)
                {
                    UILabel itemname = ObjectTools.FindChild(m_item_obj[i].gameObject, "02_gacha_name").GetComponent<UILabel>();
                    UILabel itemcnt = ObjectTools.FindChild(m_item_obj[i].gameObject, "03_gacha_cnt").GetComponent<UILabel>();
                    UISprite itemicon = ObjectTools.FindChild(m_item_obj[i].gameObject, "04_gacha_icon").GetComponent<UISprite>();
                    if (m_select_box == i)
                    {
                        itemname.text = string.Format("{0}", Util_Game.Get_ItemName(Data_NetWork.Instance.accgambledata.SHOPDATA.ITID));
                        itemcnt.text = string.Format("{0}", Data_NetWork.Instance.accgambledata.SHOPDATA.ITCNT);
                        itemicon.spriteName = Util_Game.Get_ItemSpriteName(Data_NetWork.Instance.accgambledata.SHOPDATA.ITID);

                    }
                    else
                    {
                        m_item_index[index] = i;
                        itemname.text = string.Format("{0}", Util_Game.Get_ItemName(Data_NetWork.Instance.accgambledata.MISS[index].ITID));
                        itemcnt.text = string.Format("{0}", Data_NetWork.Instance.accgambledata.MISS[index].ITCNT);
                        itemicon.spriteName = Util_Game.Get_ItemSpriteName(Data_NetWork.Instance.accgambledata.MISS[index].ITID);
                        index += 1;
                    }
                }
                // The picked box is stored last so it opens after the other two.
                m_item_index[m_select_boxCnt - 1] = m_select_box;
                Init_PointData();
                Change_State(GACHA_STATE.VIEW_ITEM);
                break;
            case GACHA_STATE.VIEW_ITEM:
                // Each reveal phase restarts its counter with a one-second step, so the first box
                // opens about a second after the reply.
                m_updateIndex = 0;
                Set_DelayTime(1f);
                break;
            case GACHA_STATE.VIEW_SELECT:
                m_updateIndex = 0;
                Set_DelayTime(1f);
                break;
            case GACHA_STATE.VIEW_END:
                // Subscribes before showing the popup so that its result reaches Popup_EndEvent.
                // It also sends Init_Top to the 10_menu_top panel.
                menu_popup.instance.successEvent += Popup_EndEvent;
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");

                int _itemId = Data_NetWork.Instance.accgambledata.SHOPDATA.ITID;
                int _count = Data_NetWork.Instance.accgambledata.SHOPDATA.ITCNT;
                // The reward text is TEXT_004 filled with the won item's name, count and unit.
                string rewardMsg = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_004", 0), Util_Game.Get_ItemName(_itemId), _count, Text_Game.Get_Unit(_itemId));
                menu_popup.instance.Set_PopupText(Message_State.EVENT_MESSAGE, rewardMsg);
                break;
            case GACHA_STATE.EXIT:
                Hide_Gacha();
                BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
                break;
        }
    }

    private void Set_DelayTime(float _max)
    {
        m_updateDelay = 0f;
        m_updateDelayMax = _max;
    }

    /// <summary>
    /// Nothing happens outside the two reveal states. Each time the accumulator reaches
    /// m_updateDelayMax it restarts from zero and one step runs, so steps are about one second
    /// apart after Set_DelayTime(1f).
    /// </summary>
    void Update()
    {
        if (m_state != GACHA_STATE.VIEW_ITEM && m_state != GACHA_STATE.VIEW_SELECT)
        {
            return;
        }
        m_updateDelay += Time.deltaTime;
        if (m_updateDelay >= m_updateDelayMax)
        {
            m_updateDelay = 0f;
        }
        else
        {
            return;
        }
        switch (m_state)
        {
            case GACHA_STATE.VIEW_ITEM:
                // Opens the next unpicked box. With three boxes m_updateIndex takes 0 and then 1;
                // after the second opening it exceeds m_select_boxCnt - 2 and the state moves to
                // VIEW_SELECT, which sets the counter back to 0.
                m_open_obj[m_item_index[m_updateIndex]].SetActive(true);
                m_close_obj[m_item_index[m_updateIndex]].SetActive(false);
                m_boxopen_tweenalpha[m_item_index[m_updateIndex]].enabled = true;
                m_item_obj[m_item_index[m_updateIndex]].alpha = 1f;

                m_reward_tweenposition[m_item_index[m_updateIndex]].enabled = true;
                m_reward_tweenscale[m_item_index[m_updateIndex]].enabled = true;

                BaseGame.sound.Play_MultySound(Re_Sound.EFF_COIN);

                m_updateIndex += 1;
                if (m_updateIndex > (m_select_boxCnt - 2))
                {
                    Change_State(GACHA_STATE.VIEW_SELECT);
                }
                break;
            case GACHA_STATE.VIEW_SELECT:
                // The picked box is revealed over three ticks: the box fade starts, then the open
                // sprite appears with the ray and congrats effects, then the reward panel appears
                // with a sound. The fourth tick moves to VIEW_END, after which Update returns
                // early.
                if (m_updateIndex == 0)
                {
                    m_boxopen_tweenalpha[m_item_index[m_select_boxCnt - 1]].enabled = true;
                }
                else if (m_updateIndex == 1)
                {
                    m_open_obj[m_item_index[m_select_boxCnt - 1]].SetActive(true);
                    m_close_obj[m_item_index[m_select_boxCnt - 1]].SetActive(false);
                    m_rayopen_fx[m_item_index[m_select_boxCnt - 1]].alpha = 0.8f;
                    m_congrats_fx[m_item_index[m_select_boxCnt - 1]].alpha = 1f;
                    m_congrats_tweenscale[m_item_index[m_select_boxCnt - 1]].enabled = true;
                    m_rayopen_tweenrotation[m_item_index[m_select_boxCnt - 1]].enabled = true;
                }
                else if (m_updateIndex == 2)
                {
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_NEWRECORD);
                    m_item_obj[m_item_index[m_select_boxCnt - 1]].alpha = 1f;
                    m_reward_tweenposition[m_item_index[m_select_boxCnt - 1]].enabled = true;
                    m_reward_tweenscale[m_item_index[m_select_boxCnt - 1]].enabled = true;
                }
                else if (m_updateIndex > 2)
                {
                    Change_State(GACHA_STATE.VIEW_END);
                }
                m_updateIndex += 1;
                break;
        }
    }

    /// <summary>
    /// Calls Event_Minus on every reply. ACC_GAMBLE success leads to SETDATA_ITEM through
    /// SERVER_COMPLETE, and any other result goes to SERVER_ERROR.
    /// </summary>
    private void Event_NetWork(NetState _state, NetProcess _process)
    {
        Network_Mgmt.Instance.Event_Minus();
        switch (_state)
        {
            case NetState.ACC_GAMBLE:
                if (_process == NetProcess.Success)
                {
                    Change_State(GACHA_STATE.SERVER_COMPLETE);
                }
                else
                {
                    Change_State(GACHA_STATE.SERVER_ERROR);
                }
                break;
        }
    }

    /// <summary>
    /// Unsubscribes first, so it runs once per popup. A successful result while in VIEW_END resets
    /// the boxes for a new draw; when _success is false the state stays VIEW_END.
    /// </summary>
    private void Popup_EndEvent(Message_State _state, bool _success)
    {
        menu_popup.instance.successEvent -= Popup_EndEvent;
        if (_success)
        {
            switch (m_state)
            {
                case GACHA_STATE.VIEW_END:
                    Change_State(GACHA_STATE.SET_DATA);
                    break;
            }
        }
    }
    #endregion

    #region 버튼 이벤트
    /// <summary>
    /// EXIT hides the panel and switches the menu back to MENU_MAIN.
    /// </summary>
    private void Exit_Gacha()
    {
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        Change_State(GACHA_STATE.EXIT);
    }

    private void Show_GachaHelp()
    {
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        Set_GaChaHelp(true);
    }

    private void Exit_GachaHelp()
    {
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        Set_GaChaHelp(false);
    }
    #endregion

    #region UI Function
    /// <summary>
    /// The three box buttons pass box indexes 0, 1 and 2 to Select_Btn.
    /// </summary>
    private void Select_Btn_00()
    {
        Select_Btn(0);
    }

    private void Select_Btn_01()
    {
        Select_Btn(1);
    }

    private void Select_Btn_02()
    {
        Select_Btn(2);
    }
    #endregion
}
