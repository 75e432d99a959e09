/*
 * Shows the mail list and handles sending and receiving a mail through a state machine driven by
 * Change_State. Server requests go through Network_Mgmt, and Event_NetWork maps each reply to the
 * next state. The send path first asks for confirmation through menu_popup, whose callback
 * Popup_EndEvent either continues or aborts. m_item holds the mail row being acted on and must be
 * set by Send_Message or Get_Message before the server states run.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_message : MonoBehaviour {
	MESSAGE_STATE m_state;	
	public UILabel m_message_text;
	public UILabel m_message_count;
	public GameObject m_message_item;
	public UIGrid m_grid;
	
	item_message m_item;
	
	/// <summary>
	/// Rows created by Set_MenuMessage; they are cleared through Util_Game.Init_itemList on init
	/// and on hide.
	/// </summary>
	List<GameObject> m_itemlist = new List<GameObject>();
	
	/// <summary>
	///	싱글톤 인스턴스.
	/// </summary>
	static menu_message _instance;
	/// <summary>
	/// Finds the scene object on first use and caches it; Hide_Message clears the cache so the next
	/// access searches again.
	/// </summary>
	public static menu_message Instance {
		get {			
			if (_instance == null) {									
				_instance = FindObjectOfType(typeof(menu_message)) as menu_message;
			}	
			return _instance;
		}
	}		
	
	public void Init_Message() {
		Util_Game.Init_itemList(m_itemlist);
		Change_State(MESSAGE_STATE.SERVER_LOAD);
	}	
	
	public void Show_Message() {				
		Util.Move_Panel(this.gameObject, true);	
	}
	
	void Hide_Message() {		
		Util_Game.Init_itemList(m_itemlist);
		Util.Move_Panel(this.gameObject, false);		
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString ()){
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
		_instance = null;
	}
	
	public MESSAGE_STATE Get_State() {
		return m_state;
	}		
	
	public void Send_Message(item_message _item) {		
		m_item = _item;
		Change_State(MESSAGE_STATE.POPUP_SEND);
	}
	
	public void Get_Message(item_message _item) {
		m_item = _item;
		Change_State(MESSAGE_STATE.SERVER_GET);		
	}
	
	public void Set_MenuMessage()
	{
		// The loaded mail count also overwrites the login mail counter.
		int len = Data_NetWork.Instance.MailDatas.Count;
		Data_NetWork.Instance.logindata.MAILCNT = len;
		m_message_count.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_029", 0), len);
		// This label is visible only when there is no mail.
		if (len == 0) {
			m_message_text.alpha = 1;
		} else {
			m_message_text.alpha = 0;
		}
		
        for (int j = 0; j < len; j++)
        {					
			GameObject item = (GameObject)Instantiate(m_message_item);
			item.transform.parent = m_grid.transform;
			// Rows start 52 units apart, e.g. row 3 at y 156 named message_item_3, before
			// m_grid.Reposition lays them out.
			item.transform.localPosition = new Vector3(0, j * 52, -0.1f);
			item.transform.localScale = Vector3.one;
			item.transform.name = string.Format("message_item_{0}", j);			
			
			item_message mail = item.GetComponent<item_message>();
			
			mail.Set_MessageItem(Data_NetWork.Instance.MailDatas[j]);
			
			m_itemlist.Add(item);				
		}
		m_grid.Reposition();
	}
	
	/// <summary>
	/// Sets the state, then runs its action. The VIEW states call Change_State(INIT) again, so the
	/// stored state ends at the last state reached.
	/// </summary>
	public void Change_State(MESSAGE_STATE _state) {
		m_state = _state;
		switch (_state) {
		case MESSAGE_STATE.INIT:				
			break;			
		case MESSAGE_STATE.SERVER_LOAD:						
			Network_Mgmt.Instance.Request_Process(NetState.MAIL_LIST, Event_NetWork);			
			break;
		case MESSAGE_STATE.POPUP_SEND:			
			// Subscribed here and removed in Popup_EndEvent, so each confirmation triggers one
			// callback.
			menu_popup.instance.successEvent += new menu_popup.EndEvent(Popup_EndEvent);
			Util_Game.Set_KaKaoPopupText(m_item.m_nickname.text, false);
			menu_popup.instance.Set_PopupText(Message_State.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
			break;
		case MESSAGE_STATE.SERVER_SEND:
			Network_Mgmt.Instance.param[0] = m_item.m_data.FID;
			Data_NetWork.Instance.selectedUserId = m_item.m_data.FID;
			Network_Mgmt.Instance.Request_Process(NetState.MAIL_PUNCH, Event_NetWork);
			break;
		case MESSAGE_STATE.SERVER_SEND_CHECK:
			// SUC 0 leads to the sent view; any other value disables the send button and shows a
			// message built from punchdata.DT.
			if (Data_NetWork.Instance.punchdata.SUC == 0) {
				Change_State(MESSAGE_STATE.VIEW_SEND);
			} else {
				m_item.Set_SendBtn(false);
				menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, string.Format(Text_Game.Get_text(TestType.Common, "TEXT_031", 0), Util.Convert_TimeText(Data_NetWork.Instance.punchdata.DT)));
				Change_State(MESSAGE_STATE.INIT);
			}
			break;
		case MESSAGE_STATE.SERVER_GET:
			Network_Mgmt.Instance.param[0] = m_item.m_data.KEY.ToString();
			// Friend-request mails and item mails use different receive requests, and their
			// replies lead to VIEW_GET and VIEW_Fri_GET.
			if(m_item.m_data.ISFRIREQMAIL){
				Network_Mgmt.Instance.Request_Process(NetState.MAIL_RECV, Event_NetWork);
			}else{
				Network_Mgmt.Instance.Request_Process(NetState.MAIL_RECV_ITEM, Event_NetWork);
			}
			break;
		case MESSAGE_STATE.VIEW_GET:
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			m_item.Set_GetBtn(false);
			// The counter never drops below 0, and the bottom menu is refreshed when it reaches 0.
			Data_NetWork.Instance.logindata.MAILCNT -= 1;
			if (Data_NetWork.Instance.logindata.MAILCNT <= 0) {
				Data_NetWork.Instance.logindata.MAILCNT = 0;
				Util.SendMessage_UiPanel("11_menu_bottom", "Init_Bottom");
			}
			Change_State(MESSAGE_STATE.INIT);
			break;
		case MESSAGE_STATE.VIEW_Fri_GET:
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			m_item.Set_GetBtn(false);
			Data_NetWork.Instance.logindata.MAILCNT -= 1;
			if (Data_NetWork.Instance.logindata.MAILCNT <= 0) {
				Data_NetWork.Instance.logindata.MAILCNT = 0;
				Util.SendMessage_UiPanel("11_menu_bottom", "Init_Bottom");
			}
			Change_State(MESSAGE_STATE.INIT);
			break;
		case MESSAGE_STATE.VIEW_SEND:
			m_item.Set_SendBtn(false);
			menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, 
				string.Format(Text_Game.Get_text(TestType.Common, "TEXT_032", 0)));
			Change_State(MESSAGE_STATE.INIT);			
			break;
		case MESSAGE_STATE.VIEW_LIST:						
			Set_MenuMessage();
			Show_Message();
			Change_State(MESSAGE_STATE.INIT);
			break;
		}
	}
		
	void Event_NetWork(NetState _state, NetProcess _process) {
		// Called first for every reply, whatever its result.
		Network_Mgmt.Instance.Event_Minus();
		switch (_state) {
		case NetState.MAIL_LIST:
			if (_process == NetProcess.Success) {
				Change_State(MESSAGE_STATE.VIEW_LIST);
			}
			break;
		case NetState.MAIL_PUNCH:
			// MAIL_PUNCH moves to the check without testing for success.
			Change_State(MESSAGE_STATE.SERVER_SEND_CHECK);
			break;
		case NetState.MAIL_RECV:
			if (_process == NetProcess.Success) {
				Change_State(MESSAGE_STATE.VIEW_GET); 
			}
			break;
		case NetState.MAIL_RECV_ITEM:
			if(_process == NetProcess.Success){
				Change_State(MESSAGE_STATE.VIEW_Fri_GET);
			}
			break;
		}
	}
	
	void Popup_EndEvent(Message_State _state, bool _success) {
		menu_popup.instance.successEvent -= new menu_popup.EndEvent(Popup_EndEvent);
		
		// Only a pending send reacts: a confirm goes to SERVER_SEND, a cancel goes back to INIT.
		switch(Get_State()) {
		case MESSAGE_STATE.POPUP_SEND:
			if (_success) {
				Change_State(MESSAGE_STATE.SERVER_SEND);
			} else {
				Change_State(MESSAGE_STATE.INIT);
			}
			break;
		default:
			break;
		}
	}
	
}
