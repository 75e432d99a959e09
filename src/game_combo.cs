using UnityEngine;

/// <summary>
/// Combo gauge on "00_combo_gauge": every wall broken within combo_timeMax of the last adds one;
/// the gauge runs down and the combo breaks when it is empty (or the bird is hit).
/// </summary>
public class game_combo : MonoBehaviour
{
	public UILabel m_label_combo;
	public UISlider m_gauge_combo;
	
	int m_combo;

	public void Init_Combo()
	{
		m_combo = 0;
		BaseGame.combo_time = 0;
		// Longer than the slowest chunk takes to pass (10.5 at 2 a second), so a wall in each
		// chunk keeps the combo going.
		BaseGame.combo_timeMax = 6f;
		
		// Get_ComboScore reads the running combo from here.
		Util_Game.Set_SCount(SGAME_DATA.COMBO, 0);
		
		Hide_Combo();
	}
	
	public void Plus_Combo()
	{
		m_combo++;
		BaseGame.combo_time = BaseGame.combo_timeMax;
		Util_Game.Set_SCount(SGAME_DATA.COMBO, m_combo);
		
		// The combo mission counts the best combo of the run.
		if (BaseGame.game_count[(int)MCOUNT_TYPE.COMBO] < m_combo)
		{
			Game_Mgmt.instance.Set_Count(MCOUNT_TYPE.COMBO, m_combo);
			Game_Mgmt.instance.Update_Mission_Other(MISSION_TYPE.S_COMBO);
		}
		
		m_label_combo.text = string.Format("{0}", m_combo);
		m_label_combo.alpha = 1f;
		m_gauge_combo.sliderValue = 1f;
	}
	
	public void Hide_Combo()
	{
		m_label_combo.alpha = 0f;
		m_gauge_combo.sliderValue = 0f;
	}
	
	void Update()
	{
		if (BaseGame.isPause || m_combo == 0 || BaseGame.game_state != GAME_STATE.GAME)
		{
			return;
		}
		
		BaseGame.combo_time -= Time.deltaTime;
		m_gauge_combo.sliderValue = BaseGame.combo_time / BaseGame.combo_timeMax;
		
		if (BaseGame.combo_time <= 0)
		{
			Init_Combo();
		}
	}
}
