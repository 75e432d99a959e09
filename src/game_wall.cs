using UnityEngine;

/// <summary>
/// Wall on the road: a punch (or fever) breaks it for score, running into it costs the bird HP.
/// Either way it is knocked out of the way and goes back to the pool once off screen.
/// </summary>
public class game_wall : MonoBehaviour
{
	WALL_STATE m_state;
	
	public WALL_STATE State {
		get {
			return m_state;
		}
	}
	
	BoxCollider m_boxcollider;
	Transform myTransform;
	float _posx;
	
	void Init_Wall()
	{
		if (m_boxcollider == null)
		{
			m_boxcollider = GetComponent<BoxCollider>();
		}
		
		if (myTransform == null)
		{
			myTransform = transform;
		}
	}
	
	public void Change_State(WALL_STATE _state)
	{
		m_state = _state;
		
		switch (_state)
		{
		case WALL_STATE.ACTIVE:
			m_boxcollider.enabled = true;
			break;
			
		// 부서짐 : 점수, 이펙트 후 날아간다
		case WALL_STATE.BREAK:
			m_boxcollider.enabled = false;
			
			Game_Mgmt.instance.Set_GameScore("wall");
			effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_NOR, myTransform.position, true);
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_WOOD);
			
			Change_State(WALL_STATE.BREAK_OUT);
			break;
			
		// Knocked away: only moves off screen, it can no longer be hit.
		case WALL_STATE.BREAK_OUT:
			m_boxcollider.enabled = false;
			break;
			
		case WALL_STATE.INACTIVE:
			m_boxcollider.enabled = false;
			Delete_Object();
			break;
		}
	}
	
	/// <summary>
	/// For walls placed in the scene (tutorial), which never went through Create_WallObject.
	/// </summary>
	public void Change_WallState(WALL_STATE _state)
	{
		Init_Wall();
		
		Change_State(_state);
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

	public void Create_WallObject(Vector3 _pos, Vector3 _scale)
	{
		Init_Wall();
		
		myTransform.localPosition = _pos;
		
		if (myTransform.localScale != _scale)
		{
			myTransform.localScale = _scale;
		}
		
		Change_State(WALL_STATE.ACTIVE);
	}

	public void Move_Block()
	{
		if (myTransform == null)
		{
			return;
		}
		
		if (m_state == WALL_STATE.ACTIVE)
		{
			_posx = -BaseGame.gamespeed;
			
			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_posx *= BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx, 0, 0);
		}
		else if (m_state == WALL_STATE.BREAK_OUT)
		{
			// 부서진 벽은 앞쪽 위로 날아간다
			myTransform.Translate(BaseGame.gamespeed, 0.08f, 0);
		}
		else
		{
			return;
		}
		
		// 카메라에 절반이상 사라지면
		if (myTransform.position.x < -4.0f || myTransform.position.y > 3.0f)
		{
			Change_State(WALL_STATE.INACTIVE);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (m_state != WALL_STATE.ACTIVE)
		{
			return;
		}
		
		if (Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name))
		{
			if (BaseGame.chrscript.Get_Power())
			{
				Change_State(WALL_STATE.BREAK);
			}
			else
			{
				BaseGame.chrscript.Set_Damage();
				Change_State(WALL_STATE.BREAK_OUT);
			}
		}
	}
}
