/*
 * Runs the daily attendance panel: it asks the server for attendance data, lays out the reward
 * slots, grants today's reward and lets the player open a reward message. Init_Attend starts the
 * flow through Change_State. SERVER_LOAD sends the request, Event_NetWork moves to VIEW on
 * success, and VIEW fills and shows the panel before settling in INIT.
 * Data_NetWork.Instance.attrwdata is shared state: Set_Attend and VIEW read it, and Hide_Attend
 * clears it. _itemcount links VIEW to the click handler and Get_Reward, which open the same
 * message.
 */
using UnityEngine;

public class menu_attend : MonoBehaviour {
	public GameObject[] gameobj;
	public GameObject intdicateobj;
	private int _itemcount;


	public void Show_Attend()
	{
		Util.Move_Panel(gameObject, true);
	}
	
	private void Exit_Attend()
	{
		Change_State(ATTEND_STATE.EXIT);
	}
	
	private void Hide_Attend()
	{
		Util.Move_Panel(gameObject, false);
		// Clearing the shared attendance data means Set_Attend needs a fresh server load before it
		// can run again.
		Data_NetWork.Instance.attrwdata = null;
		// 작은함수로 화면 더이상보이지 않기.
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
			// The panel is also deactivated through uicontrol, but only in the main menu scene.
			BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
		}	
	}
	
	private void Init_Attend()
	{
		Change_State( ATTEND_STATE.SERVER_LOAD );
	}

	void Start()
	{
		for (int i = 0 ; i  < gameobj.Length; i++)
		{
			// Every reward slot opens the same reward message, chosen by today's day number
			// rather than by which slot was clicked.
			UIEventListener.Get(gameobj[i]).onClick += gameobj_OnClick;
		}
	}


	private void gameobj_OnClick(GameObject go)
	{
		// _itemcount holds today's day number (1 to 7), set when the server reports a reward; any
		// other value shows no message. Closing the message destroys this panel.
		switch(_itemcount)
		{
		case 1:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 1, "shop_icon_jump", "轻功强化 X 1", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 2:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 2, "shop_icon_fever", "无敌秘术 X 2", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 3:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 3, "shop_icon_cloud", "召唤术 X 3", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 4:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 4, "com_icon_coin", "金币 X 3000", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 5:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 5, "com_icon_coin", "金币 X 3500", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 6:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 6, "com_icon_coin", "金币 X 4000", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 7:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 7, "com_icon_orb", "如意珠 X 10", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		}
		
	}


	private void Set_Attend()
	{
		// 하루에 한번 출석체크 리셋
		Data_NetWork.Instance.logindata.ATRW = false;
		
		// ATDC serves as the 0-based index of today's slot in the layout, the check marks and the
		// reward grant below.
		int Attend_Count = Data_NetWork.Instance.attrwdata.ATDC;
		// Rewards are placed by their DAY field rather than by list order, so DAY must run from 0
		// to AT.Count - 1; a DAY outside that range throws.
		AT_INFO[] day_rewards = new AT_INFO[Data_NetWork.Instance.attrwdata.AT.Count];
		int day = 0;
		foreach(  var v in Data_NetWork.Instance.attrwdata.AT )
		{
			// day는 0부터 시작한다.
			day = v.DAY;
			day_rewards[day] = v;
		}

		for (int i = 0; i < gameobj.Length; i++)
		{   
			UISprite itemimg = ObjectTools.FindChild(gameobj[i], "01_invate_item_img").GetComponent<UISprite>();
			UISprite itemcheck = ObjectTools.FindChild(gameobj[i], "00_invate_item_check").GetComponent<UISprite>();
			UILabel itemcounttext = ObjectTools.FindChild(gameobj[i], "02_invate_item_counttext").GetComponent<UILabel>();
			UILabel itemcount = ObjectTools.FindChild(gameobj[i], "02_invate_item_count").GetComponent<UILabel>();
			UILabel itemvalue = ObjectTools.FindChild(gameobj[i], "02_invate_item_value").GetComponent<UILabel>();
			
			// Slot i reads day_rewards[i], so there must be at least as many rewards as slots.
			itemimg.spriteName =  Util_Game.Get_ItemSpriteName(day_rewards[i].ID);
			itemvalue.text = string.Format("{0}", day_rewards[i].CNT);
			
			
			
			// Slots up to and including today's show the check mark. With ATDC 2, slots 0 to 2 are
			// checked, slot 2 gets the dark text colour, and the other slots keep white text with
			// cyan values.
			if(i > Attend_Count)
				itemcheck.alpha = 0f;
			else
				itemcheck.alpha = 1f;
			
			if(i == Attend_Count)
			{
				itemcount.color = Util.Get_Color(54,53,12);
				itemcounttext.color = Util.Get_Color(54,53,12);
				itemvalue.color = Util.Get_Color(54,53,12);				
			}
			else
			{
				itemcount.color = Color.white;
				itemcounttext.color = Color.white;
				itemvalue.color = Util.Get_Color(3,224,250);
	
			}									
		}					
		// 아이템 보상받아가기
		Vector3 indicate_pos = gameobj[Attend_Count].transform.localPosition;
		
		// The indicator sits 100 units above today's slot.
		indicate_pos.y += 100;
		intdicateobj.transform.localPosition = indicate_pos;
		
		// The reward is added locally only when the server reports it as granted.
		if(Data_NetWork.Instance.attrwdata.ATRW)
		{
			Util_Game.Plus_GetItem(day_rewards[Attend_Count].ID,day_rewards[Attend_Count].CNT);
		}
		
	}

	public void Change_State(ATTEND_STATE _state)
	{
		switch(_state)
		{
		case ATTEND_STATE.INIT:
			break;
			
		case ATTEND_STATE.SERVER_LOAD:
			// Event_NetWork receives the reply.
			Network_Mgmt.Instance.Request_Process( NetState.ACC_ATTRW, Event_NetWork );
			break;
			
		case ATTEND_STATE.VIEW:	
			
			// Set_Attend runs before Show_Attend, so the slots are filled when the panel moves in,
			// and the top menu is re-initialised after the reward has been added.
			Set_Attend ();
			Show_Attend();
			Util.SendMessage_UiPanel( "10_menu_top","Init_Top");
				
			// 출석달성시 펫알림
			
			if(Data_NetWork.Instance.attrwdata.ATRW)
			{
				// With ATDC 2, _itemcount becomes 3 and a slot click shows the third reward
				// message; the pet check receives the 0-based day.
				int attendday = Data_NetWork.Instance.attrwdata.ATDC;
				int itid = Data_NetWork.Instance.attrwdata.AT[attendday].ID;
				_itemcount =attendday + 1;				
				
				Util_Game.Check_PetUnlock(PCOUNT_TYPE.ATTEND, attendday);
			}
		
			// VIEW ends in INIT, which does nothing, so the panel stays up until EXIT.
			Change_State(ATTEND_STATE.INIT);
			break;
			
		case ATTEND_STATE.EXIT:
			Hide_Attend();
			BaseGame.menucontrol.Change_MenuState( GAME_STATE.MENU_MAIN );
			break;
		}
	}
	
	private void Event_NetWork( NetState _state, NetProcess _process ) 
	{
		// The pending-request count drops on every reply, success or not; a failed load changes no
		// state.
		Network_Mgmt.Instance.Event_Minus();
		
		switch (_state) 
		{
		case NetState.ACC_ATTRW:
			if (_process == NetProcess.Success) 
			{
				Change_State( ATTEND_STATE.VIEW );
			}
			break;			
		}
	}

	#region 버튼이벤트 함수(Public)

	/// <summary>
	/// Opens the same reward message as a slot click. When _itemcount is outside 1 to 7, for
	/// example before any reward is reported, nothing opens.
	/// </summary>
	public void Get_Reward()
	{
		switch(_itemcount)
		{
		case 1:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 1, "shop_icon_jump", "轻功强化 X 1", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 2:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 2, "shop_icon_fever", "无敌秘术 X 2", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 3:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 3, "shop_icon_cloud", "召唤术 X 3", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 4:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 4, "com_icon_coin", "金币 X 3000", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 5:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 5, "com_icon_coin", "金币 X 3500", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 6:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 6, "com_icon_coin", "金币 X 4000", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		case 7:
			UIMessageOther.UI_Message.OpenMessage (_itemcount == 7, "com_icon_orb", "如意珠 X 10", delegate(bool bo){
				Destroy(this.gameObject);	
			});
			break;
		}
	}

	#endregion
}
