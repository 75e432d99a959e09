/*
 * Drives a purchase panel for the selected character's four items and four skills. Each entry
 * shows a count and a level gauge. Choosing an entry fills purchase slot 0 of BaseGame.buyinfo
 * with its id, price and coin payment, moves a highlight box onto it, and updates the name, price
 * and description labels. Show_StageRank redraws every entry and preselects skill 0. A buy press
 * moves BaseGame.gateway_state from INIT to NET_BUY and sends a shop request. Event_NetWork then
 * goes to NET_BUY_COMPLETE, which re-reads the selected entry at its new level, saves and
 * refreshes the top panel before returning to INIT, or goes straight back to INIT on failure.
 */
using UnityEngine;

public class menu_gateway_skill : MonoBehaviour {
	/// <summary>
	/// Which list the current selection comes from; Set_SelectBox and NET_BUY_COMPLETE read it to
	/// choose between the skill and item arrays.
	/// </summary>
	private RESULTITEM_TYPE m_select_type;
	/// <summary>
	/// Index of the selected entry within the array named by m_select_type.
	/// </summary>
	private int m_select_item;
	
	/// <summary>
	/// Highlight marker, looked up by name on the first Init_StageInfo and cached after that.
	/// </summary>
	private Transform select_box;
	
	public UILabel m_buy_text_sub;
	public UILabel m_buy_item_name;
	public UILabel m_buy_item_price;
	/// <summary>
	/// Each item entry needs children named 00_item_text_cnt, 02_item_gauge and 00_item_img, which
	/// Set_BuyItem looks up on every redraw.
	/// </summary>
	public GameObject[] m_chr_item;
	public GameObject[] m_chr_skill;
	public UIButton m_buy_btn;
	
	public UILabel btnLabel;
	
	void OnDestroy() 
	{
		
	}
	
	public void Show_StageRank()
	{
		Init_StageInfo();
		
		BaseGame.gateway_type = GATEWAY_TYPE.SKILLNITEM;
		
		Util.Move_Panel(gameObject, true);		
	}
	
	public void Hide_StageRank()
	{
		Util.Move_Panel(gameObject, false);	
		
		// The UI active flag is cleared only when the main menu scene is loaded.
		if ( Application.loadedLevelName == Scene_Type.Menu_Main.ToString() )
		{
			BaseGame.uicontrol.Set_UiActive(name, false);
		}
	}
	
	private void Init_StageInfo()
	{
		if ( select_box == null)
		{
			select_box = GameObject.Find ("00_stage_item_sel").GetComponent<Transform>();	
		}
		
		// One loop covers both arrays and BaseGame.sel_item, so m_chr_skill and sel_item must have
		// at least m_chr_item.Length entries.
		for ( int i=0; i<m_chr_item.Length; i++ )
		{
			BaseGame.sel_item[i] = SaveLoad.instance.Get_Data().menuitem_select[i];
			// Passing false only redraws the entry; the selection and buy slot are left untouched.
			Set_BuyItem(i, false);
			Set_BuySkill(i, false);
		}
		// Skill 0 is preselected so the buy slot and labels hold a valid entry as soon as the
		// panel opens.
		Set_BuySkill(0, true);
		
		Change_State(GATEWAY_STATE.INIT);
	}
	
	private void Set_BuyItem(int _index, bool _isSetIndex)
	{
		int level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, _index);
		
		UILabel cnt = ObjectTools.FindChild(m_chr_item[_index], "00_item_text_cnt").GetComponent<UILabel>();
		UISlider gauge = ObjectTools.FindChild(m_chr_item[_index], "02_item_gauge").GetComponent<UISlider>();
		UISprite sprite = ObjectTools.FindChild(m_chr_item[_index], "00_item_img").GetComponent<UISprite>();
		
		cnt.text = string.Format("{0}", level);
		// Fill ratio, e.g. level 2 with item_maxlevel 5 gives 0.4.
		gauge.sliderValue = (float)level / (float)BaseGame.item_maxlevel;
		// Item ids are 500 plus the index, so index 2 uses id 502 for its sprite and price.
		sprite.spriteName = Util_Game.Get_ItemSpriteName(500+_index, level);
		
		if ( _isSetIndex )
		{
			// m_select_type must be set before Set_SelectBox runs, because it reads the type to
			// pick the array.
			m_select_item = _index;
			m_select_type = RESULTITEM_TYPE.CHR_ITEM;
			
			Set_SelectBox(m_select_item);
			
			BaseGame.buy_select = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
			BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(500+_index);
			BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_ITEM;
			BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
			BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

			// Above level 0 the price is the upgrade cost from the current level; at level 0 it is
			// the base item price.
			if ( level > 0 )
			{
				BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, level);
			}
			else
			{
				BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
			}
			
