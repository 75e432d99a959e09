using UnityEngine;

/// <summary>
/// Trap on the road (TRAP_TYPE_01 a ball, TRAP_TYPE_02 a bomb). With a sub position it hangs above
/// the road and drops once the bird comes within subpos.x, landing at subpos.y. A punch breaks it
/// for score; touching it unpowered costs the bird HP.
/// </summary>
public class game_trap : MonoBehaviour
{
	TRAP_TYPE m_type;
	TRAP_STATE m_state;
	
	public TRAP_STATE State {
		get {
			return m_state;
		}
	}
	
	BoxCollider m_boxcollider;
	Transform myTransform;
	float _posx;
	float m_dropx;		// 떨어지기 시작하는 캐릭터와의 거리 (0 : 안 떨어짐)
	float m_dropy;		// 떨어진 뒤의 높이
	
	public void Change_State(TRAP_TYPE _type, TRAP_STATE _state)
	{
		m_type = _type;
		m_state = _state;
		
		switch (_state)
		{
		case TRAP_STATE.INIT:
			m_boxcollider.enabled = true;
			break;
			
		case TRAP_STATE.DROP:
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_TRIGER);
			break;
			
		case TRAP_STATE.BREAK:
			m_boxcollider.enabled = false;
			
			Game_Mgmt.instance.Set_GameScore(m_type == TRAP_TYPE.TRAP_TYPE_01 ? "ball" : "bomb_01");
			effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_NOR, myTransform.position, true);
			BaseGame.sound.Play_MultySound(m_type == TRAP_TYPE.TRAP_TYPE_01 ? Re_Sound.EFF_BALL : Re_Sound.EFF_BOMB);
			break;
			
		// Hit the bird: it keeps scrolling but can not hit again.
		case TRAP_STATE.DROP_CRASH:
		case TRAP_STATE.INIT_CRASH:
			m_boxcollider.enabled = false;
			break;
			
		case TRAP_STATE.INACTIVE:
			m_boxcollider.enabled = false;
			Delete_Object();
			break;
		}
	}

	public void Delete_Object()
	{
		if (BaseGame.garbagecontrol != null)
		{
			BaseGame.garbagecontrol.Recive_GameObject(this.gameObject, myTransform.localScale);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public void Create_Object(TRAP_TYPE _type, Vector3 _pos, Vector3 _scale)
	{
		if (m_boxcollider == null)
		{
			m_boxcollider = GetComponent<BoxCollider>();
		}
		
		myTransform = transform;
		
		myTransform.localPosition = _pos;
		
		if (myTransform.localScale != _scale)
		{
			myTransform.localScale = _scale;
		}
		
		m_dropx = 0;
		m_dropy = _pos.y;
		
		Change_State(_type, TRAP_STATE.INIT);
	}
	
	public void Create_Object(TRAP_TYPE _type, Vector3 _pos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale)
	{
		Create_Object(_type, _pos, _scale);
		
		m_dropx = _subpos[0].x;
		m_dropy = _subpos[0].y;
	}

	public void Move_Block()
	{
		if (myTransform == null || m_state == TRAP_STATE.INACTIVE)
		{
			return;
		}
		
		if (m_state == TRAP_STATE.BREAK)
		{
			// 부서진 덫은 앞쪽 위로 날아간다
			myTransform.Translate(BaseGame.gamespeed, 0.08f, 0);
		}
		else
		{
			_posx = -BaseGame.gamespeed;
			
			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_posx *= BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx, 0, 0);
			
			if (m_state == TRAP_STATE.INIT && m_dropx > 0 
				&& myTransform.position.x - BaseGame.chrscript.Get_Position().x < m_dropx)
			{
				Change_State(m_type, TRAP_STATE.DROP);
			}
			else if (m_state == TRAP_STATE.DROP)
			{
				myTransform.Translate(0, -0.06f, 0);
				
				// 바닥에 닿으면 그 자리에 멈춘다 (다시 떨어지지 않음)
				if (myTransform.localPosition.y <= m_dropy)
				{
					myTransform.localPosition = new Vector3(myTransform.localPosition.x, m_dropy, myTransform.localPosition.z);
					m_dropx = 0;
					Change_State(m_type, TRAP_STATE.INIT);
				}
			}
		}
		
		// 카메라에 절반이상 사라지면
		if (myTransform.position.x < -4.0f || myTransform.position.y > 3.0f)
		{
			Change_State(m_type, TRAP_STATE.INACTIVE);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (myTransform == null || (m_state != TRAP_STATE.INIT && m_state != TRAP_STATE.DROP))
		{
			return;
		}
		
		if (Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name))
		{
			if (BaseGame.chrscript.Get_Power())
			{
				Change_State(m_type, TRAP_STATE.BREAK);
			}
			else
			{
				BaseGame.chrscript.Set_Damage();
				Change_State(m_type, (m_state == TRAP_STATE.DROP) ? TRAP_STATE.DROP_CRASH : TRAP_STATE.INIT_CRASH);
			}
		}
	}
}
