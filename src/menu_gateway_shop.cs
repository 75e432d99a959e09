/*
 * Shop sub-panel for buying single-use items before play. Init copies the saved selections into
 * BaseGame.sel_item, refreshes each slot's owned count and selects slot 0. Each Set_BuyItem_0N
 * button selects slot N and writes a one-item coin purchase into BaseGame.buyinfo[0]. The buy
 * button sends SHOP_BUY in INIT, and on success the count is refreshed, the data saved, the top
 * menu refreshed and the state set back to INIT.
 */
using UnityEngine;

public class menu_gateway_shop : MonoBehaviour {
	
	/// <summary>
	/// Index of the selected slot; it is reused to refresh the display after a purchase.
	/// </summary>
	int m_select_item = 0;
	public Transform select_box;
	public UILabel m_buy_text_sub;
	public UILabel m_buy_item_name;
	public UILabel m_buy_item_price;
	public GameObject[] m_stage_item;

	public UILabel btnLable;

	void OnDestroy()
	{
	}

	public void Show_StageRank()
	{
		Init_StageInfo();
		BaseGame.gateway_type = GATEWAY_TYPE.SHOP;
		Util.Move_Panel(this.gameObject, true, false);
	}
	
	public void Hide_StageRank()
	{
		Util.Move_Panel(this.gameObject, false, false);
		
		if( Application.loadedLevelName ==  Scene_Type.Menu_Main.ToString() )
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
	
	void Init_StageInfo()
	{
		for(int i=0; i<m_stage_item.Length; i++)
		{
			// BaseGame.sel_item and the saved menuitem_select are indexed by slot, so both need at
			// least m_stage_item.Length entries.
			BaseGame.sel_item[i] = SaveLoad.instance.Get_Data().menuitem_select[i];

			Set_BuyItem(i, false);
		}
		// Slot 0 is selected after the loop, so the price panel always starts on the first item.
		Set_BuyItem(0, true);
		
		Change_State(GATEWAY_STATE.INIT);
	}

	void Set_BuyItem_00()
	{
		Set_BuyItem(0, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_BuyItem_01()
	{
		Set_BuyItem(1, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_BuyItem_02()
	{
		Set_BuyItem(2, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_BuyItem_03()
	{
		Set_BuyItem(3, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_BuyItem_04()
	{
		Set_BuyItem(4, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_BuyItem_05()
	{
		Set_BuyItem(5, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_BuyItem_06()
	{
		Set_BuyItem(6, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	
	void Set_BuyItem(int _index, bool _isSetIndex)
	{
		UILabel m_item_count = ObjectTools.FindChild(m_stage_item[_index], "11_stage_item_count", true).GetComponent<UILabel>();
		// The owned count for each slot comes from Data_NetWork.menuitem_buy at the same index.
		m_item_count.text = string.Format("{0}", Data_NetWork.Instance.menuitem_buy[_index]);
		if(_isSetIndex)
		{
			m_select_item = _index;
			Set_SelectBox(m_select_item);

			BaseGame.buy_select = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
			// The item id is 510 plus the slot, so slot 3 gives 513.
			BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(510+_index);
			BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
			BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
			// The price is looked up after buy_item is set, because it depends on the item id.
			BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
			BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
			Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		}
	}

	void Set_BuyInfo(PAY_TYPE _type, int _price, int _itemindex)
	{
		m_buy_item_price.text = string.Format("{0}", _price);
		m_buy_item_name.text = Util_Game.Get_ItemName(_itemindex);
		m_buy_text_sub.text = Text_Game.Get_ItemSub(_itemindex);
	}

	void Set_SelectBox(int _index)
	{
		select_box.position = m_stage_item[_index].transform.position;
	}

	void Set_BuyItem_Btn()
	{
		// Buying is accepted only in INIT. NET_BUY changes the state, so repeated taps are ignored
		// until the callback returns.
		if(BaseGame.gateway_state == GATEWAY_STATE.INIT)
		{
			BaseGame.buy_select = 0;
			
			Change_State(GATEWAY_STATE.NET_BUY);

			BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		}
	}
	
	public void Set_StageNow()
	{
		Show_StageRank();
	}

	public void Change_State(GATEWAY_STATE _state)
	{
		BaseGame.gateway_state = _state;
		switch(_state)
		{
		case GATEWAY_STATE.INIT:
			break;
		case GATEWAY_STATE.NET_BUY:
			Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
			break;
		case GATEWAY_STATE.NET_BUY_COMPLETE:
			// Selecting the same slot again refreshes its count label and the price panel after
			// the purchase.
			Set_BuyItem(m_select_item, true);
			SaveLoad.instance.Save_Data();
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			Change_State(GATEWAY_STATE.INIT);
			break;
		}
	}

	void Event_NetWork(NetState _state, NetProcess _process)
	{
		// Event_Minus runs for every callback; a failure only returns to INIT.
		Network_Mgmt.Instance.Event_Minus();
		
		switch(_state)
		{
		case NetState.SHOP_BUY:
			{
				if(_process == NetProcess.Success)
				{
					Change_State(GATEWAY_STATE.NET_BUY_COMPLETE);
				}
				else
				{
					Change_State(GATEWAY_STATE.INIT);
				}
			}
			break;
		}
	}
}
