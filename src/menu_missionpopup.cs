/*
 * Builds the pre-game mission popup according to BaseGame.game_type. Dungeon games and normal
 * stages fill in the text and show the popup with a sound. Endless games skip the popup and go
 * straight to the ready state through Set_GameReady.
 */
using UnityEngine;

public class menu_missionpopup : MonoBehaviour {
	public UILabel[] m_mission_label;
	public UILabel m_score_label;
	public UILabel m_stage_label;
	public GameObject m_mission_title;
	public GameObject state_back;
	
	public void Show_MissionPopup() {
		Util.Move_Panel(this.gameObject, true);
	}
	
	void Hide_MissionPopup() {
		Util.Move_Panel(this.gameObject, false);	
		if(Application.loadedLevelName == Scene_Type.Game_Main.ToString ()){
			BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
	
	void Init_MissionPopup() {
		int mission_count = 0;
		if (BaseGame.game_type == GAME_TYPE.DUNGEON) {
			m_mission_label[0].text = Text_Game.Get_text(TestType.Common, "DUNGEON_015", 0);
			m_mission_label[1].text = Text_Game.Get_text(TestType.Common, "DUNGEON_016", 0);
			m_score_label.text = Text_Game.Get_text(TestType.Common, "DUNGEON_017", 0);
			m_stage_label.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "DUNGEON_000", 0)); 
			m_mission_title.SetActive(false);
		} else if (BaseGame.game_type == GAME_TYPE.ENDLESS) {
			m_mission_label[0].text = Text_Game.Get_text(TestType.Common, "ENDLESS_015", 0);
			m_mission_label[1].text = Text_Game.Get_text(TestType.Common, "ENDLESS_016", 0);
			m_score_label.text = Text_Game.Get_text(TestType.Common, "ENDLESS_017", 0);
			m_stage_label.text = string.Empty;
			state_back.SetActive(false);
			m_mission_title.SetActive(false);
			Set_GameReady();
			return;
		}  else {
			// Each of the two missions gets a numbered line such as "1: ...", or an empty label
			// when its type is S_NULL; mission_count counts the filled lines.
			for(int i=0; i<2; i++) {
				if (BaseGame.mission[i].type == MISSION_TYPE.S_NULL) {
					m_mission_label[i].text = string.Empty;
				} else {
					mission_count++;
					m_mission_label[i].text = string.Format("{0}: {1}", i+1, Text_Game.Get_MissionTextSub((int)BaseGame.mission[i].type, BaseGame.mission[i].type_goal));
				}
			}
			m_score_label.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_001", 0), Util_Game.Get_StarScore(BaseGame.game_stage, 1));
			Vector3 pos = m_mission_label[0].transform.localPosition;
			// The first label sits at y 23 when exactly one mission is set, and at 36.5 otherwise,
			// including when none is set.
			if (mission_count == 1) {
				pos.y = 23;
			} else {
				pos.y = 36.5f;
			}
			m_mission_label[0].transform.localPosition = pos;	
			// Stage numbers are shown from 1, so game_stage 0 reads "1".
			m_stage_label.text = string.Format("{0}", BaseGame.game_stage+1);
			state_back.SetActive(true);
			m_mission_title.SetActive(true);
		}		
		Show_MissionPopup();
		BaseGame.sound.Play_Music(Re_Sound.EFF_MISSION, false);	
	}		
	
	/// <summary>
	/// Hides the popup before switching the game to GAME_READY.
	/// </summary>
	void Set_GameReady() {
		Hide_MissionPopup();
		BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_READY);
	}
}
