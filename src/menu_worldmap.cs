/*
 * Shows the world map. Init_WorldMap opens every stage up to BaseGame.stage_index, fills in stars
 * and friend pictures, and places stage_indicate on the current stage. A review request runs
 * through Change_State: if the player confirms the popup, save[3] is set to 1 and the review page
 * opens. When the app resumes on the world map with save[3] still 1, ACC_REVRW is sent, and either
 * reply stores 3 so the player is not asked again. While the map is shown, Update refreshes the
 * dungeon label every few frames.
 */
using UnityEngine;
using System;

public class menu_worldmap : MonoBehaviour
{
    /// <summary>
    /// Kept so Popup_EndEvent knows which popup an answer belongs to.
    /// </summary>
    private WOLRDMAP_STATE m_state = WOLRDMAP_STATE.INIT;
    
    public GameObject stage_indicate;
	
	public menu_stage[] stage_info;
	public menu_stage_dungeon[] dungeon_info;
    
    public UIDraggablePanel draggable_panel;
	
	public UILabel dungeon_time;
	
	private WorldInfo[] worldinfo;
	
	private bool m_Active = false;
	
	/// <summary>
	/// Frames since the last dungeon refresh. Update_Dungeon sets the limit in m_ViewTimeCount to
	/// 1000 while entries remain and to 10 while counting down.
	/// </summary>
	private int m_ViewCount = 0;
	private int m_ViewTimeCount = 10;
	
    public void Show_WorldMap()
    {
        m_Active = true;
        Init_WorldMap();
		Util.Move_Panel(gameObject, new Vector3(0, 0, -0.5f));

		Util.SendMessage_UiPanel("10_menu_top", "Show_Top");
        Util.SendMessage_UiPanel("31_world_bottom", "Show_WorldBottom");
		
        // Asks for a review while the player hasn't given one and the review page was never opened.
        if( !Data_NetWork.Instance.logindata.REV && SaveLoad.instance.Get_Data().save[3] == 0 )
        {
            Change_State( WOLRDMAP_STATE.REVIEW_POPUP );
        }
    }
	
