/*
 * Runs the main menu through a chain of Main_State steps, most of them advanced by server replies
 * in Event_NetWork. Init_MainMenu starts with the mission request; rank data is then fetched or
 * reused, both rank grids are rebuilt, and the character, pet and game point gauge are drawn
 * before the panel is shown. The chain then opens the last-week ranking panel when the saved week
 * differs from the login week, or else the attendance or notice panels, and settles in Init. A
 * separate branch sends a punch to a ranked friend after a confirm popup, keeping the chosen row
 * in m_item. Update animates the game point gauge each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_main : MonoBehaviour {

	Main_State m_state = Main_State.Init;
	
	public UILabel m_label_sub;
	public UILabel m_img_chr_name;
	public UISprite m_img_chr;
	public UILabel m_label_chr_lv;
	public UILabel m_label_chr_hp;
	public UISprite m_img_pet_name;
	public UISprite m_img_pet;
	public UILabel m_label_pet_lv;
	
	public menu_mainchreye m_chr_eye;

	public UIDraggablePanel m_dragablepanel;
	public UIGrid m_grid;
	public UIGrid m_grid2;
	public GameObject m_item_obj;
	public UISlider m_gauge_gppoint;
	public UILabel m_gauge_gpcnt;
	public UILabel m_gauge_gpcnt2;
	public GameObject friendrank_list;
	public GameObject allrank_list;
	public UISprite allrank_btn_back;
	public UISprite frirank_btn_back;
	public UILabel Nickname;

	item_rank m_item;
	int update_item_cnt;
	int current_item_cnt;
	int all_current_item_cnt;
	int all_update_item_cnt;
	bool isview_gamepoint;
	float view_gp;
	float view_gpgap;

	List<GameObject> m_itemlist = new List<GameObject>();
	int updatemax_item_cnt = 10;
	int all_updatemax_item_cnt = 10;
	
	private static menu_main _instance;
	public GameObject function;
	
	void Start() {
		function.SetActive(NWParser.functionOpen);
	}
	
	/// <summary>
	/// Found by a scene search on first use and then cached; Hide_MainMenu clears the cache, so the
	/// next access searches again.
	/// </summary>
	public static menu_main Instance
	{
		get
		{
			if(_instance == null)
				_instance = (menu_main)FindObjectOfType(typeof(menu_main));
			return _instance;
		}
	}
	
	bool m_isSetData;
	
	void Init_GamePoint () {
		isview_gamepoint = false;
		View_GamePoint(Data_NetWork.Instance.gamepoint);
	}
	
	/// <summary>
	/// Counting runs only while gamepoint_plus is above zero; the shown value restarts at
	/// gamepoint, and gamepoint plus gamepoint_plus goes to Util_Game.Init_GamePoint.
	/// </summary>
	void Check_GamePoint () {
		if(Data_NetWork.Instance.gamepoint_plus > 0) {
			isview_gamepoint = true;
		} else {
			isview_gamepoint = false;
		}
		view_gpgap = 1;
		view_gp = Data_NetWork.Instance.gamepoint;
		View_GamePoint(view_gp);
		
		Util_Game.Init_GamePoint(Data_NetWork.Instance.gamepoint + Data_NetWork.Instance.gamepoint_plus);
	}
	
	/// <summary>
	/// Adds one to the shown value each frame while counting, and calls Check_GamePoint again once
	/// the value passes gamepoint.
	/// </summary>
	void Update_GamePoint () {
		if(isview_gamepoint) {
			view_gp += view_gpgap;
			if(view_gp > Data_NetWork.Instance.gamepoint) {
				Check_GamePoint();
			} else {
				View_GamePoint(view_gp);
			}
		}
	}
	
	void View_GamePoint (float _point) {
		// The whole part of the points divided by BaseGame.gachause_point is the count, and the
		// remainder fills the slider; if it were 100, 250 points would show count 2, a half-full
		// slider and 50/100.
		int cnt = (int)(_point / BaseGame.gachause_point); 
		m_gauge_gppoint.sliderValue = (_point % BaseGame.gachause_point) / BaseGame.gachause_point;
		m_gauge_gpcnt.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_026", 0), cnt);
		m_gauge_gpcnt2.text = (_point % BaseGame.gachause_point).ToString() +"/100";
	}
	
	/// <summary>
	/// Update
	/// </summary>
	void Update () {
		Update_GamePoint();
	}
	
	void Init_MainMenu()
	{
		if(m_isSetData == false) {
			m_isSetData = true;
		}
		Change_State(Main_State.MISSION_INFO);
		
		BaseGame.sel_pet = (PET_TYPE)SaveLoad.instance.Get_Data().selectpet;
		BaseGame.sel_chr = SaveLoad.instance.Get_Data().selectchr;
		Nickname.text = Globle.User_Info.nickname;
	}
	
	public Main_State Get_State()
	{
		return m_state;
	}
	
	public void Show_MainMenu () {
		Util.Move_Panel(gameObject, true, false);
		// The background, top and bottom panels are shown only when arriving from outside the
		// main, character and pet menus; coming from those, the bottom bar is only reinitialised.
		if(BaseGame.regame_state != GAME_STATE.MENU_MAIN && BaseGame.regame_state != GAME_STATE.MENU_CHR &&
			BaseGame.regame_state != GAME_STATE.MENU_PET) {
			Util.Move_Panel("13_menu_bg", true);
			Util.SendMessage_UiPanel("10_menu_top","Show_Top");		
			Util.SendMessage_UiPanel("11_menu_bottom","Show_Bottom");
		} else {
			Util.SendMessage_UiPanel("11_menu_bottom","Init_Bottom");
		}
		
		if(Globle.isFightHouse) {
			Util.SendMessage_UiPanel("72_menu_fight","Show_Fight_ReturnGame");
		}
	}
	
	void Hide_MainMenu()
	{
		if(m_isSetData) {
			m_isSetData = false;
		}
		Util.Move_Panel(gameObject, false, false);
		// The bottom bar is hidden only when the next state leaves these three menus.
		if(BaseGame.game_state != GAME_STATE.MENU_MAIN && BaseGame.game_state != GAME_STATE.MENU_CHR &&
			BaseGame.game_state != GAME_STATE.MENU_PET) {
			Util.Move_Panel("13_menu_bg", true);
			Util.SendMessage_UiPanel("11_menu_bottom","Hide_Bottom");
		}
		
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString()) {
			BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
		}
		
		_instance = null;
	}
	
	void Set_Pet (PET_TYPE _index) {
		// Pet item ids are the pet index plus 700, while the level lookup uses the bare index.
		m_img_pet_name.spriteName	= Util_Game.Get_ItemFontName((int)_index + 700);
		m_img_pet.spriteName 		= Util_Game.Get_ItemSpriteName((int)_index + 700);
		m_label_pet_lv.text 		= string.Format("{0}", Util_Game.Get_PetLevel((int)_index));
		m_img_pet_name.MakePixelPerfect();
	}
	
	void Set_Chr (int _index) {
		
		int lv = Util_Game.Get_Chrlevel(_index);
		m_label_sub.text 		= Text_Game.Get_ItemSub(_index  + 600);
		m_label_chr_hp.text 	= string.Format("{0}", Util_Game.Get_ChrHp(_index, lv));
		m_label_chr_lv.text 	= string.Format("{0}", lv);
		m_img_chr_name.text = Util_Game.Get_ItemName(_index + 600);
		m_img_chr.spriteName 	= string.Format("{0}", Util_Game.Get_ItemSpriteName(_index + 600));
		m_img_chr.MakePixelPerfect();
		m_chr_eye.Set_ChrEye(_index);
	}
	
	/// <summary>
	/// 메시지 출력
	/// </summary>
	/// <param name='_item'>
	/// _item.
	/// </param>
	public void Send_Message (item_rank _item) {
		m_item = _item;
		Change_State(Main_State.POPUP_MESSAGE);
	}
	
	/// <summary>
	/// 상태값 변경
	/// </summary>
	/// <param name='_state'>
	/// _state.
	/// </param>
	public void Change_State (Main_State _state) {
		m_state = _state;
		switch(_state) {
		case Main_State.Init:
			Check_GamePoint();
			break;
			
		case Main_State.MISSION_INFO:
			Network_Mgmt.Instance.Request_Process(NetState.Mission, Event_NetWork);
			break;
			
		case Main_State.SERVER_RANK:
			// Server rank data is reused only when no update is flagged and rows were built
			// before; otherwise TotalRank is requested.
			if(!BaseGame.isRankingUpdate && m_itemlist.Count > 0) {
				Change_State(Main_State.VIEW_ITEM);
			} else {
				Network_Mgmt.Instance.Request_Process(NetState.TotalRank, Event_NetWork);
			}
			break;
			
		case Main_State.SERVER_FIRINFO:
			Network_Mgmt.Instance.Request_Process(NetState.InviteFriends, Event_NetWork);
			break;
			
		// Both grids are rebuilt from the Data_NetWork lists; clearing isRankingUpdate, which
		// menu_lastrank also clears, lets later visits skip the request.
		case Main_State.CREATE_ITEM:
			m_dragablepanel.repositionClipping = true;
			Util_Game.Create_FrData();
			Create_FriendsRank();
			Create_AllFriendsRank();
			BaseGame.isRankingUpdate = false;
			Change_State(Main_State.VIEW_ITEM);	
			break;
			
		case Main_State.VIEW_ITEM:
			Init_GamePoint();
			Set_Pet(BaseGame.sel_pet);
			Set_Chr(BaseGame.sel_chr);
			Show_MainMenu();
			Change_State(Main_State.CHECK_LASTRANK);
			break;
			
		case Main_State.CHECK_LASTRANK:
			// The last-rank panel stores the login week when it shows or exits, so this branch
			// opens it once per new week value.
			if(Data_NetWork.Instance.logindata != null && SaveLoad.instance.Get_Data().lastweekData != Data_NetWork.Instance.logindata.WK) {
				Util.SendMessage_UiPanel("18_menu_ranklast","Init_lastrank");
				Change_State(Main_State.Init);
			}  else {
				Change_State(Main_State.CHECK_ATTEND);
			}
			break;
			
		case Main_State.CHECK_ATTEND:
			if(Data_NetWork.Instance.logindata != null) {
				if(Data_NetWork.Instance.logindata.ATRW) {
					if(Data_NetWork.Instance.logindata.isTutorialMenu == false) {
						Util.SendMessage_UiPanel("74_menu_toturial","Show_Tutorial_Menu");
					}
					Util.SendMessage_UiPanel("20_menu_attend","Init_Attend");
				} else if(Data_NetWork.Instance.logindata.isNotice == false) { // 공지사항
					Data_NetWork.Instance.logindata.isNotice = true;
					Network_Mgmt.Instance.Request_Process(NetState.Notice, Event_NetWork);
					UnityEngine.MonoBehaviour.print("活动公告！！！");
				}
			}
			Change_State(Main_State.Init);
			break;
			
		case Main_State.POPUP_MESSAGE:
			// Popup_EndEvent removes itself when called, so each popup gets one answer.
			menu_popup.instance.successEvent += Popup_EndEvent;
			Util_Game.Set_KaKaoPopupText(m_item.m_data.NickName,false);
			menu_popup.instance.Set_PopupText(Message_State.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
			break;
			
		case Main_State.SEND_PUNCH:
			// The chosen row's id is both the request parameter and Data_NetWork.selectedUserId.
			Network_Mgmt.Instance.param[0] = m_item.m_data.ID;
			Data_NetWork.Instance.selectedUserId = m_item.m_data.ID;
			Network_Mgmt.Instance.Request_Process(NetState.MAIL_PUNCH, Event_NetWork);
			break;
			
		case Main_State.SEND_COMPLETE:
			// SUC 0 ends the punch quietly; any other value goes on to the error message.
			if(Data_NetWork.Instance.punchdata.SUC == 0) {
				Change_State(Main_State.Init);
			} else {
				Change_State(Main_State.SEND_ERROR);
			}	
			break;
			
		case Main_State.SEND_ERROR:
				// SUC 1 shows TEXT_027 with the time from DT, and any other value shows TEXT_028;
				// without punchdata no message is shown.
				if(Data_NetWork.Instance.punchdata != null) {
					if(Data_NetWork.Instance.punchdata.SUC == 1) {
						menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE,	string.Format(Text_Game.Get_text(TestType.Common, "TEXT_027",0),Util.Convert_TimeText(Data_NetWork.Instance.punchdata.DT)));
					} else {
						menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE,	Text_Game.Get_text(TestType.Common, "TEXT_028",0));
					}
				}
			Change_State(Main_State.Init);
			break;
		}
	}

	public void Create_FriendsRank () {
		// Destroy takes effect at frame end, so each child is unparented first; otherwise
		// childCount would not drop and the loop would not end.
		while(m_grid.transform.childCount > 0) {
			GameObject obj = m_grid.transform.GetChild(0).gameObject;
			obj.transform.parent = null;
			Destroy(obj);
		}
	
		for(int i=0; i<Data_NetWork.Instance.MainFriendsinfo.Count; i++) 
		{
			GameObject obj	= (GameObject)Instantiate(m_item_obj);
			obj.transform.parent = m_grid.transform;
			obj.transform.localPosition	= new Vector3(0, i * m_grid.cellHeight, -0.1f);
			obj.transform.localScale = Vector3.one;
			// The rank is padded to three digits: rank 12 gives 012_item_rank_list.
			obj.transform.name = string.Format("{0:000}_item_rank_list", Data_NetWork.Instance.MainFriendsinfo[i].Rank);
			item_rank item = obj.GetComponent<item_rank>();
			item.Set_RankItem(Data_NetWork.Instance.MainFriendsinfo[i]);
			// Rows of both grids go into m_itemlist, whose count SERVER_RANK checks.
			m_itemlist.Add(obj);
			
			current_item_cnt = m_itemlist.Count;
		}
		m_grid.Reposition();
	}
	
	/// <summary>
	/// Old rows are unparented and destroyed first, as in Create_FriendsRank.
	/// </summary>
	public void Create_AllFriendsRank () {
		while(m_grid2.transform.childCount > 0) {
			GameObject obj = m_grid2.transform.GetChild(0).gameObject;
			obj.transform.parent = null;
			Destroy(obj);
		}
	
		for(int i=0; i<Data_NetWork.Instance.ALLFriendsinfo.Count; i++) 
		{
			GameObject obj	= (GameObject)Instantiate(m_item_obj);
			obj.transform.parent = m_grid2.transform;
			obj.transform.localPosition	= new Vector3(0, i * m_grid2.cellHeight, -0.1f);
			obj.transform.localScale = Vector3.one;
			obj.transform.name = string.Format("{0:000}_item_rank_list", Data_NetWork.Instance.ALLFriendsinfo[i].Rank);
			item_rank item = obj.GetComponent<item_rank>();
			item.Set_RankItem(Data_NetWork.Instance.ALLFriendsinfo[i]);
			m_itemlist.Add(obj);
			
			all_current_item_cnt = m_itemlist.Count;
		}
		m_grid2.Reposition();
	}
	
	/// <summary>
	/// 네트워크 이벤트
	/// </summary>
	/// <param name='_state'>
	/// _state.
	/// </param>
	/// <param name='_process'>
	/// _process.
	/// </param>
	void Event_NetWork (NetState _state, NetProcess _process) {
		Network_Mgmt.Instance.Event_Minus();
		switch(_state) {
		case NetState.TotalRank:
			if(_process == NetProcess.Success) {
				Change_State(Main_State.SERVER_FIRINFO);
			} else {
				Change_State(Main_State.VIEW_ITEM);
			}
			break;
			
		// Either reply builds items, so a failed friend request still draws the rank lists already
		// held.
		case NetState.InviteFriends:
			if(_process == NetProcess.Success) {
				Change_State(Main_State.CREATE_ITEM);
			} else {
				Change_State(Main_State.CREATE_ITEM);
			}
			break;
			
		case NetState.MAIL_PUNCH:
			if(_process == NetProcess.Success) {
				// The send button of the punched row is hidden as soon as the request succeeds.
				m_item.m_sendbtn.gameObject.SetActive(false);
				Change_State(Main_State.SEND_COMPLETE);
			} else {
				Change_State(Main_State.SEND_ERROR);
			}
			break;
			
		// Either result goes on to the rank step.
		case NetState.Mission:
			if(_process == NetProcess.Success) {
				Change_State(Main_State.SERVER_RANK);
			} else {
				Change_State(Main_State.SERVER_RANK);
			}
			break;
			
		case NetState.Notice:
			if(_process == NetProcess.Success) {
				// The notice panel opens only when isTutorialMenu is set.
				if(Data_NetWork.Instance.logindata.isTutorialMenu) {
					Util.SendMessage_UiPanel("75_menu_notice","Show_Notice");
				}
			} else {
				
			}
			break;
		}
	}
	
	/// <summary>
	/// 팝업메시지 종료
	/// </summary>
	/// <param name='_success'>
	/// true 확인, false 취소.
	/// </param>
	void Popup_EndEvent (Message_State _state, bool _success) {
		menu_popup.instance.successEvent -= Popup_EndEvent;
		// Answers that arrive in any other state are ignored.
		switch(m_state) {
		case Main_State.POPUP_MESSAGE:
			if(_success) {
				Change_State(Main_State.SEND_PUNCH);
			} else {
				Change_State(Main_State.Init);
			}
			break;
		}
	}

	private void ALLRanklist () {
		// The selected tab's background takes the lighter blue and the other the darker one, and
		// only the chosen list and its grid's parent stay active.
		allrank_btn_back.color = new Color(0f, 162f/255, 1f, 1f);
		frirank_btn_back.color = new Color(43f/255, 32f/255, 176f/255, 1f);
		friendrank_list.SetActive(false);
		allrank_list.SetActive(true);
		
		m_grid.transform.parent.gameObject.SetActive(false);
		m_grid2.transform.parent.gameObject.SetActive(true);
	}

	private void FriendRanklist () {
		allrank_btn_back.color = new Color(43f/255, 32f/255, 176f/255, 1f);
		frirank_btn_back.color = new Color(0f, 162f/255, 1f, 1f);
		friendrank_list.SetActive(true);
		allrank_list.SetActive(false);
		
		m_grid.transform.parent.gameObject.SetActive(true);
		m_grid2.transform.parent.gameObject.SetActive(false);
	}
}
