/*
 * Dungeon and endless sub-panel of the gateway. Set_StageNow fills its labels, resets the shared
 * state to INIT, and records GATEWAY_TYPE.DUNGEON, so menu_gateway.Set_HideStageRank knows to hide
 * this panel.
 */
using UnityEngine;

public class menu_gateway_dungeon : MonoBehaviour {
	
	public UILabel m_label_sub;
	public UILabel m_label_total;
	public UILabel m_label_cnt;

	void OnDestroy()
	{
	}

	public void Show_StageRank()
	{
		Init_StageInfo();
		BaseGame.gateway_type = GATEWAY_TYPE.DUNGEON;
		Util.Move_Panel(this.gameObject, true, false);
	}
	
	public void Hide_StageRank()
	{
		Util.Move_Panel(this.gameObject, false, false);
		
		if( Application.loadedLevelName ==  Scene_Type.Menu_Main.ToString() )
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
	
	void Init_StageInfo()
	{
		if(BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			// Endless stages below 10000 show one of three ENDLESS_001 texts at random, and arena
			// stages show a fixed text; both clear the run counts.
			if(BaseGame.game_stage < 10000)
				m_label_sub.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "ENDLESS_001", Random.Range(0, 3)));
			else
				m_label_sub.text = "竞技场欢迎你";

			m_label_total.text = string.Format("");
			m_label_cnt.text = string.Format("");
		}
		else
		{
			m_label_sub.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "DUNGEON_001", Random.Range(0, 3)));
			m_label_total.text = string.Format(Text_Game.Get_text(TestType.Common, "DUNGEON_010", 0), Data_NetWork.Instance.dungeon_maxcnt);
			// Remaining runs are max minus used. For example, 5 max with 2 used shows 3.
			m_label_cnt.text = string.Format(Text_Game.Get_text(TestType.Common, "DUNGEON_011", 0), Data_NetWork.Instance.dungeon_maxcnt-Data_NetWork.Instance.dungeon_cnt);
		}

		Change_State(GATEWAY_STATE.INIT);
	}

	public void Change_State(GATEWAY_STATE _state)
	{
		BaseGame.gateway_state = _state;
	}
	
	public void Set_StageNow()
	{
		Show_StageRank();
	}
}