	private void Hide_WorldMap()
    {
        m_Active = false;
        Util.Move_Panel(gameObject, new Vector3(0, 1000, -1f));
		
		Util.SendMessage_UiPanel("10_menu_top", "Hide_Top");
        Util.SendMessage_UiPanel("31_world_bottom", "Hide_WorldBottom");
    }
    
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            
        }
        else
        {
            if( BaseGame.game_state == GAME_STATE.WORLD_MAP && SaveLoad.instance.Get_Data().save[3] == 1 )
            {
                Change_State( WOLRDMAP_STATE.REVIEW_SEVER );
            }
        }
    }

	private void Init_WorldMap()
    {
		int stageNow = BaseGame.stage_index;

		// From BaseGame.thema_change onward, the panel is dragged to its far end.
		if(stageNow >= BaseGame.thema_change)
		{
			draggable_panel.SetDragAmount(1, 0, false );
		}
		
		Check_User();

		for(int i = 0; i < stage_info.Length; i++)
       	{
			stage_info[i].Set_StageName(i);

			// Stages with an index up to stageNow are open. For example, stageNow 3 opens stages 0
			// to 3 and locks the rest.
			if( stageNow >= i )
			{
			    stage_info[i].Set_Stage(true);
			}
			else
			{
			    stage_info[i].Set_Stage(false);
			}
		    int change_star = SaveLoad.instance.Get_Data().stage_data[i].star;
			stage_info[i].Set_StageStar(change_star);
			
			if( Data_NetWork.Instance.MainFriendsPic[i] != "null" )
			{
				stage_info[i].Set_Picture(true, Data_NetWork.Instance.MainFriendsPic[i]);
			}
			else
			{
				stage_info[i].Set_Picture(false, "null");
			}
		}
		
		for(int i = 0; i < dungeon_info.Length; i++)
       	{
			dungeon_info[i].Set_StageName(-1);
		}
		Update_Dungeon();
		
		// stage_info must have more than BaseGame.stage_index entries, or this index is out of
		// range.
		stage_indicate.transform.parent = stage_info[stageNow].gameObject.transform;
        stage_indicate.transform.localPosition = new Vector3(0, -5, 0);
    }
	
	/// <summary>
	/// Keeps, for each stage, the friend with the highest score there. Scores start at -1, so any
	/// score of 0 or more wins. For example, two friends on stage 2 with 500 and 800 leave the 800
	/// friend's image and index. Each friend's cgn must be below stage_info.Length.
	/// </summary>
	private void Check_User()
	{
		if(Data_NetWork.Instance.MainFriendsinfo.Count > 0)
		{
			int stagenum = 0;
			long scorenum = 0;
			if(worldinfo == null)
			{
				worldinfo = new WorldInfo[stage_info.Length];
			}
			for(int i = 0; i < stage_info.Length; i++)
			{
				worldinfo[i].score = -1;
				worldinfo[i].texture = null;
				worldinfo[i].data_index = 0;
				worldinfo[i].imgurl = string.Empty;
			}
			
			for(int i = 0; i < Data_NetWork.Instance.MainFriendsinfo.Count; i++)
			{
				stagenum = Data_NetWork.Instance.MainFriendsinfo[i].cgn;
				scorenum = Data_NetWork.Instance.MainFriendsinfo[i].Score;
				
				if( worldinfo[stagenum].score < scorenum )
				{
					worldinfo[stagenum].score = scorenum;
					worldinfo[stagenum].imgurl = Data_NetWork.Instance.MainFriendsinfo[i].SmallImgurl;
					worldinfo[stagenum].imagebird = Data_NetWork.Instance.MainFriendsinfo[i].Chid;
					
					if( Data_NetWork.Instance.MainFriendsinfo[i].texture != null )
					    worldinfo[stagenum].texture = Data_NetWork.Instance.MainFriendsinfo[i].texture;
						
					worldinfo[stagenum].data_index = i;
				}
			}
		}
	}
	
	public void Change_State(WOLRDMAP_STATE _state)
    {
	    m_state = _state;
	    switch (_state)
        {
            case WOLRDMAP_STATE.INIT:
                break;
            case WOLRDMAP_STATE.REVIEW_POPUP:
                // Popup_EndEvent removes itself on the first answer, so each popup adds one
                // handler.
                menu_popup.instance.successEvent += Popup_EndEvent;
                Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_003", 0));
                menu_popup.instance.Set_PopupText(Message_State.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
                break;
            case WOLRDMAP_STATE.REVIEW_WEBVIEW:
                // Saved before the page opens, so the resume check in OnApplicationPause finds 1
                // when the player returns.
                SaveLoad.instance.Get_Data().save[3] = 1;
                SaveLoad.instance.Save_Data();
                Application.OpenURL(Util_Setting.Get_ReviewUrl());
                break;
            case WOLRDMAP_STATE.REVIEW_SEVER:
                Network_Mgmt.Instance.Request_Process(NetState.ACC_REVRW, Event_NetWork);
                break;
            case WOLRDMAP_STATE.REVIEW_SEVER_SUCCESS:
                Data_NetWork.Instance.logindata.REV = true;
                // save[3] becomes 3 on any success, so a resume asks no more.
                SaveLoad.instance.Get_Data().save[3] = 3;
                SaveLoad.instance.Save_Data();

                // The reward popup and top-bar refresh happen only when reviewdata granted an
                // item.
                if(Data_NetWork.Instance.reviewdata.ITID > 0)
                {
					int itemId = Data_NetWork.Instance.reviewdata.ITID;
					int itemCnt = Data_NetWork.Instance.reviewdata.ITCNT;
                    string tempstr = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_004", 0), Util_Game.Get_ItemName(itemId)
					                               , itemCnt, Text_Game.Get_Unit(itemId));
                    menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, tempstr);

                    Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                }
                break;
            case WOLRDMAP_STATE.REVIEW_SEVER_FAIL:
                SaveLoad.instance.Get_Data().save[3] = 3;
                SaveLoad.instance.Save_Data();
                break;
        }
    }
			
				
	
	private void Show_StageNow()
	{
		BaseGame.game_stage = BaseGame.stage_index;
		BaseGame.sound.Play_OneShot( Re_Sound.EFF_BUTTON );

		BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
	}
	
	private void Start_Endless()
	{
		Util.SendMessage_UiPanel("11_menu_bottom", "Set_Infinity");
	}
	
	private void Select_StageRank(int _index)
	{
		BaseGame.game_stage = _index;
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
	}
	
    private void Quick_Select_StageRank()
	{
		BaseGame.game_stage = BaseGame.stage_index;
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.STAGE_INFO);
	}


    private void Event_NetWork ( NetState _state, NetProcess _process )
    {
        Network_Mgmt.Instance.Event_Minus();
        switch (_state)
        {
            case NetState.ACC_REVRW:
            	if( _process == NetProcess.Success )
				{
                    Change_State(WOLRDMAP_STATE.REVIEW_SEVER_SUCCESS);
				}
				else
				{
                    Change_State(WOLRDMAP_STATE.REVIEW_SEVER_FAIL);
				}
                break;
        }
    }

    private void Popup_EndEvent(Message_State _state, bool _success)
    {
        menu_popup.instance.successEvent -= Popup_EndEvent;
	    switch (m_state)
        {
            case WOLRDMAP_STATE.REVIEW_POPUP:
                if (_success)
                    Change_State(WOLRDMAP_STATE.REVIEW_WEBVIEW);
                else
                    Data_NetWork.Instance.logindata.REV = true;
                break;
        }
    }
	
	private void Update()
	{
		if(m_Active)
		{
			m_ViewCount++;
			if(m_ViewCount > m_ViewTimeCount)
			{
				m_ViewCount = 0;
				Update_Dungeon();
			}
		}
	}

	public void Update_Dungeon()
	{
		int entriesLeft = Data_NetWork.Instance.dungeon_maxcnt - Data_NetWork.Instance.dungeon_cnt;
		// For example, dungeon_maxcnt 5 and dungeon_cnt 3 leave 2 entries, shown with DUNGEON_011,
		// and the next refresh waits 1000 frames.
		if( entriesLeft > 0 )
		{
			m_ViewTimeCount = 1000;
			dungeon_time.text = string.Format(Text_Game.Get_text(TestType.Common, "DUNGEON_011", 0), entriesLeft);
		}
		else
		{
			m_ViewTimeCount = 10;
			// The converted current time is divided by 1000 to compare with dungeon_time. Once
			// that time has passed, dungeon_cnt is reset to 0, so the next refresh shows the full
			// entry count.
			long NTime = Common.ConvertJavaTimeStamp(DateTime.Now)/1000;
			long RTime = Data_NetWork.Instance.dungeon_time;
			long remainsTime = RTime - NTime;
			
			if (remainsTime > 0) 
				dungeon_time.text = Util.Convert_HourText(remainsTime);
			else
			{
				Data_NetWork.Instance.dungeon_cnt = 0;
				dungeon_time.text = Util.Convert_HourText(0);
			}
		}
	}
}
