/*
 * Drives a pooled scripted event block that scrolls left with the game and is removed either when
 * it leaves the screen or when the character's body touches it. Create_Object places, scales and
 * activates it. Move_Block shifts it each call while it is ACTIVE. Reaching INACTIVE hands the
 * object back to the garbage controller, or destroys it when there is none.
 */
using UnityEngine;

public class game_event : MonoBehaviour
{	
	EVENT_TYPE m_type;
	OBJ_STATE m_state;
	
	public OBJ_STATE State {
		get {
			return m_state;
		}
	}
	
	BoxCollider m_boxcollider;
	Transform myTransform;
	float _posx;
	
	// Create_Object에서 셋팅을 하면, 멤버변수를 셋팅함
	public void Change_State(EVENT_TYPE _type, OBJ_STATE _state)
	{
		// The type and state are stored before the switch, so even INACTIVE, which removes the
		// object, leaves m_type and m_state current.
		m_type = _type;
		m_state = _state;
		
		switch (_state)
		{
		case OBJ_STATE.INIT:	
			break;
			
		case OBJ_STATE.ACTIVE:
			break;
			
		case OBJ_STATE.INACTIVE:
			Delete_Object();
			break;
		
		default:
			break;
		}
	}
	
	public void Change_State(OBJ_STATE _state)
	{
		// The collider is fetched lazily because this overload can be called on a recycled object
		// before Create_Object has run.
		if (m_boxcollider == null)
		{
			m_boxcollider = GetComponent<BoxCollider>();
		}
		
		myTransform = transform;
		
		m_boxcollider.enabled = true;
		
		// Forwards with the stored m_type, so a caller can change only the state.
		Change_State(m_type, _state);
	}

	public void Delete_Object()
	{
		if (BaseGame.garbagecontrol != null)
		{
			// The scale is passed along with the object, which lets the pool reuse it at the same
			// size.
			BaseGame.garbagecontrol.Recive_GameObject(this.gameObject, myTransform.localScale);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

    public void Create_Object(EVENT_TYPE _type, Vector3 _pos, Vector3 _scale)
    {
		
		if (m_boxcollider == null)
		{
			m_boxcollider = GetComponent<BoxCollider>();
		}
		
		myTransform = transform;
		
        myTransform.localPosition = _pos;
        myTransform.localScale = _scale;
		
		m_boxcollider.enabled = true;
		
		Change_State(_type, OBJ_STATE.ACTIVE);
    }

    public void Move_Block()
    {
		// Does nothing until Create_Object or Change_State(OBJ_STATE) has cached the transform.
		if (myTransform == null)
		{
			return;
		}
		
        if (m_state == OBJ_STATE.ACTIVE)
        {
			_posx = -BaseGame.gamespeed;

			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				// Blocks in the back layer scroll at the scaled ditancespeed rate, so they move at
				// a different speed than front blocks.
				_posx *= BaseGame.ditancespeed;
			}
			
            myTransform.Translate(_posx, 0, 0);

            // 카메라에 절반이상 사라지면
            if (myTransform.position.x < -4.0f)
            {
                Change_State(m_type, OBJ_STATE.INACTIVE);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
		if (Util.Check_ChrBody(other.name) || Util.Check_ChrBody(other.tag))
		{
			// The touched block's name goes to Tutorial_Control before the block deactivates
			// itself.
			Util.SendMessage_Obj("Tutorial_Control", "Set_ChaneEvnet", myTransform.name);
			
			Change_State(m_type, OBJ_STATE.INACTIVE);
		}
    }
	
}
