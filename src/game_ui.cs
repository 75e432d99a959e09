using UnityEngine;

/// <summary>
/// In-run HUD on "00_game_ui_panel": score, stars earned so far, the HP, jump stay, fever and warp
/// gauges ("01_hp_gauge", "02_jump_gauge", "03_fever_gauge", "05_warp_gauge") and the meteor warning.
/// </summary>
public class game_ui : MonoBehaviour
{
	public UILabel m_label_score;
	public UISprite[] m_star;				// 별 3개
	public UISlider m_gauge_hp;
	public UISlider m_gauge_jump;
	public UISlider m_gauge_fever;
	public UISlider m_gauge_warp;
	public UISprite m_meteo_waring;
	
	public int m_current_star;

	public void Init_GameUi()
	{
		m_current_star = 0;
		
		for (int i = 0; i < m_star.Length; i++)
		{
			m_star[i].alpha = 0.3f;
		}
		
		m_label_score.text = "0";
		m_meteo_waring.alpha = 0;
	}
	
	public void Show_GameUi()
	{
		Util.Move_Panel(gameObject, true);
	}
	
	public void Hide_GameUi()
	{
		Util.Move_Panel(gameObject, false);
	}
	
	/// <summary>
	/// Distance score is the distance count times score_distance_value, as the result screen
	/// counts it; the total is the score mission's count; stars are only earned in stage runs.
	/// </summary>
	public void Update_GameScore()
	{
		BaseGame.score_distance = Util_Game.Get_SCount(SGAME_DATA.DISTANCE) * BaseGame.score_distance_value;
		BaseGame.score = Util_Game.Get_TotalScore();
		Game_Mgmt.instance.Set_Count(MCOUNT_TYPE.SCORE, BaseGame.score);
		
		m_label_score.text = string.Format("{0:###,###,###,##0}", BaseGame.score);
		
		if (BaseGame.game_type == GAME_TYPE.NORMAL)
		{
			m_current_star = Util_Game.Get_ResultStarCount(BaseGame.game_stage, BaseGame.score, true);
		}
		
		for (int i = 0; i < m_star.Length; i++)
		{
			m_star[i].alpha = (i < m_current_star) ? 1f : 0.3f;
		}
	}
	
	public void Update_GaugeFever()
	{
		m_gauge_fever.sliderValue = Get_Rate(BaseGame.fever_cnt, BaseGame.fever_cntMax);
	}
	
	public void Update_GaugeHp(float _rate)
	{
		m_gauge_hp.sliderValue = _rate;
	}
	
	public void Update_GaugeJump(float _rate)
	{
		m_gauge_jump.sliderValue = _rate;
	}
	
	public void Update_GaugeWarp(float _rate)
	{
		m_gauge_warp.sliderValue = _rate;
	}
	
	public void Set_MeteoWaring(METEO_LEVEL _level, bool _isActive)
	{
		m_meteo_waring.spriteName = (_level == METEO_LEVEL.RED) ? "ingame_warning_red" : "ingame_warning_yellow";
		m_meteo_waring.alpha = _isActive ? 1f : 0f;
	}
	
	float Get_Rate(float _value, float _max)
	{
		if (_value <= 0 || _max <= 0)
		{
			return 0f;
		}
		
		return (_value >= _max) ? 1f : _value / _max;
	}
}
