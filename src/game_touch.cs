/*
 * Maps screen-button presses to character actions. The left button makes the character jump while
 * held, and the other button punches.
 */
using UnityEngine;

public class game_touch : UIButtonMessage 
{
	public bool m_isleft;
	bool m_press;

	void OnPress (bool isPressed)
	{
        //  앞쪽만 체크, 뒷쪽에서 계속 터치가 바껴서 
		if (isPressed && trigger == Trigger.OnClick)
		{
			m_press = true;
			
			if (m_isleft)
			{
				BaseGame.chrscript.Action_Jump_Up();
			}
			else
			{
				BaseGame.chrscript.Action_Punch();
			}
		}
		else if (!isPressed)
		{
			m_press = false;
			
			if (m_isleft)
			{
				BaseGame.chrscript.Action_Jump_Down();
			}
		}
	}
	
	void update()
	{
		// Repeats the jump-up call while the left button stays pressed.
		if (m_press && m_isleft)
		{
			BaseGame.chrscript.Action_Jump_Up();
		}
	}

}