			// At max level, e.g. level 5 with item_maxlevel 5, the price becomes 0 and the buy
			// button is disabled.
			if ( level < BaseGame.item_maxlevel )
			{
				m_buy_btn.isEnabled = true;
			}
			else
			{
				BaseGame.buyinfo[BaseGame.buy_select].buy_price = 0;
				m_buy_btn.isEnabled = false;
			}

			
			int item_kind = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			// Description is the item's text, a plus sign, the use time at this level, then the
			// unit.
			string text_sub = string.Format("{0} +{1}{2}", Text_Game.Get_ItemSub(item_kind), 
														   Util_Game.Get_ItemUseTime(item_kind, level),
														   Text_Game.Get_AblityUnit(item_kind));

			Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, item_kind, text_sub);
		}
	}
	
	private void Set_BuySkill(int _index, bool _isSetIndex)
	{
		UILabel cnt = ObjectTools.FindChild(m_chr_skill[_index], "00_item_text_cnt").GetComponent<UILabel>();
		UISlider gauge = ObjectTools.FindChild(m_chr_skill[_index], "02_item_gauge").GetComponent<UISlider>();

		Chr_Info chr_info = Util_Game.Get_Chr(BaseGame.sel_chr);
		// The label shows the owned count, while the gauge shows the skill level against
		// skill_maxlevel.
		int count = chr_info.skill_count[_index];
		int level = chr_info.skill_level[_index];
		
		cnt.text = string.Format("{0}", count);
		gauge.sliderValue = (float)level / (float)BaseGame.skill_maxlevel;
		
		if ( _isSetIndex )
		{
			m_select_item = _index;
			m_select_type = RESULTITEM_TYPE.CHR_SKILL;
			
			Set_SelectBox(m_select_item);
						
			// Selecting an item at max level may have left the button disabled, so choosing a
			// skill re-enables it.
			if ( m_buy_btn.isEnabled == false )
			{
				m_buy_btn.isEnabled = true;
			}

			BaseGame.buy_select = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
			// Skill ids are 400 plus the index and take the flat item price, whatever the level.
			BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(400+_index);
			BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_ITEM;
			BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
			BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
			BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;

			int item_kind = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			// Get_ItemSub's text serves as the format string here, filled with the ability at the
			// current level and its unit.
			string text_sub = string.Format(Text_Game.Get_ItemSub(item_kind), Util_Game.Get_Ability(item_kind, level), Text_Game.Get_AblityUnit(item_kind));
			Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, item_kind, text_sub);
		}
	}
	/// <summary>
	/// Writes the price, the name looked up from the item id, and the description; _type plays no
	/// part in the display.
	/// </summary>
	private void Set_BuyInfo(PAY_TYPE _type, int _price, int _itemindex, string _subtext)
	{
		m_buy_item_price.text = string.Format("{0}", _price);
		m_buy_item_name.text = Util_Game.Get_ItemName(_itemindex);
		m_buy_text_sub.text = _subtext;
	}
	
	private void Set_SelectBox(int _index)
	{
		if ( m_select_type == RESULTITEM_TYPE.CHR_SKILL )
		{
			select_box.position = m_chr_skill[_index].transform.position;
		}
		else
		{
			select_box.position = m_chr_item[_index].transform.position;
		}
	}
	
	public void Change_State(GATEWAY_STATE _state)
	{
		Debug.Log("Menu_Gatewaty_skill Change_State _state = " + _state);

		BaseGame.gateway_state = _state;

		switch (_state)
		{
			case GATEWAY_STATE.INIT:
				break;
			
			case GATEWAY_STATE.NET_BUY:
				// State stays NET_BUY until Event_NetWork answers, which keeps Set_BuyItem_Btn
				// from sending a second request.
				Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
				break;
			
			case GATEWAY_STATE.NET_BUY_COMPLETE:
				// Re-selecting with true reads the new level and count, which recomputes price and
				// button state after the purchase.
				if ( m_select_type == RESULTITEM_TYPE.CHR_SKILL )
				{
					Set_BuySkill(m_select_item, true);
				}
				else
				{
					Set_BuyItem(m_select_item, true);
				}
				
				SaveLoad.instance.Save_Data();
			
				Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
				Change_State(GATEWAY_STATE.INIT);
				break;
		}		
	}
	void Event_NetWork(NetState _state, NetProcess _process)
	{
		// Runs first on every reply, balancing the request made in NET_BUY.
		Network_Mgmt.Instance.Event_Minus();
		
		Debug.Log("Event_NetWork _state = " + _state + " _process = " + _process);		

		switch ( _state )
		{
    		case NetState.SHOP_BUY:
				if ( _process == NetProcess.Success )
				{
					Change_State(GATEWAY_STATE.NET_BUY_COMPLETE);
				}
				else
				{
					// Any non-success result returns to INIT so another purchase can be started.
					Change_State(GATEWAY_STATE.INIT);
				}
			break;
		}
	}
	
	private void Set_BuyItem_Btn()
	{
		// Ignored unless idle, so repeated presses during a pending request do nothing.
		if ( BaseGame.gateway_state == GATEWAY_STATE.INIT )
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
	
	private void Set_BuyItem_00()
	{
		// Each item handler sets the button caption, selects that item index and plays the click
		// sound; the skill handlers below do the same without a sound.
		btnLabel.text = "升级";
		Set_BuyItem(0, true);	
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);		
	}
	private void Set_BuyItem_01()
	{
		btnLabel.text = "升级";
		Set_BuyItem(1, true);		
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);		
	}
	private void Set_BuyItem_02()
	{
		btnLabel.text = "升级";
		Set_BuyItem(2, true);		
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);		
	}
	private void Set_BuyItem_03()
	{
		btnLabel.text = "升级";
		Set_BuyItem(3, true);		
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);		
	}

	private void Set_BuySkill_00()
	{
		btnLabel.text = "购买一次";
		Set_BuySkill(0, true);
	}
	private void Set_BuySkill_01()
	{
		btnLabel.text = "购买一次";
		Set_BuySkill(1, true);
	}
	private void Set_BuySkill_02()
	{
		btnLabel.text = "购买一次";
		Set_BuySkill(2, true);
	}
	private void Set_BuySkill_03()
	{
		btnLabel.text = "购买一次";
		Set_BuySkill(3, true);
	}	
}
