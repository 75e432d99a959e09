/*
 * A shop panel lists six dragonball purchase entries and runs a single cash purchase through a
 * small state machine. Set_InitDragonball fills each entry's labels from the price, count and
 * sub-text of item ids 101 to 106. The numbered buy handlers pass through Set_DragonballBuy, which
 * writes the purchase into the shared BaseGame.buyinfo slot 2 and moves to STORE_SEND.
 * Event_NetWork turns the SHOP_BUYAPPPROD reply into SERVER_SUCCESS or SERVER_FAIL. Change_State
 * turns those into a popup and a return to INIT, which is the only state in which the numbered
 * handlers act.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class menu_dragonball : MonoBehaviour
{
    /// <summary>
    /// Current purchase stage. The numbered buy handlers compare it with INIT to ignore taps while
    /// a purchase is underway.
    /// </summary>
    private ORB_TYPE m_state;
    /// <summary>
    /// Reset to COMSUME_TYPE.INIT each time a purchase enters STORE_SEND.
    /// </summary>
    private COMSUME_TYPE m_consumeType;
    public UIButton m_freeEventBtn;

    /// <summary>
    /// Entry roots for slots 0 to 5. Set_InitDragonball reads exactly six of them, so the array
    /// needs at least six elements.
    /// </summary>
    public GameObject[] obj_item;

    #region 상점
    public void Show_Dragonball()
    {
        Util.Move_Panel(gameObject, true);
    }

    /// <summary>
    /// Plays the button sound and slides the panel out. It then clears the UI-active flag through
    /// whichever controller belongs to the loaded scene. In any other scene only the slide happens.
    /// </summary>
    private void Hide_Dragonball()
    {
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        Util.Move_Panel(gameObject, false);
        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false);
        }
        else if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
    }

    private void Set_InitDragonball()
    {
        UILabel label = null;

        // Slot i shows item id i + 101. For example, slot 3 shows the price, count and sub-text of
        // item 104.
        for (int i = 0; i < 6; i++)
        {
            label = ObjectTools.FindChild(obj_item[i], "00_shop_dragonball_text").GetComponent<UILabel>();
            label.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_020", 0), Util_Game.Get_ItemPrice(i + 101));

            label = ObjectTools.FindChild(obj_item[i], "02_shop_dragonball_cnt").GetComponent<UILabel>();
            label.text = string.Format("{0}", Util_Game.Get_ItemCount(i + 101));

            label = ObjectTools.FindChild(obj_item[i], "01_shop_dragonball_price").GetComponent<UILabel>();
            // The first slot leaves its sub-text label blank. Every other slot shows
            // Text_Game.Get_ItemSub for its item.
            if (i == 0)
            {
                label.text = string.Format("");
            }
            else
            {
                label.text = string.Format("{0}", Text_Game.Get_ItemSub(i + 101));
            }
        }
    }

    /// <summary>
    /// Buys slot 0 like Set_DragonballBuy_00, but without checking m_state first.
    /// </summary>
    private void Set_MonthCardBuy_00()
    {
        Set_DragonballBuy(0);
    }

    /// <summary>
    /// Handlers 00 to 05 each pass their own slot index, and only while the shop is idle in INIT.
    /// </summary>
    private void Set_DragonballBuy_00()
    {
        if (m_state == ORB_TYPE.INIT)
        {
            Set_DragonballBuy(0);
        }
    }

    private void Set_DragonballBuy_01()
    {
        if (m_state == ORB_TYPE.INIT)
        {
            Set_DragonballBuy(1);
        }
    }

    private void Set_DragonballBuy_02()
    {
        if (m_state == ORB_TYPE.INIT)
        {
            Set_DragonballBuy(2);
        }
    }

    private void Set_DragonballBuy_03()
    {
        if (m_state == ORB_TYPE.INIT)
        {
            Set_DragonballBuy(3);
        }
    }

    private void Set_DragonballBuy_04()
    {
        if (m_state == ORB_TYPE.INIT)
        {
            Set_DragonballBuy(4);
        }
    }

    private void Set_DragonballBuy_05()
    {
        if (m_state == ORB_TYPE.INIT)
        {
            Set_DragonballBuy(5);
        }
    }

    /// <summary>
    /// Sets buy_select to 2 first, so every later field write targets BaseGame.buyinfo[2]. The
    /// entry is recorded as a cash GAME_PAY purchase of item 101 + _index, with price and count
    /// looked up for that id; for example, _index 4 gives item 105. Moving to STORE_SEND then makes
    /// the numbered handlers ignore further presses.
    /// </summary>
    private void Set_DragonballBuy(int _index)
    {
        BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
        BaseGame.buy_select = 2;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.GAME_PAY;
        BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.CASH;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(101 + _index);
        BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
        BaseGame.buyinfo[BaseGame.buy_select].buy_count = Util_Game.Get_ItemCount((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);

        Change_State(ORB_TYPE.STORE_SEND);
    }

    private void Event_NetWork(NetState _state, NetProcess _process)
    {
        // Calls Event_Minus on every reply, before dispatching on the state.
        Network_Mgmt.Instance.Event_Minus();
        switch (_state)
        {
            case NetState.SHOP_BUYAPPPROD:
                if (_process == NetProcess.Success)
                {
                    Change_State(ORB_TYPE.SERVER_SUCCESS);
                }
                else
                {
                    Change_State(ORB_TYPE.SERVER_FAIL);
                }
                break;
        }
    }

    /// <summary>
    /// m_state is assigned before the switch runs. STORE_FAIL, SERVER_FAIL and SERVER_SUCCESS
    /// recurse into INIT before hiding the loading image or showing a popup, so the shop already
    /// accepts new taps when the popup appears. STORE_RESULT chains straight on to SERVER_SEND.
    /// </summary>
    public void Change_State(ORB_TYPE _state)
    {
        m_state = _state;
        switch (_state)
        {
            case ORB_TYPE.INIT:
                break;
            case ORB_TYPE.STORE_SEND:
                m_consumeType = COMSUME_TYPE.INIT;
                int buy_select = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item - 101;
                break;
            case ORB_TYPE.STORE_FAIL:
                Change_State(ORB_TYPE.INIT);
                Util_Game.Set_LoadingImg(false);
                break;
            case ORB_TYPE.STORE_RESULT:
                Change_State(ORB_TYPE.SERVER_SEND);
                break;
            case ORB_TYPE.SERVER_SEND:
                break;
            case ORB_TYPE.STORE_COMSUME:
                break;
            case ORB_TYPE.STORE_INVENTORY:
                break;
            case ORB_TYPE.SERVER_FAIL:
                Change_State(ORB_TYPE.INIT);
                Util_Game.Set_LoadingImg(false);
                menu_popup.instance.Set_Popup(Message_State.NET_SENDFAIL);
                break;
            case ORB_TYPE.SERVER_SUCCESS:
                Change_State(ORB_TYPE.INIT);
                menu_popup.instance.Set_Popup(Message_State.PAY_BUY_SUCCESS);
                break;
        }
    }

    /// <summary>
    /// Coroutine that waits time seconds, then calls Change_State with _type.
    /// </summary>
    private IEnumerator Change_Statedelay(ORB_TYPE _type, float time)
    {
        yield return new WaitForSeconds(time);
        Change_State(_type);
    }
    #endregion
}
