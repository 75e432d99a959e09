/*
 * Runs a pooled road tile whose sprite is chosen by theme and road type. Create_Object sets the
 * sprite, position and scale and makes the tile ACTIVE. Move_Block must be called every frame and
 * scrolls it left in world space. Past x -4 the tile goes INACTIVE, turning transparent and
 * returning to the pool, or being destroyed when there is no pool.
 */
using UnityEngine;

public class game_road : MonoBehaviour
{
	Transform myTransform;
	
	ROAD_TYPE m_type;
	OBJ_STATE m_state;
    tk2dSprite m_sprite;
	
	float _posx;
	
	public OBJ_STATE State {
		get {
			return m_state;
		}
	}
	
	private string Get_AniName(ROAD_TYPE _type)
	{
		// Both numbers are zero-padded to two digits, and the type is shifted by one. For example,
		// theme 3 with type 0 gives "road_03_type_01".
		return string.Format("road_{0:00}_type_{1:00}", BaseGame.game_thema, (int)_type+1);
	}
	
	// Create_Object에서 셋팅을 하면, 멤버변수를 셋팅함
	public void Change_State(ROAD_TYPE _type, OBJ_STATE _state)
	{
		// 아이템의 멤버변수를 셋팅
		m_type = _type;
		m_state = _state;
		
		switch (_state)
		{
		case OBJ_STATE.INIT:
			break;
			
		case OBJ_STATE.ACTIVE:
			m_sprite.color = Color.white;
			break;
			
		case OBJ_STATE.INACTIVE:
			// Clearing the colour hides the tile before it is pooled, and ACTIVE sets it back to
			// white.
			m_sprite.color = Color.clear;
			Delete_Object();
			break;
		
		default:
			break;
		}
	}
	
	public void Change_State(OBJ_STATE _state)
	{
		// Ensures the sprite and transform are cached, since this overload can run before
		// Create_Object.
		Init_Road();
		
		Change_State(m_type, _state);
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
	
	void Init_Road()
	{
		if (m_sprite == null)
		{
			m_sprite = GetComponent<tk2dSprite>();
		}
		
		if (myTransform == null)
		{
			myTransform = transform;
		}
	}
	
	// 타입은 삭재되는 Object와 합체시킴
	public ROAD_TYPE Get_Type()
	{
		return m_type;
	}

    public void Create_Object(ROAD_TYPE _type, Vector3 _pos, Vector3 _scale)
    {
		// m_sprite 가 초기화가 deactive에 있을수 있음, 부를수 있는곳 모두 체크해주어야 한다
		Init_Road();
		
		int tmpid = m_sprite.GetSpriteIdByName(Get_AniName(_type));
		
		if (m_sprite.spriteId != tmpid)
		{
			m_sprite.spriteId = tmpid;
		}
		
        myTransform.localPosition = _pos;

		if (myTransform.localScale != _scale) {
			myTransform.localScale = _scale;
		}
		
		Change_State(_type, OBJ_STATE.ACTIVE);
    }

    /// <summary>
    /// Must Call Every Frame
    /// </summary>
    public void Move_Block()
    {
        if (m_state == OBJ_STATE.ACTIVE)
        {
			_posx = -BaseGame.gamespeed;
			
			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_posx *= BaseGame.ditancespeed;
			}
			
            // Unlike the other blocks, this one translates in world space, so a parent rotation or
            // scale does not affect the step.
            myTransform.Translate(_posx, 0, 0, Space.World);

            // 카메라에 절반이상 사라지면
            if (myTransform.position.x < -4.0f)
            {
                Change_State(m_type, OBJ_STATE.INACTIVE);
            }
        }
    }
}
