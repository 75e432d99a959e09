/*
 * Sells six upgrade items paid in DRAGONBALL. Each button fills purchase slot 1 with item 301 to
 * 306 and opens an ask popup. The popup success event, subscribed only while the panel is shown,
 * sends the shop request when the player confirms. A successful reply opens a success popup, and
 * confirming that refreshes the top panel and adds one to a counter.
 */
using UnityEngine;

public class menu_joomuck : MonoBehaviour {
	
	/*	[ ---------------- 주먹 업그레이드 메뉴 ------------ ]*/
	public void Show_Joomuck()
	{
		Util.Move_Panel(gameObject, true, true);	
		menu_popup.instance.successEvent += Success_BuyItem;		
	}
	private void Hide_Joomuck()
	{
		// Pairs with the subscription in Show_Joomuck so a closed panel stops reacting to popups.
		menu_popup.instance.successEvent -= Success_BuyItem;		
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);					
		Util.Move_Panel(gameObject, false, true);
		
		if ( Application.loadedLevelName == Scene_Type.Game_Main.ToString() )
		{
			BaseGame.uigamecontrol.Set_UiActive(name, false);
		}
		else if ( Application.loadedLevelName == Scene_Type.Menu_Main.ToString() )
		{
			BaseGame.uicontrol.Set_UiActive(name, false);
		}
	}

	
	private void Set_joomuckBuy_00(){		Set_joomuckBuy(0);		}
	private void Set_joomuckBuy_01(){		Set_joomuckBuy(1);		}
	private void Set_joomuckBuy_02(){		Set_joomuckBuy(2);		}
	private void Set_joomuckBuy_03(){		Set_joomuckBuy(3);		}
	private void Set_joomuckBuy_04(){		Set_joomuckBuy(4);		}
	private void Set_joomuckBuy_05(){		Set_joomuckBuy(5);		}
	
	private void Set_joomuckBuy(int _index)
	{
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);					

		// This panel writes slot 1, while the gateway panel writes slot 0.
		BaseGame.buy_select = 1;
		BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.GAME_PAY;
		BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
		// Index 0 to 5 maps to item ids 301 to 306, and price and count are looked up from that
		// id.
		BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)( 301 + _index );
		BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		BaseGame.buyinfo[BaseGame.buy_select].buy_count = Util_Game.Get_ItemCount((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
		BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;	
		
		menu_popup.instance.Check_PopupType(Message_State.PAY_BUY_ASK);
	}
	
	private void Success_BuyItem(Message_State _state, bool _success)
	{
		// A cancelled popup does nothing.
		if (_success == false)
		{
			return;
		}		
		
		switch ( _state )
		{
			case Message_State.PAY_BUY_ASK:
				Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
				break;
			case Message_State.PAY_BUY_SUCCESS:
				Util.SendMessage_UiPanel("10_menu_top", "Init_Top");		
				Util_Game.Plus_WCount(WCOUNT_TYPE.CHANGE_PUNCH, 1);
				break;
		}
	}	
	void Event_NetWork(NetState _state, NetProcess _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		
		switch ( _state )
		{
    		case NetState.SHOP_BUY:
				if ( _process == NetProcess.Success )
				{
					// Replies without success show no popup.
					menu_popup.instance.Set_Popup(Message_State.PAY_BUY_SUCCESS);		
				}
			break;
		}
	}

}
