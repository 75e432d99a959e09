/*
 * Runs the missions panel, which lists Data_NetWork.Instance.Missions in three grids
 * (achievements, missions and activities) and lets the player claim rewards. Show_Mission rebuilds
 * the rows only while Missions_update is set, naming each row by its mission ID. A row's BtnGet
 * click goes to Award_OnClick, which stores the ID and tab name in Globle and sends ACC_ACHRW.
 * Each reply comes back through Event_NetWork, which calls Event_Minus first, updates Missions and
 * hands off to Change_State to show the reward popup, rebuild and save. UpdateNewNum then turns
 * the count of claimable rows in each grid into that tab's badge.
 */
using UnityEngine;

public class menu_wmission : MonoBehaviour 
{
	public GameObject[] gameobj;
	/// <summary>
	/// Weekly section sent as param[0] by Set_GetBtn. Award_OnClick sets it to -1, so a row claim
	/// marks no section on success.
	/// </summary>
	private int m_select_section = 0;	//수령함 번호
	private bool m_wmission_active = false;
	
	//미션List
	public GameObject achievementGrid;
	public GameObject missionGrid;
	public GameObject activityGrid;
	
	public GameObject multiPrefab;
	public GameObject singlePrefab;
	public GameObject[] btn_new;
	/// <summary>
	/// Claimable-row counts per grid: 0 achievements, 1 missions, 2 activities. Init_Mission zeroes
	/// them and UpdateNewNum only adds, so the counts are right only after that reset. They also
	/// index btn_new, so btn_new must have no more than three entries.
	/// </summary>
	private int[] FinishMissionNum = new int[3];

	/// <summary>
	/// Set after the first Mission-type entry, so the mission grid shows at most one row per
	/// rebuild.
	/// </summary>
	bool isMark = false;
	public void Show_Mission()
    {
        m_wmission_active = true;
        if (Data_NetWork.Instance.Missions_update)
            Init_Mission();

        Util.Move_Panel(gameObject, true, true);
    }
	
