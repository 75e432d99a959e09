/*
 * Shows one popup for either a pet unlock or a completed weekly mission. Callers reach the
 * component through the lazy instance property, which finds it in the scene and runs Init to cache
 * the background panel. Set_AchievementPopup caches the popup's labels, sprite and tweens on first
 * use and fills them according to the message state. Show_PopupAchievement then makes the panel
 * opaque, restarts every tween and plays a sound. The popup is shown and hidden only through panel
 * alpha, so its objects stay active throughout.
 */
using UnityEngine;
using System.Collections.Generic;

// 업적 타입 정의
class achievement_type
{
	/// <summary>
	/// Pairs a message state with its index for one pending popup.
	/// </summary>
	private Message_State state;     // 상태
	private int index;
	
	public achievement_type(Message_State _state, int _index)
	{
		state = _state;
		index = _index;
	}
}

public class menu_achievement : MonoBehaviour
{
	//팝업
	public GameObject popup_obj;
	private UIPanel   popup_panel;              // 배경 패널
	
	private UISprite  popup_item_sprite;        // 매달 이미지
	private UILabel	  popup_text_title;         // 팝업 타이틀
	private UILabel	  popup_label_explain;      // 팝업 내용설명
	private UILabel   popup_label_mark;         // 팝업 수정내용 표시
	
	private static menu_achievement _instance;
	
	// 팝업 건 리스트
	private List<achievement_type> list_popup = new List<achievement_type>();
	
	private	Message_State message_state;
	private TweenScale[]	      root_tweenscale;		// 스케일
	private TweenPosition[]	  root_tweenposition;	// 이동
	private TweenAlpha[]	  root_tweenalpha;		// 투명도
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}
	
	public Message_State Get_State()
	{
		return message_state;
	}
	
	/// <summary>
	/// Resolved once: a scene-wide search first, then the object named 65_achievement_popup. Init
	/// runs only on that first lookup, and later calls return the cached component.
	/// </summary>
	public static menu_achievement instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(menu_achievement)) as menu_achievement;
				if (_instance == null)
				{
					_instance = GameObject.Find("65_achievement_popup").GetComponent<menu_achievement>();
				}
				_instance.Init();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Caches the UIPanel from popup_obj; repeat calls keep the panel already found.
	/// </summary>
	public void Init()
	{
		// 배경 패널 초기화
		if(popup_panel == null) popup_panel = popup_obj.GetComponent<UIPanel>();
	}
	
	// 업적 달성 건 추가
	private void Add_AchievementPopup(Message_State _state, int _index)
	{
		// Appends a pending popup entry to list_popup.
		achievement_type new_achievement = new achievement_type(_state, _index);
		list_popup.Add(new_achievement);
	}
	
	// 팝업 활성화
	private void Set_ActivePopup(bool _isActive)
	{
		// Visibility is controlled by alpha alone: 1 shows the popup and 0 hides it.
		if (_isActive) popup_panel.alpha = 1.0f;
		else popup_panel.alpha = 0.0f;
	}
	
	private void Check_AchievementPopup()
	{
	}
	
	private void Show_PopupAchievement()
	{
		// 활성화
		Set_ActivePopup(true);
		
		// 스케일
		if(root_tweenscale != null)
		{
			for(int i=0;i<root_tweenscale.Length;i++)
			{
				// Reset before Play restarts each tween from its start, so a popup shown again
				// animates in again.
				root_tweenscale[i].Reset();
				root_tweenscale[i].Play(true);
			}
		}
		// 위치
		if(root_tweenposition != null)
		{
			for(int i=0;i<root_tweenposition.Length;i++)
			{
				root_tweenposition[i].Reset();
				root_tweenposition[i].Play(true);
			}
		}
		// 알파
		if(root_tweenalpha != null)
		{
			for(int i=0;i<root_tweenalpha.Length;i++)
			{
				root_tweenalpha[i].Reset();
				root_tweenalpha[i].Play(true);
			}
		}
		
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BOMB);
	}
	
	// 팝업메세지 종료
	private void Hide_Popup()
	{
		// Hiding only zeroes the panel alpha before Check_AchievementPopup runs.
		Set_ActivePopup(false);
		
		// 업적 체크
		Check_AchievementPopup ();
	}
	
	
	// 팝업 초기화
	private void Init_AchievementPopup()
	{
		// 처음 실행인 경우에
		if(popup_text_title == null)
		{
			// popup_text_title doubles as the first-run flag. All four widgets and the three tween
			// arrays are fetched together, so they are either all filled or all unset.
			popup_text_title = ObjectTools.FindChild(popup_obj, "04_popup_title").GetComponent<UILabel>();
			popup_label_explain  = ObjectTools.FindChild(popup_obj, "02_popup_text_sub").GetComponent<UILabel>();
			popup_label_mark = ObjectTools.FindChild(popup_obj, "03_popup_text_mark").GetComponent<UILabel>();
			popup_item_sprite = ObjectTools.FindChild(popup_obj, "05_popup_item_img").GetComponent<UISprite>();
			
			root_tweenscale    = popup_obj.GetComponentsInChildren<TweenScale>();
			root_tweenposition = popup_obj.GetComponentsInChildren<TweenPosition>();
			root_tweenalpha    = popup_obj.GetComponentsInChildren<TweenAlpha>();	
		}
	}
	
	// 설정
	public void Set_AchievementPopup(Message_State _state, int _index)
	{	
		Init_AchievementPopup();
		
		// 팝업 정보
		message_state = _state;
		
		// 펫이름 표시
		if (_state == Message_State.PET_UNLOCK)
		{
			// The bottom menu's button 2 is flagged as new only when that menu exists in the
			// scene.
			if(GameObject.Find("11_menu_bottom"))
			{
				menu_bottom botom = GameObject.Find("11_menu_bottom").GetComponent<menu_bottom>();
				botom.Set_btn_new(2, true);
			}
			
			// Pet item ids are the pet index plus 700, so index 3 shows the sprite and name of
			// item 703.
			popup_item_sprite.spriteName = Util_Game.Get_ItemSpriteName(_index + 700);
			popup_label_explain.text = Util_Game.Get_ItemName(_index + 700);
			popup_text_title.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_014"));
			popup_label_mark.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_015"));
		}
		else
		{
			// 업적이름 표시
			Weekms_Info[] weekms = SaveLoad.instance.Get_Data().weekms;
			// For missions, _index selects a saved weekly mission and the first value of its data
			// array picks the title; the sprite is a fixed emblem.
			popup_item_sprite.spriteName = "reward_emblem";
			popup_label_explain.text = Text_Game.Get_WeekMissionTitle(weekms[_index].data[0]);
			popup_text_title.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_016"));
			popup_label_mark.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_017"));
		}
			
		// Runs after every label is set, so the animation starts on the filled popup.
		Show_PopupAchievement ();
	}
}
