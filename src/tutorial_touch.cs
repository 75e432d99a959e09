/*
 * While the tutorial popup is shown, a press sends Set_NextEvnet to Tutorial_Control. Further
 * presses are then ignored for 0.5 seconds, which Update counts down.
 */
using UnityEngine;

public class tutorial_touch : MonoBehaviour 
{
	private float _delayTime = 0.0f;
		
	void OnPress(bool istouch)//OnPress
	{
		if(istouch && BaseGame.tutorialcontrol.tutorialpopup.View)
		{
			// With timeScale at 0, deltaTime is 0 and the countdown never ends, so paused presses
			// skip the wait.
			if(_delayTime == 0.0f || Time.timeScale == 0.0f)
			{
				Util.SendMessage_Obj("Tutorial_Control", "Set_NextEvnet");
				Set_DelayTime();
			}
		}
	}
	
	void Set_DelayTime()
	{
		_delayTime = 0.5f;
	}
	
	void Update()
	{
		if(_delayTime > 0.0f)
		{
			_delayTime -= Time.deltaTime; 
			if(_delayTime < 0.0f)
				_delayTime = 0.0f;
		}
	}
}
