/*
 * Runs a luck bag that comes back over and over. It spawns at a random layer, scrolls left while
 * bobbing, and when the character touches it with power it plays a hit clip that can drop items,
 * then speeds up. INACTIVE leads straight back to INIT, which repositions the bag for reuse.
 * Outside code must move it from INIT to ACTIVE. Create_LuckBag wires the animation callbacks and
 * performs the first INIT.
 */
using System;
using UnityEngine;

public class game_luckbag : MonoBehaviour
{
	float m_luckbag_speed;
	private LUCKBAG_STATE m_state;
	public tk2dSpriteAnimator animSprite;
	/// <summary>
	/// Get_AniName indexes this by the state's integer value, so the order must match
	/// LUCKBAG_STATE.
	/// </summary>
	private readonly string[] _aniname = new string[] {
		"luckbag_idle", "luckbag_idle", "luckbag_hit", "luckbag_idle"
	};
	Transform myTransform;
	Collider myCollider;
	Vector3 luckbag_basepos;

	bool isforwardlayer;
	/// <summary>
	/// Starts at 1 and goes up on each hit. It raises both the scroll speed and the bob rate.
	/// </summary>
	int m_luckbag_hitcount = 1;
	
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
		
		if (m_state == LUCKBAG_STATE.INIT || m_state == LUCKBAG_STATE.INACTIVE)
		{
			return true;
		}
		
		return false;
	}

	// Update is called once per frame
	void Update ()
	{
		// && binds tighter than ||. The bag moves either in an unpaused game, or in the tutorial
		// scene while the character runs.
		if (BaseGame.game_state == GAME_STATE.GAME && BaseGame.isPause == false ||
		Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString() && BaseGame.chrscript.Chr_State == CHR_STATE.RUN) {
			Move_Block(m_luckbag_speed);
		}
	}
	
	private string Get_AniName(LUCKBAG_STATE _state)
	{
		return _aniname[(int)_state];
	}

	public void Change_State(LUCKBAG_STATE _state)
	{
		m_state = _state;

		if (_state != LUCKBAG_STATE.INACTIVE && _state != LUCKBAG_STATE.INIT)
		{
			animSprite.Play(Get_AniName(_state));
		}

		switch (_state)
		{
		case LUCKBAG_STATE.INIT:
			
			animSprite.Stop();
			
			// Random.Range(0, 10) returns 0 to 9, so only 6 to 9 pass. That puts the bag in the
			// forward layer 40% of the time.
			isforwardlayer = (UnityEngine.Random.Range(0, 10) > 5) ? true : false;
			
			if (isforwardlayer)
				myTransform.localPosition = new Vector3(2f, 0, -0.06f);
			else
				myTransform.localPosition = new Vector3(2f, 0.4f, 4.95f);
			
			myTransform.localScale = Util_Game.Get_ChrScale(isforwardlayer, false);
			m_luckbag_hitcount = 1;
			
			// The base position anchors the bobbing in Update_HeightMove.
			luckbag_basepos = myTransform.localPosition;
			
			animSprite.renderer.enabled = true;
			
			if (BaseGame.game_state == GAME_STATE.GAME)
			{
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_BOMB);	// Sound
			}

			break;

		case LUCKBAG_STATE.ACTIVE:
			// A leftward speed that grows with the hit count. At 1 hit it is -0.007, and after the
			// first hit (count 2) it is -0.009.
			m_luckbag_speed = -(0.005f + m_luckbag_hitcount * 0.002f);
			myCollider.enabled = true;
			
			break;

		case LUCKBAG_STATE.HIT:
			
			if (Game_Mgmt.instance != null)
			{
				Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.LUCKBAG, 1);
			}
			
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_BOKJOO);	// Sound
			
			m_luckbag_hitcount++;
			// A positive speed pushes the bag right during the hit clip. It is never zero, so the
			// bag still drifts.
			m_luckbag_speed = Time.deltaTime * (UnityEngine.Random.Range (1.7f, 1.8f));	// 위치에 따른 스피드 조절로, 멈춰있어도 속도는 있어야 한다
			myCollider.enabled = false;				// 클릭 안됨, 판정 안됨, multyhit 바람가능성있음
			
			break;

		case LUCKBAG_STATE.INACTIVE:	// 여기로 들어가고, INIT에서 애니메이션 ㅣ지운다.
			myCollider.enabled = false;
			animSprite.renderer.enabled = false;
			// Goes straight to INIT, which shows the bag again at a fresh spawn point.
			Change_State(LUCKBAG_STATE.INIT);
			
			break;
		}
	}

	void Event_CompleteAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
	{
		if (m_state == LUCKBAG_STATE.HIT)
		{
			// After the hit clip ends the bag becomes ACTIVE again, which restores a leftward
			// speed based on the new hit count.
			Change_State(LUCKBAG_STATE.ACTIVE);
		}
	}
	
	void Event_UserAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip, int frame) {
		// Items drop on the clip frame tagged "drop_item", and only while the state is still HIT.
		if (clip.frames[frame].eventInfo == "drop_item" && m_state == LUCKBAG_STATE.HIT)
		{
			Util_Game.Create_Item(myTransform.position, myTransform.localScale);
		}
	}
	
	/// <summary>		
	/// Must Call One Time (static object)		
	/// </summary>		
	public void Create_LuckBag()
	{
		// 1. 초기화
		if (myCollider == null)
		{
			// The callbacks are attached only while myCollider is still null, so a repeat call
			// does not attach them again.
			myTransform = transform;
			
			animSprite.AnimationCompleted = Event_CompleteAnimation;
			animSprite.AnimationEventTriggered = Event_UserAnimation;
	
			myCollider = GetComponent<Collider>();
		}
	
		// 2. Object 설정
		Change_State(LUCKBAG_STATE.INIT);
	}
	
    public void Move_Block(float _posx)
    {
		if (myTransform != null && m_state != LUCKBAG_STATE.INACTIVE && m_state != LUCKBAG_STATE.INIT)
		{
			if (Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_posx *= BaseGame.ditancespeed;
			}

			myTransform.Translate(_posx, 0, 0);

			// 카메라에 절반이상 사라지면
			if (myTransform.position.x < -4.0f)
			{
				Change_State(LUCKBAG_STATE.INACTIVE);
			}
			
			// 이동만 설정, Active때 높이조절
			Update_HeightMove();
		}
    }
	
	// Update HeightMove
	private float _speed;
	private float _movepos;

	void Update_HeightMove()
	{
		if (m_state == LUCKBAG_STATE.ACTIVE)
		{
			// Bob rate in radians per second. At hitcount 1 it is 2.2, and each hit adds 0.2.
			_speed = Time.time * (2f + m_luckbag_hitcount * 0.2f);
			
			if (isforwardlayer)
			{
                _movepos = Mathf.Sin(_speed) * 0.6f;
			}
			else
			{
                _movepos = Mathf.Sin(_speed) * 0.25f;
			}
			
			// The y and z values come from the base position, while x keeps the scrolled value.
			myTransform.position = new Vector3(myTransform.position.x , 
							luckbag_basepos.y + _movepos, luckbag_basepos.z);
		}
	}
	
	void OnTriggerEnter(Collider other)	// 캐릭터가 손대멸 움직인다
	{

		if (BaseGame.game_state == GAME_STATE.GAME || Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
		{
			if (Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name))
			{
				// Touches without power, or outside ACTIVE, do nothing.
				if (BaseGame.chrscript.Get_Power() && m_state == LUCKBAG_STATE.ACTIVE)
				{
					Change_State(LUCKBAG_STATE.HIT);
				}
			}
		}
	}
}
