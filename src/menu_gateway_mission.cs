/*
 * Mission sub-panel. It shows the saved score and stars for BaseGame.game_stage, the three star
 * thresholds, the two missions with their rewards, and friends' rank rows for the stage. Rows are
 * built in batches of ten. onDragFinished is subscribed in Show_StageRank and removed in
 * Hide_StageRank, and it adds the next batch when the list is dragged past its lower edge.
 * Hide_StageRank also passes m_itemlist to Util_Game.Init_itemList.
 */
using UnityEngine;
using System.Collections.Generic;
using Tacit.Protocol;
using Tacit.Server.Data;

public class menu_gateway_mission : MonoBehaviour {
	
	/// <summary>
	/// These private labels are found by object name on the first Init_StageInfo and then cached.
	/// </summary>
	private UILabel m_label_score;
	private UILabel m_star_score0;
	private UILabel m_star_score1;
	private UILabel m_star_score2;
	public UISprite[] m_stage_star;

	public GameObject m_item_obj;
	public UIGrid m_grid;
	public UIDraggablePanel m_dragablepanel;
	/// <summary>
	/// update_item_cnt is the end index of the current batch, and current_item_cnt is the number of
	/// rows created. They are equal once a batch is done.
	/// </summary>
	int update_item_cnt = 0;
	int current_item_cnt = 0;
	
	List<RankFriendInfo> m_stagefri = new List<RankFriendInfo>();
	List<GameObject> m_itemlist = new List<GameObject>();
	/// <summary>
	/// Batch size for friend rows.
	/// </summary>
	int updatemax_item_cnt = 10;

	void OnDestroy()
	{
		m_stagefri.Clear();
		m_stagefri = null;
	}

	public void Show_StageRank()
	{
		// Each Show adds a handler that only Hide removes, so showing twice without hiding
		// subscribes the handler twice.
		m_dragablepanel.onDragFinished += onDragFinished;
		Init_StageInfo();
		BaseGame.gateway_type = GATEWAY_TYPE.MISSION;
		Util.Move_Panel(this.gameObject, true, false);
	}
	
