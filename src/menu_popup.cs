/*
 * Shows one of several modal popup panels (plain message, shop purchase, shop upgrade and paid
 * item) and passes the player's answer back through successEvent. Callers go through Set_Popup,
 * Set_PopupText or Check_PopupType. Set_Popup maps the message state to a panel type and activates
 * that panel. Init_TypePopup caches that panel's child widgets, and Set_PopupType fills them from
 * the current BaseGame.buyinfo entry before the panel is moved in. Update spins the success effect
 * and runs the upgrade gauge, switching to the matching success state once the gauge is full.
 * Set_Ok, Set_Yes and Set_No act on message_state, may raise successEvent, and then hide the
 * panel.
 */
using UnityEngine;

public class menu_popup : MonoBehaviour
{

	/// <summary>
	/// Listeners receive the state that was answered, with true for success, OK or yes and false
	/// for no.
	/// </summary>
	public delegate void EndEvent(Message_State _state, bool _success);

	/// <summary>
	/// Indexed by (int)POPUP_TYPE, so the array order must match the enum order; the shown code
	/// never indexes it with INIT.
	/// </summary>
	public GameObject[] popup_obj;

	/// <summary>
	/// This field and the widget fields after it are re-read by Init_TypePopup from whichever panel
	/// was set up last, so they only point at that panel.
	/// </summary>
	private UILabel popup_text_sub;

	private UILabel popup_label_explain;

	private UIButton button_ok;

	private UIButton button_yes;

	private UIButton button_no;

	private UILabel ok_label;

	private UILabel yes_label;

	private UILabel no_label;

	/// <summary>
	/// Panel whose widgets are currently cached. It stays INIT until the first popup, and
	/// Hide_Popup leaves it unchanged, so showing the same panel type again skips the child
	/// lookups.
	/// </summary>
	private POPUP_TYPE popup_type = POPUP_TYPE.INIT;

	/// <summary>
	/// Current popup state; Hide_Popup resets it to INIT, which stops Update's animations and makes
	/// the answer handlers match no case.
	/// </summary>
	private Message_State message_state;

	private UISprite popup_item_sprite;

	private UISprite popup_title_sprite;

	private UISprite popup_lock_sprite;

	/// <summary>
	/// Found only on the SHOP_UPGRADE panel, like popup_process_bar; on other panels both keep the
	/// reference from an earlier upgrade panel, or stay null.
	/// </summary>
	private UISprite popup_lock_text_sprite;

	private UISprite popup_effect_font;

	private UISprite popup_pay_sprite;

	/// <summary>
	/// popup_box1 and popup_box2 are looked up only for the MESSAGE panel and resized by
	/// Set_PopupType.
	/// </summary>
	private UISprite popup_box1;

	private UISprite popup_box2;

	private UILabel popup_itemname_label;

	private UISlider popup_process_bar;

	private UILabel popup_price_label;

	private UILabel popup_price_text_label;

	private UILabel popup_lv_label;

	private UILabel popup_hp_value_label;

	private UILabel popup_mark_text_label;

	/// <summary>
	/// Looked up only for the PAY_ITEM panel, where it shows m_item_value.
	/// </summary>
	private UILabel popup_mark_value_label;

	private GameObject popup_hp_obj;

	private GameObject popup_lv_obj;

	private GameObject popup_mark_obj;

	private UISprite popup_lv_sprite;

	/// <summary>
	/// Set_PopupType fills m_item_index, m_item_number, m_item_level and m_item_value from the
	/// current buy entry; a branch that skips a field, such as GAME_PAY with m_item_level, leaves
	/// the earlier value in place.
	/// </summary>
	private int m_item_index;

	private int m_item_number;

	private int m_item_level;

	private float m_item_value;

	/// <summary>
	/// Text passed to Set_PopupText; it is shown only for ONLY_MESSAGE, CONFORM_MESSAGE,
	/// EVENT_MESSAGE and NET_SESSIONFAIL, and it stays stored between calls.
	/// </summary>
	private string m_other_Message;

	private static menu_popup _instance;

	/// <summary>
	/// Set_Popup raises this with true when a success popup opens; Set_Ok, Set_Yes and Set_No raise
	/// it when the player answers.
	/// </summary>
	public event EndEvent successEvent;

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// Returns INIT after the popup has been hidden.
	/// </summary>
	public Message_State Get_State()
	{
		return message_state;
	}

