/*
 * Runs a friend-invite panel. Init_Invate requests the invite list; on success, SET_DATA rebuilds
 * one grid row per friend and fills the reward milestone labels and gauge, then VIEW shows the
 * panel. Choosing a row calls Send_Message, which stores the row in m_item and opens a confirm
 * popup. Confirming sends the invite for that friend, and on success COMPLETE_SERVER disables the
 * row's button, marks the friend as pushed, refreshes the gauge and shows a reward or plain
 * message. Each of these paths ends in INIT, which asks the bottom panel to reinitialise.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_invate : MonoBehaviour {
	private INVATE_STATE m_state;
	public GameObject m_item_obj;
	
	public UILabel m_invate_cnt;
	public UISlider m_invate_slider;
	public UISprite[] m_complite_img;
	public UILabel[] m_gauge_label;
	public UILabel[] m_item_label;
	
	public UIGrid m_grid;
	public UIDraggablePanel m_dragablepanel;
	
	private List<GameObject> m_itemlist = new List<GameObject>();
	private item_invate m_item;
	private int updatemax_item_cnt = 10;
	private int update_item_cnt = 0;
	private int current_item_cnt = 0;
	
	/// <summary>
	/// Cached lookup; Hide_Invate clears it so the next access searches the scene again.
	/// </summary>
	private static menu_invate _instance;
	public static menu_invate Instance
	{
		get
		{
		    if (_instance == null)
			{
				_instance = (menu_invate)FindObjectOfType(typeof(menu_invate));
			}
	
			return _instance;
		}
	}

	public void Show_Invate()
	{	
		Util.Move_Panel(gameObject, true, true);	
	}
	private void Hide_Invate()
	{
		// Removes the handler added in Init_Invate so reopening the panel does not register it
		// twice.
		m_dragablepanel.onDragFinished -= onDragFinished;
		
		Util_Game.Init_itemList(m_itemlist);

		Util.Move_Panel(gameObject, false, true);
		
		_instance = null;

		if ( BaseGame.game_state == GAME_STATE.MENU_MAIN && Data_NetWork.Instance.gamepoint_plus > 0 )
		{
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);	
		}		
		
		if ( Application.loadedLevelName == Scene_Type.Menu_Main.ToString() )
		{
			BaseGame.uicontrol.Set_UiActive(name, false);
		}
	}
	
	void onDragFinished()
	{
		// The sign of the constraint offset shows which edge the drag went past; only a negative y
		// can lead to a rebuild.
		Vector3 pos = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min,m_dragablepanel.bounds.max);

		if ( pos.y > 0 )
		{
		}
		else if ( pos.y < 0 )
		{
			// Both counters start at zero in Init_Invate, and current_item_cnt then follows the
			// row count.
			if ( current_item_cnt == update_item_cnt )
			{
				Create_Friitem();
			}
		}
	}
	
	public INVATE_STATE Get_State()
	{
		return m_state;
	}
	
	public void Send_Message(item_invate _item)
	{
		m_item = _item;
		
		Change_State(INVATE_STATE.POPUP_INVATE);
	}
	
	
	public void Init_Invate()
	{
		update_item_cnt = 0;
		current_item_cnt = 0;
		updatemax_item_cnt = 10;
		
		m_dragablepanel.onDragFinished += onDragFinished;
		m_dragablepanel.repositionClipping = true;
		
		Network_Mgmt.Instance.Request_Process(NetState.InviteFriends, Event_NetWork);
	}
	
	public void Change_State(INVATE_STATE _state)
	{
		m_state = _state;
		switch (_state)
		{
			case INVATE_STATE.INIT:
				Util.SendMessage_UiPanel("11_menu_bottom", "Init_Bottom");
				break;
			case INVATE_STATE.SET_DATA:
				Util_Game.Init_itemList(m_itemlist);
				
				Set_MenuInvate();
				Create_Friitem();
			
				Change_State(INVATE_STATE.VIEW);
				break;
			case INVATE_STATE.POPUP_INVATE:
				// Subscribed here and removed in Popup_EndEvent, so each confirm popup produces
				// one response.
				menu_popup.instance.successEvent += Popup_EndEvent;
				Util_Game.Set_KaKaoPopupText(m_item.m_data.NickName, true);
				menu_popup.instance.Set_PopupText( Message_State.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
			break;
			case INVATE_STATE.SERVER_SEND:
				Data_NetWork.Instance.selectedUserId = m_item.m_data.ID;
				Network_Mgmt.Instance.Request_Process(NetState.FR_INV, Event_NetWork);
			break;
			case INVATE_STATE.COMPLETE_SERVER:
				m_item.Set_SendBtn(false);
				// Lowers the pending invite count by one and flags the matching friend record,
				// found by reference, as pushed.
				Data_NetWork.Instance.InviteFriendsNum--;
				RankFriendInfo RFI =Data_NetWork.Instance.InviteFriends.Find(( RankFriendInfo RF) => RF == m_item.m_data);
				RFI.Push = true;
				Set_MenuInvate();
			
				Util.SendMessage_UiPanel("10_menu_top", "Show_Top");
			
				// An index of -1 or less means no reward; otherwise the index picks the reward
				// description from INV_ITINFO.
				if ( Data_NetWork.Instance.frinvdata.INVRIDX > -1 )
				{
					int idx = Data_NetWork.Instance.frinvdata.INVRIDX;
					int[] items = Util.Get_Split(Data_NetWork.Instance.logindata.INV_ITINFO);
			
					string text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_021"), Util_Game.Get_InvateItemSub(items, idx));
					menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, text);
				}
				else
				{
					string text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_022"));
					menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, text);				
				}
			
				Change_State(INVATE_STATE.INIT);
			break;
			
			case INVATE_STATE.VIEW:
				Show_Invate();			
				Change_State(INVATE_STATE.INIT);
				break;
		}
	}

	void Event_NetWork(NetState _state, NetProcess _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		
		switch ( _state )
		{
			case NetState.FR_INV:
				if ( _process == NetProcess.Success )
				{
					Change_State(INVATE_STATE.COMPLETE_SERVER);		
				}
			break;
			
			case NetState.InviteFriends:
				if ( _process == NetProcess.Success )
				{
					Change_State(INVATE_STATE.SET_DATA);					
				}
			break;

		}
	}
	
	private void Popup_EndEvent(Message_State _state, bool _success)
	{
		// Unsubscribes first so later popups are not routed here.
		menu_popup.instance.successEvent -= Popup_EndEvent;
		switch ( m_state )
		{
			case INVATE_STATE.POPUP_INVATE:
			if ( _success == true )
			{
				Change_State(INVATE_STATE.SERVER_SEND);
			}
			else
			{
				Change_State(INVATE_STATE.INIT);
			}
			break;
		}
	}

	
	
	public void Set_MenuInvate()
	{			
		// Milestone invite counts and their reward data, parsed from login strings; at least four
		// counts are needed because indexes 0 to 3 are read below.
		int[] need_cnt = Util.Get_Split(Data_NetWork.Instance.logindata.INV_INFO);
		int[] items	   = Util.Get_Split(Data_NetWork.Instance.logindata.INV_ITINFO);
		
		for ( int i=0; i<need_cnt.Length; i++ )
		{			
			m_gauge_label[i].text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_023"), need_cnt[i]);
			m_item_label[i].text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_024"), need_cnt[i], Util_Game.Get_InvateItemSub(items, i));
		}
		
		// The last milestone serves as the gauge maximum.
		int max_cnt = need_cnt[need_cnt.Length-1];
		int current_cnt = Data_NetWork.Instance.invate_cnt;
		
		m_invate_cnt.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_025"), current_cnt);
		
		if ( current_cnt >= max_cnt )
		{
			m_invate_slider.sliderValue = 1f;
		}
		else
		{
			// Above the second milestone the fill is current over max; at or below it, the divisor
			// is max minus the second milestone. With milestones 1, 3, 5, 10, six invites give 0.6
			// and two give 2/7, about 0.29.
			if ( current_cnt > need_cnt[1] )
			{
				m_invate_slider.sliderValue =  (float)current_cnt / (float)max_cnt;
			}
			else
			{
				m_invate_slider.sliderValue =  (float)current_cnt / (float)(max_cnt - need_cnt[1]);			
			}
		}

		Set_InvateItem(0, current_cnt, need_cnt[0]);
		Set_InvateItem(1, current_cnt, need_cnt[1]);
		Set_InvateItem(2, current_cnt, need_cnt[2]);
		Set_InvateItem(3, current_cnt, need_cnt[3]);

	}	
	
	void Create_Friitem()
	{
		while ( m_grid.transform.childCount > 0 )
		{
			GameObject destroyobj = m_grid.transform.GetChild(0).gameObject;
			// Unparenting lowers childCount at once; Destroy takes effect at frame end, so without
			// it this loop would never finish.
			destroyobj.transform.parent = null;
			
			Object.Destroy(destroyobj);
		}
		
		
		for ( int i=0; i<Data_NetWork.Instance.InviteFriends.Count; i++ )
		{
			GameObject obj = (GameObject)Object.Instantiate(m_item_obj);
			obj.transform.parent = m_grid.transform;
			// Rows are stacked by cellHeight, then Reposition lays them out.
			obj.transform.localPosition = new Vector3(0, i*m_grid.cellHeight, -0.1f);
			obj.transform.localScale = Vector3.one;				
			// The name uses the list count before Add, so numbering continues from rows already in
			// m_itemlist.
			obj.transform.name = string.Format("invate_item_{0}", m_itemlist.Count);
			
			item_invate iteminvate = obj.GetComponent<item_invate>();
			
			iteminvate.Set_MessageItem(Data_NetWork.Instance.InviteFriends[i]);
			
			m_itemlist.Add(obj);
			
			current_item_cnt = m_itemlist.Count;
		}
		
		m_grid.Reposition();

	}
	
	private void Set_InvateItem(int _index, int _current, int _invatecnt)
	{
		// A milestone counts as finished once the current invites reach its count.
		if ( _current >= _invatecnt )
		{
			m_complite_img[_index].spriteName = "reward_font_finished";
			m_complite_img[_index].color = Util.Get_Color(123f, 255f, 44f);
		}
		else
		{
			m_complite_img[_index].spriteName = "reward_font_ing";
			m_complite_img[_index].color = Util.Get_Color(82f, 237f, 244f);
		}
		
		// Resizes the sprite to match the newly set image.
		m_complite_img[_index].MakePixelPerfect();		
	}
}
