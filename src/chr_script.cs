using UnityEngine;

/// <summary>
/// The bird on "Chr". It stays at one x while the road scrolls at BaseGame.gamespeed, which it sets
/// from its state. Jump rises and falls; holding the jump button at the top keeps it up while jump
/// stay lasts. A punch (and fever, riding the pet) gives it the power that breaks walls, traps and
/// NPCs; unpowered hits cost HP, which also runs down by itself in a run (food gives it back), and
/// with none left the game goes to GAME_REVIVAL. A jump in the
/// air with a full warp gauge warps to the other layer (JUMP_WARP1 back, JUMP_WARP2 front).
/// Walls, traps and cannons report their hits here; items and meteors are met in OnTriggerEnter.
/// </summary>
public class chr_script : MonoBehaviour
{
	public game_pet gamepet;
	/// <summary>
	/// True while punching or in fever: what hits it breaks instead of hurting it.
	/// </summary>
	public bool Chr_Power;
	
	CHR_STATE m_state;
	
	public CHR_STATE Chr_State {
		get {
			return m_state;
		}
	}
	
	Transform myTransform;
	Collider m_magnet;				// 자석 아이템 충돌체 "00_magnet_collider"
	
	float m_hp, m_hpMax;
	float m_vy;						// 위아래 속도
	bool m_isair, m_isstay;			// 공중, 점프 유지 중
	float m_jumpstay, m_warp;
	float m_actiontime;				// 펀치, 맞음, 워프, 피버 시작이 남은 시간
	float m_safetime;				// 무적 시간 (맞은 뒤, 부활 뒤)
	float m_shieldtime, m_magnettime;
	
	readonly float m_jumpstayMax = 60f;		// 초당 30 씩 쓴다 : 2초
	readonly float m_warpMax = 100f;		// 초당 10 씩 찬다
	readonly float m_posx = -1.0f;
	readonly float m_jumppower = 3.0f;
	readonly float m_gravity = 9.0f;
	readonly float m_hitdamage = 10f;		// 맞으면 깎이는 HP (먹이는 그만큼 채운다)
	readonly float m_hpdown = 0.5f;			// 달리는 동안 초당 깎이는 HP (HP 50 : 100초)

	public void Init_Chr(bool _isinit)
	{
		myTransform = transform;
		
		m_magnet = myTransform.FindChild("00_magnet_collider").collider;
		
		if (_isinit)
		{
			m_hpMax = Util_Game.Get_ChrHp(BaseGame.sel_chr, Util_Game.Get_Chrlevel(BaseGame.sel_chr));
			if (m_hpMax < 1)
			{
				m_hpMax = 1;
			}
			m_hp = m_hpMax;
			m_jumpstay = m_jumpstayMax;
			m_warp = 0;
		}
		
		m_safetime = 0;
		m_shieldtime = 0;
		m_actiontime = 0;
		m_isair = false;
		m_isstay = false;
		m_vy = 0;
		Chr_Power = false;
		BaseGame.isjumpPress = false;
		BaseGame.gamespeed_level = 0;
		
		Set_Layer(true, false);
		Set_Magnet(false);
		
		gamepet.Set_Pet(BaseGame.sel_pet);
		
		Change_ChrState(CHR_STATE.READY);
		Update_Gauge(0);
	}
	
	public void Change_ChrState(CHR_STATE _state)
	{
		m_state = _state;
		
		switch (_state)
		{
		// 멈춤 : 튜토리얼 팝업, 게임 시작 전
		case CHR_STATE.READY:
			BaseGame.gamespeed = 0;
			BaseGame.isjumpPress = false;
			m_isstay = false;
			break;
			
		case CHR_STATE.RUN:
			Chr_Power = false;
			m_actiontime = 0;
			break;
			
		case CHR_STATE.PUNCH1:
			Chr_Power = true;
			m_actiontime = 0.4f;
			break;
			
		case CHR_STATE.JUMP_UP:
			m_isair = true;
			m_isstay = false;
			m_vy = m_jumppower * Get_LayerRate();
			Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.JUMP, 1);
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_JUMP);
			break;
			
		case CHR_STATE.JUMP_DOWN:
			m_isstay = false;
			break;
			
