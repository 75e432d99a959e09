/*
 * Shows last week's ranking among friends and that week's reward items, driven by a state machine.
 * Init_lastrank resets paging, hooks the drag handler and enters SERVER_LASTRANK. Replies in
 * Event_NetWork then move it through SERVER_FIRINFO to CREATE_ITEM, or to EXIT when the weekly
 * reply has no rows. CREATE_ITEM builds Data_NetWork.Instance.lastrankinfo and the first page of
 * rows. VIEW_ITEM fills the reward slots, shows the panel and stores the current week. Later rows
 * are added ten at a time when a drag ends past the list, tracked by current_item_cnt and
 * update_item_cnt.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_lastrank : MonoBehaviour {

	private LASTRANK_STATE m_state;

	public GameObject m_item_obj;
	public UIGrid m_grid;
	public UIDraggablePanel m_dragablepanel;
	public UISprite[] m_itemsprite;
	public UILabel[] m_itemlabel;
	List<GameObject> m_itemlist = new List<GameObject>();
	item_invate m_item;
	/// <summary>
	/// update_item_cnt is the exclusive end of the page being built and current_item_cnt the rows
	/// already made; they are equal once a page is complete, which onDragFinished checks before
	/// asking for more.
	/// </summary>
	int update_item_cnt;
	int current_item_cnt;
	int updatemax_item_cnt = 10;
	
	void OnDestroy () {
	}
	
	void Exit_Lastrank () {
		Change_State(LASTRANK_STATE.EXIT);
	}
	
	public void Show_lastrank () {
		Util.Move_Panel(gameObject, true, true);
	}
	
	void Hide_lastrank () {
		// Removes the handler added in Init_lastrank; without this each reopening would add
		// another subscription and run the handler once per subscription.
		m_dragablepanel.onDragFinished -= onDragFinished;
		Util_Game.Init_itemList(m_itemlist);
		Util.Move_Panel(gameObject, false, true);
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString()) {
			BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
		} 
	}
	
	void onDragFinished () {
		Vector3 vec;
		vec = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min, m_dragablepanel.bounds.max);
		
		// Only a negative vertical constrain offset loads the next page; a positive one does
		// nothing.
		if(vec.y > 0) {
		} else if(vec.y < 0) {
			if(current_item_cnt == update_item_cnt) {
				Create_Friitem();
			}
		}
	}
	
	public LASTRANK_STATE Get_State () {
		return m_state;
	}
	
	/// <summary>
	/// 초기화 셋팅
	/// </summary>
	public void Init_lastrank () {
		update_item_cnt = 0;
		current_item_cnt = 0;
		updatemax_item_cnt = 10;
		m_dragablepanel.onDragFinished += onDragFinished;
		m_dragablepanel.transform.localPosition = new Vector3(13.5f, -30.5f, -0.5f);
		m_dragablepanel.repositionClipping = true;
		Util_Game.Init_itemList(m_itemlist);
		
		Change_State(LASTRANK_STATE.SERVER_LASTRANK);
	}
	
	void Set_lastrankItem () {
		int IDX = 0;
		int ITID = 0;
		int ITCNT = 0;
		for (var i = 0; i< Data_NetWork.Instance.weekrwdata.RW.Count; i++) {
			IDX = Data_NetWork.Instance.weekrwdata.RW[i].IDX;
			ITID = Data_NetWork.Instance.weekrwdata.RW[i].ITID;
			ITCNT = Data_NetWork.Instance.weekrwdata.RW[i].ITCNT;
			
			// IDX from the reply indexes the sprite and label arrays, so it must lie within their
			// lengths; the label reads as item name, count and unit.
			m_itemsprite[IDX].spriteName = Util_Game.Get_ItemSpriteName(ITID);
			m_itemlabel[IDX].text = string.Format("{0} {1}{2}",Util_Game.Get_ItemName(ITID),ITCNT,Text_Game.Get_Unit(ITID));
		}
	}
	
	/// <summary>
	/// 상태 셋팅
	/// </summary>
	/// <param name='_state'>
	/// _state.
	/// </param>
	public void Change_State (LASTRANK_STATE _state) {
		m_state = _state;
		switch(_state) {
		case LASTRANK_STATE.INIT:
			break;
			
		case LASTRANK_STATE.SERVER_LASTRANK:			
			Destroy_FriData();
			Network_Mgmt.Instance.Request_Process(NetState.RANK_WEEKRW, Event_NetWork);
			break;
			
		case LASTRANK_STATE.SERVER_FIRINFO:
			Network_Mgmt.Instance.Request_Process(NetState.InviteFriends, Event_NetWork);
			break;
			
		case LASTRANK_STATE.CREATE_ITEM:
			Create_FrData();
			Create_Friitem();
			// Clears the flag that menu_main's SERVER_RANK also reads, so the main menu may reuse
			// its rows instead of asking the server again.
			BaseGame.isRankingUpdate = false;
			Change_State(LASTRANK_STATE.VIEW_ITEM);	
			break;
			
		case LASTRANK_STATE.VIEW_ITEM:
			Set_lastrankItem();
			Show_lastrank();
			// Storing the login week here and in EXIT makes menu_main's CHECK_LASTRANK comparison
			// match afterwards, so this panel is not opened again for the same week value.
			SaveLoad.instance.Get_Data().lastweekData = Data_NetWork.Instance.logindata.WK;
			SaveLoad.instance.Save_Data();
			if(Data_NetWork.Instance.weekrwdata.SHOPDATA.ITID > 0) {
				string str = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_004", 0), Util_Game.Get_ItemName(Data_NetWork.Instance.weekrwdata.SHOPDATA.ITID), Data_NetWork.Instance.weekrwdata.SHOPDATA.ITCNT, Text_Game.Get_Unit(Data_NetWork.Instance.weekrwdata.SHOPDATA.ITID));
				menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, str);
			}
			Change_State(LASTRANK_STATE.INIT);
			break;
			
		case LASTRANK_STATE.EXIT:
			SaveLoad.instance.Get_Data().lastweekData = Data_NetWork.Instance.logindata.WK;
			SaveLoad.instance.Save_Data();
			Hide_lastrank();
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
			break;
		}
	}
	
	void Event_NetWork(NetState _state, NetProcess _process) {
		Network_Mgmt.Instance.Event_Minus();
		switch(_state) {
		case NetState.RANK_WEEKRW:
			if(_process == NetProcess.Success) {
				// Only the weekly rows in F decide the next step: none means nothing to show, so
				// the panel exits; a failed weekly request changes no state.
				var cnt = Data_NetWork.Instance.weekrwdata.F.Count;
				if(cnt > 0) {
					Change_State(LASTRANK_STATE.SERVER_FIRINFO);
				} else {
					Change_State(LASTRANK_STATE.EXIT);
				}
				
			}
			break;
			
		case NetState.InviteFriends:
			if(_process == NetProcess.Success) {
				Change_State(LASTRANK_STATE.CREATE_ITEM);
			} else {
				Change_State(LASTRANK_STATE.EXIT);
			}
			break;
		}
	}
	
	void Destroy_FriData () {
		Data_NetWork.Instance.lastrankinfo.Clear();
	}
	
	int Create_FrData () {
		Destroy_FriData();
		Create_MyData();
		// Each friend with a row last week is added too, with the name and looks of the friend
		// ranking.
		foreach(RankFriendInfo friend in Data_NetWork.Instance.MainFriendsinfo) {
			WF_DATA wfData = Get_RankInfo(friend.ID);
			// Friends without a weekly row are skipped, and so is the user's own id, so the user's
			// row from Create_MyData appears once.
			if(wfData != null && friend.ID != Util_Setting.Get_UserId()) {
				RankFriendInfo rank = new RankFriendInfo();
				rank.Rank = wfData.RK;
				rank.Score = wfData.CPT;
				rank.cgn = wfData.CGN;
				rank.Chid = friend.Chid;
				rank.CLV = friend.CLV;
				rank.pid = friend.pid;
				rank.ID = friend.ID;
				rank.NickName = friend.NickName.Trim(new char[] {'\"'});
				rank.SmallImgurl = friend.SmallImgurl;
				Data_NetWork.Instance.lastrankinfo.Add(rank);
			}
		}
		
		Data_NetWork.Instance.lastrankinfo.Sort(SortList);
		
		return Data_NetWork.Instance.lastrankinfo.Count;
	}
	
	/// <summary>
	/// Orders by ascending Rank, so rank 1 comes before rank 3; equal ranks compare as 0.
	/// </summary>
	int SortList(RankFriendInfo p1 , RankFriendInfo p2) { 
        if(p1.Rank < p2.Rank) 
            return -1; 
        else if (p1.Rank > p2.Rank) 
            return 1; 
            return 0; 
    }
	
	/// <summary>
	/// Adds the user's own row; with no weekly row of their own it gets BaseGame.Basic_Rank and a
	/// zero score.
	/// </summary>
	void Create_MyData () {
		RankFriendInfo rank = new RankFriendInfo();
		WF_DATA wfData = Get_RankInfo(Util_Setting.Get_UserId());
		if(wfData != null) {
			rank.Rank = wfData.RK;
			rank.Score = wfData.CPT;
			rank.cgn = wfData.CGN; 
		} else {
			rank.Rank = BaseGame.Basic_Rank;
			rank.Score = 0;
			rank.cgn = 0;
		}
		
		int sel = SaveLoad.instance.Get_Data().selectchr;
		
		// The selected character and pet indices become item ids by adding 600 and 700, the
		// offsets menu_main also uses; character 2 becomes 602.
		rank.Chid = sel + 600;
		rank.CLV = Util_Game.Get_Chrlevel(sel);
		rank.pid = SaveLoad.instance.Get_Data().selectpet + 700;
		rank.ID = Util_Setting.Get_UserId();
		rank.NickName = Globle.User_Info.nickname;
		rank.SmallImgurl = SaveLoad.instance.Get_UserInfo().picurl;
		rank.Push = false;
		
		Data_NetWork.Instance.lastrankinfo.Add(rank);
	}
	
	/// <summary>
	/// Sets the page end to ten past current_item_cnt, capped by the list size, and reports whether
	/// rows remain. With 23 rows, pages end at 10, 20 and 23, and the next call returns false.
	/// </summary>
	bool Check_Friitem () {
		if(Data_NetWork.Instance.lastrankinfo.Count > current_item_cnt + updatemax_item_cnt) {
			update_item_cnt = current_item_cnt + updatemax_item_cnt;
		} else {
			update_item_cnt = Data_NetWork.Instance.lastrankinfo.Count;
		}
		
		if(Data_NetWork.Instance.lastrankinfo.Count > current_item_cnt) {
			return true;
		} else {
			return false;
		}
	}
	
	void Create_Friitem () {
		if(!Check_Friitem ()) {
			return;
		}
		for(int i=current_item_cnt; i<update_item_cnt; i++)
		{
			GameObject obj	= (GameObject)Instantiate(m_item_obj);
			obj.transform.parent = m_grid.transform;
			obj.transform.localPosition	= new Vector3(0, i * m_grid.cellHeight, -0.1f);
			obj.transform.localScale = Vector3.one;
			// The rank is padded to three digits in the object name: rank 7 gives
			// 007_item_lastrank_list.
			obj.transform.name = string.Format("{0:000}_item_lastrank_list", Data_NetWork.Instance.lastrankinfo[i].Rank);
			item_lastrank item = obj.GetComponent<item_lastrank>();
			item.Set_RankItem(Data_NetWork.Instance.lastrankinfo[i]);
			
			m_itemlist.Add(obj);
			current_item_cnt = m_itemlist.Count;
		}
		
		m_grid.Reposition();
	}
	
	/// <summary>
	/// 내 랭킹 정보 가져오기
	/// </summary>
	/// <param name='_id'>
	/// _id.
	/// </param>
	WF_DATA Get_RankInfo(string _id) {
		// Returns the first weekly row whose FID equals the id, or null when none matches.
		List<WF_DATA> wf_data = Data_NetWork.Instance.weekrwdata.F;
		WF_DATA f_data = wf_data.Find(delegate(WF_DATA _wfdata){return _wfdata.FID == _id;});
		if (f_data != null) {
			return f_data;
		} 

		return null;
	}
}
