using UnityEngine;

public class game_deco : MonoBehaviour {

	private DECO_TYPE m_type;					//deco type
	private OBJ_STATE m_state;					//states
	private tk2dSprite m_sprite;				//animation handler
	private Transform myTransform;				//used for position setting
	private float _posx;

	public OBJ_STATE State
	{
		get
		{
			return m_state;
		}
	}

	public void Change_State(DECO_TYPE _type, OBJ_STATE _state){
		//set deco type
		m_type = _type;
		//set state
		m_state = _state;
		//Do State changing properties
		switch (_state) {
		case OBJ_STATE.INIT:
			break;
		case OBJ_STATE.ACTIVE:
			//set image for specific deco type
			string imagename = string.Format ("deco_{0:00}_type_{1:00}", BaseGame.game_thema, ((int)_type+1));
			// The image name joins the theme and the type. The type is 0-based and the number is
			// 1-based, both padded to two digits, so theme 2 and type 0 give "deco_02_type_01".
			int newsprite = m_sprite.GetSpriteIdByName(imagename);

			// The sprite is only assigned when the id differs, so a reused object that keeps its
			// image is not reassigned.
			if(m_sprite.spriteId != newsprite)
				m_sprite.spriteId = newsprite ;
			break;
		case OBJ_STATE.INACTIVE:
			Delete_Object();
			break;
		}
	}

	private void Init_Deco(){
		if (m_sprite == null)
			m_sprite = gameObject.GetComponent<tk2dSprite>();

		if (myTransform == null)
			myTransform = transform;
	}

	public void Change_State(OBJ_STATE _state){
		// Caches the sprite and transform before any other call needs them.
		Init_Deco ();

		m_state = _state;
	}

	/// <summary>
	/// Hands the object and its scale to the pool when one exists, and destroys it otherwise.
	/// </summary>
	public void Delete_Object(){
		// use garbage control for asset deletion
		if (BaseGame.garbagecontrol != null)
			BaseGame.garbagecontrol.Recive_GameObject(gameObject, myTransform.localScale);
		else
			Destroy(gameObject);
	}

	//set position and scale on object creation
	public void Create_Object(DECO_TYPE _type, Vector3 _pos, Vector3 _scale){

		Init_Deco ();
		//set local position
		myTransform.localPosition = _pos;
		//set scale using transform
		if (myTransform.localScale != _scale)
			myTransform.localScale = _scale;
		//set state
		Change_State (_type, OBJ_STATE.ACTIVE);
	}



	//for manual pixel position changing
	public void Move_Block(){		
		//first check if correct state
		if (m_state == OBJ_STATE.ACTIVE && myTransform != null) {			
			// The step is negative, so the deco moves left by the game speed each call.
			_posx = -BaseGame.gamespeed;

			//check if in background layer
			if (Util_Game.Get_BackLayer (myTransform.position.z))
				_posx *= BaseGame.ditancespeed;			

			//translate to position
			myTransform.Translate (_posx, 0, 0);

			//check if left the screen on the left side
			if (myTransform.position.x < -4)
				Change_State(m_type, OBJ_STATE.INACTIVE);
		}
	}
}
