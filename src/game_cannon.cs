using UnityEngine;

/// <summary>
/// Cannon that shoots an NPC at the bird once it comes within range (3, or subpos.x when the map
/// gives a sub position). INIT waits on the road, ACTIVE flies toward the bird faster than the
/// road. A punch knocks the NPC away for score; being hit unpowered costs the bird HP.
/// </summary>
public class game_cannon : MonoBehaviour
{
	CANNON_TYPE m_type;
	CANNON_STATE m_state;
	
	public CANNON_STATE State {
		get {
			return m_state;
		}
	}
	
	BoxCollider m_boxcollider;
	Transform myTransform;
	float _posx;
	float m_firex;			// 발사하는 캐릭터와의 거리
	bool m_isout;			// 맞았거나 부딪힌 뒤 : 화면 밖으로 날아가기만 한다
	readonly float m_firespeed = 0.03f;
	
	public void Change_State(CANNON_TYPE _type, CANNON_STATE _state)
	{
		m_type = _type;
		m_state = _state;
		
		switch (_state)
		{
		case CANNON_STATE.INIT:
			m_isout = false;
			m_boxcollider.enabled = true;
			break;
			
		case CANNON_STATE.ACTIVE:
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_CANNON);
			break;
			
		case CANNON_STATE.INACTIVE:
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

	public void Create_Object(CANNON_TYPE _type, Vector3 _pos, Vector3 _scale)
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
		
		m_firex = 3.0f;
		
		Change_State(_type, CANNON_STATE.INIT);
	}
	
	public void Create_Object(CANNON_TYPE _type, Vector3 _pos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale)
	{
		Create_Object(_type, _pos, _scale);
		
		m_firex = _subpos[0].x;
	}

	public void Move_Block()
	{
		if (myTransform == null || m_state == CANNON_STATE.INACTIVE)
		{
			return;
		}
		
		if (m_isout)
		{
			// 맞은 NPC 는 앞쪽 위로 날아간다
			myTransform.Translate(BaseGame.gamespeed, 0.08f, 0);
		}
		else
		{
			_posx = -BaseGame.gamespeed;
			
			// 발사된 NPC 는 길보다 빨리 다가온다
			if (m_state == CANNON_STATE.ACTIVE)
			{
				_posx -= m_firespeed;
			}
			
			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_posx *= BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx, 0, 0);
			
			if (m_state == CANNON_STATE.INIT 
				&& myTransform.position.x - BaseGame.chrscript.Get_Position().x < m_firex)
			{
				Change_State(m_type, CANNON_STATE.ACTIVE);
			}
		}
		
		// 카메라에 절반이상 사라지면
		if (myTransform.position.x < -4.0f || myTransform.position.y > 3.0f)
		{
			Change_State(m_type, CANNON_STATE.INACTIVE);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (myTransform == null || m_isout || m_state == CANNON_STATE.INACTIVE)
		{
			return;
		}
		
		if (Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name))
		{
			m_isout = true;
			m_boxcollider.enabled = false;
			
			if (BaseGame.chrscript.Get_Power())
			{
				Game_Mgmt.instance.Set_GameScore("npc_body");
				effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_NOR, myTransform.position, true);
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_NPC);
			}
			else
			{
				BaseGame.chrscript.Set_Damage();
			}
		}
	}
}
