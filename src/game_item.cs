/*
 * Runs a pickup item that has the states INIT, CREATE, ACTIVE, GET and INACTIVE. Create_Object
 * spawns it ACTIVE. Create_ObjectNow spawns it in CREATE, where it first slides right and then
 * turns ACTIVE. Local_Update, called by outside code, either scrolls the item with the game or
 * pulls it toward the character once a magnet collider has touched it. Collecting it plays a rise
 * tween and an effect, then the item becomes INACTIVE and goes back to the pool.
 */
using System;
using UnityEngine;

public class game_item : MonoBehaviour
{
	/// <summary>
	/// Indexed by (int)m_type, so the order must follow MAPITEM_TYPE.
	/// </summary>
	private readonly string[] sprite_name = {
		"item_silver", "item_gold", "item_feather", "item_magnet", 
		"item_food", "item_protective", "item_jewel", "item_orb"
	};
	
	public MAPITEM_TYPE m_type;
	public ITEM_STATE m_state;
	int magnet_viewcnt = 0;

	bool isMagnet = false;

	Collider m_collider;
	string m_playAniname;
	
	public tk2dSprite sprite;
	Transform myTransform;
	
	float m_backmove;
	/// <summary>
	/// The distance a CREATE item travels back before it becomes ACTIVE.
	/// </summary>
	float m_backmovemax = 1f;
	
	void Start()
	{
		if (myTransform == null)
		{
			myTransform = transform;
		}
		
		if (m_collider == null)
		{
			// Caches the components. Init_Create repeats this because Create_* can run before
			// Start.
			m_collider = collider;
		}
	}
	
	public ITEM_STATE State {
		get {
			return m_state;
		}
	}
	
	public MAPITEM_TYPE Type {
		get {
			return m_type;
		}
	}
	
	/// <summary>
	/// Local_Update is not a Unity message, so the item moves only when another script calls it.
	/// </summary>
	public void Local_Update()
	{
		if (isMagnet)
		{
			Update_Magnet();
		}
		else
		{
			Move_Block( -BaseGame.gamespeed );
		}
	}
	
	
	public void Change_State(ITEM_STATE _state)
	{
		m_state = _state;
		
		switch(_state)
		{
		case ITEM_STATE.INIT:
			
			m_collider.enabled = false;
			
			break;
			
		case ITEM_STATE.ACTIVE:
			
			// The sprite is reassigned only when it differs, which skips a needless change on
			// reused objects.
			int tmpid = sprite.GetSpriteIdByName(sprite_name[(int)m_type]);
			
			if (sprite.spriteId != tmpid)
			{
				sprite.spriteId = tmpid;
			}
			
			Set_Magnet(false);
			
			m_collider.enabled = true;
			
			sprite.color = Color.white;
		
			break;
			
		case ITEM_STATE.GET:
			
			Set_Magnet(false);
			
			m_collider.enabled = false;
		
			// The item rises 0.2 units, or 0.1 in the back layer. When the tween finishes,
			// Check_Animation moves it to INACTIVE.
			float _moveposy = 0.2f;

			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_moveposy *= 0.5f;
			}
			
			iTween.MoveBy( gameObject, iTween.Hash("y", _moveposy, "time", 0.3f, "oncomplete", "Check_Animation"));
			
			switch (m_type) {
				case MAPITEM_TYPE.GAME_ITEM_FEATHER:
					
					effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_JUMP, myTransform.position, true);

					break;
	
				case MAPITEM_TYPE.GAME_ITEM_SLIVER:
				case MAPITEM_TYPE.GAME_ITEM_GOLD:
				case MAPITEM_TYPE.GAME_ITEM_JEWEL:
				case MAPITEM_TYPE.GAME_ITEM_ORB:
					effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_COIN, myTransform.position, true);
					
					break;
					
				case MAPITEM_TYPE.GAME_ITEM_FOOD:
					
					effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_HP, myTransform.position, true);
					
					break;
					
				case MAPITEM_TYPE.GAME_ITEM_MAGNET:
				case MAPITEM_TYPE.GAME_ITEM_PROTECTIVE:
					effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_NOR, myTransform.position, true);
					
					break;
			}

			break;
			
		case ITEM_STATE.CREATE:
			
			// Resets the back-slide distance that Move_Block uses up while in CREATE.
			m_backmove = m_backmovemax;
			
			int tmpid2 = sprite.GetSpriteIdByName(sprite_name[(int)m_type]);
			
			if (sprite.spriteId != tmpid2)
			{
				sprite.spriteId = tmpid2;
			}
			
			m_collider.enabled = false;
		
			break;
			
		case ITEM_STATE.INACTIVE:
			
			Set_Magnet(false);
			
			m_collider.enabled = false;
			sprite.color = Color.clear;
			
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
	
	void Set_Magnet(bool _isActive)
	{
		isMagnet = _isActive;
	}

	void Check_Animation()
	{
		if (m_state == ITEM_STATE.GET)
		{
			Change_State(ITEM_STATE.INACTIVE);
		}
	}
	
	void Init_Create()
	{
		if (myTransform == null)
		{
			myTransform = transform;
		}
		
		if (m_collider == null)
		{
			m_collider = collider;
		}
	}

	public void Create_Object(MAPITEM_TYPE _type, Vector3 _pos, Vector3 _scale)
    {
		Init_Create();
		
		m_type = _type;

		// Items spawned at one of these exact depths are pulled 0.03 closer. For example, z 5
		// becomes 4.97.
		if (_pos.z == 0 || _pos.z == -0.01f || _pos.z == 5f)
		{
			_pos.z -= 0.03f;
		}

        myTransform.position = _pos;
		
		if (myTransform.localScale != _scale)
		{
			myTransform.localScale = _scale;
		}

		Change_State(ITEM_STATE.ACTIVE);
    }
	
	public void Create_ObjectNow(MAPITEM_TYPE _type, Vector3 _pos, Vector3 _scale)
	{
		Init_Create();
		
		m_type = _type;

		// Always pulls the item 0.001 forward in local space. Create_Object uses world position
		// instead.
		_pos.z -= 0.001f;
		
        myTransform.localPosition = _pos;
		
		if (myTransform.localScale != _scale) {
			Debug.Log("Create_Object Item   Change _scale = " + _scale + " myTransform.localScale = " + myTransform.localScale);
			myTransform.localScale = _scale;
		}

		Change_State(ITEM_STATE.CREATE);
	}

    public void Move_Block(float _posx)
    {
		if (m_state == ITEM_STATE.CREATE)
		{
			// In CREATE the step becomes positive and doubled, so the item slides right. With
			// gamespeed 0.05, each call moves it 0.1 and takes 0.1 from m_backmove. After 10 calls
			// it becomes ACTIVE, and that call still moves right.
			_posx = Mathf.Abs(_posx) * 2;
			m_backmove -= _posx;
			
			if (m_backmove <= 0)
			{
				m_backmove = m_backmovemax;
				Change_State(ITEM_STATE.ACTIVE);
			}
		}
		
		// INIT and INACTIVE items stay still. GET items keep scrolling while they rise.
		if (m_state != ITEM_STATE.INACTIVE && m_state != ITEM_STATE.INIT)
		{
			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_posx *= BaseGame.ditancespeed;
			}

			myTransform.Translate(_posx, 0, 0);

			// 카메라에 절반이상 사라지면
			if (myTransform.position.x < -4.0f)
			{
				Change_State(ITEM_STATE.INACTIVE);
			}
		}
    }
	
	void Update_Magnet()
	{
		// The counter is reset as soon as it reaches 1, so the move toward the character runs on
		// every call.
		magnet_viewcnt++;
		if (magnet_viewcnt > 0) {
			magnet_viewcnt = 0;
			
			Vector3 _target = BaseGame.chrscript.Get_Position();
			// Aims slightly in front of the character on z.
			_target.z += -0.05f;
			
			iTween.MoveUpdate(gameObject, _target, 1.3f);
		}
	}
	
	void OnTriggerEnter(Collider other)	// 캐릭터가 먹은 경우
	{
		if (Util.Check_ChrGet(other.tag) || Util.Check_ChrGet(other.name))
		{
			Change_State(ITEM_STATE.GET);
			
		}
		else if (other.name == "00_magnet_collider" && isMagnet == false)
		{
			Set_Magnet( true );
		}
	}
}
