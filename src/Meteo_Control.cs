/*
 * Runs repeated meteor waves. Init_Meteo creates the meteors and Start_Meteo arms a countdown,
 * then a warning follows, the meteors launch one by one and the cycle returns to the countdown.
 * Update drives READY and WARNING with m_ControlTimer and ACTION with m_MeteoTimer; it does
 * nothing in INIT or END, so Stop_Meteo halts the cycle.
 */
using UnityEngine;

public class Meteo_Control : MonoBehaviour 
{
	public METEOCNT_STATE	m_state;

	private int 			m_index;
	private int				m_maxCount;
	private float			m_ControlTimer;
	private float			m_MeteoTimer;

	private METEO_LEVEL 	m_meteolevel;

	public game_meteo[] 	m_meteo_list;
    private Vector3[]       start_pos;


    /// <summary>
    /// Y offsets from the character: row 0 is for the forward layer, row 1 for the back layer, and
    /// one column is picked at random per meteor.
    /// </summary>
    private float[,] _setpos = new float[,] { { 0.0f, 0.2f, 0.4f },
                                              { -0.05f, 0.0f, 0.05f} };


    public void Init_Meteo()
	{
		Change_State(METEOCNT_STATE.INIT);
	}

	public void Start_Meteo(){
		Change_State(METEOCNT_STATE.READY);
    }

    public void Stop_Meteo()
	{
		Change_State(METEOCNT_STATE.END);
    }

    public METEOCNT_STATE Get_State ()
    {
        return m_state;
    }

    //상태 전환
    private void Change_State(METEOCNT_STATE _state)
	{
		m_state 				= _state;

		switch(_state)
		{
			case METEOCNT_STATE.INIT:
                {
                    m_meteolevel = METEO_LEVEL.YELLOW;
                    BaseGame.gameui.Set_MeteoWaring(METEO_LEVEL.YELLOW, false);

                    Create_MeteoList();
                }
                break;

			case METEOCNT_STATE.READY:


                    // Integer Random.Range excludes its max, so the tutorial wait is always 2
                    // seconds and the normal wait is 10 to 16.
                    if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
                        m_ControlTimer = Random.Range(2, 3);
                    else
					    m_ControlTimer = Random.Range(10, 17);
                break;

			case METEOCNT_STATE.WARNING:
				{
                    m_ControlTimer			= 3.0f;
                    // The meteor count runs from 2 up to the list length; with 4 meteors it is 2,
                    // 3 or 4, so start_pos always has room.
                    m_maxCount				= Random.Range(2, m_meteo_list.Length + 1);

					if (BaseGame.gamespeed_level > 1)
						m_meteolevel			= METEO_LEVEL.RED;
					else
						m_meteolevel			= METEO_LEVEL.YELLOW;

					BaseGame.gameui.Set_MeteoWaring(m_meteolevel, true);
					BaseGame.sound.Play_MultySound(Re_Sound.EFF_ALERT);
				}
				break;

            case METEOCNT_STATE.ACTION:
                {
                    m_index = 0;
                    // Zero makes the next Update launch the first meteor at once.
                    m_MeteoTimer = 0;

					BaseGame.gameui.Set_MeteoWaring(METEO_LEVEL.YELLOW, false);

                    bool isforward      = BaseGame.forwordlayer;
                    Vector3 _mvpos;
                    Vector3 _chr_pos    = BaseGame.chrscript.Get_Position();
                    Vector3 _mv_scale   = Util_Game.Get_ChrScale(isforward, false);
                    float set_zcheck = -0.05f;

                    if (m_meteolevel == METEO_LEVEL.RED)
                        set_zcheck = -0.07f;

                    for (int i = 0; i < m_maxCount; i++)
                    {
                        if (isforward)
                        {
                            // Each meteor starts at x 2.5 on a random lane near the character,
                            // with z 0.05 below the character's (0.03 on the back layer).
                            _mvpos = new Vector3(2.5f, _chr_pos.y + _setpos[0, Random.Range(0, 3)] , _chr_pos.z - 0.05f);
                        }
                        else
                        {
                            _mvpos = new Vector3(2.5f, _chr_pos.y + _setpos[1, Random.Range(0, 3)] , _chr_pos.z - 0.03f);
                        }

                        start_pos[i] = _mvpos;
                        m_meteo_list[i].Ready_Meteo(start_pos[i], _mv_scale, set_zcheck, isforward);
                    }
                }
                break;
        }
    }

	//운석	생성
	private void Create_MeteoList()
	{
		// Allocated once and sized to the list, which is enough because ACTION uses only
		// m_maxCount entries.
		if(start_pos == null)
			start_pos               = new Vector3[m_meteo_list.Length];

        for (int i = 0; i < m_meteo_list.Length; i++)
        {
            // Parks meteor i at (5, 2 - 0.5i, 1): meteor 0 sits at y 2 and meteor 1 at y 1.5.
            m_meteo_list[i].Create_Meteo(new Vector3(5, 2 - 0.5f * i, 1));
        }
	}

    //운석 체크
	private void Check_Meteo()
	{
		switch(m_state)
		{
			case METEOCNT_STATE.READY:
				Change_State(METEOCNT_STATE.WARNING);
				break;

			case METEOCNT_STATE.WARNING:
				Change_State(METEOCNT_STATE.ACTION);
				break;
		}
	}

	//운석 활성화
	private void Action_Meteo()
	{
		// Meteors launch 0.25 seconds apart. After the last one the state returns to READY and a
		// new countdown starts.
		m_MeteoTimer 			= 0.25f;
		m_meteo_list[m_index].Change_State(METEO_STATE.ACTIVE);
		m_index++;

		if (m_index > (m_maxCount - 1))
			Change_State(METEOCNT_STATE.READY);
	}


	void Update()
	{
        if (BaseGame.game_state == GAME_STATE.GAME && !BaseGame.isPause && BaseGame.game_type == GAME_TYPE.NORMAL || 
            Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
		{
			if(m_state == METEOCNT_STATE.READY || m_state == METEOCNT_STATE.WARNING)
			{
				m_ControlTimer -= Time.deltaTime;
				if(m_ControlTimer <= 0)
					Check_Meteo();
			}
			else if(m_state == METEOCNT_STATE.ACTION)
			{
				m_MeteoTimer -= Time.deltaTime;

				if (m_MeteoTimer <= 0)
					Action_Meteo ();
			}
		}
	}
}
