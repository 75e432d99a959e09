using UnityEngine;

/// <summary>
/// Ready countdown on "00_game_ready": 3, 2, 1, then the run starts (GAME) and the bird runs.
/// After a pause (PAUSE_START) the same countdown ends the pause instead.
/// </summary>
public class menu_ready : MonoBehaviour
{
	public UILabel m_label_count;
	
	READY_STATE m_state;
	float m_count;
	int m_viewcount;
	readonly float m_countmax = 3f;

	public void Set_Ready(READY_STATE _state)
	{
		m_state = _state;
		
		switch (_state)
		{
		case READY_STATE.READY_START:
		case READY_STATE.PAUSE_START:
			m_count = m_countmax;
			m_viewcount = (int)m_countmax;
			m_label_count.text = string.Format("{0}", m_viewcount);
			
			Util.Move_Panel(gameObject, true);
			BaseGame.sound.Play_MultySound(Re_Sound.VOI_READY);
			break;
			
		case READY_STATE.READY_END:
			Hide_Ready();
			BaseGame.sound.Play_MultySound(Re_Sound.VOI_START);
			
			if (BaseGame.game_state == GAME_STATE.GAME_READY)
			{
				// GAME_READY 을 떠나면서 Game_Control 이 Hide_Ready 를 다시 부른다
				BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME);
				BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			}
			else
			{
				// 일시정지 해제 : menu_pause 는 isPause 를 남겨 두고 여기서 푼다
				BaseGame.isPause = false;
				camera_script.instance.Set_Resume();
				BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME);
			}
			break;
		}
	}
	
	public void Hide_Ready()
	{
		Util.Move_Panel(gameObject, false);
	}
	
	/// <summary>
	/// Counts in scaled time: menu_pause has already put timeScale back before PAUSE_START.
	/// </summary>
	void Update()
	{
		if (m_state != READY_STATE.READY_START && m_state != READY_STATE.PAUSE_START)
		{
			return;
		}
		
		m_count -= Time.deltaTime;
		
		if (m_count <= 0)
		{
			Set_Ready(READY_STATE.READY_END);
		}
		else if ((int)m_count + 1 != m_viewcount)
		{
			m_viewcount = (int)m_count + 1;
			m_label_count.text = string.Format("{0}", m_viewcount);
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_NUMBER);
		}
	}
}
