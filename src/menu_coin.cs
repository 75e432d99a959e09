/*
 * Runs the coin purchase panel. Showing it subscribes Success_BuyItem to the shared popup's
 * successEvent, and hiding it removes that subscription. A button press fills buyinfo slot 1 and
 * opens a PAY_BUY_ASK popup. Confirming sends a SHOP_BUY network request, and on success
 * Event_NetWork opens PAY_BUY_SUCCESS. Confirming that popup refreshes the top panel.
 */
using UnityEngine;
using Random_Game;

public class menu_coin : MonoBehaviour {
    public void Show_Coin() {
		Util.Move_Panel(gameObject, true, true);
		// Each call adds one subscription, and only Hide_Coin removes one.
		menu_popup.instance.successEvent += this.Success_BuyItem; 
		
    }
    
    void Hide_Coin() {
    	menu_popup.instance.successEvent -= this.Success_BuyItem;
    	BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    	Util.Move_Panel(gameObject, false, true);
    	if( Application.loadedLevelName == Scene_Type.Game_Main.ToString() ) {
    		BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
    	}
    	else if( Application.loadedLevelName == Scene_Type.Menu_Main.ToString() ){
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
    }
    
    void Set_CoinBuy_00() {
    	Set_CoinBuy(0);
    }
    void Set_CoinBuy_01() {
    	Set_CoinBuy(1);
    }
    void Set_CoinBuy_02() {
    	Set_CoinBuy(2);
    }
    void Set_CoinBuy_03() {
    	Set_CoinBuy(3);
    }
    void Set_CoinBuy_04() {
    	Set_CoinBuy(4);
    }
    void Set_CoinBuy_05() {
    	Set_CoinBuy(5);
    }
    /// <summary>
    /// Buttons 0 to 5 map to item ids 201 to 206. For example, button 3 gives 204, and its count
    /// and price are looked up from that id.
    /// </summary>
    void Set_CoinBuy(int _index) {
    	
    	BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    	
    	// Setting buy_select to 1 sends every field below to buyinfo[1].
    	BaseGame.buy_select = 1;
    	BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.GAME_PAY;
    	BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
    	BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(201+_index);
    	BaseGame.buyinfo[BaseGame.buy_select].buy_count = Util_Game.Get_ItemCount((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
    	BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
		
    	menu_popup.instance.Check_PopupType(Message_State.PAY_BUY_ASK) ;
    }
    
	void Success_BuyItem(Message_State _state, bool _success) {
		// A declined popup returns here, so no request is sent.
		if(!_success)
			return;
		switch(_state) {
			case Message_State.PAY_BUY_ASK:
				Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
				break;
			case Message_State.PAY_BUY_SUCCESS:
				Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
				Util_Game.Plus_WCount(WCOUNT_TYPE.CHANGE_COIN, 1);
	    		break;
		}
	}
	
	void Event_NetWork(NetState _state, NetProcess _process) {
		// This runs before the state check, so it happens for every callback, including failures.
		Network_Mgmt.Instance.Event_Minus();
		switch(_state) {
			case NetState.SHOP_BUY:
				// Only a successful purchase opens PAY_BUY_SUCCESS, and its answer comes back
				// through Success_BuyItem.
				if(_process == NetProcess.Success) {
		    		menu_popup.instance.Set_Popup(Message_State.PAY_BUY_SUCCESS) ;
				}
		    	break;
		}
	}
}
