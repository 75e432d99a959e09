/*
 * Runs the offer shown when a run ends: a revive paid in coins, a free revive tied to invites, or
 * an exit to the result screen. Every step goes through Change_State, which records m_state before
 * acting and often recurses straight into the next state, so popups and network callbacks both
 * route by the current state. Each popup subscribes to menu_popup's successEvent just before it is
 * shown, and the handler unsubscribes on its first call. Reviving and exiting both hide the panel
 * and hand control back to the game controller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class menu_revival : MonoBehaviour {
	
	public UISprite m_icon_pay;
	public UILabel m_label_price;
	public UIButton m_free_btn;
	public UILabel m_free_name;
	public UILabel m_free_sub;
	public UITexture m_free_texture;
	
	/// <summary>
	/// Chosen by Set_RevivalView and read by the popup and send steps to pick the invite request or
	/// the mail request.
	/// </summary>
	FREEITEM_TYPE m_free_type = FREEITEM_TYPE.NONE;
	REVIVAL_STATE m_state;
	
	public void Show_Revival() {
		Util.SendMessage_UiPanel("10_menu_top","Init_Top");
		Util.Move_Panel("10_menu_top",true);
		Util.Move_Panel(gameObject, true, true);
	}
	
	
	private void Hide_Revival() {
		Util.Move_Panel(gameObject, false, true);
		Util.SendMessage_UiPanel("10_menu_top","Hide_Top");
		if(Application.loadedLevelName == Scene_Type.Game_Main.ToString()) {
			BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
			BaseGame.uigamecontrol.Set_UiActive("10_menu_top", false);
		}
	}


	void Init_Revival() {
		Change_State(REVIVAL_STATE.INIT_DATA);
	}

	private void Set_RevivalView() {
		//coin view 
		m_icon_pay.spriteName = Util_Game.Get_ItemSpriteName(1);
		m_label_price.text = string.Format("{0}",Util_Game.Get_ItemPrice(599));
		int free_max = 1;
		bool PNABLE = true;
		if(Data_NetWork.Instance.logindata != null) {
			int[] intSplit = Util.Get_Split(Data_NetWork.Instance.logindata.INV_INFO);
			// The last value of the split INV_INFO list is taken as the cap on invites; without
			// login data the defaults allow one invite and permit the offer.
			free_max = intSplit[intSplit.Length-1];
			PNABLE = Data_NetWork.Instance.logindata.PNABLE;
		}
		
		if(PNABLE) {
			// The invite offer needs more than ten invitable friends (eleven or more), fewer
			// invites so far than the cap, and the daily-limit flag unset.
			if(Data_NetWork.Instance.InviteFriends.Count > 10 && Data_NetWork.Instance.invate_cnt < free_max && !BaseGame.kakao_daymaxerror) {
				m_free_type = FREEITEM_TYPE.INVATE;
			} else  {
				m_free_type = FREEITEM_TYPE.NONE;
			}
			
			if(m_free_type != FREEITEM_TYPE.NONE) {
				// Range(0, 1000) yields 0 to 999, of which 500 are even, so an eligible offer is
				// withdrawn about half the time.
				int random = UnityEngine.Random.Range(0, 1000);
				if(random % 2 == 0) {
					m_free_type = FREEITEM_TYPE.NONE;
				}
			}
		} else {
			m_free_type = FREEITEM_TYPE.NONE;
		}
		if(m_free_type == FREEITEM_TYPE.NONE) {
			m_free_btn.isEnabled = false;
			Util.Ngui_ChildAlpha(m_free_btn.gameObject, false);
		}
		else{
			m_free_btn.isEnabled = true;
			Util.Ngui_ChildAlpha(m_free_btn.gameObject, true);
			
			if(m_free_type == FREEITEM_TYPE.INVATE) {
				m_free_sub.text = Text_Game.Get_text(TestType.Common, "TEXT_041");
			} else  {
				m_free_sub.text = Text_Game.Get_text(TestType.Common, "TEXT_042");
			}
			m_free_type = FREEITEM_TYPE.NONE;
			m_free_btn.isEnabled = false;
			Util.Ngui_ChildAlpha(m_free_btn.gameObject, false);
		}
	}
	
	/// <summary>
	/// m_state is assigned before the switch so that nested calls, and the shared error/free popup
	/// case, see the state being entered.
	/// </summary>
	public void Change_State(REVIVAL_STATE _state) {
    	m_state = _state;
    
    	switch(_state) {
        	case REVIVAL_STATE.INIT:		break;
        	// Builds the view and shows the panel, then settles in INIT, which does nothing and
        	// waits for a button or a callback.
        	case REVIVAL_STATE.INIT_DATA: {
				Set_RevivalView();
				Show_Revival();
				Change_State(REVIVAL_STATE.INIT);
			} break;
			
			case REVIVAL_STATE.POPUP_CONFIRM: {
				menu_popup.instance.successEvent += Popup_EndEvent;
				if(m_free_type == FREEITEM_TYPE.INVATE) {
					Util_Game.Set_KaKaoPopupText(m_free_name.text, true);
				} else {
					Util_Game.Set_KaKaoPopupText(m_free_name.text, false);
				}
				menu_popup.instance.Set_PopupText(Message_State.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
				} break;
			
			case REVIVAL_STATE.POPUP_ITEMERROR: 
			case REVIVAL_STATE.POPUP_ITEMFREE: {
				string msg = string.Empty;
				// m_state equals _state here, so this picks the error text, or for the free case
				// the invite or mail text.
				if(m_state == REVIVAL_STATE.POPUP_ITEMERROR) {
					msg = Text_Game.Get_text(TestType.Common, "TEXT_043");
				} else {
					if(m_free_type == FREEITEM_TYPE.INVATE) {
						// A negative INVRIDX selects the generic invite text instead of TEXT_044
						// filled from INV_ITINFO at that index.
						if(Data_NetWork.Instance.frinvdata.INVRIDX > -1) {
							int idx = Data_NetWork.Instance.frinvdata.INVRIDX;
							int[] iteminfo = Util.Get_Split(Data_NetWork.Instance.logindata.INV_ITINFO);
							msg = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_044"),Util_Game.Get_InvateItemSub(iteminfo,idx));
						} else {
							msg = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_045"));
						}
					} else  {
						msg = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_046"));
					}
				}
				menu_popup.instance.successEvent += Popup_EndEvent;
				menu_popup.instance.Set_PopupText(Message_State.EVENT_MESSAGE, msg);
				} break;
				
			case REVIVAL_STATE.POPUP_CHECK: {
				Change_State(REVIVAL_STATE.SERVER_SEND);
				} break;
			
			case REVIVAL_STATE.SERVER_SEND: {
				if(m_free_type == FREEITEM_TYPE.INVATE) {
					Network_Mgmt.Instance.param[0] = Data_NetWork.Instance.selectedUserId;
					Network_Mgmt.Instance.Request_Process(NetState.FR_INV, Event_NetWork);
				} else  {
					Network_Mgmt.Instance.param[0] = Data_NetWork.Instance.selectedUserId;
					Network_Mgmt.Instance.Request_Process(NetState.MAIL_PUNCH, Event_NetWork);
				}
				} break;
			
			case REVIVAL_STATE.SERVER_ERROR: {
				Change_State(REVIVAL_STATE.POPUP_ITEMERROR);
				} break;
			
			case REVIVAL_STATE.SERVER_COMPLETE: {
				Change_State(REVIVAL_STATE.POPUP_ITEMFREE);
				} break;
			
			// Hides the panel, passes 1.0 to Set_Revival, resumes play, sets the revive flag,
			// plays the effect and adds one to the revival tally.
			case REVIVAL_STATE.ACTIVE_ITEM: {
				Hide_Revival();
				BaseGame.chrscript.Set_Revival(1.0f);
				BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME);
				BaseGame.isRevival = true;
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_REVIVAL);
                Util_Game.Plus_WCount(WCOUNT_TYPE.REVIVAL,1);
				} break;
			
			case REVIVAL_STATE.INACTIVE_ITEM: {
				Hide_Revival();
				//Result
				BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_RESULT);
				} break;
			
   		}
  	}
	
	void Set_FreeItem() {
		if(m_free_type != FREEITEM_TYPE.NONE) {
			Change_State(REVIVAL_STATE.POPUP_CONFIRM);
		}
	}
		
	void Set_RevivalBtn() {
		// Coins are not deducted here; the item use is recorded instead and charged at the run's
		// end, so the check counts the revives this run has already recorded.
		if( GameParms.GetCoin() >= Util_Game.Get_ItemPrice(599) * (Util_Game.Get_GameUseItem(599) + 1) ) {
			// Recording one more use raises the next check's threshold; after two recorded
			// revives, the coins must cover three prices.
			Util_Game.Plus_GameUseItem(599, 1);
			
			//Mission
			Globle.MissionCount[25] ++;
			// Slots 42 and 44 take the total score only while they still read zero, so a later
			// revive does not overwrite them.
			if(Globle.MissionCount[42] == 0) {
				Globle.MissionCount[42] = Util_Game.Get_TotalScore();
			}
			if(Globle.MissionCount[44] == 0) {
				Globle.MissionCount[44] = Util_Game.Get_TotalScore(); 
			}
			Change_State(REVIVAL_STATE.ACTIVE_ITEM);	
		}
		else {
			menu_popup.instance.Set_Popup(Message_State.GOTO_COIN);
		}
	}
	
	void Set_Exit() {
		Change_State(REVIVAL_STATE.INACTIVE_ITEM);
	}
		
	void Event_NetWork(NetState _state, NetProcess _process) {
	
		// Event_Minus runs before the switch, so it happens for every reply, including states not
		// handled here.
		Network_Mgmt.Instance.Event_Minus();
	
		switch(_state) {
			case NetState.FR_INV: {
				if(_process == NetProcess.Success) {
					Change_State(REVIVAL_STATE.SERVER_COMPLETE);
				} else {
					Change_State(REVIVAL_STATE.SERVER_ERROR);
				}
				} break;
			case NetState.MAIL_PUNCH: {
				if(_process == NetProcess.Success) {
					Change_State(REVIVAL_STATE.SERVER_COMPLETE);
				} else {
					Change_State(REVIVAL_STATE.SERVER_ERROR);
				}
				} break;	
		}
	}
	
	/// <summary>
	/// Unsubscribes first so the handler runs once per popup; a declined popup leaves the state
	/// unchanged and does nothing more.
	/// </summary>
	void Popup_EndEvent(Message_State _state, bool _success) {
		menu_popup.instance.successEvent -= Popup_EndEvent;
		if(_success) {
			switch(m_state) {
				case REVIVAL_STATE.POPUP_CONFIRM: {
					Change_State(REVIVAL_STATE.POPUP_CHECK);
				} break;
				case REVIVAL_STATE.POPUP_ITEMERROR: 
				// The error and free popups both end in a revive, so a failed request still grants
				// one once confirmed, and cntFreeRevival counts it either way.
				case REVIVAL_STATE.POPUP_ITEMFREE: {
					BaseGame.cntFreeRevival ++;
					Change_State(REVIVAL_STATE.ACTIVE_ITEM);
				} break;
			}
		}
	}
		
	#region FB
	/// <summary>
	/// Downloads a texture with a five-second limit checked each frame; on timeout or error the
	/// image from Get_NormalImg is shown instead.
	/// </summary>
	IEnumerator load_Image(UITexture _obj, string _img_url) {
		WWW www = new WWW(_img_url);
		
		float elapsedTime = 0.0f;
		while(!www.isDone) {
			elapsedTime += Time.deltaTime;
			if(elapsedTime >= 5.0f)
				break;
			yield return null;
		}
		
		if(!www.isDone || !string.IsNullOrEmpty(www.error)) {
			_obj.mainTexture = Util_Game.Get_NormalImg();
			yield break;
		} else {
			_obj.mainTexture = www.texture;
			www.Dispose(); 
			www = null;
			yield return null; 
		}
	}
	#endregion
	 
}
