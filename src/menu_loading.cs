/*
 * Shows a spinner panel: Show_Loading sets the active flag and moves the panel in, Update turns
 * loading_img about z by an angle growing 180 degrees per second of Time.time while the flag is
 * set, and Hide_Loading clears it and marks the panel inactive in the loaded scene's UI
 * controller.
 */
using UnityEngine;

public class menu_loading : MonoBehaviour {

	bool m_isActive;
	public Transform loading_img;
	
	public void Show_Loading () {
		Init_Loading();
		Util.Move_Panel(gameObject, true, false);
	}
	
	void Hide_Loading () {
		Set_Loadint(false);
		Util.Move_Panel(gameObject, false, false);
		if(Application.loadedLevelName == Scene_Type.Game_Main.ToString()) {
			BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false);
		} else if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString()) {
			BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
		} 
	}
	
	void Init_Loading () {
		Set_Loadint(true);
	}
	
	void Set_Loadint (bool _isActive) {
		m_isActive = _isActive;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_isActive) {
			var angle = loading_img.rotation.z + Time.time * 2.0f * 90;
			loading_img.rotation = Quaternion.Euler(0,0,-angle);
		}
	}
}
