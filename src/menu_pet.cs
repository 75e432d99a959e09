/*
 * Drives the pet shop panel for six pet slots. A slot's state comes from Util_Game.Get_PetLevel:
 * -1 is locked, 0 unlocked but not bought, and above 0 owned at that level. Set_Pet redraws a slot
 * and writes slot 0 of BaseGame.buyinfo for that pet; when selecting, it also moves the highlight,
 * fills the buy area and may equip the pet. Set_BuyPet opens a buy or upgrade popup, and a
 * confirmed popup sends SHOP_BUY. The server reply opens a success popup that leads back to a
 * redraw.
 */
using UnityEngine;


public class menu_pet : MonoBehaviour 
{

	public GameObject[] pet_object = null;
	public Transform select_box1 = null;

	
	UIButton  m_buy_btn = null;
	UISprite  m_buy_img_pay = null;
	UILabel   m_buy_text_font = null;
	UILabel   m_buy_text_sub = null;
	UILabel   m_label_price = null;


	/// <summary>
	/// Slot 0 to 5 shown in the buy area; it can be a pet that is not owned and so not equipped.
	/// </summary>
	int m_select_pet = 0;


	///########################
	/// 디폴트 함수들
	///########################

	public void Show_Pet () 
	{
		InIt_Pet();

		Util.Move_Panel( gameObject, true, false );

		// When coming from a state other than the main, character or pet menus, the background,
		// top and bottom panels are brought in too. Otherwise only the bottom bar is
		// re-initialised.
		if( BaseGame.regame_state != GAME_STATE.MENU_MAIN 
		    && BaseGame.regame_state != GAME_STATE.MENU_CHR 
		    && BaseGame.regame_state != GAME_STATE.MENU_PET )
		{
			Util.Move_Panel("13_menu_bg", true );
			Util.SendMessage_UiPanel( "10_menu_top", "Show_Top" );
			Util.SendMessage_UiPanel( "11_menu_bottom", "Show_Bottom" );
		}
		else
		{
			Util.SendMessage_UiPanel( "11_menu_bottom", "Init_Bottom" );
		}

		// Paired with the unsubscribe in Hide_Pet so each popup answer reaches Success_BuyItem
		// once.
		menu_popup.instance.successEvent += Success_BuyItem;
	}
	void Hide_Pet () 
	{
		menu_popup.instance.successEvent -= Success_BuyItem;

		Util.Move_Panel( gameObject, false, false );

		// Hide checks the current game_state, while Show checks the earlier regame_state.
		if( BaseGame.game_state != GAME_STATE.MENU_MAIN 
		    && BaseGame.game_state != GAME_STATE.MENU_CHR 
		    && BaseGame.game_state != GAME_STATE.MENU_PET )
		{
			Util.Move_Panel("13_menu_bg", false );
			Util.SendMessage_UiPanel( "11_menu_bottom", "Hide_Bottom" );
		}
		
		if( Application.loadedLevelName == Scene_Type.Menu_Main.ToString() )
		{
			BaseGame.uicontrol.Set_UiActive(gameObject.name, false );
		}
	}

	///########################
	/// 초기화 함수들
	///########################

	void InIt_Pet()
	{
		// The buy-area widgets are looked up by object name once and cached; later calls reuse
		// them.
		if( m_buy_btn == null )
		{
			m_buy_btn       = GameObject.Find("70_main_pet_btn").GetComponent<UIButton>();
			m_buy_img_pay   = GameObject.Find("70_main_pet_item").GetComponent<UISprite>();
			m_buy_text_sub  = GameObject.Find("21_main_pet_sub").GetComponent<UILabel>();
			m_label_price   = GameObject.Find("70_main_pet_price").GetComponent<UILabel>();
			m_buy_text_font = GameObject.Find("70_main_pet_font").GetComponent<UILabel>();
		}

		m_select_pet = SaveLoad.instance.Get_Data().selectpet ;
		// Every slot is drawn unselected first and the saved pet last. This way the shared buyinfo
		// entry ends up describing the selected pet.
		for( int i = 0; i < 6; i++ )
		{
			Set_Pet( i, false );
		}

		Set_Pet( m_select_pet, true );
	}


