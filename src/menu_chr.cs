using UnityEngine;

using Random_Game;
public class menu_chr : MonoBehaviour {
 	
 	
 	public GameObject[] chr_obj;
 	public GameObject[] item_obj;
 	public GameObject[] skill_obj;
 	public UISprite indicator_sprite;
 	
 	public UILabel m_label_sub;
 	public UILabel m_label_price;
 	
 	private UILabel m_label_chr_lv;
 	private UISprite m_label_chr_lv_bg1;
	private UISprite m_label_chr_lv_bg2;
 	private UILabel m_label_chr_hp;
 	
 	private UISprite m_buy_img_pay;
 	private UILabel m_buy_img_font;
 	
 	private UISprite m_info_lock;
 	private UISprite m_info_lvimg;
 	
 	private UIButton m_buy_btn;
 	private bool m_isActivebuy = true;
 	
 	
 	private GameObject m_chr_back;
 	private GameObject m_chr_info;
 
 	private int m_select_chr;
 	private int m_select_index;
 	
    public void Show_Chracter() {
		Set_BuyActiveBtn(true);
 		//존재 확인
 		Init_Chracter();
 		Util.Move_Panel(gameObject, true, false);
 		if( BaseGame.regame_state != GAME_STATE.MENU_MAIN &&  BaseGame.regame_state != GAME_STATE.MENU_CHR &&  BaseGame.regame_state != GAME_STATE.MENU_PET ){
 			Util.Move_Panel("13_menu_bg", true);
 			Util.SendMessage_UiPanel("10_menu_top", "Show_Top");
			Util.SendMessage_UiPanel("11_menu_bottom","Show_Bottom");
		}
		else{
			Util.SendMessage_UiPanel("11_menu_bottom","Init_Bottom");
		}
    }
    void Hide_Chracter() {
    	Util.Move_Panel(gameObject, false, false);
    	if( BaseGame.game_state != GAME_STATE.MENU_MAIN &&  BaseGame.game_state != GAME_STATE.MENU_CHR &&  BaseGame.game_state != GAME_STATE.MENU_PET ){
 			Util.Move_Panel("13_menu_bg", false);
 			Util.SendMessage_UiPanel("11_menu_bottom", "Hide_Bottom");
		}
		if( Application.loadedLevelName == Scene_Type.Menu_Main.ToString() ){
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
    
	private void Init_Chracter(){
#if !UNITY_WINRT
		if(m_buy_img_font==null){
			//아이템 구매 info
			m_buy_img_font = GameObject.Find("70_main_buy_font").GetComponent<UILabel>();
			m_buy_img_pay = GameObject.Find("70_main_buy_item").GetComponent<UISprite>();
			
			//캐릭터 info
 			m_label_chr_lv = GameObject.Find("06_chr_info_lv_value").GetComponent<UILabel>();
 			m_label_chr_lv_bg1 = GameObject.Find("06_chr_info_lv_bg01").GetComponent<UISprite>();
 			m_label_chr_lv_bg2 = GameObject.Find("06_chr_info_lv_bg02").GetComponent<UISprite>();
 			m_label_chr_hp = GameObject.Find("07_chr_info_hp_value").GetComponent<UILabel>();
 			
 			//info lock & lv
 			m_info_lock = GameObject.Find("08_chr_icon_lock").GetComponent<UISprite>();
 			m_info_lvimg =GameObject.Find("06_chr_info_lv_img").GetComponent<UISprite>();
 			
 			//부가 이미지
 			m_chr_back = GameObject.Find("00_menu_chr_back");
 			m_chr_info = GameObject.Find("00_menu_chr_info");
 			
 			//구매 버튼
 			m_buy_btn =GameObject.Find("70_main_buy_btn").GetComponent<UIButton>();
		}
		Set_Chr(SaveLoad.instance.Get_Data().selectchr);
		Set_ChrBtnColor(SaveLoad.instance.Get_Data().selectchr);
		Set_Indicator();
#endif
	}
   void Set_Indicator(){
   		if( BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY ){
   		indicator_sprite.GetComponent<TweenAlpha>().enabled = false;
   		indicator_sprite.alpha = 0;
   	}
   	else{
   		Vector3 pos;
   		if( BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM ){
   			pos = item_obj[m_select_index].transform.position;
   		}
   		else{
   			pos = skill_obj[m_select_index].transform.position;
   		}
   		pos.z = 0;
   		indicator_sprite.transform.position = pos;
   		indicator_sprite.alpha = 1;
   		indicator_sprite.GetComponent<TweenAlpha>().enabled = true;
   	}
   	
   }
    void Set_Pet(){
    	Util.SendMessage_UiPanel("21_shop_pet", "Show_Pet");
    }
    void Set_Chr_00() {
    	Set_Chr(0);	
    	Set_Indicator();
    	
    }
    void Set_Chr_01() {
    	Set_Chr(1);	
    	Set_Indicator();
    	
    }
    void Set_Chr_02() {
    	Set_Chr(2);
    	Set_Indicator();
    }
    void Set_Chr_03() {
    	Set_Chr(3);
    	Set_Indicator();
    }
    void Set_Chr_04() {
    	Set_Chr(4);
    	Set_Indicator();
    }
    
    void Set_ChrBtnColor(int _index){
    	UIButton btn;
    	float pos_z = 0;
    	Vector3 _scale = Vector3.one;
    	for(int i=0; i<chr_obj.Length; i++){
    		btn = chr_obj[i].GetComponentInChildren<UIButton>();
    		if(i==_index){
    			pos_z = -0.05f;
    			_scale = new Vector3(0.9f, 0.9f, 1.0f);
	    		btn.defaultColor = new Color(1.0f, 1.0f, 1.0f);
				btn.hover = new Color(1.0f, 1.0f, 1.0f);
				btn.pressed = new Color(1.0f, 1.0f, 1.0f);
    		}
    		else{
    			btn.defaultColor = new Color(0.5f, 0.5f, 0.5f);
				btn.hover = new Color(0.5f, 0.5f, 0.5f);
				btn.pressed = new Color(1.0f, 1.0f, 1.0f);
				if(i>2){
					pos_z = 0.02f;
					_scale = new Vector3(0.6f, 0.6f, 1.0f);
				}
				else{
					pos_z = 0.00f;
					_scale = new Vector3(0.7f, 0.7f, 1.0f);
				}
    		}
    		chr_obj[i].transform.localPosition = new Vector3(chr_obj[i].transform.localPosition.x,chr_obj[i].transform.localPosition.y,pos_z);
    		chr_obj[i].transform.localScale = _scale;
    		btn.UpdateColor (true, true);
    	}
    }
    void Set_Chr(int _index) {
 		
 		//click 버튼색 변경
 		Set_ChrBtnColor(_index);
 		
 		int _level = Util_Game.Get_Chrlevel(_index);
 		
 		if( _index >= 5 ){
  			m_chr_info.SetActive(false);
  			m_buy_btn.isEnabled = false;
 		}
 		else{
  			m_chr_info.SetActive(true);
  			m_buy_btn.isEnabled = true;
  			//캐릭터 info
    		m_label_chr_hp.text = string.Format("{0}", Util_Game.Get_ChrHp(_index, _level));
    		//거북이 위치 변경
    		m_chr_info.transform.position = new Vector3(chr_obj[_index].transform.position.x, chr_obj[_index].transform.position.y, m_chr_info.transform.position.z);
    		m_label_chr_lv.text = string.Format("{0}", _level);
    		
    		if(_level<1) {
    			m_label_chr_lv.alpha = 0f;
    			m_label_chr_lv_bg1.alpha = 0f;
    			m_label_chr_lv_bg2.alpha = 0f;
    			m_info_lvimg.alpha = 0f;
    			m_info_lock.alpha = 1f;
    		}
    		else {
    			m_label_chr_lv.alpha = 1f;
    			m_label_chr_lv_bg1.alpha = 1f;
    			m_label_chr_lv_bg2.alpha = 1f;
    			m_info_lvimg.alpha = 1f;
    			m_info_lock.alpha = 0f;
    		}
 		}
    	
 		
 		
 		//back 이미지 변경
 		m_chr_back.transform.position = new Vector3(chr_obj[_index].transform.position.x, m_chr_back.transform.position.y, m_chr_back.transform.position.z);
 		
	    BaseGame.buy_select = 0;
    	BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
    	BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(600 +_index);
    	BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_BODY;
    	BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
    	BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
    	if( _level > 0 ) {
    		BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
    		BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, _level);
    		BaseGame.sel_chr = _index;
    		SaveLoad.instance.Get_Data().selectchr = _index;
    	}
    	else {
    		BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
			BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		}
		
		m_select_index = _index;
		m_select_chr = _index;
		//거북이 버튼 가격, 이름, 사겨이 현황 apply
    	Set_BuyInfo((PAY_TYPE)BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, Text_Game.Get_ItemSub(_index+600), _level);
    	
    	for(int i=0;i<4;i++){
    		Set_Item(i, false);
    		Set_Skill(i, false);
    	}
    }
    
    void Set_BuyInfo(PAY_TYPE _type, int _price, string _sub, int _level){
    	m_buy_img_pay.spriteName = Util_Game.Get_ItemSpriteName((int)_type);
    	int _Chr_lv = Util_Game.Get_Chrlevel(m_select_chr);
    	if ( _level == 0 ) {
	   		if( BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL) {
	   			m_buy_img_font.text = Text_Game.Get_text(TestType.Common, "TEXT_BUY") ; 
	    	} else if ( BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM ) {
	    		m_buy_img_font.text = Text_Game.Get_text(TestType.Common, "TEXT_UPGRADE");
	    	} else {
	    		m_buy_img_font.text = Text_Game.Get_text(TestType.Common, "TEXT_BUY") ;
	    	}
	    } else {
	    	if(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY ) 
	    		m_buy_img_font.text = Text_Game.Get_text(TestType.Common, "TEXT_TRANING") ;
	   		else if( BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL) {
	   			m_buy_img_font.text = Text_Game.Get_text(TestType.Common, "TEXT_BUY") ; 
	    	} else {
	    		m_buy_img_font.text = Text_Game.Get_text(TestType.Common, "TEXT_UPGRADE") ; 
	    	}
	    }
	    
	    
	    if( BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY ) {
    		if(_level > BaseGame.item_lv_max-1) {
    			m_buy_btn.isEnabled = false;
    		} else {
    			m_buy_btn.isEnabled = true;
    		}
		} else if ( _Chr_lv <1 ) {
   			m_buy_btn.isEnabled = false;
   		} else if(_level > BaseGame.item_lv_max-1) {
   			if( BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL) {
   				m_buy_btn.isEnabled = true;
    		} else
    			m_buy_btn.isEnabled = false;
    	} else {
    		m_buy_btn.isEnabled = true;
    	}
    	
    	m_label_price.text = string.Format("{0}", _price);
    	m_label_sub.text = _sub;
    }
    
    void Set_Item_00() {
    	Set_Item(0, true);
    	Set_Indicator();
    	BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    void Set_Item_01() {
    	Set_Item(1, true);
    	Set_Indicator();
    	BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    void Set_Item_02() {
    	Set_Item(2, true);
    	Set_Indicator();
    	BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    
    void Set_Item_03() {
    	Set_Item(3, true);
    	Set_Indicator();
    	BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
    }
    
    public void Set_Item() {
    	Set_Item(m_select_index, true);
    	Set_Indicator();
    }
    void Set_Item(int _index, bool _isSetIndex) {
    	int _level = Util_Game.Get_ChrItemlevel(m_select_chr, _index);
 		int type = _index + 500;
 		
 		GameObject item_rock = ObjectTools.FindChild(item_obj[_index], "20_main_item_rock", true);
 		
 		UISlider item_gauge = ObjectTools.FindChild(item_obj[_index], "10_main_item_gauge").GetComponent<UISlider>();
 		UILabel item_lv = ObjectTools.FindChild(item_obj[_index], "10_main_item_lv_value").GetComponent<UILabel>();
    	UISprite item_img = ObjectTools.FindChild(item_obj[_index], "05_main_item_img").GetComponent<UISprite>();
 		
 		if(m_info_lock.alpha==1f) {
 			item_rock.SetActive(true);
    	}
    	else {
    		item_rock.SetActive(false);
    	}
    	
     	item_img.spriteName = Util_Game.Get_ItemSpriteName(type, _level);
    	item_gauge.sliderValue = (float)_level/BaseGame.item_maxlevel ;
    	item_lv.text = string.Format("{0}", _level);
    	if(_isSetIndex) {
	   		m_select_index = _index;
			BaseGame.buy_select = 0;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)type;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_ITEM;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
	    	if( _level > 0 )
				BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, _level);
			else
				BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
				
			string text;
			if(_level<19 && _level>0)
				text = string.Format("{0} +{1}{2}\n([ff00ff]下一级：[-]{3} +{4}{5} )  ", Text_Game.Get_ItemSub(type), Util_Game.Get_ItemUseTime(type, _level), Text_Game.Get_AblityUnit(type),Text_Game.Get_ItemSub(type), Util_Game.Get_ItemUseTime(type, _level+1), Text_Game.Get_AblityUnit(type));
			else
				text = string.Format("{0} +{1}{2}", Text_Game.Get_ItemSub(type), Util_Game.Get_ItemUseTime(type, _level), Text_Game.Get_AblityUnit(type));
				
			Set_BuyInfo((PAY_TYPE)BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, text, _level);
    	}
    }
    
    void Set_Skill_00() {
    	Set_Skill(0, true);
    	Set_Indicator();
    }
    void Set_Skill_01() {
    	Set_Skill(1, true);
    	Set_Indicator();
    }
    void Set_Skill_02() {
    	Set_Skill(2, true);
    	Set_Indicator();
    }
    void Set_Skill_03() {
    	Set_Skill(3, true);
    	Set_Indicator();
    }
    
    public void Set_Skill(int _index, bool _isSetIndex) {
    	Chr_Info _info = Util_Game.Get_Chr(m_select_chr);
    	int _count = _info.skill_count[_index];
 		int _level = _info.skill_level[_index];
 		
   		UILabel item_lv = ObjectTools.FindChild(skill_obj[_index], "10_main_skill_lv_value").GetComponent<UILabel>();
 		GameObject item_rock = ObjectTools.FindChild(skill_obj[_index], "20_main_skill_rock", true);
    		
 		if(m_info_lock.alpha==1f) {
 			item_rock.SetActive(true);
    	}
    	else {
    		item_rock.SetActive(false);
    	}
    	
    	item_lv.text = string.Format("{0}", _count);
    	if(_isSetIndex) {
    		BaseGame.buy_select = 0;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(400 + _index);
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_SKILL;
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
	    	
	    	BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
    		BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
    		BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
    		
    		m_select_index = _index;
    		int type = _index+400;
			string text = string.Format(Text_Game.Get_ItemSub(type), Util_Game.Get_Ability(type, _level), Text_Game.Get_AblityUnit(type));
					
			Set_BuyInfo((PAY_TYPE)BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, text, _level);
    	}
    }
    
    void Set_Buy_Item() {
    	if(!m_isActivebuy)
    		return;
    		
    	BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
    	BaseGame.buy_select = 0;
    	menu_popup.instance.successEvent -= this.Success_BuyItem;
    	switch(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type) {
    		case SHOP_TYPE.CHR_BODY:
    			int level = Util_Game.Get_Chrlevel(m_select_index);
    			if(level==0) {
    				menu_popup.instance.successEvent += this.Success_BuyItem; 
    				menu_popup.instance.Check_PopupType(Message_State.CHR_BUY_ASK) ;
    			}
    			else {
    				menu_popup.instance.successEvent += this.Success_BuyItem; 
		    		menu_popup.instance.Check_PopupType(Message_State.CHR_UP_ASK) ;
		    	}
    			break;
    		case SHOP_TYPE.CHR_ITEM:
    			level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, m_select_index);
    			if(level==0) {
    				menu_popup.instance.successEvent += this.Success_BuyItem; 
    				menu_popup.instance.Check_PopupType(Message_State.ITEM_BUY_ASK) ;
    			}
    			else {
    				menu_popup.instance.successEvent += this.Success_BuyItem; 
		    		menu_popup.instance.Check_PopupType(Message_State.ITEM_UP_ASK) ;
		    	}
    			break;
    		case SHOP_TYPE.CHR_SKILL:
    			menu_popup.instance.successEvent += this.Success_BuyItem; 
    			menu_popup.instance.Check_PopupType(Message_State.ITEM_BUY_ASK) ;
    			break;
    	}
    	
    }
    
    void Set_BuyActiveBtn(bool _isActive){
    	m_isActivebuy = _isActive;
    }
    
	void Success_BuyItem(Message_State _state, bool _success) {
		menu_popup.instance.successEvent -= this.Success_BuyItem; 
		if(!_success)
				return;
		switch(_state) {
			case Message_State.CHR_BUY_ASK:
				Set_BuyActiveBtn(false);
				Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);				
				break;
			case Message_State.CHR_UP_ASK:
				int level = Util_Game.Get_Chrlevel(m_select_index);
				print("chr up level  "+level);
				if(level<20) {
					Set_BuyActiveBtn(false);
					Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);	
				}
				break;
			case Message_State.ITEM_BUY_ASK:
				Set_BuyActiveBtn(false);
				Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);	
				break;
			case Message_State.ITEM_UP_ASK:
				int item_level = Util_Game.Get_ChrItemlevel(m_select_chr, m_select_index);
				if(item_level<20) {
					Set_BuyActiveBtn(false);
					Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);	
				}
				break;
			case Message_State.CHR_BUY_SUCCESS:
			case Message_State.CHR_UP_SUCCESS:
			case Message_State.ITEM_BUY_SUCCESS:
			case Message_State.ITEM_UP_SUCCESS:
				Set_BuyActiveBtn(true);
				switch(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type) {
					case SHOP_TYPE.CHR_BODY:
						Set_Chr(m_select_index);
						int chr_level = Util_Game.Get_Chrlevel(m_select_index);
						Util_Game.Check_PetUnlock(PCOUNT_TYPE.CHR_LEVEL, chr_level);
						menu_popup.instance.successEvent += this.Success_BuyItem; 
		    			menu_popup.instance.Check_PopupType(Message_State.CHR_UP_ASK) ;
		    			break;
		    		case SHOP_TYPE.CHR_ITEM:
		    			print("CHR_ITEM");
		    			Set_Item(m_select_index, true);
		    			menu_popup.instance.successEvent += this.Success_BuyItem; 
		    			menu_popup.instance.Check_PopupType(Message_State.ITEM_UP_ASK);
		    			break;
		    		case SHOP_TYPE.CHR_SKILL:
		    			Set_Skill(m_select_index, true);
		    			menu_popup.instance.successEvent += this.Success_BuyItem; 
		    			menu_popup.instance.Check_PopupType(Message_State.ITEM_BUY_ASK);
		    			break;
    			}
    			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
				break;
		}
	}
    
    void Event_NetWork(NetState _state, NetProcess _process) {
		Set_BuyActiveBtn(true);
		Network_Mgmt.Instance.Event_Minus();
		int page;
		switch(_state) {
			case NetState.SHOP_BUY:
				if(_process == NetProcess.Success) {
					page = 0;
					switch(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type){
						case SHOP_TYPE.CHR_BODY:
							page = Util_Game.Get_Chrlevel(m_select_index);
							if(page==1) {
								menu_popup.instance.successEvent += this.Success_BuyItem; 
								menu_popup.instance.Check_PopupType(Message_State.CHR_BUY_SUCCESS) ;
							}
							else {
								menu_popup.instance.successEvent += this.Success_BuyItem; 
    							menu_popup.instance.Check_PopupType(Message_State.CHR_UP_PROCESS) ;
    							Util_Game.Plus_WCount(WCOUNT_TYPE.LEVELUP, 1);
							}
	    					break;
						case SHOP_TYPE.CHR_ITEM:
							page = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, m_select_index);
							if(page==1) {
								menu_popup.instance.successEvent += this.Success_BuyItem; 
								menu_popup.instance.Check_PopupType(Message_State.ITEM_BUY_SUCCESS) ;
							}
							else {
								menu_popup.instance.successEvent += this.Success_BuyItem; 
		    					menu_popup.instance.Check_PopupType(Message_State.ITEM_UP_PROCESS) ;
							}
							Util_Game.Plus_WCount(WCOUNT_TYPE.ITEM_UP, 1);
	    					break;
						case SHOP_TYPE.CHR_SKILL:
				    		menu_popup.instance.successEvent += this.Success_BuyItem; 
							menu_popup.instance.Check_PopupType(Message_State.ITEM_BUY_SUCCESS) ;
				    		break;
		    		}
				}
		    	break;
		}
	}
}
