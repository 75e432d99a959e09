/*
 * Runs a pooled meteor. Ready_Meteo or Create_Meteo place it in the hidden INIT state. Outside
 * code turns it ACTIVE, showing it and enabling its collider. When the character crashes into it,
 * it enters HIT, which plays a sound, may award score and sends it right. When the hit clip
 * finishes, it drops an item outside the tutorial and returns through INACTIVE to INIT.
 */
using System;
using UnityEngine;

public class game_meteo : MonoBehaviour
{
	float m_meteo_speed;

	private METEO_STATE m_state;
	public tk2dSpriteAnimator animSprite;
	/// <summary>
	/// Indexed by (int)state, so the order must follow METEO_STATE.
	/// </summary>
	private readonly string[] _aniname = new string[] {
		"meteo_idle", "meteo_idle", "meteo_hit", "meteo_idle"
	};
	
	Transform myTransform;
	Collider myCollider;
	bool isforwardlayer;

	void Start ()
	{
		if (!myCollider)
		{
			myCollider = collider;
		}
		
		if (!myTransform)
		{
			myTransform = transform;
		}
	}
	
	public bool Get_Idle() {
		
		if (m_state == METEO_STATE.INIT || m_state == METEO_STATE.INACTIVE)
		{
			return true;
		}
		
		return false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (BaseGame.game_state == GAME_STATE.GAME && BaseGame.isPause == false) {
			Move_Block(m_meteo_speed);
		}
	}
	
	private string Get_AniName(METEO_STATE _state)
	{
		return _aniname[(int)_state];
	}

	public void Change_State(METEO_STATE _state)
	{
		m_state = _state;

		if (_state != METEO_STATE.INACTIVE && _state != METEO_STATE.INIT)
		{
			animSprite.Play(Get_AniName(_state));
		}

		switch (_state)
		{
		case METEO_STATE.INIT:
			animSprite.Stop();
			
			myCollider.enabled = false;
			animSprite.renderer.enabled = false;
			
			break;

		case METEO_STATE.ACTIVE:
			animSprite.renderer.enabled = true;
			
			myCollider.enabled = true;

			break;

		case METEO_STATE.HIT:
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_METEO);	// Sound
			
			myCollider.enabled = false;
			
			if (Application.loadedLevelName == Scene_Type.Game_Main.ToString() ||
			Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
			{
				if (BaseGame.chrscript.Get_Power())
				{
					// meteo give score and changed speed
					m_meteo_speed = 0.03f;
					
					Game_Mgmt.instance.Set_GameScore("meteo");
				}
				else
				{
					m_meteo_speed = 0.01f;
				}
			}

			break;

		case METEO_STATE.INACTIVE:	// 여기로 들어가고, INIT에서 애니메이션 ㅣ지운다.
			myCollider.enabled = false;
			animSprite.renderer.enabled = false;
			Change_State(METEO_STATE.INIT);
			
			break;
		}
	}

	void Event_CompleteAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
	{
		if (m_state == METEO_STATE.HIT)
		{
			if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString()) {
				Util_Game.Create_Item(myTransform.position, myTransform.localScale);
			}
			
			// INACTIVE falls through to INIT, which hides the meteor until it is activated again.
			Change_State(METEO_STATE.INACTIVE);
		}
	}

	/// <summary>		
	/// Must Call One Time (static object)		
	/// </summary>		
	public void Create_Meteo(Vector3 _pos)
	{
		// 1. 초기화
		if (myCollider == null)
		{
			myTransform = transform;
	
			// The callback is wired only while myCollider is null, so repeat calls keep a single
			// handler.
			animSprite.AnimationCompleted = Event_CompleteAnimation;
	
			myCollider = GetComponent<Collider>();
		}
	
		// 2. Object 설정
		myTransform.localPosition = _pos;
		
		Change_State(METEO_STATE.INIT);
	}
	
    public void Ready_Meteo(Vector3 _pos, Vector3 _scale, float _speed, bool _forward)
    {
		// Only stores the flag. Position, scale and speed are set here, while visibility waits for
		// ACTIVE.
		isforwardlayer = _forward; 
		
		myTransform.localPosition = _pos;
		
		if (myTransform.localScale != _scale) {
			myTransform.localScale = _scale;
		}
		
        m_meteo_speed = _speed;
		Change_State(METEO_STATE.INIT);
    }
	
    public void Move_Block(float _posx)
    {
		if (myTransform != null && m_state != METEO_STATE.INACTIVE && m_state != METEO_STATE.INIT)
		{
			// Back-layer meteors scale their step by ditancespeed. A hit meteor moving right never
			// crosses the -4 exit on its own.
			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_posx *= BaseGame.ditancespeed;
			}

			myTransform.Translate(_posx, 0, 0);

			// 카메라에 절반이상 사라지면
			if (myTransform.position.x < -4.0f)
			{
				Change_State(METEO_STATE.INACTIVE);
			}
		}
    }
	
	void OnTriggerEnter(Collider other)	// 캐릭터가 손대멸 움직인다
	{
		if (Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name))
		{
			if (m_state == METEO_STATE.ACTIVE)
			{
				Change_State(METEO_STATE.HIT);
			}
		}
	}
}