	///########################
	/// 버튼 함수들
	///########################
/*
pet id = 700(불곰)
pet id = 701(Iverens) "하크"
pet id = 702(하프) "쟈라"
pet id = 703(Russo) "타이거"
pet id = 704(코브라) "아게르"
pet id = 705(Gallin) "드래곤"
*/
	void Set_BuyPet_00()
	{
		// Each slot button selects its pet and plays a sound effect of its own; slot 0 uses the
		// button sound.
		Set_Pet( 0, true );
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_BuyPet_01()
	{
		Set_Pet( 1, true );
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_HAK);
	}
	void Set_BuyPet_02()
	{
		Set_Pet( 2, true );
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_JARA);
	}
	void Set_BuyPet_03()
	{
		Set_Pet( 3, true );
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_TIGER);
	}
	void Set_BuyPet_04()
	{
		Set_Pet( 4, true );
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_AGER);
	}
	void Set_BuyPet_05()
	{
		Set_Pet( 5, true );
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_DRAGON);
	}
	void Set_BuyPet_06()
	{
	}
	
	void Set_BuyPet_07()
	{
	}
	
	
	
	void Set_PetSound( int _index )
	{
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_HAK);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_JARA);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_TIGER);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_AGER);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_DRAGON);
	}

	void Set_Pet( int _index, bool _isSetIndex )
	{
		UILabel   pet_sub_text = ObjectTools.FindChild( pet_object[_index], "11_main_pet_sub_text", true ).GetComponent<UILabel>();
		UILabel   pet_lv_value = ObjectTools.FindChild( pet_object[_index], "04_main_pet_lv_value", true ).GetComponent<UILabel>();
		UISprite  pet_lv_back  = ObjectTools.FindChild( pet_object[_index], "04_main_pet_lv_back", true ).GetComponent<UISprite>();
		UISprite  pet_lock     = ObjectTools.FindChild( pet_object[_index], "20_main_pet_lock", true ).GetComponent<UISprite>();
		GameObject pet_lock_chain     = ObjectTools.FindChild( pet_object[_index], "20_main_pet_lock_chain", true );

		int       pet_level    = Util_Game.Get_PetLevel( _index );
		// Pet item ids are 700 plus the slot, e.g. slot 3 gives 703.
		int _item_id = 700 + _index;
		
		// Only buyinfo entry 0 is used. Each call overwrites it with coin defaults, and the level
		// branches below set the price and payment.
		BaseGame.buy_select = 0;
		BaseGame.buyinfo[BaseGame.buy_select].buy_pay    = PAY_TYPE.COIN;
		BaseGame.buyinfo[BaseGame.buy_select].buy_price  = 0;
		BaseGame.buyinfo[BaseGame.buy_select].buy_count  = 1;
		BaseGame.buyinfo[BaseGame.buy_select].buy_item   = (SHOP_ITEM)_item_id;
		BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.PET_BODY;
		BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
		BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
		
		// Locked pet: priced for immediate purchase in DRAGONBALL and shown with the lock and
		// chain but no level.
		if( pet_level == -1 )
		{
			BaseGame.buyinfo[BaseGame.buy_select].buy_price  = Util_Game.Get_Immediately_ItemPrice ( (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item );
			BaseGame.buyinfo[BaseGame.buy_select].buy_pay    = PAY_TYPE.DRAGONBALL;

			pet_lock.spriteName      = "main_icon_lock";
			pet_lv_value.alpha       = 0;
			pet_lv_back.alpha        = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = true;
			Util.Ngui_ChildAlpha( pet_lock_chain , true );

		}
		else if ( pet_level == 0 )
		{
			// Unlocked but not bought: normal coin price and an open lock without the chain.
			BaseGame.buyinfo[BaseGame.buy_select].buy_price  = Util_Game.Get_ItemPrice ( (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item );
			
			pet_lock.spriteName      = "main_icon_lock_open";
			pet_lv_value.alpha       = 0;
			pet_lv_back.alpha        = 0;
			pet_lock.alpha           = 1;
			Util.Ngui_ChildAlpha( pet_lock_chain , false );
			
			//구입시 초회 강화 완료 이미지 off
			if(_index ==3)
			{
				// Slot 3 also hides its shouchong sprite while not bought.
				UISprite comple        = ObjectTools.FindChild( pet_object[_index], "20_main_pet_shouchong", true ).GetComponent<UISprite>();
				comple.alpha = 0;
			}
			
		}
		else if( pet_level > 0 )
		{
			// Owned pet: the price is the upgrade price for the current level, and the level
			// number replaces the lock.
			BaseGame.buyinfo[BaseGame.buy_select].buy_price  = Util_Game.Get_Upgrade_ItemPrice( (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, pet_level );
			pet_lv_value.alpha = 1;
			pet_lv_back.alpha  = 1;
			pet_lock.alpha     = 0;
			pet_lv_value.text  = string.Format("{0}", pet_level );
			Util.Ngui_ChildAlpha( pet_lock_chain , false );
		}

		string  _sub_text = Text_Game.Get_PetBoxSub( _index, pet_level );
		if( pet_level > -1 ) 
		{
		    pet_sub_text.text = string.Format(_sub_text, Util_Game.Get_Ability( (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, pet_level  ) );
		}
		else
		{
		    pet_sub_text.text = string.Format(_sub_text, Util_Game.Get_Ability( (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, pet_level  ) );
		}

		if( _isSetIndex )
		{
			string select_text =  Text_Game.Get_PetSelSub( _index, pet_level );
			m_select_pet = _index;
			// Only an owned pet becomes the equipped pet and the stored selection; locked or
			// unbought pets are only highlighted.
			if( pet_level > 0 )
			{
				BaseGame.sel_pet   =  (PET_TYPE)_index;	
				SaveLoad.instance.Get_Data().selectpet = _index;
			}
			Set_SelectBox( m_select_pet );
			// Fills the buy area from the buyinfo values just computed for this pet.
			Set_BuyInfo(  BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, select_text, pet_level );
			Init_SelectEquip();
		}
	}

	void Set_BuyInfo( PAY_TYPE _type, int _price, string _sub, int _level )
	{
		m_buy_img_pay.spriteName = Util_Game.Get_ItemSpriteName((int)_type );
		
		if( _level == -1 )
		{
			m_buy_text_font.text = Text_Game.Get_text( TestType.Common, "TEXT_035", 0 );
		}
		else if( _level == 0 )
		{
			m_buy_text_font.text = Text_Game.Get_text( TestType.Common, "TEXT_BUY", 0 );
		}
		else
		{
			m_buy_text_font.text = Text_Game.Get_text( TestType.Common, "TEXT_UPGRADE", 0 );
		}

		// At or above the max level the upgrade is closed. With pet_maxlevel 10, level 10 passes
		// 10 > 9, so the price shows 0 and the button is disabled.
		if( _level > BaseGame.pet_maxlevel - 1 )
		{
			_price = 0;
			m_buy_btn.isEnabled = false;
		}
		else
		{
			m_buy_btn.isEnabled = true;
		}

		m_label_price.text = string.Format("{0}", _price );
		m_buy_text_sub.text = _sub;
	}

	void Set_SelectBox( int _index )
	{
		select_box1.position = pet_object[_index].transform.position;
	}

	void Init_SelectEquip()
	{
		for( int i = 0; i < 6; i++ )
		{
			// The equipped pet shows the second equip sprite; every other slot shows the first.
			if( BaseGame.sel_pet == (PET_TYPE)i )
			{
				Set_SelectEquip( i, true );
			}
			else
			{
				Set_SelectEquip( i, false );
			}
		}
	}
	
	void Set_SelectEquip( int _index, bool _isActive )
	{
		UISprite equip_img = ObjectTools.FindChild( pet_object[_index], "10_main_pet_equip1", true ).GetComponent<UISprite>();
		UISprite equip_img2 = ObjectTools.FindChild( pet_object[_index], "10_main_pet_equip2", true ).GetComponent<UISprite>();
		
		if( _isActive )
		{
			equip_img.alpha = 0;
			equip_img2.alpha = 1;
		}
		else
		{
			equip_img.alpha = 1;
			equip_img2.alpha = 0;
		}
	}

	///########################
	/// 팝업을 띄울 준비를 합니다
	///########################

	void Set_BuyPet()
	{
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		BaseGame.buy_select = 0;
		int pet_level = Util_Game.Get_PetLevel( m_select_pet  );
		
		// Level 0 or -1 asks to buy and a higher level asks to upgrade. The popup works from the
		// buyinfo entry that Set_Pet filled last.
		if( pet_level <= 0 )
		{
			menu_popup.instance.Check_PopupType( Message_State.PET_BUY_ASK );
		}
		else
		{
			menu_popup.instance.Check_PopupType( Message_State.PET_UP_ASK );
		}
	}

	///########################
	/// 이벤트 함수들
	///########################

	void Success_BuyItem( Message_State _state, bool _success )
	{
		Debug.Log(" Success_BuyItem  _state = " + _state +  " _success =  " + _success  );
		// A cancelled popup does nothing.
		if( !_success )
		{
			return;
		}

		switch( _state )
		{
		case Message_State.PET_BUY_ASK:
		case Message_State.PET_UP_ASK:

			int pet_level = Util_Game.Get_PetLevel( m_select_pet  );
			// No request is sent once the pet is at level 10 or higher.
			if( pet_level >= 10)
			{
				return;
			}


			Network_Mgmt.Instance.Request_Process( NetState.SHOP_BUY, Event_NetWork );
			break;
		case Message_State.PET_BUY_SUCCESS:
		case Message_State.PET_UP_SUCCESS:
			// After a purchase or upgrade the slot is redrawn so buyinfo holds the next price,
			// then the upgrade popup is offered again.
			Init_SelectEquip(); // 장착중인 장비 바뀜
			Util.SendMessage_UiPanel( "10_menu_top", "Init_Top" );
			Set_Pet( m_select_pet, true );
			menu_popup.instance.Check_PopupType( Message_State.PET_UP_ASK );
		
			break;
		}
	}




	///###################################
	/// 네트워크 함수
	///###################################
    void Event_NetWork( NetState _state, NetProcess _process )
	{
		Network_Mgmt.Instance.Event_Minus();

		switch( _state )
		{
			case NetState.SHOP_BUY:
			if ( _process == NetProcess.Success )
			{
				int pet_level = Util_Game.Get_PetLevel( m_select_pet  );
				// A level of 1 or less gives the buy-success popup; a higher level gives the
				// upgrade popup.
				if( pet_level <= 1)
				{
					menu_popup.instance.Set_Popup( Message_State.PET_BUY_SUCCESS );
				}
				else
				{
					menu_popup.instance.Set_Popup( Message_State.PET_UP_PROCESS );
				}
			}
			
			break;
		}
	}
}
