/*
 * Runs a pet companion that follows the jump input vertically. Set_Pet records its start position
 * and resets it to INIT. APPEAR shows the pet and plays its start clip, and Check_Animation then
 * advances it to MOVE. WARP switches layers by moving it and zooming the camera. ENDMOVE flies it
 * off along a path and then switches the game to its result state.
 */
using System;
using UnityEngine;

public class game_pet : MonoBehaviour
{
	/// <summary>
	/// Indexed by (int)PET_TYPE, and state_name by (int)PET_STATE. state_name has three entries, so
	/// Get_AnimationName works only for states whose value is below three.
	/// </summary>
	private readonly string[] type_name = {
		"cloud", "hak", "turtle", "tiger", "croc", "dragon"
	};
	
	private readonly string[] state_name = {
		"start", "idle", "end"
	};


	PET_TYPE type;
	PET_STATE state;
	public SmoothMoves.BoneAnimation pet_animation;
	
	Transform myTransform;

	bool m_isForWordLayer;
	Vector3 start_pos;
	int m_delaycnt = 0;
	
	void Update()
	{
		m_delaycnt++;
		// The first three Update calls are skipped, and animation checks and movement start on the
		// fourth.
		if (m_delaycnt <= 3) {
			return;
		}
		
		Check_Animation();
		
		Update_Move();
	}

	public void Set_Pet(PET_TYPE _type)
	{
		type = _type;
		
		if (myTransform == null)
		{
			myTransform = transform;
			// Captured only on the first Set_Pet, and reused later as the forward-layer spawn
			// point.
			start_pos = myTransform.position;
		}

	    Change_State(PET_STATE.INIT);
	}

	private string Get_AnimationName(PET_TYPE _type, PET_STATE _state)
	{
		return string.Format("{0}_{1}", 
			type_name[(int)_type], state_name[(int)_state]);
	}

	public void Change_State(PET_STATE _state)
	{
		// Re-reads the global layer flag on every state change, so WARP and APPEAR place the pet
		// on the current layer.
		m_isForWordLayer = BaseGame.forwordlayer;
		state = _state;

		switch (_state)
		{
		case PET_STATE.INIT:
			pet_animation.renderer.enabled = false;
			BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE, false);
			
			break;
			
		case PET_STATE.APPEAR:
			Set_PetPosition();
			pet_animation.renderer.enabled = true;
			pet_animation.Play(Get_AnimationName(type, _state));
			
			BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE, true);
			break;
			
		case PET_STATE.MOVE:
			pet_animation.Play(Get_AnimationName(type, _state));
			break;
			
		case PET_STATE.WARP:
			Set_PetPosition();
			
			if (m_isForWordLayer)
			{
				camera_script.instance.Change_State(CAMERA_STATE.ZOOM_OUT);
			}
			else
			{
				camera_script.instance.Change_State(CAMERA_STATE.ZOOM_IN);
			}

			// WARP is never left as the state. It switches straight to MOVE after moving the pet.
			Change_State(PET_STATE.MOVE);
			break;
			
		case PET_STATE.INACTIVE:
			BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE, false);
			
			pet_animation.Play(Get_AnimationName(type, _state));
			break;
			
		// 게임 종료후, 자연스럽게 이동한후 게임결과로 넘어간다
		case PET_STATE.ENDMOVE:
			// Five path points relative to the current position: a small dip back, then forward
			// 0.5, 3 and 5 units, each with a random vertical offset.
			Vector3[] inputPath = new[] { 
				myTransform.position, 
				new Vector3(myTransform.position.x - 0.4f, myTransform.position.y + UnityEngine.Random.Range(-0.3f, 0.3f), myTransform.position.z), 
				new Vector3(myTransform.position.x + 0.5f, myTransform.position.y + UnityEngine.Random.Range(-0.3f, 0.6f), myTransform.position.z), 
				new Vector3(myTransform.position.x + 3f, myTransform.position.y + UnityEngine.Random.Range(-0.5f, 0.7f), myTransform.position.z), 
				new Vector3(myTransform.position.x + 5f, myTransform.position.y - UnityEngine.Random.Range(-0.4f, 0.5f), myTransform.position.z) };

			// The pet waits 3 seconds, then flies the path over 2 seconds.
			iTween.MoveTo(this.gameObject, iTween.Hash("path", inputPath, "time", 2, "delay", 3,
													"easeType", iTween.EaseType.easeInOutCubic, "oncomplete", "Check_MoveEnd"));
			
			break;
		}
	}

	void Check_MoveEnd()
	{
		effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.FEVER, false);
		// This completion callback is what moves the game to GAME_RESULT.
		BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_RESULT);
	}

	void Set_PetPosition()
	{
		if (m_isForWordLayer)
		{
			myTransform.position = start_pos;
		}
		else
		{
			// The back-layer spawn point is a fixed world position. Only the forward layer uses
			// start_pos.
			myTransform.position = new Vector3(-1f, 0.5f, 5);
		}

		myTransform.localScale = Util_Game.Get_ChrScale(m_isForWordLayer, false);
	}

	void Update_Move()
	{
		if (BaseGame.game_state != GAME_STATE.GAME)
		{
			return;
		}
		
		float _movepos = 0;
		if (state == PET_STATE.MOVE)
		{
			if (BaseGame.isjumpPress) {
				
				if (m_isForWordLayer) {
					if (transform.localPosition.y < 0.35f) {
						// While jump is held, the pet rises by deltaTime (about 0.0167 at 60 fps)
						// up to local y 0.35 in the forward layer, or at half that rate up to 0.7
						// in the back layer. Because the limit is checked before the step, the pet
						// can pass it by one step.
						_movepos = Time.deltaTime;
					}
				} else {
					if (transform.localPosition.y < 0.7f) {
						_movepos = Time.deltaTime * 0.5f;
					}
				}
			} else {
				
				if (m_isForWordLayer) {
					if (transform.localPosition.y > -0.7f) {
						// With jump released, it sinks to -0.7 in the forward layer or to 0 in the
						// back layer.
						_movepos = -Time.deltaTime;
					}
				} else {
					if (transform.localPosition.y > 0) {
						_movepos = -(Time.deltaTime * 0.5f);
					}
				}
			}
			
			if (_movepos != 0)
			{
				transform.Translate(0, _movepos, 0);
			}
		}
	}

	void Check_Animation()
	{
		if (BaseGame.game_state != GAME_STATE.GAME)
		{
			return;
		}
		
		// When the APPEAR or INACTIVE clip has finished, the pet advances, so APPEAR leads to MOVE
		// and INACTIVE back to INIT.
		if (state == PET_STATE.APPEAR || state == PET_STATE.INACTIVE)
		{
			if (pet_animation.IsPlaying(Get_AnimationName(type, state)) == false)
			{
				if (state == PET_STATE.APPEAR)
				{
					Change_State(PET_STATE.MOVE);
				}
				else if (state == PET_STATE.INACTIVE)
				{
					Change_State(PET_STATE.INIT);
				}
			}
		}
	}
}