    /// <summary>
    /// Besides sliding out, it hides all three Content tabs. It unregisters the panel from the UI
    /// control only in the Menu_Main scene.
    /// </summary>
    void Hide_Mission()
    {
        m_wmission_active = false;
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        Util.Move_Panel(gameObject, false, true);
		if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
		    BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
		}
		transform.FindChild("Content 1").gameObject.SetActive(false);
		transform.FindChild("Content 2").gameObject.SetActive(false);
		transform.FindChild("Content 3").gameObject.SetActive(false);
    }
	
	void Init_Mission()
	{
		for(int i = 0;i < FinishMissionNum.Length;i++)
		{
			FinishMissionNum[i] = 0;
		}
		while(achievementGrid.transform.childCount>0)
		{
			GameObject go = achievementGrid.transform.GetChild(0).gameObject;
			// Destroy takes effect only at the end of the frame, so the row is detached first.
			// Without the detach, childCount would not drop and the loop would not end.
			go.transform.parent = null;
			Destroy(go);
		}
		while(missionGrid.transform.childCount>0)
		{
			GameObject go = missionGrid.transform.GetChild(0).gameObject;
			go.transform.parent = null;
			Destroy(go);
		}
		// Stops at one child, so the activity grid keeps its first child: the month-card row later
		// found at Content 3/UIGrid/monthcard.
		while(activityGrid.transform.childCount > 1)
		{
			GameObject go = activityGrid.transform.GetChild(1).gameObject;
			go.transform.parent = null;
			Destroy(go);
		}

        print("Init_Mission>>>>>>>>>>>>>>>>>>>>>>>>>>>>");


        isMark = false;

        // The reply arrives later through Event_NetWork and fills the kept month-card row. The
        // rows below are built without waiting for it.
        Network_Mgmt.Instance.Request_Process(NetState.Monthcard, Event_NetWork);


        foreach (Mission miss in Data_NetWork.Instance.Missions)
		{
			if(miss.Mission_Type == MissionType.Achievement)
			{
				GameObject go;
				Transform t = achievementGrid.transform.FindChild(miss.ID.ToString());
				// The grid was just emptied, so a row exists here only when an earlier entry in
				// Missions had the same ID. That row is reused and filled with the later entry.
				if(t)
				{
                    print("old Achievement");
					go = t.gameObject;	
				}
				else
				{
					go = ((GameObject)Instantiate(multiPrefab));
					go.name = miss.ID.ToString();
					
					go.transform.parent = achievementGrid.transform;
					go.transform.localScale = Vector3.one;
					// The click handler is added only to new rows, so a reused row is not
					// subscribed twice.
					UIEventListener.Get(go.transform.FindChild("BtnGet").gameObject).onClick += Award_OnClick;
				}
				go.GetComponent<Mission_Item>().SetAchievementItem(miss);	
			}
			
			if(miss.Mission_Type == MissionType.Mission)
			{
			    if (isMark) continue;
                print("Init_Mission type Mission id=" + miss.ID);
                isMark = true;

				GameObject go;
				Transform t = missionGrid.transform.FindChild(miss.ID.ToString());
				if(t)
				{
                    print("old mission");
					go = t.gameObject;
                    go.transform.localScale = Vector3.one;
				}
				else
				{
					go = ((GameObject)Instantiate(singlePrefab));
					go.name = miss.ID.ToString();
					go.transform.parent = missionGrid.transform;
					go.transform.localScale = Vector3.one;
					UIEventListener.Get(go.transform.FindChild("BtnGet").gameObject).onClick += Award_OnClick;
				}
				go.GetComponent<Mission_Item>().SetAchievementItem(miss);
			}
			
			if(miss.Mission_Type == MissionType.Activity)
			{
                print("Init_Mission type Activity id=" + miss.ID);
				GameObject go;
				Transform t = activityGrid.transform.FindChild(miss.ID.ToString());
				if(t)
				{
                    print("old activity");
					go = t.gameObject;
				}
				else
				{
					go = ((GameObject)Instantiate(multiPrefab));
					go.name = miss.ID.ToString();
					go.transform.parent = activityGrid.transform;
					go.transform.localScale = Vector3.one;
					UIEventListener.Get(go.transform.FindChild("BtnGet").gameObject).onClick += Award_OnClick;
				}
				go.GetComponent<Mission_Item>().SetAchievementItem(miss);
			}
		}
        

		UpdateNewNum();
		

		achievementGrid.GetComponent<UIGrid>().repositionNow = true;
		missionGrid.GetComponent<UIGrid>().repositionNow = true;
		activityGrid.GetComponent<UIGrid>().repositionNow = true;
		Data_NetWork.Instance.Missions_update = false;
	}

	/// <summary>
	/// go is the BtnGet object. Its parent is the row named by mission ID, and three levels up is
	/// the Content tab, for example "Content 2".
	/// </summary>
	private void Award_OnClick(GameObject go)
	{
		Globle.MissionID = go.transform.parent.name;
		Globle.MissionContent = go.transform.parent.parent.parent.name;
		// A row claims a task, not a weekly section.
		m_select_section = -1;

        print("Award_OnClick:" + Globle.MissionID + "," + Globle.MissionContent);

        Network_Mgmt.Instance.Request_Process( NetState.ACC_ACHRW, Event_NetWork );
	}
	
	void Set_SuccessData(UISprite _img, bool _isSuccess)
	{
		if(_isSuccess)
			_img.alpha = 1.0f;
		else
			_img.alpha = 0.0f;
		
		_img.MakePixelPerfect();
	}
	
	void Set_GetBtnData(UIButton _button, UISprite _disable_img, bool _isActive)
	{
		if(_isActive)
		{
			_disable_img.alpha = 0.0f;
			_button.isEnabled = true;
		}
		else
		{
			_disable_img.alpha = 0.5f;
			_button.isEnabled = false;
		}
	}
	
	void Set_GetBtn(int _index)
	{
		// Claims only a section whose check is -1. Success sets it to -2, so each section is
		// claimed once.
		if(SaveLoad.instance.Get_WeekInfo(_index).check == -1)
		{
			m_select_section = _index;
			Change_State(WMISSION_STATE.SERVER_GETITEM);
		}
	}
	
	public void Change_State(WMISSION_STATE _state)
	{
		switch(_state)
		{
		case WMISSION_STATE.SERVER_GETITEM:
			Network_Mgmt.Instance.param[0] = m_select_section.ToString();
			Network_Mgmt.Instance.Request_Process(NetState.ACC_ACHRW, Event_NetWork);
			break;
		case WMISSION_STATE.SERVER_SUCCESS:
			// Shows the TEXT_004 popup with item name, count and unit only when an item was
			// granted (ITID above 0). Only in that case are the rows and the top bar rebuilt.
			if(Data_NetWork.Instance.achrwdata.SHOPDATA.ITID > 0)
			{
                string tempstr = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_004", 0), Util_Game.Get_ItemName(Data_NetWork.Instance.achrwdata.SHOPDATA.ITID)
			                               , Data_NetWork.Instance.achrwdata.SHOPDATA.ITCNT, Text_Game.Get_Unit(Data_NetWork.Instance.achrwdata.SHOPDATA.ITID));
				menu_popup.instance.Set_PopupText( Message_State.ONLY_MESSAGE, tempstr );
				Init_Mission();
				Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
				
			}
			// Marks the weekly section a Set_GetBtn claim asked for; a row's claim has none. Saves
			// on every success.
			if(m_select_section >= 0)
				SaveLoad.instance.Get_WeekInfo(m_select_section).check = -2;
			SaveLoad.instance.Save_Data();
			break;
		case WMISSION_STATE.SERVER_FAIL:
			break;
		}
	}

	private void Event_NetWork ( NetState _state, NetProcess _process )
	{
		Network_Mgmt.Instance.Event_Minus();
		switch( _state )
		{
		case NetState.ACC_ACHRW:
			if( _process == NetProcess.Success )
			{		
				// Content 2 rows are removed from Missions and destroyed at once, then the mission
				// list is requested again; its reply calls Show_Mission. Rows in other tabs stay,
				// and their mission is only marked Finish.
				if(Globle.MissionContent == "Content 2")
				{
					Data_NetWork.Instance.Missions.RemoveAll(miss => miss.ID.ToString() == Globle.MissionID);
					Destroy(transform.FindChild(Globle.MissionContent + "/UIGrid/" + Globle.MissionID).gameObject);
					Network_Mgmt.Instance.Request_Process(NetState.Mission, Event_NetWork);
				}
				else
				{
					// The clicked ID must still be in Missions, since Find returns null when
					// nothing matches.
					Mission mission = Data_NetWork.Instance.Missions.Find(miss => miss.ID.ToString() == Globle.MissionID);
					mission.Mission_State = MissionState.Finish;
				}
				Change_State( WMISSION_STATE.SERVER_SUCCESS );
			}
			else
			{
				Change_State( WMISSION_STATE.SERVER_FAIL );
			}
			break;
		case NetState.Mission:
			if( _process == NetProcess.Success )
			{
				Show_Mission();
			}
			else
			{
				
			}
			break;
		case NetState.Monthcard:
			if( _process == NetProcess.Success )
			{
				// The month-card row must exist at this path. It is the one child Init_Mission
				// keeps in the activity grid.
				GameObject go = transform.FindChild("Content 3/UIGrid/monthcard").gameObject;
				go.GetComponent<Mission_Item>().SetAchievementItem(Data_NetWork.Instance.Monthcard);
			}
			else
			{
				
			}
			break;
		}
	}

	public void UpdateNewNum()
	{
		for(int i = 0;i < achievementGrid.transform.childCount;i++)
		{
			GameObject go = achievementGrid.transform.GetChild(i).gameObject;
			if(go.GetComponent<Mission_Item>().btnAward.isEnabled)
			{
				FinishMissionNum[0] ++;
			}
		}
		for(int i = 0;i < missionGrid.transform.childCount;i++)
		{
			GameObject go = missionGrid.transform.GetChild(i).gameObject;
			if(go.GetComponent<Mission_Item>().btnAward.isEnabled)
			{
				FinishMissionNum[1] ++;
			}
		}
		for(int i = 0;i < activityGrid.transform.childCount;i++)
		{
			GameObject go = activityGrid.transform.GetChild(i).gameObject;
			if(go.GetComponent<Mission_Item>().btnAward.isEnabled)
			{
				if(go.name == "monthcard" &&Data_NetWork.Instance.Monthcard.STATE != MonthcardState.Reward)
				{
					continue;
				}
				FinishMissionNum[2] ++;
			}
		}
		for(int i = 0;i < btn_new.Length;i++)
		{
			// A zero count clears the label and tweens its alpha to 0. For example, two claimable
			// achievement rows show "2" on btn_new[0] at alpha 1.
			if(FinishMissionNum[i] <= 0)
			{
				btn_new[i].GetComponentInChildren<UILabel>().text = string.Empty;
				btn_new[i].GetComponentInChildren<TweenAlpha>().to = 0;
			}else
			{
				btn_new[i].GetComponentInChildren<UILabel>().text = FinishMissionNum[i].ToString();
				btn_new[i].GetComponentInChildren<TweenAlpha>().to = 1;
			}

		}
		Util.SendMessage_UiPanel("11_menu_bottom", "Init_Bottom");
	}
}
