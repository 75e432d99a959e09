/*
 * Shows a loading screen with a random tip and frees global data and unused assets. It then loads
 * the scene named by BaseGame.loadState asynchronously and reads its progress each frame.
 */
using UnityEngine;
using System.Collections;
using System;

public class Loading_Control : MonoBehaviour {

	public UIRoot root;
	public Camera camera;
	public UILabel label_tip;
    public UISprite back_img;

	public bool isLoadActive = false;
	private AsyncOperation async 	= null;       
	private float       progress;


	// 초기화
    void Start() 
    {
        // Height over width: a 960 by 720 screen gives 0.75. Only ratios from 0.745 to 0.755
        // stretch the background to height 620.
        float window_aspect = (float)Screen.height / (float)Screen.width;

        //Device size 720 * 960
        if (window_aspect >= (720 / 960.0f - 0.005f)
            && window_aspect <= (720 / 960.0f + 0.005f))
        {
            back_img.transform.localScale = new Vector3(back_img.transform.localScale.x, 620, 1);
        }    
        

        Util_Setting.Set_GuiStting(root, camera);
        label_tip.text = Text_Game.Get_text(TestType.Common, "TIP_1", UnityEngine.Random.Range(0, 34));

        Util_Game.Set_LoadingImg(true);
        BaseGame.clearGlobalData();
        GC.Collect();
        Resources.UnloadUnusedAssets();

		isLoadActive 				= true;
		// StartCoroutine runs loadScene up to its first yield, so async is set before the first
		// Update reads it.
		StartCoroutine(loadScene());
	}


    IEnumerator loadScene()
	{
		async 			    = Application.LoadLevelAsync(BaseGame.loadState.ToString());

        yield return 		async;
	}

	void Update() 
	{
		progress				= async.progress;
	}
}
