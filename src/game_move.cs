/*
 * Scrolls the object left by the game speed on each physics step while unpaused and in the game or
 * tutorial. It skips this when the speed is zero or the transform is not yet cached.
 */
using UnityEngine;

public class game_move : MonoBehaviour
{
	Transform myTransform;
	float _posx;
	
	void Start() {
		if (myTransform == null) {
			myTransform = transform;
		}
	}

	void FixedUpdate()
	{
		if ( BaseGame.isPause ) return;
		
		Move_Block();
	}

    public void Move_Block()
    {
		if ( BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial )
		{
			if (BaseGame.gamespeed != 0 && myTransform != null)
			{
				_posx = -BaseGame.gamespeed;
	            myTransform.Translate(_posx, 0, 0);
			}
		}
    }
}
