/*
 * Sets the UIRoot's automatic height range on Awake, then sets the orthographic size of the camera
 * object named "Camera" from the screen's longer and shorter sides.
 */
using UnityEngine; 

public class IpadGUICamera : MonoBehaviour {

	void Awake()
	{
		UIRoot root = gameObject.GetComponent<UIRoot>();

		root.automatic = true;
		root.manualHeight = 800;
		root.minimumHeight = 320;
		root.maximumHeight = 1500;

		float h = Screen.height;
		float w = Screen.width;
		
		if(h > w)
		{
			h = Screen.width;
			w = Screen.height;
		}
		
		// After the swap, w is the longer side. On 1024x768, 800/1024 = 0.78125 is larger than
		// 480/768 = 0.625, so the size becomes 0.78125.
		float s_h = root.manualHeight / w ;
		float s_w = 480.0f / h;
		
		float s = s_h > s_w ? s_h : s_w;
		
		GameObject cam = GameObject.Find("Camera");
		UnityEngine.Camera camComp = cam.GetComponent<UnityEngine.Camera>();
		
		camComp.orthographicSize = s;
	}
	
}
