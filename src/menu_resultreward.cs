/*
 * Fills the end-of-run reward panel from the game-end data held by Data_NetWork and slides it in.
 * Hiding slides it out and, in the main game scene, also marks the panel inactive with the game UI
 * controller.
 */
using UnityEngine;

public class menu_resultreward : MonoBehaviour {

	public UILabel m_rank_value;
	public UILabel m_item_value;
	public UILabel m_item_name;
	public UILabel m_item_eachname;
	public void Show_ResultReward() {
		Util.Move_Panel(gameObject, true, true);
	}
	
	private void Hide_ResultReward() {
		Util.Move_Panel(gameObject, false, true);
		
		if(Application.loadedLevelName == Scene_Type.Game_Main.ToString()) {
			BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
	
	private void Init_ResultReward() {
		m_rank_value.text = string.Format("{0}",Data_NetWork.Instance.gameenddata.LASTGATE);
		m_item_value.text = string.Format("{0}",Data_NetWork.Instance.gameenddata.GRWITCNT);
		m_item_name.text = Util_Game.Get_ItemName(Data_NetWork.Instance.gameenddata.GRWITID);
		m_item_eachname.text = string.Format("{0}",Text_Game.Get_Unit(Data_NetWork.Instance.gameenddata.GRWITID));
		Show_ResultReward();
	}
}
