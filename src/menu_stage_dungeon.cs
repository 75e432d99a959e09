/*
 * Handles a dungeon stage button: it keeps the stage index and, when clicked, opens that stage on
 * the world map only while tries remain.
 */
using UnityEngine;

public class menu_stage_dungeon : MonoBehaviour {
	int m_index;
	public UIButton m_stage_btn;
	
	public void Set_StageName(int _index) {
		m_index = _index;
	}
	
	public void Set_Stage(bool _active) {
		m_stage_btn.isEnabled = _active;
	}
	
	public void Select_StageRank() {
		//contorl try count
		int retry = Data_NetWork.Instance.dungeon_maxcnt - Data_NetWork.Instance.dungeon_cnt;
		// A max of 3 with 3 used leaves 0, which shows the exceeded popup.
		if(retry > 0) {
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
			//Stage Info
			GameObject.Find("30_world_map").SendMessage("Select_StageRank", m_index);
		} else {
			menu_popup.instance.Set_Popup(Message_State.NET_DUNGEON_EXCEED);
		}
	}
}
