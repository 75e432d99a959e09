/*
 * Sets up the GUI root and camera, then after one second starts loading the title scene in the
 * background.
 */
using UnityEngine;

public class Splash_Control : MonoBehaviour {

    public UIRoot root;
    public Camera camera;

    void Start()
    {
        Util_Setting.Set_GuiStting(root, camera);
        Invoke("Set_NextScene2", 1.0f);
    }

    void Set_NextScene2()
    {
        Application.LoadLevelAsync(Scene_Type.Menu_Title.ToString());
    }
}
