/*
 * Bottom bar of the world map. Its buttons lead to the main menu, the game scene, the mission
 * panel or the current stage, and each plays the button sound. Set_MainMenu hides the map and this
 * bar before switching state.
 */
using UnityEngine;

public class menu_worldbottom : MonoBehaviour 
{
	public void Show_WorldBottom()
    {
        Util.Move_Panel(gameObject, true, false);
    }
	
	private void Hide_WorldBottom()
    {
        Util.Move_Panel(gameObject, false, false);
		if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
		    BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
		}
    }
	
	private void Set_MainMenu()
	{
		Util.SendMessage_UiPanel("30_world_map", "Hide_WorldMap");
		Hide_WorldBottom();
	    BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
	}
	
	private void Set_Start()
	{
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_SCENE);
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
	}
	
	 private void Set_Mission()
	{
		Util.SendMessage_UiPanel("17_menu_wmission", "Show_Mission");
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
	}
	
	private void Quick_Select_StageRank()
	{
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		// Forwarded by name to the world map, whose method of the same name opens the current
		// stage's info.
		GameObject.Find("30_world_map").SendMessage("Quick_Select_StageRank");
	}
}
