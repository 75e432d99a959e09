/*
 * Fills one row of the infinity-mode ranking and drives the button it shows. The player's own row
 * gets the award button, which requests the reward and, on success, disables itself and shows what
 * was won. Other rows get the invite button, run as a small state machine: Change_State opens a
 * confirm popup, Popup_EndEvent moves on to a server send or back to INIT, and Event_NetWork moves
 * a successful send to COMPLETE_SERVER, which disables the button.
 */
using System;
using UnityEngine;

public class item_infinity : MonoBehaviour
{
	public UISprite			m_backimg;
	public UITexture		m_uitexture;
	public UILabel			m_nickname;	
	public UILabel			m_ranktext;
	public UILabel			m_leveltext;
	public UILabel			m_scorevalue;
	public UISprite			m_chrimg;
	public UISprite			m_petimg;	
	public UIButton			m_sendbtn;
	public UIButton			m_awardbtn;
	public RankFriendInfo	m_data;

	private INVATE_STATE	m_state;
	private bool			m_btnActive = true;
	
	private void Start()
	{
	}
	
	private void Update()
	{

	}
	
	public void Set_Infinity_Item(RankFriendInfo data)
	{
		m_data = data;

		// Ranks above 999 are shortened: 1000 shows "1K+", while 999 shows "999".
		if( data.Rank > 999)
		{
			m_ranktext.text = "1K+";
		}else{
			m_ranktext.text = string.Format("{0}", data.Rank);
		}
		
		// The custom "#" format prints nothing for zero, so only positive scores use it. 1234567
		// becomes "1,234,567" under a culture with comma grouping, while 0 or a negative score is
		// printed plain.
		if (data.Score > 0)
		{
			m_scorevalue.text = string.Format("{0:###,###,###,###}", data.Score);
		}
		else
		{
			m_scorevalue.text = string.Format("{0}", data.Score);
		}
		m_leveltext.text = string.Format("{0}", data.CLV);
		m_nickname.text = Util_Game.Get_NickName(data.NickName.Trim(new char[]{'"'}));

		m_chrimg.spriteName = Util_Game.Get_ItemSpriteName(data.Chid);
		m_petimg.spriteName = Util_Game.Get_ItemSpriteName(data.pid);
		
		if (data.ID == Util_Setting.Get_UserId())
		{
			m_backimg.color = Util.Get_Color(9f, 228f, 240f);
			UISprite award_uisprite =  transform.FindChild("rank_reward_btn/02_rank_btn_arrow").gameObject.GetComponent<UISprite>();
			award_uisprite.spriteName = "box";
			m_awardbtn.gameObject.SetActive(true);		
			m_awardbtn.isEnabled = Data_NetWork.Instance.InfinityAward.STATE;
			m_sendbtn.gameObject.SetActive(false);

			// onClick is assigned, not added to, so filling the same row again replaces the
			// handler instead of stacking a second one.
			UIEventListener.Get(transform.FindChild("rank_reward_btn").gameObject).onClick = Award_OnClick;
		}
		else
		{
			m_backimg.color = Util.Get_Color(225f, 224f, 168f);
			m_sendbtn.GetComponentInChildren<UILabel>().text = Text_Game.Get_text(TestType.Common, "TEXT_INVATE", 0); 
			m_sendbtn.gameObject.SetActive(true);
			// The invite button is usable only when the player is neither already a friend (ISFRI)
			// nor has a request pending (ISREQ).
			m_sendbtn.isEnabled = !data.ISFRI && !data.ISREQ;
			m_awardbtn.gameObject.SetActive(false);

			UIEventListener.Get(transform.FindChild("rank_inviate_btn").gameObject).onClick = Application_OnClick;
		}
	}

	private void Award_OnClick(GameObject go)
	{
		print("award_onclick");

		Network_Mgmt.Instance.Request_Process(NetState.InfinityReward, Event_NetWork);
	}

	private void Application_OnClick(GameObject go)
	{
		print("application_onclick");
		
		
		Change_State(INVATE_STATE.POPUP_INVATE);
	}
	
	public void Change_State(INVATE_STATE _state)
	{
		m_state = _state;
		switch (_state)
		{
			case INVATE_STATE.INIT:
				break;
			case INVATE_STATE.POPUP_INVATE:
				// The handler is subscribed here and removed first thing in Popup_EndEvent, so
				// each popup answer reaches this row once.
				menu_popup.instance.successEvent += Popup_EndEvent;
				Util_Game.Set_KaKaoPopupText(m_data.NickName, true);
				menu_popup.instance.Set_PopupText(Message_State.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
				break;
			case INVATE_STATE.SERVER_SEND:
				// The chosen friend's id is stored in the shared Data_NetWork first, and only then
				// is the invite request issued.
				Data_NetWork.Instance.selectedUserId = m_data.ID;
				Network_Mgmt.Instance.Request_Process(NetState.FR_INV, Event_NetWork);
				break;
			case INVATE_STATE.COMPLETE_SERVER:
				print("xxx");
				transform.FindChild("rank_inviate_btn").gameObject.GetComponent<UIButton>().isEnabled = false;
				break;
		}
	}
	
	private void Popup_EndEvent(Message_State _state, bool _success)
	{
		menu_popup.instance.successEvent -= Popup_EndEvent;
		switch( m_state )
		{
			case INVATE_STATE.POPUP_INVATE:
				if (_success)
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
	
	private void Event_NetWork(NetState _state, NetProcess _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		switch (_state)
		{
		case NetState.FR_INV:
			if (_process == NetProcess.Success)
			{

					Change_State(INVATE_STATE.COMPLETE_SERVER);
			}
			break;
		case NetState.InfinityReward:
		{
			if (_process == NetProcess.Success)
			{
				transform.FindChild("rank_reward_btn").gameObject.GetComponent<UIButton>().isEnabled = false;
				string Reward = string.Empty;
				// Example: AWARD[0] = 5 and AWARD[1] = 0 give only the first line. AWARD[0] = 0
				// and AWARD[1] = 100 give text that starts with a line break. Both zero leave the
				// popup text empty.
				if(Data_NetWork.Instance.InfinityAward.AWARD[0].AwardNumber > 0)
				{
					Reward = "获得如意珠" + Data_NetWork.Instance.InfinityAward.AWARD[0].AwardNumber; 
				}
				if(Data_NetWork.Instance.InfinityAward.AWARD[1].AwardNumber > 0)
				{
					Reward = Reward + "\n获得金币" + Data_NetWork.Instance.InfinityAward.AWARD[1].AwardNumber; 
				}
				menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, Reward);
			}
			break;
		}
		}
	}
}
