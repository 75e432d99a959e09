/*
 * Shows server notices one page at a time, as text or as an image downloaded by a coroutine, with
 * Change_State switching the panels. In the title scene only the main notice is shown, and closing
 * it quits the application. Elsewhere m_pageindex walks the NT list. A page carrying an event id
 * is tracked in PlayerPrefs: Url_View opens its link and marks the event OK. A later resume or
 * image view then asks the server for the reward. Event_NetWork routes the reply to a success or
 * fail state, and both of those mark the event END.
 */
using UnityEngine;
using System.Collections;

public class menu_urlview : MonoBehaviour 
{

	private	int		m_pageindex;

	public	UITexture		m_uitexture;
	public	UILabel			m_label;	
	public	GameObject 		m_notice_text;
	public	GameObject		m_notice_url;

	/// <summary>
	/// Event index of the current page; values of -1 or lower mean no event, and 100 is excluded
	/// from tracking and rewards.
	/// </summary>
	private int				m_eventid;


	// 팝업창 닫기
	private void Hide_UrlView()
	{
		
		Util.Move_Panel(m_notice_text,false,false);
		Util.Move_Panel(m_notice_url,false,false);
	}

	/// <summary>
	/// When the app resumes, for example after the browser opened by Url_View, an event stored as
	/// OK triggers the reward request.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if(pause)
		{
		}
		else
		{
			
			if(m_eventid > -1)
			{
				if(m_eventid == 100)
				{
					return;
				}
				if(Get_SaveEvent(m_eventid) == REVIEW_TYPE.OK)
				{
					Change_State(URLLOAD_STATE.EVENTDIRECT_SEVER);
				}
			}

		}
	}
	public	void	Url_View()
	{
		// An empty link opens nothing, but the event is still marked OK below.
		if(Data_NetWork.Instance.noticedata.NT[m_pageindex].LINK.Equals(string.Empty))
		{

		}
		else
		{
			Application.OpenURL(Data_NetWork.Instance.noticedata.NT[m_pageindex].LINK);
		}

		if(m_eventid > -1)
		{
			if(m_eventid == 100)
			{
				return;
			}
			m_eventid = Data_NetWork.Instance.noticedata.NT[m_pageindex].EIDX;
			Set_SaveEvent(m_eventid,REVIEW_TYPE.OK);
		}
	}

	public	void	Close_View()
	{
		Hide_UrlView();
		if(Application.loadedLevelName	==	Scene_Type.Menu_Title.ToString())
		{
			Util.Set_ApplicationQuit();
		}
		else
		{
			// Moves to the next notice. Skipped pages also arrive here through Init_UrlView, so
			// several skipped pages in a row are passed in one chain of calls.
			m_pageindex ++;
			int cnt = Data_NetWork.Instance.noticedata.NT.Count;
			if(cnt > m_pageindex)
			{
				Init_UrlView();
			}
			else
			{
				BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
				if(Application.loadedLevelName	==	Scene_Type.Menu_Main.ToString())
				{
					BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
				}
			}
		}
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}

	public	void	Init_UrlView()
	{
		Change_State(URLLOAD_STATE.INIT);

		//타이틀에서는 무조건 메인 공지만 보인다.
		if(Application.loadedLevelName	==	Scene_Type.Menu_Title.ToString())
		{
			if(Data_NetWork.Instance.noticedata.MAIN.TYP == 0)
			{
				m_label.text = Data_NetWork.Instance.noticedata.MAIN.TX;
				Change_State(URLLOAD_STATE.VIEW_TEXT);
			}
			else
			{
				Change_State(URLLOAD_STATE.LOAD);
				StartCoroutine(load_Image(m_uitexture, string.Format(Data_NetWork.Instance.noticedata.MAIN.TX)));

			}
		}
		else
		{
			bool isShow = true;
			m_eventid = Data_NetWork.Instance.noticedata.NT[m_pageindex].EIDX;
			if(m_eventid > -1)
			{
				if(m_eventid != 100)
				{
					// A stored state above OK means the event is finished, so the page is closed,
					// which moves on to the next page.
					if(Get_SaveEvent(m_eventid) > REVIEW_TYPE.OK)
					{
						isShow = false;
					}
				}
			}
			if(isShow)
			{
				if(Data_NetWork.Instance.noticedata.NT[m_pageindex].TYP == 0)
				{
					m_label.text = Data_NetWork.Instance.noticedata.NT[m_pageindex].TX;
					Change_State(URLLOAD_STATE.VIEW_TEXT);
				}
				else
				{
					Change_State(URLLOAD_STATE.LOAD);
					StartCoroutine(load_Image(m_uitexture, string.Format(Data_NetWork.Instance.noticedata.NT[m_pageindex].TX)));
				}
			}
			else
			{
				Close_View();
			}

		}
	}

	private	void Change_State(URLLOAD_STATE _state)
	{
		switch(_state)
		{
		case URLLOAD_STATE.INIT:
			break;
		case URLLOAD_STATE.VIEW_TEXT:
			Util.Move_Panel(m_notice_text,true,true);
			Util.Move_Panel(m_notice_url,false,false);
			break;
		case URLLOAD_STATE.VIEW_URL:
			Util.Move_Panel(m_notice_text,false,false);
			Util.Move_Panel(m_notice_url,true,true);
			// An event marked OK whose reward has not been settled asks for the reward again once
			// the image is shown.
			if(Get_SaveEvent(m_eventid) == REVIEW_TYPE.OK)
			{
				Change_State(URLLOAD_STATE.EVENTDIRECT_SEVER);
			}
			break;
		case URLLOAD_STATE.FINISH:
			StopCoroutine("load_Image");
			Change_State(URLLOAD_STATE.VIEW_URL);
			break;
		case URLLOAD_STATE.FAIL:
			StopCoroutine("load_Image");
			Close_View();
			break;
		case URLLOAD_STATE.EVENTDIRECT_SEVER:
			// The event id travels in the shared parameter slot; the reply comes back through
			// Event_NetWork.
			Network_Mgmt.Instance.param[0] = m_eventid.ToString();
			Network_Mgmt.Instance.Request_Process(NetState.ACC_EVENTDIRECTRW,Event_NetWork);
			break;
		case URLLOAD_STATE.EVENTDIRECT_SEVER_SUCCESS:

			Data_NetWork.Instance.logindata.REV = true;
			if(Data_NetWork.Instance.eventdirectdata.SHOPDATA.ITID > 0)
			{
				int item_id = Data_NetWork.Instance.eventdirectdata.SHOPDATA.ITID;
				int item_num =	Data_NetWork.Instance.eventdirectdata.SHOPDATA.ITCNT; 
				string item_str = string.Format(Text_Game.Get_text(TestType.Common,"TEXT_004"),Util_Game.Get_ItemName(item_id),item_num,Text_Game.Get_Unit(item_id)); 
				menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE,item_str);
			}
			Set_SaveEvent(m_eventid,REVIEW_TYPE.END);
			break;
		case URLLOAD_STATE.EVENTDIRECT_SEVER_FAIL:
			// If there is no response data, the event is not marked END and stays OK, so a later
			// resume or image view asks again.
			if(Data_NetWork.Instance.eventdirectdata != null)
			{
				int value = Data_NetWork.Instance.eventdirectdata.SUCCESS;
				string popup = string.Empty;
				// Codes 2 and 3 have their own message; any other non-zero code gets the generic
				// one.
				switch(value)
				{
				case 2:popup = Text_Game.Get_text(TestType.Common,"TEXT_006");break;
				case 3:popup = Text_Game.Get_text(TestType.Common,"TEXT_007");break;
				default:
				    		popup = Text_Game.Get_text(TestType.Common,"TEXT_005");break;
				}
				menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE,popup);
				Set_SaveEvent(m_eventid,REVIEW_TYPE.END);
			}
			break;
		}
	}

	//이벤트의 상태 조작줌.

	private	void	Set_SaveEvent(int _index,REVIEW_TYPE _type)
	{
		// Keyed by the event id as a string, so each event keeps a single value that later writes
		// overwrite.
		PlayerPrefs.SetInt(_index.ToString(), (int)_type);
		PlayerPrefs.Save();
	}

	private	REVIEW_TYPE Get_SaveEvent(int _index)
	{
		// An event that was never stored reads as 0.
		return (REVIEW_TYPE)PlayerPrefs.GetInt(_index.ToString(),0);
	}



	
	IEnumerator load_Image(UITexture _obj, string _img_url )
	{
		#region 원래첫번째 로드방식
		
		WWW www = new WWW(_img_url);

		float elapsedTime = 0.0f;
		
		// Polls each frame and adds up Time.deltaTime, giving the download about six seconds
		// before it gives up.
		while(!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			
			if(elapsedTime >= 6.0f)
			{
				break;
			}
			
			yield return null;
		}
		
		// On a timeout or an error, the default image is shown and the page is closed, which moves
		// to the next page.
		if(www.isDone == false || string.IsNullOrEmpty(www.error) == false)
		{
			_obj.mainTexture = Util_Game.Get_NormalImg();
			Change_State(URLLOAD_STATE.FAIL);
			yield break;
		}
		
		Texture2D _Texture = www.texture;
		_Texture.Compress(true);
		_obj.mainTexture = _Texture;
		
		
		www.Dispose();
		www = null;
		
		Change_State(URLLOAD_STATE.FINISH);
		yield return null;
		#endregion
	}


	private	void	Event_NetWork(NetState _state, NetProcess _process)
	{
		
		// The counter is decremented on every callback, before the state is checked.
		Network_Mgmt.Instance.Event_Minus();
		switch(_state)
		{
		case NetState.ACC_EVENTDIRECTRW:
			if(_process == NetProcess.Success)
			{
				// Only SUCCESS 0 counts as granted; a failed request and any other code both go to
				// the fail state.
				if(Data_NetWork.Instance.eventdirectdata.SUCCESS == 0)
				{
					Change_State(URLLOAD_STATE.EVENTDIRECT_SEVER_SUCCESS);
				}
				else
				{
					Change_State(URLLOAD_STATE.EVENTDIRECT_SEVER_FAIL);
				}
			}
			else
			{
				Change_State(URLLOAD_STATE.EVENTDIRECT_SEVER_FAIL);
			}
			break;
		}
	}

}
