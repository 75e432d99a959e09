using UnityEngine;

/// <summary>
/// Retry screen on "54_game_result_shop", opened from the result's retry button: buy run items
/// (510 + slot, paid in coins) and start the next run, or go back to the main menu. In the
/// tutorial its buttons only move the tutorial on.
/// </summary>
public class menu_result_shop : MonoBehaviour
{
	public GameObject[] m_stage_item;		// 아이템 칸 (자식 "11_stage_item_count")
	public UILabel m_buy_item_name;
	public UILabel m_buy_item_price;
	
	int m_select_item = 0;
	GATEWAY_STATE m_state;

	void Init_Result_Shop()
	{
		Show_Result_Shop();
	}
	
	public void Init_Tutorial_Result_Shop()
	{
		Show_Result_Shop();
	}
	
	void Show_Result_Shop()
	{
		for (int i = 0; i < m_stage_item.Length; i++)
		{
			Set_BuyItem(i, false);
		}
		Set_BuyItem(0, true);
		
		m_state = GATEWAY_STATE.INIT;
		Util.Move_Panel(gameObject, true, true);
	}
	
	void Hide_Result_Shop()
	{
		Util.Move_Panel(gameObject, false, true);
	}

	void Set_BuyItem_00() { Select_Item(0); }
	void Set_BuyItem_01() { Select_Item(1); }
	void Set_BuyItem_02() { Select_Item(2); }
	void Set_BuyItem_03() { Select_Item(3); }
	void Set_BuyItem_04() { Select_Item(4); }
	void Set_BuyItem_05() { Select_Item(5); }
	void Set_BuyItem_06() { Select_Item(6); }
	
	void Select_Item(int _index)
	{
		Set_BuyItem(_index, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	
	void Set_BuyItem(int _index, bool _isSetIndex)
	{
		UILabel _count = ObjectTools.FindChild(m_stage_item[_index], "11_stage_item_count", true).GetComponent<UILabel>();
		_count.text = string.Format("{0}", Data_NetWork.Instance.menuitem_buy[_index]);
		
		if (_isSetIndex)
		{
			m_select_item = _index;
			
			// 구매 정보는 게이트웨이 상점과 같이 buyinfo 0번에 1개, 코인 정가
			BaseGame.buy_select = 0;
			BaseGame.buyinfo[0].buy_dc_percent = 0;
			BaseGame.buyinfo[0].buy_pay = PAY_TYPE.COIN;
			BaseGame.buyinfo[0].buy_item = (SHOP_ITEM)(510 + _index);
			BaseGame.buyinfo[0].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
			BaseGame.buyinfo[0].buy_count = 1;
			BaseGame.buyinfo[0].buy_price = Util_Game.Get_ItemPrice(510 + _index);
			BaseGame.buyinfo[0].buy_immediately = false;
			
			m_buy_item_name.text = Util_Game.Get_ItemName(510 + _index);
			m_buy_item_price.text = string.Format("{0}", BaseGame.buyinfo[0].buy_price);
		}
	}
	
	void Set_BuyItem_Btn()
	{
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		
		if (BaseGame.isTutorial)
		{
			Util.SendMessage_Obj("Tutorial_Control", "Set_NextEvnet");
		}
		else if (m_state == GATEWAY_STATE.INIT)
		{
			Change_State(GATEWAY_STATE.NET_BUY);
		}
	}
	
	/// <summary>
	/// Skill buttons of the panel; only the tutorial uses them, to walk through the screen.
	/// </summary>
	void Set_Skill()
	{
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		
		if (BaseGame.isTutorial)
		{
			Util.SendMessage_Obj("Tutorial_Control", "Set_NextEvnet");
		}
	}
	
	void Set_Retry()
	{
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		
		if (BaseGame.isTutorial)
		{
			Hide_Result_Shop();
			BaseGame.tutorialcontrol.Change_TutorialState(TUTORIAL_STATE.TUTORIAL_60);
		}
		else if (m_state == GATEWAY_STATE.INIT)
		{
			Change_State(GATEWAY_STATE.NET_START);
		}
	}
	
	void Set_MainMenu()
	{
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		
		if (m_state == GATEWAY_STATE.INIT)
		{
			Hide_Result_Shop();
			BaseGame.gamecontrol.Change_GameState(GAME_STATE.MENU_SCENE);
		}
	}
	
	void Change_State(GATEWAY_STATE _state)
	{
		m_state = _state;
		
		switch (_state)
		{
		case GATEWAY_STATE.NET_START:
			// 다음 판은 서버에서 새로 시작 받는다 (게이트웨이와 같음)
			BaseGame.Use_itemlist.Clear();
			if (BaseGame.game_type == GAME_TYPE.DUNGEON)
			{
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_STARTDUNGEON, Event_NetWork);
			}
			else
			{
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_START, Event_NetWork);
			}
			break;
			
		case GATEWAY_STATE.NET_START_COMPLETE:
			m_state = GATEWAY_STATE.INIT;
			Hide_Result_Shop();
			// GAME_RESULT 에서 GAME_INIT 으로 가면 게임 UI 는 그대로 두고 다시 초기화한다
			BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_INIT);
			break;
			
		case GATEWAY_STATE.NET_BUY:
			Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
			break;
			
		case GATEWAY_STATE.NET_BUY_COMPLETE:
			Set_BuyItem(m_select_item, true);
			SaveLoad.instance.Save_Data();
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			m_state = GATEWAY_STATE.INIT;
			break;
		}
	}

	void Event_NetWork(NetState _state, NetProcess _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		
		switch (_state)
		{
		case NetState.PLAY_START:
		case NetState.PLAY_STARTDUNGEON:
			Change_State((_process == NetProcess.Success) ? GATEWAY_STATE.NET_START_COMPLETE : GATEWAY_STATE.INIT);
			break;
			
		case NetState.SHOP_BUY:
			Change_State((_process == NetProcess.Success) ? GATEWAY_STATE.NET_BUY_COMPLETE : GATEWAY_STATE.INIT);
			break;
		}
	}
}