	/// <summary>
	/// Lazily cached: it first tries FindObjectOfType, then looks up the object named
	/// 60_menu_popup. If no object has that name, the GetComponent call on the null result throws.
	/// </summary>
	public static menu_popup instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(menu_popup)) as menu_popup;
				if (_instance == null)
				{
					_instance = GameObject.Find("60_menu_popup").GetComponent<menu_popup>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Does nothing before the first popup. Otherwise it moves the current panel with
	/// Util.Move_Panel, clears message_state and deactivates the panel, but keeps popup_type and
	/// the cached widgets.
	/// </summary>
	private void Hide_Popup()
	{
		if (popup_type != POPUP_TYPE.INIT)
		{
			Util.Move_Panel(popup_obj[(int)popup_type], false, false);
			message_state = Message_State.INIT;
			Set_UiPopupActive(popup_type, false);
		}
	}

	private void Set_UiPopupActive(POPUP_TYPE _state, bool _isActive)
	{
		popup_obj[(int)_state].SetActive(_isActive);
	}

	/// <summary>
	/// Returns early when the panel type has not changed, so the name-based child lookups run only
	/// on a change; the previous panel is hidden first.
	/// </summary>
	private void Init_TypePopup(POPUP_TYPE _type)
	{
		if (popup_type == _type)
		{
			return;
		}
		if (popup_type != POPUP_TYPE.INIT)
		{
			Hide_Popup();
		}
		popup_type = _type;

		// These seven children are looked up on every panel type, so each panel in popup_obj must
		// contain them.
		popup_text_sub = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_text_sub").GetComponent<UILabel>();
		button_ok = ObjectTools.FindChild(popup_obj[(int)_type], "10_popup_ok_btn").GetComponent<UIButton>();
		button_yes = ObjectTools.FindChild(popup_obj[(int)_type], "11_popup_yes_btn").GetComponent<UIButton>();
		button_no = ObjectTools.FindChild(popup_obj[(int)_type], "12_popup_no_btn").GetComponent<UIButton>();
		ok_label = ObjectTools.FindChild(popup_obj[(int)_type], "popup_ok_Label").GetComponent<UILabel>();
		yes_label = ObjectTools.FindChild(popup_obj[(int)_type], "popup_yes_Label").GetComponent<UILabel>();
		no_label = ObjectTools.FindChild(popup_obj[(int)_type], "popup_no_Label").GetComponent<UILabel>();
		switch (_type)
		{
			case POPUP_TYPE.MESSAGE:
				popup_box1 = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_popup").GetComponent<UISprite>();
				popup_box2 = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_popup01").GetComponent<UISprite>();
				break;
            case POPUP_TYPE.SHOP_BUY:  //구매하기
			case POPUP_TYPE.SHOP_UPGRADE:  //교육하기, 진화하기
				popup_label_explain = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_text_explain").GetComponent<UILabel>();
				popup_title_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_title").GetComponent<UISprite>();
				popup_item_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_item_img").GetComponent<UISprite>();
				popup_lock_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_lock").GetComponent<UISprite>();
				popup_effect_font = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_effect_img").GetComponent<UISprite>();
				popup_pay_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_pay_img").GetComponent<UISprite>();
				popup_price_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_price_value").GetComponent<UILabel>();
				popup_price_text_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_item_text").GetComponent<UILabel>();
				popup_lv_label = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_lv_value").GetComponent<UILabel>();
				popup_hp_value_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_hp_value").GetComponent<UILabel>();
				popup_mark_text_label = ObjectTools.FindChild(popup_obj[(int)_type], "10_popup_mark_text").GetComponent<UILabel>();
				popup_hp_obj = ObjectTools.FindChild(popup_obj[(int)_type], "21_popup_hp");
				popup_lv_obj = ObjectTools.FindChild(popup_obj[(int)_type], "22_popup_lv");
				popup_mark_obj = ObjectTools.FindChild(popup_obj[(int)_type], "23_popup_mark");
				popup_lv_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_lv_img").GetComponent<UISprite>();
				// The gauge and its label sprite exist only on the upgrade panel; SHOP_BUY skips
				// them.
				if (_type == POPUP_TYPE.SHOP_UPGRADE)
				{
					popup_process_bar = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_prograssbar").GetComponent<UISlider>();
					popup_lock_text_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "06_popup_prograssbar_img").GetComponent<UISprite>();
				}
				// Both shop panels show the item name here; the PAY_ITEM panel puts the name in
				// popup_label_explain instead (see the BASIC part).
				popup_itemname_label = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_item_name").GetComponent<UILabel>();
				break;
			// The PAY_ITEM panel has no level, HP, effect or lock widgets, so those fields keep
			// whatever an earlier shop panel cached.
			case POPUP_TYPE.PAY_ITEM: //지급결재 팝업.
				popup_label_explain = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_text_explain").GetComponent<UILabel>();
				popup_title_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "00_popup_title").GetComponent<UISprite>();
				popup_item_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "05_popup_item_img").GetComponent<UISprite>();
				popup_mark_value_label = ObjectTools.FindChild(popup_obj[(int)_type], "10_popup_mark_value").GetComponent<UILabel>();
				popup_mark_obj = ObjectTools.FindChild(popup_obj[(int)_type], "23_popup_mark");
				popup_pay_sprite = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_pay_img").GetComponent<UISprite>();
				popup_price_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_price_value").GetComponent<UILabel>();
				popup_price_text_label = ObjectTools.FindChild(popup_obj[(int)_type], "20_popup_item_text").GetComponent<UILabel>();
				break;
		}
	}

	/// <summary>
	/// Worked example: PET_UP_SUCCESS maps to SHOP_UPGRADE. The panel is activated and its widgets
	/// are cached and filled, it is shown with the punch flag, and then
	/// successEvent(PET_UP_SUCCESS, true) fires. Update also calls this method when the upgrade
	/// gauge fills.
	/// </summary>
	public void Set_Popup(Message_State _state)
	{
		POPUP_TYPE init_type = POPUP_TYPE.MESSAGE;
		switch (_state)
		{
            ////캐릭터,강화 아이템, 소환수 구매
			case Message_State.CHR_BUY_ASK:
			case Message_State.CHR_BUY_SUCCESS:
			case Message_State.ITEM_BUY_ASK:
			case Message_State.ITEM_BUY_SUCCESS:
			case Message_State.PET_BUY_ASK:
			case Message_State.PET_BUY_SUCCESS:
				init_type = POPUP_TYPE.SHOP_BUY;
				break;
            //교육하기, 진화하기
			case Message_State.CHR_UP_ASK:
			case Message_State.CHR_UP_PROCESS:
			case Message_State.CHR_UP_SUCCESS:
			case Message_State.ITEM_UP_ASK:
			case Message_State.ITEM_UP_PROCESS:
			case Message_State.ITEM_UP_SUCCESS:
			case Message_State.PET_UP_ASK:
			case Message_State.PET_UP_PROCESS:
			case Message_State.PET_UP_SUCCESS:
				init_type = POPUP_TYPE.SHOP_UPGRADE;
				break;
			case Message_State.PAY_BUY_ASK:
			case Message_State.PAY_BUY_SUCCESS:
				init_type = POPUP_TYPE.PAY_ITEM;
				break;
			default:
				init_type = POPUP_TYPE.MESSAGE;
				break;
		}
		// Every state maps to a real panel type, so INIT is never activated here; states not
		// listed above fall to MESSAGE.
		Set_UiPopupActive(init_type, true);
		// If a CONFORM_MESSAGE is still open when GAME_EXIT arrives, it is answered as "no" first,
		// so its listener gets a false result before the exit question replaces it; Set_No hides
		// the shared panel, so it is activated again.
		if (popup_type != POPUP_TYPE.INIT && message_state == Message_State.CONFORM_MESSAGE && _state == Message_State.GAME_EXIT)
		{
			Set_No();
			Set_UiPopupActive(init_type, true);
		}
		// Must run before Set_PopupType, which writes through the widget fields this method
		// caches.
		Init_TypePopup(init_type);
		Set_PopupType(_state);
		// The three PROCESS states show the panel without the punch flag; all other states use it.
		if (_state == Message_State.CHR_UP_PROCESS || _state == Message_State.ITEM_UP_PROCESS || _state == Message_State.PET_UP_PROCESS)
		{
			Show_PopupPunch(false);
		}
		else
		{
			Show_PopupPunch(true);
			// Only the success states act here: listeners hear of success as soon as the success
			// popup appears, before OK is pressed. The ask and process cases listed do nothing.
			switch (_state)
			{
                //캐릭터 진화 물어보는 상태.
				case Message_State.CHR_UP_ASK:
					break;
                //캐릭터 진화중 상태.
				case Message_State.CHR_UP_PROCESS:
					break;
                //아이템 구매 물어보는 상태.
				case Message_State.ITEM_BUY_ASK:
					break;
                //아이템 진화 성공.
				case Message_State.ITEM_UP_SUCCESS:
				case Message_State.PAY_BUY_SUCCESS:
				case Message_State.PET_BUY_SUCCESS:
				case Message_State.PET_UP_SUCCESS:
				case Message_State.CHR_BUY_SUCCESS:
				case Message_State.CHR_UP_SUCCESS:
				case Message_State.ITEM_BUY_SUCCESS:
					if (successEvent != null)
					{
						successEvent(_state, true);
					}
					break;
			}
		}
	}

	private void Show_PopupPunch(bool _ispunch)
	{
		if (popup_type != POPUP_TYPE.INIT)
		{
			Util.Move_Panel(popup_obj[(int)popup_type], true, _ispunch);
		}
	}

	/// <summary>
	/// The text is stored before Set_Popup because Set_PopupType reads it for the four free-text
	/// message states.
	/// </summary>
	public void Set_PopupText(Message_State _state, string _str)
	{
		m_other_Message = _str;
		Set_Popup(_state);
	}

	/// <summary>
	/// Applies a payment check before asking to buy or upgrade. For an ask state,
	/// Util_Game.Load_Pay is called with the entry's pay type and price. If it returns false,
	/// GOTO_COIN is shown for COIN payments and GOTO_DRAGONBALL for other pay types. Example:
	/// PET_BUY_ASK with COIN and a false result opens GOTO_COIN, whose yes button opens the coin
	/// shop. Other states pass straight to Set_Popup.
	/// </summary>
	public void Check_PopupType(Message_State _state)
	{
		bool isActive = true;
		// This default is read only when isActive is false, which happens only in the ask branch
		// after pay_type has been reassigned.
		PAY_TYPE pay_type = PAY_TYPE.COIN;
		int buy_price = 0;
		switch (_state)
		{
			case Message_State.CHR_BUY_ASK:
			case Message_State.CHR_UP_ASK:
			case Message_State.ITEM_BUY_ASK:
			case Message_State.ITEM_UP_ASK:
			case Message_State.PAY_BUY_ASK:
			case Message_State.PET_BUY_ASK:
			case Message_State.PET_UP_ASK:
				pay_type = BaseGame.buyinfo[BaseGame.buy_select].buy_pay;
				buy_price = BaseGame.buyinfo[BaseGame.buy_select].buy_price;
				if (!Util_Game.Load_Pay(pay_type, buy_price))
				{
					isActive = false;
				}
				break;
			default:
				isActive = true;
				break;
		}
		if (isActive)
		{
			Set_Popup(_state);
		}
		else if (pay_type == PAY_TYPE.COIN)
		{
			Set_Popup(Message_State.GOTO_COIN);
		}
		else
		{
			Set_Popup(Message_State.GOTO_DRAGONBALL);
		}
	}

	/// <summary>
	/// message_state is written first because Set_PopupParts and Set_ButtonType read it. Item data
	/// is loaded for shop panels, then the parts and buttons are chosen by state.
	/// </summary>
	private void Set_PopupType(Message_State _state)
	{
		message_state = _state;
		// This branch runs for every panel type but MESSAGE. The else branches size the message
		// box.
		if (popup_type != POPUP_TYPE.MESSAGE)
		{
			// The item number is the enum value of buy_item. Each type subtracts its own offset to
			// get the index; for example, a CHR_BODY number of 603 gives index 3.
			m_item_number = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY)
			{
				m_item_index = m_item_number - 600;
				m_item_level = Util_Game.Get_Chrlevel(m_item_index);
				m_item_value = Util_Game.Get_ChrHp(m_item_index, m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM)
			{
				m_item_index = m_item_number - 500;
				m_item_level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, m_item_index);
				m_item_value = Util_Game.Get_ItemUseTime(m_item_number, m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL)
			{
				m_item_index = m_item_number - 400;
				m_item_level = Util_Game.Get_ChrSkillCount(BaseGame.sel_chr, m_item_index);
				m_item_value = Util_Game.Get_SkillUseTime(m_item_number, m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.GAME_PAY)
			{
				// GAME_PAY keeps the raw item number as the index and uses buy_count as the value,
				// which the PAY_ITEM panel shows in its mark label.
				m_item_index = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
				m_item_value = (float)BaseGame.buyinfo[BaseGame.buy_select].buy_count;
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.PET_BODY)
			{
				m_item_index = m_item_number - 700;
				m_item_level = Util_Game.Get_PetLevel(m_item_index);
				m_item_value = Util_Game.Get_PetFeverTime(m_item_number);
			}
		}
		else if (_state == Message_State.NET_BLOCKID ||
				 _state == Message_State.NET_ILLEGALDATA ||
				 _state == Message_State.NET_DUNGEON_EXCEED)
		{
			// The three listed network errors get the wide layout (box 700 by 260, line width 655,
			// OK button at y -80); other messages use 416 by 198 with line width 320.
			button_ok.gameObject.transform.localPosition = new Vector3(0.0f, -80.0f,1.0f);
			popup_box1.transform.localScale = new Vector3(700.0f, 260.0f,1.0f);
			popup_box2.transform.localScale = new Vector3(682.0f, 240.0f,1.0f);
			popup_text_sub.lineWidth = 655;
		}
		else
		{
			button_ok.gameObject.transform.localPosition = new Vector3(0.0f, -59.0f,1.0f);
			popup_box1.transform.localScale = new Vector3(416.0f, 198.0f,1.0f);
			popup_box2.transform.localScale = new Vector3(395.0f, 175.0f,1.0f);
			popup_text_sub.lineWidth = 320;
		}
		switch (_state)
		{
			case Message_State.CHR_BUY_ASK:
			case Message_State.ITEM_BUY_ASK:
			case Message_State.PET_BUY_ASK:
				// The lock sprite is set to the closed icon; it is hidden for CHR_ITEM and
				// CHR_SKILL entries and shown for other item types.
				popup_lock_sprite.spriteName = "main_icon_lock";
				if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL && m_item_level > 0)
				{
					popup_lock_sprite.alpha = 0;
				}
				else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM || BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL)
				{
					popup_lock_sprite.alpha = 0;
				}
				else
				{
					popup_lock_sprite.alpha = 1;
				}
				// BASIC runs first so the title, name and icon match the new entry; Set_HpView
				// then picks the HP row for bodies and the mark row for other types.
				Set_PopupParts(POPUP_PARTS.BASIC, true);
				Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
				Set_HpView();
				Set_PopupParts(POPUP_PARTS.EFFECT, false);
				Set_PopupParts(POPUP_PARTS.LV, true);
				Set_PopupParts(POPUP_PARTS.PRICE, true);
				Set_ButtonType(POPUPBTN_TYPE.YES_NO);
				break;
			// BASIC is not refreshed, so the title, name and icon stay as the ask popup set them;
			// only the lock switches to the open icon.
			case Message_State.CHR_BUY_SUCCESS:
			case Message_State.ITEM_BUY_SUCCESS:
			case Message_State.PET_BUY_SUCCESS:
				popup_lock_sprite.spriteName = "main_icon_lock_open";
                Set_HpView();
				Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
				Set_PopupParts(POPUP_PARTS.EFFECT, true);
				Set_PopupParts(POPUP_PARTS.LV, true);
				Set_PopupParts(POPUP_PARTS.PRICE, false);
				Set_ButtonType(POPUPBTN_TYPE.OK);
				break;
			case Message_State.CHR_UP_ASK:
			case Message_State.ITEM_UP_ASK:
			case Message_State.PET_UP_ASK:
				// Upgrade questions hide the lock, and the gauge stays hidden until the PROCESS
				// state.
				popup_lock_sprite.alpha = 0;
				Set_PopupParts(POPUP_PARTS.BASIC, true);
				Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
				Set_HpView();
				Set_PopupParts(POPUP_PARTS.EFFECT, false);
				Set_PopupParts(POPUP_PARTS.GAUGE, false);
				Set_PopupParts(POPUP_PARTS.LV, true);
				Set_PopupParts(POPUP_PARTS.PRICE, true);
				Set_ButtonType(POPUPBTN_TYPE.YES_NO);
				break;
			case Message_State.CHR_UP_PROCESS:
			case Message_State.ITEM_UP_PROCESS:
			case Message_State.PET_UP_PROCESS:
				// Only the gauge and its label change; the other widgets keep the look of the ask
				// state. Showing GAUGE resets the slider to 0, and Update then fills it.
				popup_lock_text_sprite.alpha = 1;
				// message_state already equals _state here, so CHR_UP_PROCESS gets the training
				// label and ITEM or PET the in-progress label.
				if (message_state == Message_State.CHR_UP_PROCESS)
				{
					popup_lock_text_sprite.spriteName = "shop_font_training";
				}
				else
				{
					popup_lock_text_sprite.spriteName = "shop_font_inprogress";
				}
				Set_PopupParts(POPUP_PARTS.GAUGE, true);
				Set_ButtonType(POPUPBTN_TYPE.NONE);
				break;
			case Message_State.CHR_UP_SUCCESS:
			case Message_State.ITEM_UP_SUCCESS:
			case Message_State.PET_UP_SUCCESS:
				Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
				Set_HpView();
				Set_PopupParts(POPUP_PARTS.EFFECT, true);
				Set_PopupParts(POPUP_PARTS.LV, true);
				Set_PopupParts(POPUP_PARTS.GAUGE, false);
				Set_PopupParts(POPUP_PARTS.PRICE, false);
				Set_ButtonType(POPUPBTN_TYPE.OK);
				break;
			case Message_State.PAY_BUY_ASK:
				Set_PopupParts(POPUP_PARTS.BASIC, true);
				Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
				Set_PopupParts(POPUP_PARTS.MARK, false);
				Set_PopupParts(POPUP_PARTS.PRICE, true);
				Set_ButtonType(POPUPBTN_TYPE.YES_NO);
				break;
			case Message_State.PAY_BUY_SUCCESS:

				// The item block is refreshed only for COIN payments. Afterwards 10_menu_top is
				// asked to run Init_Top through Util.SendMessage_UiPanel.
				if (BaseGame.buyinfo[BaseGame.buy_select].buy_pay == PAY_TYPE.COIN)
				{
					Set_PopupParts(POPUP_PARTS.BASIC, true);
					Set_PopupParts(POPUP_PARTS.MARK, false);
				}
				Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
				Set_PopupParts(POPUP_PARTS.PRICE, false);
				Set_ButtonType(POPUPBTN_TYPE.OK);
				Util.SendMessage_UiPanel("10_menu_top", "Init_Top");

				break;
			// Every state not listed above uses the MESSAGE panel; confirmation and navigation
			// states get yes/no, and everything else gets a single OK.
			default:
				switch (_state)
				{
					case Message_State.CONFORM_MESSAGE:
					case Message_State.GOTO_DRAGONBALL:
					case Message_State.GOTO_COIN:
					case Message_State.GOTO_TUTORIAL:
					case Message_State.GAME_EXIT:
					case Message_State.GAME_LOGOUT:
					case Message_State.GAME_WITHDRAW:
						Set_ButtonType(POPUPBTN_TYPE.YES_NO);
						break;
					default:
						Set_ButtonType(POPUPBTN_TYPE.OK);
						break;
				}
				if (_state == Message_State.ONLY_MESSAGE || _state == Message_State.CONFORM_MESSAGE || _state == Message_State.EVENT_MESSAGE || _state == Message_State.NET_SESSIONFAIL)
				{
					popup_text_sub.text = m_other_Message;
				}
				else if (_state == Message_State.NET_DUNGEON_EXCEED)
				{
					// The dungeon-limit text is a format string filled with
					// Data_NetWork.Instance.dungeon_maxcnt.
					popup_text_sub.text = string.Format(Text_Game.Get_text(TestType.Common, "NET_DUNGEON_EXCEED", 0), Data_NetWork.Instance.dungeon_maxcnt);
				}
				else
				{
					// Other message states look up POPUP_BUYLOCK text, using the numeric value of
					// message_state as the third argument.
					popup_text_sub.text = Text_Game.Get_text(TestType.Common, "POPUP_BUYLOCK", (int)message_state);
				}
				break;
		}
	}

	/// <summary>
	/// CHR_BODY entries show the HP row, with m_item_value from Get_ChrHp; all other types show the
	/// mark row instead.
	/// </summary>
	private void Set_HpView()
	{
		if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY)
		{
			Set_PopupParts(POPUP_PARTS.HP, true);
			Set_PopupParts(POPUP_PARTS.MARK, false);
		}
		else
		{
			Set_PopupParts(POPUP_PARTS.HP, false);
			Set_PopupParts(POPUP_PARTS.MARK, true);
		}
	}

	/// <summary>
	/// Runs every frame and acts only on success and process states, so once Hide_Popup resets
	/// message_state it does nothing.
	/// </summary>
	void Update()
	{
		switch (message_state)
		{
			case Message_State.CHR_BUY_SUCCESS:
			case Message_State.CHR_UP_SUCCESS:
			case Message_State.ITEM_UP_SUCCESS:
			case Message_State.PET_BUY_SUCCESS:
			case Message_State.PET_UP_SUCCESS:
				// The rotation follows absolute time at 100 degrees per second; for example, at
				// 3.6 s it is at 360, one full turn.
				popup_effect_font.transform.localRotation = Quaternion.Euler(0, 0, Time.time * 100.0f);
				break;
			case Message_State.CHR_UP_PROCESS:
			case Message_State.ITEM_UP_PROCESS:
			case Message_State.PET_UP_PROCESS:
				// Adding deltaTime fills the gauge from 0 to 1 in about one second of frames.
				popup_process_bar.sliderValue = popup_process_bar.sliderValue + Time.deltaTime;

				if (popup_process_bar.sliderValue >= 1)
				{
					// The value is clamped to 1 before the switch. Set_Popup then changes
					// message_state to the success state, so the gauge stops on the next frame and
					// listeners are told of success.
					popup_process_bar.sliderValue = 1;
					if (message_state == Message_State.CHR_UP_PROCESS)
					{
					Set_Popup (Message_State.CHR_UP_SUCCESS);
					}
					else if (message_state == Message_State.PET_UP_PROCESS)
					{
						Set_Popup(Message_State.PET_UP_SUCCESS);
					}
					else
					{
						Set_Popup (Message_State.ITEM_UP_SUCCESS);
					}

				}
				break;
		}
	}

	/// <summary>
	/// a mirrors _isActive as an alpha of 1 or 0; the LV part can force both to off.
	/// </summary>
	private void Set_PopupParts(POPUP_PARTS _parts, bool _isActive)
	{
		int a = _isActive ? 1 : 0;
		switch (_parts)
		{
			case POPUP_PARTS.BASIC:
				// BASIC ignores _isActive and always refills the title, name, explanation and icon
				// for the current entry.
				int Buyindex = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
				if (message_state == Message_State.CHR_BUY_ASK)
				{
					popup_title_sprite.spriteName = "main_font_chabuy";
				}
				else if (message_state == Message_State.CHR_UP_ASK)
				{
					popup_title_sprite.spriteName = "main_font_chaupgrade";
				}
				else if (message_state == Message_State.ITEM_BUY_ASK)
				{
					popup_title_sprite.spriteName = "main_font_equipbuy";
				}
				else if (message_state == Message_State.ITEM_UP_ASK)
				{
					popup_title_sprite.spriteName = "main_font_equipupgrade";
				}
				else if (message_state == Message_State.PET_BUY_ASK)
				{
					popup_title_sprite.spriteName = "main_font_summonbuy";
				}
				else if (message_state == Message_State.PET_UP_ASK)
				{
					popup_title_sprite.spriteName = "main_font_summonup";
				}
				else if (message_state == Message_State.PAY_BUY_ASK)
				{
					// Only the listed ask states pick a title; any other state keeps the title
					// sprite that was already set.
					popup_title_sprite.spriteName = Util_Game.Get_TitleItemName(Buyindex);
				}

                //아이템 구매, 캐릭터 구매 Message_State.PAY_BUY_ASK
				if (popup_type == POPUP_TYPE.PAY_ITEM)
				{
					popup_mark_value_label.text = string.Format("{0}", m_item_value);
					popup_label_explain.text = string.Format("{0}", Util_Game.Get_ItemName(Buyindex));
				}
				else
				{
					popup_itemname_label.text = Util_Game.Get_ItemName(Buyindex);
					popup_label_explain.text = Text_Game.Get_ItemDecoExplain(Buyindex);
				}
				// The icon depends on level as well as item, and MakePixelPerfect resizes both
				// sprites after their names change.
				popup_item_sprite.spriteName = Util_Game.Get_ItemSpriteName(Buyindex, m_item_level);
				popup_item_sprite.MakePixelPerfect();
				popup_title_sprite.MakePixelPerfect();
				break;
			case POPUP_PARTS.HP:
				if (_isActive)
				{
					Util.Ngui_ChildAlpha(popup_hp_obj, true);
					popup_hp_value_label.text = string.Format("{0}", m_item_value);
				}
				else
				{
					Util.Ngui_ChildAlpha(popup_hp_obj, false);
				}
				break;
			case POPUP_PARTS.MARK:
				if (_isActive)
				{
					Util.Ngui_ChildAlpha(popup_mark_obj, true);

					popup_mark_text_label.text = string.Format("{0}", Text_Game.Get_ChrMark(m_item_number));
				}
				else
				{
					Util.Ngui_ChildAlpha(popup_mark_obj, false);
				}
				break;
			case POPUP_PARTS.LV:
				// A level below 1 hides the level row even when it is asked to show; for example,
				// level 0 hides it.
				if (m_item_level < 1)
				{
					a = 0;
					_isActive = false;
				}
				if (_isActive)
				{
					Util.Ngui_ChildAlpha(popup_lv_obj, true);
					popup_lv_label.text = string.Format("{0}", m_item_level);
					// For skills, m_item_level holds Get_ChrSkillCount, and the level sprite is
					// hidden while the number stays visible.
					if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL)
					{
						popup_lv_sprite.alpha = 0;
					}
				}
				else
				{
					Util.Ngui_ChildAlpha(popup_lv_obj, false);
				}
				break;
			case POPUP_PARTS.EFFECT:
				popup_effect_font.alpha = a;
				break;
			case POPUP_PARTS.PRICE:
				popup_pay_sprite.alpha = a;
				popup_price_text_label.alpha = a;
				popup_price_label.alpha = a;
				if (_isActive)
				{
					// The currency icon comes from the entry's pay type passed to
					// Get_ItemSpriteName. The caption is POPUP_10 for character upgrades, POPUP_11
					// for item or pet upgrades and POPUP_09 otherwise.
					popup_pay_sprite.spriteName = Util_Game.Get_ItemSpriteName((int)BaseGame.buyinfo[BaseGame.buy_select].buy_pay);
					if (message_state == Message_State.CHR_UP_ASK)
					{
						popup_price_text_label.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "POPUP_10", 0));
					}
					else if (message_state == Message_State.ITEM_UP_ASK || message_state == Message_State.PET_UP_ASK)
					{
						popup_price_text_label.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "POPUP_11", 0));
					}
					else
					{
						popup_price_text_label.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "POPUP_09", 0));
					}
					popup_price_label.text = string.Format("{0}", BaseGame.buyinfo[BaseGame.buy_select].buy_price);
				}
				break;
			case POPUP_PARTS.GAUGE:
				if (_isActive)
				{
					// The slider is reset only when shown, so hiding leaves the last value in
					// place.
					popup_process_bar.sliderValue = 0;
				}
				Util.Ngui_ChildAlpha(popup_process_bar.gameObject, _isActive);
				popup_lock_text_sprite.alpha = a;
				break;
			case POPUP_PARTS.TEXT_SUB:
				popup_text_sub.alpha = a;
				if (_isActive)
				{
					// Text is set only for the three listed states; other success states keep
					// whatever text the label already held.
					if (message_state == Message_State.CHR_UP_SUCCESS)
					{
						popup_text_sub.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "POPUP_07", 0));
					}
					else if (message_state == Message_State.ITEM_UP_SUCCESS)
					{
						popup_text_sub.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "POPUP_08", 0));
					}
					else if (message_state == Message_State.CHR_BUY_SUCCESS ||message_state == Message_State.ITEM_BUY_SUCCESS)
					{
						popup_text_sub.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "POPUP_BUY_FINISH", 0));
					}
				}
				break;
		}
	}

	/// <summary>
	/// First sets the yes-button caption for the current panel and state, then enables exactly one
	/// set of buttons. OK and no keep their existing captions.
	/// </summary>
	private void Set_ButtonType(POPUPBTN_TYPE _btntype)
	{
		switch (popup_type)
		{
			case POPUP_TYPE.MESSAGE:
				// The GOTO states relabel yes with POPUP_13; the other message states use
				// POPUP_BTN_OK.
				if (message_state == Message_State.GOTO_DRAGONBALL || message_state == Message_State.GOTO_COIN || message_state == Message_State.GOTO_TUTORIAL)
				{
					yes_label.text = Text_Game.Get_text(TestType.Common, "POPUP_13", 0);
				}
				else
				{
					yes_label.text = Text_Game.Get_text(TestType.Common, "POPUP_BTN_OK", 0);
				}
				break;
			case POPUP_TYPE.SHOP_BUY:
				if (message_state == Message_State.CHR_BUY_ASK || message_state == Message_State.ITEM_BUY_ASK || message_state == Message_State.PET_BUY_ASK)
				{
					if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM)
					{
						yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_TRANING", 0);
					}
					else
					{
						yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_BUY", 0);
					}
				}
				else
				{
					yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_TRANING", 0);
				}
				break;
			case POPUP_TYPE.SHOP_UPGRADE:
				if (message_state == Message_State.ITEM_UP_ASK || message_state == Message_State.PET_UP_ASK)
				{
					yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_UPGRADE", 0);
				}
				else
				{
					yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_TRANING", 0);
				}
				break;
			case POPUP_TYPE.PAY_ITEM:
				yes_label.text = Text_Game.Get_text(TestType.Common, "TEXT_BUY", 0);
				break;
		}
		switch (_btntype)
		{
			case POPUPBTN_TYPE.OK:
				button_ok.isEnabled = true;
				button_yes.isEnabled = false;
				button_no.isEnabled = false;
				ok_label.alpha = 1f;
				yes_label.alpha = 0f;
				no_label.alpha = 0f;
				break;
			case POPUPBTN_TYPE.YES_NO:
				button_ok.isEnabled = false;
				button_yes.isEnabled = true;
				button_no.isEnabled = true;
				ok_label.alpha = 0f;
				yes_label.alpha = 1f;
				no_label.alpha = 1f;
				break;
			case POPUPBTN_TYPE.NONE:
				button_ok.isEnabled = false;
				button_yes.isEnabled = false;
				button_no.isEnabled = false;
				ok_label.alpha = 0f;
				yes_label.alpha = 0f;
				no_label.alpha = 0f;
				break;
		}
	}

	/// <summary>
	/// Runs the state's follow-up and then always hides the popup. Network errors retry, and
	/// blocked IDs quit through Util.Set_ApplicationQuit. A failed session calls Application.Quit
	/// directly. NET_ALREADYEND and NET_DELETED_MAIL only close the popup.
	/// </summary>
	private void Set_Ok()
	{
		switch (message_state)
		{
		case Message_State.NET_ERROR:
		case Message_State.NET_NOTCONNECT:
			Network_Mgmt.Instance.Retry_NetProcess();
			break;
		case Message_State.NET_BLOCKID:
			Util.Set_ApplicationQuit();
			break;
		case Message_State.NET_WRONGWEEK:
		case Message_State.NET_ILLEGALDATA:
			Util.Next_Scenes(Scene_Type.Menu_Title);
			break;
		case Message_State.NET_SESSIONFAIL:
			Application.Quit();
			break;
		case Message_State.NET_VERSIONUP:
			Popup_NetNewVersionOk();
			break;
		case Message_State.NET_ALREADYEND:
		case Message_State.NET_DELETED_MAIL:
			break;
		case Message_State.EVENT_MESSAGE:
			// Among the OK states, only EVENT_MESSAGE notifies listeners.
			successEvent(this.message_state, true);
			break;
		}
		Hide_Popup();
	}

	void Popup_NetNewVersionOk()
	{
		// Opens the download address returned by Util_Setting.Get_DownLoadUrl in the platform
		// browser.
		string url = Util_Setting.Get_DownLoadUrl();
		Application.OpenURL(url);
	}

	//확인.
	private void Set_Yes()
	{
		// The first switch runs side actions: the payment call, the coin shop panel or quitting.
		// The second switch raises successEvent with true. GAME_EXIT quits without notifying, and
		// GOTO_DRAGONBALL and GOTO_COIN raise no event.
		switch (message_state)
		{
			case Message_State.GOTO_DRAGONBALL:
				QQMainPanel.CallAndroidPay();
				break;
			case Message_State.GOTO_COIN:
				Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin"); //팝업창이 뜬다.
				break;
			case Message_State.GAME_EXIT:
				Util.Set_ApplicationQuit();
				break;
		}
		switch (message_state)
		{
			case Message_State.CHR_BUY_ASK:
			case Message_State.CHR_UP_ASK:
			case Message_State.ITEM_BUY_ASK:
			case Message_State.ITEM_UP_ASK:
			case Message_State.PAY_BUY_ASK:
			case Message_State.PET_BUY_ASK:
			case Message_State.PET_UP_ASK: //구매 클릭.
			case Message_State.GOTO_TUTORIAL:
			case Message_State.GAME_LOGOUT:
			case Message_State.GAME_WITHDRAW:
			case Message_State.CONFORM_MESSAGE:
				successEvent(this.message_state, true);
				break;
		}
		Hide_Popup();
	}

	private void Set_No()
	{
		// Declined ask states and CONFORM_MESSAGE report false before hiding. Set_Popup also calls
		// this when GAME_EXIT replaces an open confirmation.
		switch (message_state)
		{
			case Message_State.CHR_BUY_ASK:
			case Message_State.CHR_UP_ASK:
			case Message_State.ITEM_BUY_ASK:
			case Message_State.ITEM_UP_ASK:
			case Message_State.PAY_BUY_ASK:
			case Message_State.PET_BUY_ASK:
			case Message_State.PET_UP_ASK:
			case Message_State.CONFORM_MESSAGE:
				successEvent(this.message_state, false);
				break;
		}
		Hide_Popup();
	}
}