		case CHR_STATE.JUMP_WARP1:
		case CHR_STATE.JUMP_WARP2:
			Set_Layer(_state == CHR_STATE.JUMP_WARP2, true);
			m_isair = true;
			m_isstay = false;
			m_vy = m_jumppower * 0.5f * Get_LayerRate();
			m_warp = 0;
			m_actiontime = 0.5f;
			Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.WARP, 1);
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_WARF);
			break;
			
		// 펫이 나타나고 0.5초 뒤 펫을 타고 난다
		case CHR_STATE.FEVER_START:
			Chr_Power = true;
			m_isstay = false;
			m_actiontime = 0.5f;
			gamepet.Change_State(PET_STATE.APPEAR);
			effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.FEVER, true);
			Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.FEVER, 1);
			break;
			
		case CHR_STATE.FEVER_MOVE:
			gamepet.Change_State(PET_STATE.MOVE);
			break;
			
		// 펫에서 내려 떨어지고, 땅에 닿으면 RUN
		case CHR_STATE.FIVER_END:
			Chr_Power = false;
			m_actiontime = 0;
			m_isair = true;
			m_vy = 0;
			m_safetime = 1f;
			gamepet.Change_State(PET_STATE.INACTIVE);
			effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.FEVER, false);
			break;
			
		case CHR_STATE.HIT:
			m_actiontime = 0.3f;
			m_safetime = 1f;
			break;
			
		case CHR_STATE.DEATH:
			BaseGame.gamespeed = 0;
			BaseGame.isjumpPress = false;
			Chr_Power = false;
			
			if (BaseGame.isTutorial == false)
			{
				BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_REVIVAL);
			}
			break;
			
		// 부활 : 땅에서 다시 달리고 잠시 무적
		case CHR_STATE.REVIVAL:
			m_isair = false;
			m_isstay = false;
			m_vy = 0;
			m_actiontime = 0;
			m_safetime = 2f;
			Set_Layer(BaseGame.forwordlayer, false);
			break;
		}
	}
	
	public Vector3 Get_Position()
	{
		return transform.position;
	}
	
	public bool Get_Power()
	{
		return Chr_Power;
	}
	
	public float Get_JumpStayMax()
	{
		return m_jumpstayMax;
	}
	
	/// <summary>
	/// Below 0 the gauge first has to fill back up to 0 before any jump stay is possible.
	/// </summary>
	public void Change_JumpStay(float _value)
	{
		m_jumpstay = (_value > m_jumpstayMax) ? m_jumpstayMax : _value;
		Update_Gauge(0);
	}
	
	public void Set_Revival(float _rate)
	{
		m_hp = m_hpMax * _rate;
		
		Change_ChrState(CHR_STATE.REVIVAL);
		Update_Gauge(0);
	}
	
	/// <summary>
	/// Called by what hit the bird while it had no power.
	/// </summary>
	public void Set_Damage()
	{
		if (Chr_Power || m_safetime > 0 || m_shieldtime > 0 || m_state == CHR_STATE.DEATH || m_state == CHR_STATE.READY)
		{
			return;
		}
		
		m_hp -= m_hitdamage;
		Update_Gauge(0);
		
		Game_Mgmt.instance.Init_Combo();
		camera_script.instance.Set_Shake(CAMERA_STATE.SHAKE_SMALL);
		
		Change_ChrState((m_hp <= 0) ? CHR_STATE.DEATH : CHR_STATE.HIT);
	}
	
	#region 입력 (game_touch)
	
	public void Action_Jump_Up()
	{
		if (BaseGame.isPause || m_state == CHR_STATE.DEATH)
		{
			return;
		}
		
		// 피버 중엔 펫이 이 값으로 오르내린다
		BaseGame.isjumpPress = true;
		
		if (m_state == CHR_STATE.FEVER_START || m_state == CHR_STATE.FEVER_MOVE || m_state == CHR_STATE.HIT)
		{
			return;
		}
		
		if (m_isair)
		{
			if (m_warp >= m_warpMax && m_state != CHR_STATE.JUMP_WARP1 && m_state != CHR_STATE.JUMP_WARP2 
				&& Check_Action(CHR_STATE.JUMP_WARP1))
			{
				Change_ChrState(BaseGame.forwordlayer ? CHR_STATE.JUMP_WARP1 : CHR_STATE.JUMP_WARP2);
			}
		}
		else if (Check_Action(CHR_STATE.JUMP_UP))
		{
			Change_ChrState(CHR_STATE.JUMP_UP);
		}
	}
	
	/// <summary>
	/// Letting go ends jump stay; the bird then falls.
	/// </summary>
	public void Action_Jump_Down()
	{
		BaseGame.isjumpPress = false;
	}
	
	public void Action_Punch()
	{
		if (m_state == CHR_STATE.DEATH || m_state == CHR_STATE.HIT || m_state == CHR_STATE.PUNCH1
			|| m_state == CHR_STATE.FEVER_START || m_state == CHR_STATE.FEVER_MOVE)
		{
			return;
		}
		
		if (Check_Action(CHR_STATE.PUNCH1))
		{
			Change_ChrState(CHR_STATE.PUNCH1);
		}
	}
	
	/// <summary>
	/// In the tutorial, Tutorial_Control decides each action; in a run only while playing.
	/// </summary>
	bool Check_Action(CHR_STATE _action)
	{
		if (BaseGame.isPause)
		{
			return false;
		}
		
		if (BaseGame.isTutorial)
		{
			return BaseGame.tutorialcontrol != null && BaseGame.tutorialcontrol.Get_ActionAllow(_action);
		}
		
		return BaseGame.game_state == GAME_STATE.GAME && m_state != CHR_STATE.READY;
	}
	
	#endregion
	
	void Update()
	{
		if (BaseGame.isPause || myTransform == null)
		{
			return;
		}
		
		if (BaseGame.game_state != GAME_STATE.GAME && BaseGame.game_state != GAME_STATE.GAME_CLEAR && BaseGame.isTutorial == false)
		{
			return;
		}
		
		if (m_state == CHR_STATE.READY || m_state == CHR_STATE.DEATH)
		{
			return;
		}
		
		float _dt = Time.deltaTime;
		
		BaseGame.gamespeed = Get_Speed();
		
		Update_Time(_dt);
		Update_Move(_dt);
		Update_Gauge(_dt);
		
		// HP 는 달리는 동안 줄어든다 (튜토리얼, 피버 제외)
		if (BaseGame.game_state == GAME_STATE.GAME && BaseGame.isfever == false && BaseGame.isTutorial == false)
		{
			m_hp -= m_hpdown * _dt;
			if (m_hp <= 0)
			{
				Change_ChrState(CHR_STATE.DEATH);
			}
		}
	}
	
	void Update_Time(float _dt)
	{
		if (m_safetime > 0)
		{
			m_safetime -= _dt;
		}
		
		if (m_shieldtime > 0)
		{
			m_shieldtime -= _dt;
		}
		
		if (m_magnettime > 0)
		{
			m_magnettime -= _dt;
			if (m_magnettime <= 0)
			{
				Set_Magnet(false);
			}
		}
		
		if (m_state == CHR_STATE.REVIVAL && m_safetime <= 0)
		{
			Change_ChrState(CHR_STATE.RUN);
		}
		
		if (m_actiontime <= 0)
		{
			return;
		}
		
		m_actiontime -= _dt;
		
		if (m_actiontime <= 0)
		{
			switch (m_state)
			{
			case CHR_STATE.PUNCH1:
			case CHR_STATE.HIT:
			case CHR_STATE.JUMP_WARP1:
			case CHR_STATE.JUMP_WARP2:
				Chr_Power = false;
				Change_ChrState(m_isair ? CHR_STATE.JUMP_DOWN : CHR_STATE.RUN);
				break;
				
			case CHR_STATE.FEVER_START:
				Change_ChrState(CHR_STATE.FEVER_MOVE);
				break;
			}
		}
	}
	
	void Update_Move(float _dt)
	{
		Vector3 _pos = myTransform.position;
		float _ground = Get_Ground();
		
		if (m_state == CHR_STATE.FEVER_START || m_state == CHR_STATE.FEVER_MOVE)
		{
			// 펫을 타고 : 누르고 있으면 오르고, 떼면 내려온다
			float _top = _ground + (BaseGame.forwordlayer ? 0.7f : 0.5f);
			
			_pos.y += (BaseGame.isjumpPress ? _dt : -_dt) * Get_LayerRate();
			
			if (_pos.y > _top)
			{
				_pos.y = _top;
			}
			
			m_isair = (_pos.y > _ground);
			m_vy = 0;
		}
		else if (m_isair)
		{
			if (m_isstay)
			{
				// 점프 유지 : 게이지가 남아 있고 버튼을 누르고 있는 동안 그 높이에 머문다
				if (BaseGame.isjumpPress && m_jumpstay > 0)
				{
					m_jumpstay -= _dt * 30f;
					Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.JUMPSTAY, _dt);
				}
				else
				{
					m_isstay = false;
					if (m_state == CHR_STATE.JUMP_UP)
					{
						Change_ChrState(CHR_STATE.JUMP_DOWN);
					}
				}
			}
			else
			{
				m_vy -= m_gravity * Get_LayerRate() * _dt;
				
				if (m_vy <= 0 && m_state == CHR_STATE.JUMP_UP)
				{
					if (BaseGame.isjumpPress && m_jumpstay > 0)
					{
						m_isstay = true;
						m_vy = 0;
					}
					else
					{
						Change_ChrState(CHR_STATE.JUMP_DOWN);
					}
				}
			}
			
			_pos.y += m_vy * _dt;
		}
		
		// 착지
		if (_pos.y <= _ground)
		{
			_pos.y = _ground;
			m_vy = 0;
			m_isstay = false;
			
			if (m_isair)
			{
				m_isair = false;
				
				if (m_state == CHR_STATE.JUMP_UP || m_state == CHR_STATE.JUMP_DOWN || m_state == CHR_STATE.FIVER_END)
				{
					Change_ChrState(CHR_STATE.RUN);
				}
			}
		}
		
		myTransform.position = _pos;
	}
	
	/// <summary>
	/// Jump stay fills back on the ground, the warp gauge fills while running; both go to the HUD.
	/// _dt 0 only refreshes the HUD.
	/// </summary>
	void Update_Gauge(float _dt)
	{
		if (m_isair == false && m_jumpstay < m_jumpstayMax)
		{
			m_jumpstay += _dt * 15f;
			if (m_jumpstay > m_jumpstayMax)
			{
				m_jumpstay = m_jumpstayMax;
			}
		}
		
		if (m_warp < m_warpMax)
		{
			m_warp += _dt * 10f;
			if (m_warp > m_warpMax)
			{
				m_warp = m_warpMax;
			}
		}
		
		// 달린 거리 따라 속도 단계가 오른다 (0~4)
		if (BaseGame.isTutorial == false && BaseGame.game_count != null)
		{
			int _level = (int)(BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE] / 50f);
			BaseGame.gamespeed_level = (_level > 4) ? 4 : _level;
		}
		
		BaseGame.gameui.Update_GaugeHp((m_hp > 0) ? m_hp / m_hpMax : 0f);
		BaseGame.gameui.Update_GaugeJump((m_jumpstay > 0) ? m_jumpstay / m_jumpstayMax : 0f);
		BaseGame.gameui.Update_GaugeWarp(m_warp / m_warpMax);
	}
	
	float Get_Speed()
	{
		float _speed = 0.04f + BaseGame.gamespeed_level * 0.005f;
		
		if (BaseGame.isfever)
		{
			_speed *= 1.5f;
		}
		
		return _speed;
	}
	
	/// <summary>
	/// Ground height of the layer: front (z 0) or back (z 5, a smaller bird).
	/// </summary>
	float Get_Ground()
	{
		return BaseGame.forwordlayer ? -0.35f : 0.15f;
	}
	
	float Get_LayerRate()
	{
		return BaseGame.forwordlayer ? 1f : 0.5f;
	}
	
	void Set_Layer(bool _isforward, bool _iswarp)
	{
		BaseGame.forwordlayer = _isforward;
		
		myTransform.position = new Vector3(m_posx, Get_Ground() + (_iswarp ? 0.2f : 0f), _isforward ? 0f : 5f);
		myTransform.localScale = Util_Game.Get_ChrScale(_isforward, false);
		
		if (_iswarp)
		{
			// 피버 중엔 펫이 카메라까지 맞춘다
			if (BaseGame.isfever)
			{
				gamepet.Change_State(PET_STATE.WARP);
			}
			else
			{
				camera_script.instance.Change_State(_isforward ? CAMERA_STATE.ZOOM_OUT : CAMERA_STATE.ZOOM_IN);
			}
		}
	}
	
	void Set_Magnet(bool _isActive)
	{
		m_magnettime = _isActive ? 5f : 0f;
		m_magnet.enabled = _isActive;
	}
	
	/// <summary>
	/// Items count here (coins, orbs, gauges) whatever state game_item has reached in its own
	/// OnTriggerEnter; meteors hurt unless powered.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "item")
		{
			Get_Item(other.GetComponent<game_item>());
		}
		else if (other.GetComponent<game_meteo>() != null)
		{
			Set_Damage();
		}
	}
	
	void Get_Item(game_item _item)
	{
		if (_item == null || _item.State == ITEM_STATE.INACTIVE || _item.State == ITEM_STATE.CREATE)
		{
			return;
		}
		
		switch (_item.Type)
		{
		case MAPITEM_TYPE.GAME_ITEM_SLIVER:
			Game_Mgmt.instance.Get_Coin(1);
			break;
		case MAPITEM_TYPE.GAME_ITEM_GOLD:
			Game_Mgmt.instance.Get_Coin(5);
			break;
		case MAPITEM_TYPE.GAME_ITEM_JEWEL:
			Game_Mgmt.instance.Get_Coin(10);
			break;
		case MAPITEM_TYPE.GAME_ITEM_ORB:
			Game_Mgmt.instance.Get_Orb(1);
			break;
		case MAPITEM_TYPE.GAME_ITEM_FEATHER:
			Change_JumpStay(m_jumpstayMax);
			break;
		case MAPITEM_TYPE.GAME_ITEM_FOOD:
			m_hp = (m_hp + m_hitdamage > m_hpMax) ? m_hpMax : m_hp + m_hitdamage;
			break;
		case MAPITEM_TYPE.GAME_ITEM_MAGNET:
			Set_Magnet(true);
			break;
		case MAPITEM_TYPE.GAME_ITEM_PROTECTIVE:
			m_shieldtime = 5f;
			break;
		}
		
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_COIN);
		Update_Gauge(0);
	}
}
