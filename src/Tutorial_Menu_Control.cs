/*
 * Drives a step-by-step main-menu tutorial as a state machine. Change_TutorialState places a
 * highlight button, the explanation label's panel and a pointer arrow, and triggers other menu
 * panels by name through Util.SendMessage_Obj. Most steps call ReplaceTUTO, which stores a
 * progress number in Globle.TutorialRate and posts it to the server in a coroutine. Set_NextEvnet
 * advances one step at a time. At step 8, a completed progress post requests the notice panel, and
 * a successful notice hides this tutorial.
 */
using UnityEngine;
using System.Collections;

public class Tutorial_Menu_Control : MonoBehaviour 
{
    public TUTORIAL_MENU_STATE m_state;

	public GameObject tutorial_btn;
	public GameObject tutorial_back;
	public GameObject tutorialpoint;
	public UILabel tutorialexplane;

	//判断系统菜单显示用
	private bool m_tutorialmenu_active = false;

	public void Show_Tutorial_Menu()
	{
		m_tutorialmenu_active = true;
		Util.Move_Panel(this.gameObject,true);
	}

	private void Hide_Tutorial_Menu()
	{
		m_tutorialmenu_active = false;
		BaseGame.sound.Play_MultySound (Re_Sound.EFF_BUTTON);
		Util.Move_Panel (this.gameObject,false);
		// Only in the main-menu scene is the panel also deactivated through BaseGame.uicontrol; in
		// other scenes it is only moved out by Util.Move_Panel.
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
		}
	}


	void Start () 
	{
		// Each time the component starts, the tutorial restarts at step 1, which sends progress
		// 200.
		Change_TutorialState (TUTORIAL_MENU_STATE.TUTORIALMENU_1);
	}

	public void Change_TutorialState(TUTORIAL_MENU_STATE _game_state)
	{
		// Assigned before any step work because ReplaceTUTO's callback and the step-7 tags post
		// both read m_state.
		m_state = _game_state;
		long nowTime = Util.Get_NowTime ();
		switch (_game_state)
		{
		case TUTORIAL_MENU_STATE.LOAD:
			break;
		case TUTORIAL_MENU_STATE.TUTORIALMENU_1:
    		// Each step sends its own progress value: 200 for step 1 up to 205 for step 6. Step 7
    		// sends none, and step 8 sends 207.
    		ReplaceTUTO(200);
			tutorial_back.SetActive(true);
			tutorialexplane.text = Text_Game.Get_text (TestType.Tutorial, "TUTORIAL_040");
			SetTuTo_Trans(new Vector3(0f,-100f,-1f),new Vector3(120f,50f,1f),new Vector3(8f,65f,0f),new Vector3(5f,-50f,-0.5f));
    	break;
		case TUTORIAL_MENU_STATE.TUTORIALMENU_2:
			ReplaceTUTO(201);
			UIMessageOther.UI_Message.OpenMessage(true,"shop_icon_jump", "轻功强化 X 1",(bo)=>{});
			tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_041");
			SetTuTo_Trans(new Vector3(0f,-90f,-1f),new Vector3(150f,55f,1f),new Vector3(1000f,1000f,0f),new Vector3(5f,-50f,-0.5f));
			break;
		
		case TUTORIAL_MENU_STATE.TUTORIALMENU_3:
    		ReplaceTUTO(202);
			// GameObject.Find only returns active objects, so the null check covers a message
			// panel that is already hidden or absent.
			GameObject message_panel =GameObject.Find("01_message");
            if (message_panel)
				message_panel.SetActive(false);
			
			Util.SendMessage_Obj("20_menu_attend", "Hide_Attend");
			tutorialexplane.text = Text_Game.Get_text (TestType.Tutorial, "TUTORIAL_042");
			SetTuTo_Trans(new Vector3(-157f,-125f,-1f),new Vector3(280f,30f,1f),new Vector3(-160f,30f,0f),new Vector3(-180f,-80f,-0.5f));
			tutorialpoint.transform.localEulerAngles = new Vector3(0f,0f,0f);
			break;
		case TUTORIAL_MENU_STATE.TUTORIALMENU_4:
    		ReplaceTUTO(203);
			tutorialexplane.text = Text_Game.Get_text (TestType.Tutorial, "TUTORIAL_043");
			SetTuTo_Trans(new Vector3(-347f,-100f,-1f),new Vector3(75f,75f,1f),new Vector3(-85f,-90f,0f),new Vector3(-280f,-100f,-0.5f));
			tutorialpoint.transform.localEulerAngles = new Vector3(0f,0f,-90f);
			break;
		case TUTORIAL_MENU_STATE.TUTORIALMENU_5:
    		ReplaceTUTO(204);
			tutorialexplane.text = Text_Game.Get_text (TestType.Tutorial, "TUTORIAL_044");
			SetTuTo_Trans(new Vector3(-200f,25f,-1f),new Vector3(130f,120f,1f),new Vector3(126f,33f,0f),new Vector3(-68f,23f,-0.5f));
			Util.SendMessage_Obj("11_menu_bottom", "Set_Gacha");
			break;
		
		case TUTORIAL_MENU_STATE.TUTORIALMENU_6:
    		ReplaceTUTO(205);
			Util.SendMessage_Obj("67_gacha_page", "Select_Btn_00");
			// Step 6 hides the label's panel, the button and the arrow. Openreward shows them
			// again after 6.5 seconds, with new text and positions.
			tutorialexplane.gameObject.transform.parent.gameObject.SetActive(false);
			tutorial_btn.SetActive(false);
			tutorialpoint.SetActive(false);
			StartCoroutine(Openreward());
			break;

		case TUTORIAL_MENU_STATE.TUTORIALMENU_7:
			// Posts tags instead of a progress value. The form is built before the coroutine's
			// first yield, while m_state is TUTORIALMENU_7, so the TAGS field carries that enum
			// name.
			StartCoroutine( Net_AccTutorialOver(nowTime, new NMRequestCallback(CallBack_AccTutorialOver)) );
			tutorialexplane.text = Text_Game.Get_text (TestType.Tutorial, "TUTORIAL_046");
			Util.SendMessage_Obj("60_menu_popup", "Set_Ok");
			SetTuTo_Trans(new Vector3(312f,139f,-1f),new Vector3(35f,30f,1f),new Vector3(73f,140f,0f),new Vector3(258f,137f,-0.5f));
			tutorialpoint.transform.localEulerAngles = new Vector3(0f,0f,90f);
			break;
		case TUTORIAL_MENU_STATE.TUTORIALMENU_8:
			ReplaceTUTO(207);
			break;
		case TUTORIAL_MENU_STATE.TUTORIALMENU_9:
			break;
			
			
		}
	}

    public void Set_NextEvnet()
    {
        // Enum arithmetic moves to the member with the next underlying value. Values with no case
        // in the switch only update m_state.
        Change_TutorialState(m_state + 1);
    }
	
	#region 小弹窗和箭头设置
	/// <summary>
	/// pos and scale place and size the highlight button, explanepos moves the label's parent
	/// panel, and pointpos moves the arrow. Each step sets the arrow's rotation separately.
	/// </summary>
	void SetTuTo_Trans(Vector3 pos,Vector3 scale,Vector3 explanepos,Vector3 pointpos)
	{	
		tutorial_btn.transform.localPosition = pos;
		tutorial_btn.transform.localScale = scale;
		tutorialexplane.transform.parent.transform.localPosition = explanepos;
		tutorialpoint.transform.localPosition = pointpos;
	}
	#endregion
	#region 小弹窗和箭头设置
	private IEnumerator Openreward()
	{
		// WaitForSeconds counts scaled time, so the delay stretches if Time.timeScale is lowered.
		yield return new WaitForSeconds (6.5f);
		tutorialexplane.gameObject.transform.parent.gameObject.SetActive(true);
		tutorial_btn.SetActive(true);
		tutorialpoint.SetActive(true);
		//确定设置 
		tutorialexplane.text = Text_Game.Get_text (TestType.Tutorial, "TUTORIAL_045");
		SetTuTo_Trans(new Vector3(0f,-59f,-1f),new Vector3(130f,40f,1f),new Vector3(8f,100f,0f),new Vector3(5f,4f,-0.5f));
		tutorialpoint.transform.localEulerAngles = new Vector3(0f,0f,0f);
	}
	#endregion

	#region 设置界面教学结束
	public IEnumerator Net_AccTutorialOver(long _time,NMRequestCallback callback)
	{
		print ("发送界面教学结束id:"+Util_Setting.Get_UserId());
		string url = Util_Setting.Get_ServerUrl() + "/acc/updatetags.kfb"; 
		string _ID = Util_Setting.Get_UserId ();
		int _SK = Data_NetWork.Instance.logindata.SK;
		WWWForm form = new WWWForm();
		form.AddField("ID", _ID);
		form.AddField("SK", _SK.ToString ());
		form.AddField("TAGS", m_state.ToString());
		WWW www = new WWW(url, form); 
		yield return www;
		// The callback receives the finished request whether or not it failed;
		// CallBack_AccTutorialOver only logs on success.
		callback (www);
	}
	private void CallBack_AccTutorialOver (WWW www) 
	{
		if (www.error == null)
		{
			print("界面教学完成" + www.text);
		}
	}
	#endregion
	#region 修改教学比率
	public void ReplaceTUTO(int tuto)
	{
		long nowTime = Util.Get_NowTime ();
		// Net_AccSetTutorialPart reads the value back from Globle.TutorialRate when building its
		// form, not from the argument.
		Globle.TutorialRate = tuto;
		StartCoroutine( Net_AccSetTutorialPart(nowTime, new NMRequestCallback(CallBack_AccSetTutorialPart)) );
	}
	
	public IEnumerator Net_AccSetTutorialPart(long _time,NMRequestCallback callback)
	{
		print ("修改教学进度id:"+Util_Setting.Get_UserId()+"tuto"+Globle.TutorialRate);
		string url = Util_Setting.Get_ServerUrl() + "/acc/updatetuto.kfb"; 
		string _ID = Util_Setting.Get_UserId ();
		int _SK = Data_NetWork.Instance.logindata.SK;
		WWWForm form = new WWWForm();
		form.AddField("ID", _ID);
		form.AddField("SK", _SK.ToString ());
		form.AddField("TUTO", Globle.TutorialRate);

		WWW www = new WWW(url, form); yield return www;
		callback (www);		
	}
	private void CallBack_AccSetTutorialPart (WWW www) 
	{

		if(m_state==TUTORIAL_MENU_STATE.TUTORIALMENU_8)
		{

			Data_NetWork.Instance.logindata.isNotice=true;
			Network_Mgmt.Instance.Request_Process(NetState.Notice, Event_NetWork);
		}
	}
	#endregion

    #region 信息显示

    private void Event_NetWork(NetState _state, NetProcess _process)
    {
        // Decremented on every network callback, before the state is examined.
        Network_Mgmt.Instance.Event_Minus();

        switch (_state)
        {
            case NetState.Notice:

			if (_process == NetProcess.Success) {
				print("show notice");
				//显示公告
				Util.SendMessage_UiPanel ("75_menu_notice", "Show_Notice");
				if(GameObject.Find ("67_gacha_page")){
				Util.SendMessage_Obj("67_gacha_page", "Exit_Gacha");
				}
				tutorial_btn.SetActive(false);
				// Deactivating this object also stops any coroutines still running on it.
				this.gameObject.SetActive(false);
			} else {
			}
                break;
        }

    }
	#endregion

	private void OnGUI()
	{
	}

}