	public void Hide_StageRank()
	{
		m_dragablepanel.onDragFinished -= onDragFinished;
		Util_Game.Init_itemList(m_itemlist);
		Util.Move_Panel(this.gameObject, false, false);
		
		if( Application.loadedLevelName ==  Scene_Type.Menu_Main.ToString() )
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
	
	void Init_StageInfo()
	{
		if(m_label_score == null)
		{
			m_label_score = GameObject.Find("10_stage_info_score").GetComponent<UILabel>();
			m_star_score0 = GameObject.Find("00_stage_star_value").GetComponent<UILabel>();
			m_star_score1 = GameObject.Find("01_stage_star_value").GetComponent<UILabel>();
			m_star_score2 = GameObject.Find("02_stage_star_value").GetComponent<UILabel>();
		}

		int _score = 0;
		int _star = 0;
		_score = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score;
		_star = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star;

		// "##0" makes a zero score show "0", while the threshold format "###,###,###" shows an
		// empty string for zero.
		m_label_score.text = string.Format("{0:###,###,##0}", _score);
		Set_Star(_star);
		m_star_score0.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 1));
		m_star_score1.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 2));
		m_star_score2.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 3));

		int _index = BaseGame.game_stage;
		int[][] mission_data = Util_Game.Get_MissionData();
		{
			int _mtype = 0;
			float _mvalue = 0;
			int _itemtype = 0;
			int _itemcount = 0;
			// Each stage row holds two groups of four ints: mission type, mission value, reward
			// item type and reward count. For i=1, indices 4 to 7 are read.
			for(int i=0; i<2; i++)
			{
				_mtype = mission_data[_index][0+i*4];
				_mvalue = mission_data[_index][1+i*4];
				_itemtype = mission_data[_index][2+i*4];
				_itemcount = mission_data[_index][3+i*4];
				
				UILabel mission_text = GameObject.Find(string.Format("{0}2_stage_mission_text", i)).GetComponent<UILabel>();
				UILabel item_text = GameObject.Find(string.Format("{0}3_stage_item_value", i)).GetComponent<UILabel>();
				UISprite item_spr = GameObject.Find(string.Format("{0}4_stage_item_img", i)).GetComponent<UISprite>();
				// The reward is hidden when the mission has no item or the stage already has at
				// least one star.
				if(_itemtype == 0 || _star > 0)
				{
					item_text.text = string.Format("");
					item_spr.alpha = 0;
				}
				else
				{
					item_text.text = string.Format("+{0}", _itemcount);	
					item_spr.alpha = 1;
					item_spr.spriteName = Util_Game.Get_ItemSpriteName(_itemtype);	
				}

				// Mission type 0 means there is no mission, and the label shows a single space.
				if(_mtype == 0)
				{
					mission_text.text = string.Format(" ");
				}
				else
				{	
					mission_text.text = string.Format("{0} {1}", Text_Game.Get_MissionTitle((MISSION_TYPE)_mtype), Util_Game.Get_MissionText((MISSION_TYPE)_mtype, _mvalue));
				}
			}
		}
		
		// Paging counters and batch size are reset before the new friend list, so rows start again
		// from index 0.
		update_item_cnt = 0;
		current_item_cnt = 0;
		updatemax_item_cnt = 10;
        m_stagefri = Get_StageFriendInfo(BaseGame.game_stage);
		m_dragablepanel.transform.localPosition = new Vector3(0.0f, 0.0f, -0.5f);
		m_dragablepanel.repositionClipping = true;
		Create_StageFriitem();



		Change_State(GATEWAY_STATE.INIT);
	}

	void Set_Star(int _count)
	{
		// The first _count sprites are full. For example, 2 with three sprites gives full, full,
		// empty.
		for(int i=0; i<m_stage_star.Length; i++)
		{
			if( _count > i)
			{
				m_stage_star[i].spriteName = "result_icon_starfull";
			}
			else
			{
				m_stage_star[i].spriteName = "result_icon_starempty";
			}
		}
	}


	
	public void Change_State(GATEWAY_STATE _state)
	{
		BaseGame.gateway_state = _state;
	}
	
	void onDragFinished()
	{
		// A negative y offset is taken to mean the list was dragged past its lower bound.
		Vector3 constraint = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min, m_dragablepanel.bounds.max);

		if(constraint.y < 0)
		{
			// A new batch is added only after the previous batch has finished.
			if(current_item_cnt == update_item_cnt)
			{
				Create_StageFriitem();
			}
		}
	}

	List<RankFriendInfo> Get_StageFriendInfo(int _stage)
	{
		// Keeps the friends whose cgn equals the stage number.
		return Data_NetWork.Instance.MainFriendsinfo.FindAll(delegate(RankFriendInfo _info) {
			return _info.cgn == _stage;
		});
	}
	
	bool Check_Friitem()
	{
		// update_item_cnt becomes the smaller of the list size and current + 10. With 23 friends
		// and 20 rows it becomes 23 and returns true; with 23 rows it returns false.
		if(m_stagefri.Count > current_item_cnt + updatemax_item_cnt)
		{
			update_item_cnt = current_item_cnt + updatemax_item_cnt;
		}
		else
		{
			update_item_cnt = m_stagefri.Count;
		}
		
		if(m_stagefri.Count > current_item_cnt)
		{
			return true;
		}
		
		return false;
	}
	
	void Create_StageFriitem()
	{
		if(!Check_Friitem()) return;
		
		for(int i=current_item_cnt; i<update_item_cnt;  i++)
		{
			GameObject _obj_item = GameObject.Instantiate(m_item_obj) as GameObject;
			_obj_item.transform.parent = m_grid.transform;
			// Rows are placed at i times cellHeight before Reposition lays out the grid.
			_obj_item.transform.localPosition = new Vector3(0.0f, i*m_grid.cellHeight, -0.1f);
			_obj_item.transform.localScale = Vector3.one;
			_obj_item.transform.name = string.Format("item_person_{0}", m_itemlist.Count);
			item_person _script = _obj_item.GetComponent<item_person>();
			_script.Set_RankItem(m_stagefri[i]);

			m_itemlist.Add(_obj_item);				
			// The count comes from m_itemlist.Count, not from i + 1.
			current_item_cnt = m_itemlist.Count;
		}
		
		m_grid.Reposition();
	}

	public void Set_StageNow()
	{
		Show_StageRank();
	}
}
