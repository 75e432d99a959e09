/*
 * A click sends Set_NextEvnet to the 74_menu_toturial object.
 */
using UnityEngine;

public class tutorial_menutouch : MonoBehaviour 
{
	void OnClick()
	{
		Util.SendMessage_Obj("74_menu_toturial", "Set_NextEvnet");
	}
	
	void Start()
	{
		
	}
}
