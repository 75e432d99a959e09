/*
 * Activates luck bags one at a time in round-robin order. Each activation waits for a countdown of
 * 17 to 29 seconds, because integer Random.Range(2, 15) gives 2 to 14.
 */
using UnityEngine;

public class LuckBag_Control : MonoBehaviour 
{
	//Index
	private int 				m_index;
	private float				m_Timer;

	public game_luckbag[] 		m_luckbag_list;
	

	//음식 타이머 설정
	void Init_Timer()
	{
		m_Timer				= 15 + Random.Range(2,  15);
	}

	public void Create_LuckBagList()
	{
		m_index					= 0;
		Init_Timer();
		for(int i = 0; i < m_luckbag_list.Length; i++)
		{
			m_luckbag_list[i].Create_LuckBag();
		}
	}

	public void Create_LuckBag()
	{
		// If the bag is busy, m_index stays and only the timer restarts, so the same bag is tried
		// on the next expiry.
		if (m_luckbag_list[m_index].Get_Idle()) 
		{
			m_luckbag_list[m_index].Change_State(LUCKBAG_STATE.ACTIVE);
			
			m_index++;
			if (m_index > (m_luckbag_list.Length - 1)) 			m_index				= 0;
		}
		Init_Timer();
	}

	// Update is called once per frame
	void Update()
	{
		// && binds tighter than ||, so in the tutorial scene the timer runs regardless of game
		// state, pause or game type.
		if (BaseGame.game_state == GAME_STATE.GAME && !BaseGame.isPause && BaseGame.game_type == GAME_TYPE.NORMAL || Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
		{
			m_Timer 			-= Time.deltaTime;

			if (m_Timer <= 0)
				Create_LuckBag();
		}
	}

}
