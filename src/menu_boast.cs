/*
 * Animates two adjacent friend-ranking rows trading places and can then send a boast to the other
 * player. Change_State drives every step. SET_DATA fills two item_lastrank rows, ANI_MOVE swaps
 * their positions with iTween, and POPUP_BOAST asks for confirmation through menu_popup.
 * SERVER_BOAST posts the boast, and any reply leads to EXIT. m_state is set before each switch, so
 * a step that calls Change_State leaves the later state in place.
 */
using UnityEngine;

public class menu_boast : MonoBehaviour {
	private BOAST_STATE m_state;
	public GameObject[] m_item_obj;
	
	private item_lastrank my_data;
	private item_lastrank you_data;
	
	private float[] m_item_posy = new float[2];
	
	// 원 보이게 하기
	private void Show_Boast()
	{
		Util.Move_Panel(gameObject, true, true);
	}
	
	// 원 숨기기
	private void Hide_Boast()
	{
		Util.Move_Panel(gameObject, false, true);
		BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false);
	}
	
	private void Init_Boast()
	{
		Change_State(BOAST_STATE.SET_DATA);
	}
	
	private void Exit_Boast()
	{
		Change_State(BOAST_STATE.EXIT);
	}
	
	
	private void Send_Boast()
	{
		Change_State(BOAST_STATE.POPUP_BOAST);
	}
	
	public void Change_State(BOAST_STATE _state)
	{	
		m_state = _state;
		switch(_state)
		{
			case BOAST_STATE.INIT:
				break;
			
			case BOAST_STATE.SET_DATA:
				// Row 0 starts at y -20 and row 1 at y 56; ANI_MOVE moves each row to the other's
				// y.
				m_item_posy[0] = -20f;
				m_item_posy[1] = 56f;
			
				m_item_obj[0].transform.localPosition = new Vector3( 0, m_item_posy[0], 0);
				m_item_obj[1].transform.localPosition = new Vector3( 0, m_item_posy[1], 0);
				
				my_data = m_item_obj[0].GetComponent<item_lastrank>();
				you_data = m_item_obj[1].GetComponent<item_lastrank>();
				
				// Ranks count from 1, so with myrank 3 the rows show list entries 2 and 3; myrank
				// must be at least 1 and below the list count.
				RankFriendInfo mydata = Data_NetWork.Instance.MainFriendsinfo[BaseGame.myrank-1];
				RankFriendInfo youdata = Data_NetWork.Instance.MainFriendsinfo[BaseGame.myrank];
				
				my_data.Set_RankItem(mydata);
				you_data.Set_RankItem(youdata);
				
				Change_State(BOAST_STATE.ANI_MOVE);
				break;
				
			case BOAST_STATE.ANI_MOVE:
				Show_Boast();
				// mylastrank takes the current rank as soon as the swap animation starts.
				BaseGame.mylastrank = BaseGame.myrank;
								
				iTween.MoveTo(m_item_obj[0], iTween.Hash(
												"islocal",true,
							            		"y", m_item_posy[1] ,
												"time", 0.6f,
											    "delay", 0.1f,
							                    "easetype", iTween.EaseType.easeInOutExpo));
				
				iTween.MoveTo(m_item_obj[1], iTween.Hash(
												"islocal",true,
							            		"y", m_item_posy[0] ,
												"time", 0.6f,
											    "delay", 0.1f,
							                    "easetype", iTween.EaseType.easeInOutExpo));
				break;
			
			case BOAST_STATE.POPUP_BOAST:
				// Popup_EndEvent removes itself on the first popup result, so each POPUP_BOAST
				// handles exactly one answer.
				menu_popup.instance.successEvent += Popup_EndEvent;
				Data_NetWork.Instance.sendmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_018"), SaveLoad.instance.Get_UserInfo().username);
				Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_019"), you_data.m_data.NickName);
				
				menu_popup.instance.Set_PopupText(Message_State.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
				break;
			
			case BOAST_STATE.END_MOVE:
				break;
			
			case BOAST_STATE.SERVER_BOAST:
				// The target is the second row's entry, the one set from MainFriendsinfo[myrank].
				Data_NetWork.Instance.selectedUserId = you_data.m_data.ID;
				Network_Mgmt.Instance.Request_Process( NetState.PLAY_BOAST, Event_NetWork );
				break;
			
			case BOAST_STATE.SERVER_ERROR:
			// Success and failure both end in EXIT, which hides the panel.
			case BOAST_STATE.SERVER_COMPLETE:
				Change_State(BOAST_STATE.EXIT);
				break;
			
			case BOAST_STATE.EXIT:
				Hide_Boast();
				break;
		}
	}

	private void Popup_EndEvent(Message_State _state, bool _success)
	{
		menu_popup.instance.successEvent -= Popup_EndEvent;
		// A popup result is acted on only while still in POPUP_BOAST: confirming sends the boast
		// and declining exits.
		switch (m_state)
		{
			case BOAST_STATE.POPUP_BOAST:
				if (_success)
					Change_State(BOAST_STATE.SERVER_BOAST);
				else
					Change_State(BOAST_STATE.EXIT);
				break;
		}
	}

	private void Event_NetWork( NetState _state, NetProcess _process )
	{
		// Event_Minus runs for every reply before the state changes.
		Network_Mgmt.Instance.Event_Minus();
		
		switch (_state)
		{
			case NetState.PLAY_BOAST:
				if (_process == NetProcess.Success)
				{
					Change_State( BOAST_STATE.SERVER_COMPLETE );
				}
				else
				{
					Change_State( BOAST_STATE.SERVER_ERROR );
				}
				break;
		}
	}
}
