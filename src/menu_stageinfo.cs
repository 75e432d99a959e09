/*
 * Runs the stage info panel opened from the world map. It shows the current stage's saved score
 * and stars, the three star thresholds, two mission rows with their rewards, a row of buyable
 * items and a list of friends on that stage. Show_StageRank subscribes the drag handler and
 * Init_StageInfo fills the panel, while Hide_StageRank removes the handler. Buying and starting go
 * through Change_State, which sends a network request and waits in a NET state until Event_NetWork
 * moves it on, returning to INIT on failure. Friends are added to the grid ten at a time as the
 * list is dragged to its end.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_stageinfo : MonoBehaviour {
	UILabel m_label_title;
	UILabel m_label_score;
	
	UILabel m_star_score0;
	UILabel m_star_score1;
	UILabel m_star_score2;
	
	int m_select_item;
	public UILabel m_buy_text_sub;
	public UILabel m_buy_item_name;

	Transform	select_box;
	GATEWAY_STATE m_state;

	public UISprite[] m_stage_star;	
	public GameObject[] m_stage_item;	
	
	public GameObject m_item_obj;
	public UIGrid m_grid;
	public UIDraggablePanel m_dragablepanel;
	
	/// <summary>
	/// Friends whose cgn matches the stage, refilled on each init; m_itemlist holds the grid rows
	/// built from it so far.
	/// </summary>
	List<RankFriendInfo> m_stagefri = new List<RankFriendInfo>();
	List<GameObject> m_itemlist = new List<GameObject>();
	
	/// <summary>
	/// Paging counters: current_item_cnt rows exist, update_item_cnt is the end of the batch being
	/// built, and updatemax_item_cnt is the batch size.
	/// </summary>
	int updatemax_item_cnt = 10;
	int update_item_cnt = 0;
	int current_item_cnt = 0;
	
	void OnDestroy() {
		m_stagefri.Clear();
		m_stagefri = null;
	}

	public void Show_StageRank() {
		m_dragablepanel.onDragFinished += OnDragFinished;
		Init_StageInfo();
		//Move
		Util.Move_Panel(gameObject, true, true);
	}
	
	void Hide_StageRank() {
		// Removes the handler added in Show_StageRank so that repeated opens do not stack it.
		m_dragablepanel.onDragFinished -= OnDragFinished;
	
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
		Util_Game.Init_itemList(m_itemlist);
		Util.Move_Panel(gameObject, false, true);
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString()) 
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
	}
	
	void Init_StageInfo() {	
		// The labels are looked up by name only on the first init and are reused after that.
		if(m_label_title==null)	{
			m_label_title = GameObject.Find("10_stage_info_stage").GetComponent<UILabel>();
			m_label_score = GameObject.Find("10_stage_info_score").GetComponent<UILabel>();
			
			m_star_score0 = GameObject.Find("00_stage_star_value").GetComponent<UILabel>();
			m_star_score1 = GameObject.Find("01_stage_star_value").GetComponent<UILabel>();
			m_star_score2 = GameObject.Find("02_stage_star_value").GetComponent<UILabel>();
			
			select_box = GameObject.Find("50_stage_item_sel").GetComponent<Transform>();
		}
			
		int score = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score;
		int star = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star;
		
		m_label_title.text = string.Format("{0}",BaseGame.game_stage + 1);
		// The # pattern groups thousands, so 1234567 shows as 1,234,567, while a score of 0 shows
		// as an empty label.
		m_label_score.text = string.Format("{0:###,###,###}", score);
		Set_Star(star);
		
		m_star_score0.text = string.Format("{0:###,###,###}",Util_Game.Get_StarScore(BaseGame.game_stage, 1));
		m_star_score1.text = string.Format("{0:###,###,###}",Util_Game.Get_StarScore(BaseGame.game_stage, 2));
		m_star_score2.text = string.Format("{0:###,###,###}",Util_Game.Get_StarScore(BaseGame.game_stage, 3));
		
		int stage = BaseGame.game_stage;
		int[][] mission = Util_Game.Get_MissionData();
		MISSION_TYPE type;
		float goal;
		int item;
		int cnt;
		
		// Each stage row packs two missions of four values (type, goal, reward item, reward
		// count), so mission 1 reads entries 4 to 7.
		for (int i = 0; i < 2; i++) {
			type = (MISSION_TYPE)mission[stage][0 + (i*4)];
			goal = mission[stage][1 + (i*4)];
			item = mission[stage][2 + (i*4)];
			cnt = mission[stage][3 + (i*4)];
			
			// The row's objects are found by name, with the mission number as the prefix, such as
			// 02_stage_mission_text and then 12_stage_mission_text.
			UILabel text_mission = GameObject.Find(string.Format("{0}2_stage_mission_text", i)).GetComponent<UILabel>();
			UILabel value_item = GameObject.Find(string.Format("{0}3_stage_item_value", i)).GetComponent<UILabel>();
			UISprite image_item = GameObject.Find(string.Format("{0}4_stage_item_img", i)).GetComponent<UISprite>();
			
			// The reward is hidden when the mission has no item or the stage already has a star.
			if (item == 0 || star > 0) {
				value_item.text = string.Format("");
				image_item.alpha = 0;
			} else {
				value_item.text = string.Format("+{0}",cnt);
				image_item.alpha = 1;
				image_item.spriteName = Util_Game.Get_ItemSpriteName(item);
			}
			
			if (type == MISSION_TYPE.S_NULL) {
				text_mission.text = string.Format(" ");
			} else  {
				text_mission.text = string.Format("{0} {1}",Text_Game.Get_MissionTitle(type), Util_Game.Get_MissionText(type, goal));
			}
		}
		
		// Copies the saved item choices into BaseGame.sel_item and refreshes every item's count
		// and price before item 0 is selected.
		for(int i=0; i<m_stage_item.Length; i++) {
			BaseGame.sel_item[i] = SaveLoad.instance.Get_Data().menuitem_select[i];
			Set_BuyItem(i, false);
		}
		Set_BuyItem(0, true);

		//Friends
		update_item_cnt = 0;
		current_item_cnt = 0;
		updatemax_item_cnt = 10;
		
		m_stagefri = Get_StageFriendInfo(BaseGame.game_stage);
		
		// The drag panel is reset to its starting position before the first batch of rows is
		// created.
		m_dragablepanel.transform.localPosition = new Vector3(0, 0, -0.5f);
		m_dragablepanel.repositionClipping = true;
		Create_StageFriitem();
		
		//board
		Change_State(GATEWAY_STATE.INIT);
	}
	
	//SelectItem
	void Set_BuyItem_00() {
		Set_BuyItem(0, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}

	void Set_BuyItem_01() {
		Set_BuyItem(1, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	
	void Set_BuyItem_02() {
		Set_BuyItem(2, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	
	void Set_BuyItem_03() {
		Set_BuyItem(3, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}

	void Set_BuyItem_04() {
		Set_BuyItem(4, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}

	void Set_BuyItem_05() {
		Set_BuyItem(5, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	
	void Set_BuyItem_06() {
		Set_BuyItem(6, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	
	void Set_BuyItem_07() {
	}

	
	//Exit
	void Set_Exit() {
		Hide_StageRank();
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.WORLD_MAP);
	}

	void Set_BuyItem(int _index, bool _isSetIndex) {
		UILabel label_count = ObjectTools.FindChild(m_stage_item[_index], "11_stage_item_count", true).GetComponent<UILabel>();
		UILabel label_price = ObjectTools.FindChild(m_stage_item[_index], "11_stage_item_value", true).GetComponent<UILabel>();
		
		//개수와 가격표시
		label_count.text = string.Format("{0}",Data_NetWork.Instance.menuitem_buy[_index]);
		// Prices are looked up at 510 plus the slot, so slot 3 uses 513, and the same id is stored
		// as the purchase item.
		label_price.text = string.Format("{0}",Util_Game.Get_ItemPrice(_index+510));
		
		if(_isSetIndex) {
			m_select_item = _index;
			//개수와 가격
			Set_SelectBox(m_select_item);

			// Selecting an item rewrites buy slot 0 as a single purchase paid in coins, with no
			// discount.
			BaseGame.buy_select = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
			BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(510 + _index);
			BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
			BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
			BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)(BaseGame.buyinfo[BaseGame.buy_select].buy_item));
			BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
			Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay,	BaseGame.buyinfo[BaseGame.buy_select].buy_price, (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		}
	}
	
	void Set_BuyInfo(PAY_TYPE _type, int _price, int _itemindex) {
		m_buy_item_name.text = Util_Game.Get_ItemName(_itemindex);
		m_buy_text_sub.text = Text_Game.Get_ItemSub(_itemindex);
	}

	void Set_SelectBox(int _index) {
		select_box.position = m_stage_item[_index].transform.position;
	}
	
	//OK
	void Set_BuyItem_Btn() {
		// Only INIT accepts the press, so a second tap while a request is pending is ignored.
		if(m_state == GATEWAY_STATE.INIT ) {
			Change_State(GATEWAY_STATE.NET_BUY);
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		}
	}
	
	void Set_GameStart() {
		if(m_state == GATEWAY_STATE.INIT ) {
			Change_State(GATEWAY_STATE.NET_START);
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		}
	}
	
	public void Set_StageNow() {
		Show_StageRank();
	}
	
	void Set_Star(int _count) {
		for (int i = 0; i < m_stage_star.Length; i++) {
			if (_count > i)
				m_stage_star[i].spriteName = "result_icon_starfull";
			else
				m_stage_star[i].spriteName = "result_icon_starempty";
		}
	}

	public void Change_State(GATEWAY_STATE _state) {
        m_state = _state;
        
        switch(_state) {
            case GATEWAY_STATE.INIT:
                break;
            
            case GATEWAY_STATE.NET_START:
                BaseGame.Use_itemlist.Clear();
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_START, Event_NetWork);			
                break;
            
            case GATEWAY_STATE.NET_START_COMPLETE: 
                BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_SCENE);
                break;
            
            case GATEWAY_STATE.NET_BUY:
                Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);				
                break;
            
            case GATEWAY_STATE.NET_BUY_COMPLETE: 
                // After a purchase, the selected item's labels are redrawn, the data is saved and
                // the top menu refreshed, and then input is accepted again.
                Set_BuyItem(m_select_item, true);
                SaveLoad.instance.Save_Data();
				Util.SendMessage_UiPanel("10_menu_top","Init_Top");
                Change_State(GATEWAY_STATE.INIT);
                break;
    	}
    }
	
	void OnDragFinished() {
		Vector3 constraint = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min, m_dragablepanel.bounds.max);
		// A negative y offset is the "Down" case; new rows are created only once current_item_cnt
		// has caught up with update_item_cnt.
		if (constraint.y > 0) {	//min
			//Up
		} else if (constraint.y < 0) { 
			//Down
			if(current_item_cnt == update_item_cnt)
				Create_StageFriitem();
		}
	}
	
	//Friends Data
	List<RankFriendInfo> Get_StageFriendInfo(int _stage) {
		//stage_num 
		return Data_NetWork.Instance.MainFriendsinfo.FindAll(_info => _info.cgn == _stage);
	}
	
	//Create_Itembox
	bool Check_Friitem() {
		// Sets the batch end to at most ten past the rows already built; with 23 friends the calls
		// give 10, 20 and then 23, and the fourth call returns false.
		if(m_stagefri.Count > current_item_cnt + updatemax_item_cnt) {
			update_item_cnt = current_item_cnt + updatemax_item_cnt;
		} else {
			update_item_cnt = m_stagefri.Count;
		}
		
		if(m_stagefri.Count > current_item_cnt) {
			return true;
		} else {
			return false;
		}
	}

	void Create_StageFriitem() {
		//stage
		if(!Check_Friitem()) {
			return;
		}
		
		// Rows are placed at i times the cell height and then laid out by Reposition;
		// current_item_cnt follows m_itemlist.Count after each row.
		for(int i=current_item_cnt; i<update_item_cnt; i++) {
			GameObject item_temp = (GameObject)Instantiate(m_item_obj);
			item_temp.transform.parent = m_grid.transform;
			item_temp.transform.localPosition = new Vector3(0, (i*m_grid.cellHeight), -0.1f);
			item_temp.transform.localScale = Vector3.one;
			item_temp.transform.name = string.Format("item_person_{0}",m_itemlist.Count);
			item_person items = item_temp.GetComponent<item_person>();
			items.Set_RankItem(m_stagefri[i]);
			m_itemlist.Add(item_temp);
		
			current_item_cnt = m_itemlist.Count;
		}
		m_grid.Reposition();
	}
	
	void Event_NetWork(NetState _state, NetProcess _process) {
			
		// Event_Minus runs for every reply before the state changes.
		Network_Mgmt.Instance.Event_Minus();
		
		switch(_state) {
			case NetState.PLAY_START: {
				if(_process == NetProcess.Success) {	
					Change_State(GATEWAY_STATE.NET_START_COMPLETE);
				} else {
					Change_State(GATEWAY_STATE.INIT);
				}
				} break;
			case NetState.SHOP_BUY: {
				if(_process == NetProcess.Success) {	
					Change_State(GATEWAY_STATE.NET_BUY_COMPLETE);
				} else {
					Change_State(GATEWAY_STATE.INIT);
				}
				} break;
		}
	}
}
