/*
 * Runs the end-of-game result screen as a state machine. Change_State stores the new state and
 * runs that state's entry step, and many entry steps pass straight to the next state by calling
 * Change_State again. A run's counts are checked first. Init_ResultData then fills the labels and
 * records the best score and the unlocked stage. A finish request goes to the server, followed by
 * a ranking request when a new best was recorded, and Event_NetWork receives the replies.
 * RESULT_VIEW shows the panel and saves, and for stage games Update then steps the timed states on
 * per-state delays: score count-up, stars, mission check, mark and sound. Data is shared through
 * BaseGame, Data_NetWork.Instance and SaveLoad.instance, and the tutorial has its own score and
 * star animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class menu_result_new : MonoBehaviour
{
	/// <summary>
	/// Indexes 0 and 1 are the two mission rows. Index 2 is the row whose check is set from the
	/// server's star count.
	/// </summary>
	public GameObject[] mission_obj;

	/// <summary>
	/// Row 0 shows the bonus amounts, row 1 the run's pickups and row 2 the totals. Row 0 is left
	/// untouched in dungeon and endless games.
	/// </summary>
	public GameObject[] item_obj;

	/// <summary>
	/// Init_Star scales these stars to zero, and enabling each one's TweenScale reveals it.
	/// </summary>
	public GameObject[] m_starobj;

	/// <summary>
	/// Panel 0 is shown for stage games and panel 1 for dungeon and endless games.
	/// </summary>
	public GameObject[] m_missionpanel;

	public UILabel m_btn_retrylabel;

	public UILabel m_punch_cnt;

	public UILabel m_gameScore;

	public UILabel m_gameStage;

	public UILabel m_dungeon_sub;

	public UILabel m_dungeon_cnt;

	public UISprite m_gameMark;

	/// <summary>
	/// Update acts only while this holds one of the five timed states.
	/// </summary>
	public RESLUTNEW_STATE m_state;

	/// <summary>
	/// True after a stage clear with at least one star, unless the unlocked index was clamped at
	/// the last stage. It picks the retry button's text and makes RESULT_SHOP advance game_stage.
	/// </summary>
	private bool m_isNextStage;

	private int m_updateIndex;

	/// <summary>
	/// Update adds frame time to m_updateDelay and runs the current state's step once the delay
	/// reaches this maximum.
	/// </summary>
	private float m_updateDelayMax;

	private float m_updateDelay;

	private int m_updateScore;

	/// <summary>
	/// Amount added to m_updateScore on each count-up tick.
	/// </summary>
	private int m_updateGap;

	private int m_useitem_savecount;

	/// <summary>
	/// Set when this game's total beat the saved stage score. SERVER_RANK requests rankings only
	/// when it is set.
	/// </summary>
	private bool m_CheckRank;

	/// <summary>
	/// Set from outside. If it is true when waitallrank's wait ends, the score count-up never
	/// starts.
	/// </summary>
	private bool isOverrank;

	/// <summary>
	/// While set, Update also runs the tutorial animation every frame, in addition to the state
	/// machine.
	/// </summary>
	public bool TutorialUpdate;

	public float m_TutorialupdateDelay;

	private int m_Tutorialstart;

	private int m_Tuto_totol_score;

	private int m_Tuto_update_score;

	/// <summary>
	/// Called from RESULT_VIEW after the labels are filled.
	/// </summary>
	public void Show_Result()
	{
		Util.Move_Panel(this.gameObject, true, false);
		Util.Move_Panel("10_menu_top", true);
	}

	/// <summary>
	/// In the main game scene it also marks both panels inactive in the game UI control.
	/// </summary>
	private void Hide_Result()
	{
		Util.Move_Panel(this.gameObject, false, false);
		Util.SendMessage_UiPanel("10_menu_top", "Hide_Top");
		if (UnityEngine.Application.loadedLevelName == Scene_Type.Game_Main.ToString())
		{
			BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
			BaseGame.uigamecontrol.Set_UiActive("10_menu_top", false);
		}
	}

	/// <summary>
	/// Starts the flow at the data check, the same entry that Init_Tutorial_Result_New uses.
	/// </summary>
	private void Init_Result()
	{
		this.Change_State(RESLUTNEW_STATE.CHECK_RESULTDATA);
	}

	/// <summary>
	/// Runs once in SET_RESULTDATA, before the finish request, so the recorded best score and
	/// m_CheckRank are ready when SERVER_RANK reads them.
	/// </summary>
	private void Init_ResultData()
	{
		// The cost label shows a negative amount: network data in dungeon games, 1 in endless
		// games, and the stage's Get_Stagepunch entry otherwise.
		if (BaseGame.game_type == GAME_TYPE.DUNGEON)
		{
			this.m_missionpanel[0].SetActive(false);
			this.m_missionpanel[1].SetActive(true);
			this.m_punch_cnt.text = string.Format("-{0}", Data_NetWork.Instance.dungeon_jumuck);
		}
		else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			this.m_missionpanel[0].SetActive(false);
			this.m_missionpanel[1].SetActive(true);
			this.m_punch_cnt.text = "-1";
		}
		else
		{
			this.m_missionpanel[0].SetActive(true);
			this.m_missionpanel[1].SetActive(false);
			int[] stagePunch = SaveLoad_Other.instance.Get_Stagepunch();
			this.m_punch_cnt.text = string.Format("-{0}", stagePunch[BaseGame.game_stage]);
		}
		UILabel label = GameObject.Find("12_result_text_stage").GetComponent<UILabel>();
		if (BaseGame.game_type != GAME_TYPE.STAGE)
		{
			string textKey = "DUNGEON_";
			if (BaseGame.game_type == GAME_TYPE.ENDLESS)
			{
				// Endless games compute their score here, as the distance count times the per-unit
				// value, before taking the total.
				BaseGame.score_distance = Util_Game.Get_SCount(SGAME_DATA.DISTANCE) * BaseGame.score_distance_value;
				BaseGame.score_total = Util_Game.Get_TotalScore();
				textKey = "ENDLESS_";
			}
			this.m_CheckRank = false;
			// For example, a maximum of 5 with 3 used gives 2. Above zero selects the key ending
			// 006, and zero or below selects 007.
			int triesLeft = Data_NetWork.Instance.dungeon_maxcnt - Data_NetWork.Instance.dungeon_cnt;
			// Non-stage games never advance a stage, so the button gets TEXT_037 and RESULT_SHOP
			// leaves game_stage alone.
			this.m_isNextStage = false;
			label.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, textKey + "000", 0));
			if (BaseGame.game_type == GAME_TYPE.DUNGEON)
			{
				this.m_dungeon_cnt.text = string.Format(Text_Game.Get_text(TestType.Common, textKey + "011", 0), triesLeft);
			}
			else
			{
				this.m_dungeon_cnt.text = string.Empty;
			}
			if (triesLeft > 0)
			{
				this.m_dungeon_sub.text = string.Format(Text_Game.Get_text(TestType.Common, textKey + "006", 0), new object[0]);
			}
			else
			{
				this.m_dungeon_sub.text = string.Format(Text_Game.Get_text(TestType.Common, textKey + "007", 0), new object[0]);
			}
		}
		else
		{
			// Hides the stars so RESULT_STAR can reveal them one at a time.
			this.Init_Star();
			label.text = string.Format("{0}", BaseGame.game_stage + 1);
			// The total must be set before the best-score check and the star count below read it.
			BaseGame.score_distance = Util_Game.Get_SCount(SGAME_DATA.DISTANCE) * BaseGame.score_distance_value;
			BaseGame.score_total = Util_Game.Get_TotalScore();
			Game_Mgmt.instance.Check_Mission(true);
			bool isOk = Game_Mgmt.instance.Check_MissionResult();
			// Only the two mission slots are filled here. A slot whose type is S_NULL has its row
			// hidden.
			for (int i = 0; i < 2; i++)
			{
				if (BaseGame.mission[i].type == MISSION_TYPE.S_NULL)
				{
					this.mission_obj[i].SetActive(false);
				}
				else
				{
					this.mission_obj[i].SetActive(true);
					label = ObjectTools.FindChild(this.mission_obj[i], "01_result_mission_sub1").GetComponent<UILabel>();
					label.text = Text_Game.Get_MissionTitle(BaseGame.mission[i].type);
					label = ObjectTools.FindChild(this.mission_obj[i], "01_result_mission_sub2").GetComponent<UILabel>();
					label.text = Util_Game.Get_MissionText(BaseGame.mission[i].type, BaseGame.mission[i].type_goal);
					this.Set_ObjectMissionCheck(this.mission_obj[i], BaseGame.mission[i].state);
				}
			}
			// The third row starts with its check hidden. Update's RESULT_MISSION tick sets it
			// from the server's star count.
			this.Set_ObjectMissionCheck(this.mission_obj[2], MISSION_STATE.PLAY);
			this.m_CheckRank = false;
			// Only a strictly higher total replaces the saved score. A saved 1200 and a total of
			// 1500 store 1500, play the record sound and set m_CheckRank, while a total of 1200
			// changes nothing. The data is written to disk later, in RESULT_VIEW.
			if (SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score < BaseGame.score_total)
			{
				SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score = BaseGame.score_total;
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_NEWRECORD);
				this.m_CheckRank = true;
			}
			// This local star count only decides result_ismission and whether the next stage
			// opens.
			int stars = Util_Game.Get_ResultStarCount(BaseGame.game_stage, BaseGame.score_total, isOk);
			if (!isOk || stars <= 0)
			{
				BaseGame.result_ismission = false;
				this.m_isNextStage = false;
			}
			else
			{
				BaseGame.result_ismission = true;
				this.m_isNextStage = true;
				// The index is raised only if the player hasn't already passed this stage. With
				// stage_max 40 and game_stage 39, the index 40 is clamped to 39 and m_isNextStage
				// turns false.
				if (BaseGame.stage_index < BaseGame.game_stage + 1)
				{
					BaseGame.stage_index = BaseGame.game_stage + 1;
					if (BaseGame.stage_index > BaseGame.stage_max - 1)
					{
						BaseGame.stage_index = BaseGame.stage_max - 1;
						this.m_isNextStage = false;
					}
				}
			}
		}
		BaseGame.result_coin = (int)Util_Game.Get_SCount(SGAME_DATA.COIN);
		BaseGame.result_orb = (int)Util_Game.Get_SCount(SGAME_DATA.ORB);
		if (this.m_isNextStage)
		{
			this.m_btn_retrylabel.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_036", 0), new object[0]);
		}
		else
		{
			this.m_btn_retrylabel.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_037", 0), new object[0]);
		}
		// Game_count entries are added into fixed slots, so these totals grow with every game that
		// reaches this point.
		Globle.MissionCount[10] += BaseGame.game_count[0];
		Globle.MissionCount[11] += BaseGame.game_count[1];
		Globle.MissionCount[12] += BaseGame.game_count[13];
		Globle.MissionCount[14] += BaseGame.game_count[9];
		Globle.MissionCount[15] += BaseGame.game_count[10];
		Globle.MissionCount[16] += BaseGame.game_count[4];
		Globle.MissionCount[19] += BaseGame.game_count[11];
		Globle.MissionCount[20] += BaseGame.game_count[3];
		Globle.MissionCount[26] += BaseGame.game_count[2];
		Globle.MissionCount[27] += BaseGame.score_total;
		Globle.MissionCount[28] += BaseGame.game_count[6];
		// Each of these slots takes the total only while it is still zero. It then keeps the first
		// nonzero total, because this code doesn't change it after that.
		if (Globle.MissionCount[40] == 0f)
		{
			Globle.MissionCount[40] = Util_Game.Get_TotalScore();
		}
		if (Globle.MissionCount[42] == 0f)
		{
			Globle.MissionCount[42] = Util_Game.Get_TotalScore();
		}
		if (Globle.MissionCount[44] == 0f)
		{
			Globle.MissionCount[44] = Util_Game.Get_TotalScore();
		}
		// These two slots hold only the latest game: its total in endless games and 0 otherwise.
		if (BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			Globle.MissionCount[43] = Util_Game.Get_TotalScore();
			Globle.MissionCount[46] = Util_Game.Get_TotalScore();
		}
		else
		{
			Globle.MissionCount[43] = 0f;
			Globle.MissionCount[46] = 0f;
		}
	}

	private void Init_Star()
	{
		for (int i = 0; i < this.m_starobj.Length; i++)
		{
			this.m_starobj[i].transform.localScale = new Vector3(0f, 0f, 1f);
			this.Set_Star(i, false);
		}
	}

	/// <summary>
	/// PLAY hides the check. SUCCESS shows a green check icon, and any other state shows a red
	/// cross. Colours are given as 0–255 components, and MakePixelPerfect resizes the sprite after
	/// its image changes.
	/// </summary>
	private void Set_ObjectMissionCheck(GameObject missionobj, MISSION_STATE _state)
	{
		UISprite check = ObjectTools.FindChild(missionobj, "03_result_mission_check").GetComponent<UISprite>();
		UISprite frame = ObjectTools.FindChild(missionobj, "21_mission_success_frame").GetComponent<UISprite>();
		if (_state == MISSION_STATE.PLAY)
		{
			check.alpha = 0f;
		}
		else if (_state == MISSION_STATE.SUCCESS)
		{
			check.alpha = 1f;
			check.spriteName = "com_icon_check";
			check.MakePixelPerfect();
			check.color = Util.Get_Color(72f, 255f, 0f);
			frame.color = Util.Get_Color(26f, 215f, 232f);
		}
		else
		{
			check.alpha = 1f;
			check.spriteName = "com_icon_cross";
			check.MakePixelPerfect();
			check.color = Util.Get_Color(225f, 20f, 20f);
			frame.color = Util.Get_Color(92f, 96f, 61f);
		}
	}

	/// <summary>
	/// Called in RESULT_VIEW after the finish reply. Dungeon and endless games skip the stage
	/// block, so their totals come from run pickups alone.
	/// </summary>
	private void Set_ViewData()
	{
		int rewardCoin = 0;
		int bonusCoin = 0;
		int bonusOrb = 0;
		if (BaseGame.game_type == GAME_TYPE.STAGE)
		{
			// The star count comes from the server's end-of-game data rather than from the local
			// Get_ResultStarCount value. Set_ViewData runs only after the finish request, so
			// gameenddata is filled by then. The saved count is the stage's best, so a replay with
			// fewer stars leaves it.
			SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star = Math.Max(SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star, Data_NetWork.Instance.gameenddata.ST);
			int[] rewardIds = new int[]
			{
				Data_NetWork.Instance.gameenddata.RWIT0ID,
				Data_NetWork.Instance.gameenddata.RWIT1ID
			};
			int[] rewardCounts = new int[]
			{
				Data_NetWork.Instance.gameenddata.RWIT0CNT,
				Data_NetWork.Instance.gameenddata.RWIT1CNT
			};
			// Rows hidden earlier are skipped, so their rewards add nothing to the coin total. An
			// id of zero or below hides that reward.
			for (int i = 0; i < rewardIds.Length; i++)
			{
				if (this.mission_obj[i].activeInHierarchy)
				{
					UILabel countLabel = ObjectTools.FindChild(this.mission_obj[i], "02_result_clear_item_cnt").GetComponent<UILabel>();
					UISprite itemSprite = ObjectTools.FindChild(this.mission_obj[i], "02_result_clear_item").GetComponent<UISprite>();
					if (rewardIds[i] <= 0)
					{
						countLabel.alpha = 0f;
						itemSprite.alpha = 0f;
					}
					else
					{
						countLabel.alpha = 1f;
						itemSprite.alpha = 1f;
						itemSprite.spriteName = Util_Game.Get_ItemSpriteName(rewardIds[i]);
						countLabel.text = string.Format("{0}", rewardCounts[i]);
						// Ids 200–206 add Get_ItemCount(id) times the count to the coins. For
						// example, an item count of 100 with a count of 2 adds 200.
						if (rewardIds[i] >= 200 && rewardIds[i] <= 206)
						{
							rewardCoin += Util_Game.Get_ItemCount(rewardIds[i]) * rewardCounts[i];
						}
					}
				}
			}
			bonusCoin = Data_NetWork.Instance.gameenddata.SRWGD;
			bonusOrb = Data_NetWork.Instance.gameenddata.SRWBL;
			// Hidden so that the RESULT_MARK tween can fade it in.
			this.m_gameMark.alpha = 0f;
		}
		this.Set_ResultScore(0);
		int runCoin = (int)Util_Game.Get_SCount(SGAME_DATA.COIN);
		int runOrb = (int)Util_Game.Get_SCount(SGAME_DATA.ORB);
		// For example, a reward of 200, a run of 55 and a bonus of 30 make 285 coins. Orbs have no
		// reward part.
		int totalCoin = rewardCoin + runCoin + bonusCoin;
		int totalOrb = runOrb + bonusOrb;
		for (int j = 0; j < this.item_obj.Length; j++)
		{
			// && binds tighter than ||, so row 0 is skipped only in dungeon and endless games.
			// Rows past index 2 get no text.
			if (BaseGame.game_type != GAME_TYPE.DUNGEON && BaseGame.game_type != GAME_TYPE.ENDLESS || j != 0)
			{
				UILabel coinLabel = ObjectTools.FindChild(this.item_obj[j], "02_result_coin_item_cnt").GetComponent<UILabel>();
				UILabel orbLabel = ObjectTools.FindChild(this.item_obj[j], "01_result_orb_item_cnt").GetComponent<UILabel>();
				if (j == 0)
				{
					coinLabel.text = string.Format("{0}", bonusCoin);
					orbLabel.text = string.Format("{0}", bonusOrb);
				}
				else if (j == 1)
				{
					coinLabel.text = string.Format("{0}", runCoin);
					orbLabel.text = string.Format("{0}", runOrb);
				}
				else if (j == 2)
				{
					coinLabel.text = string.Format("{0}", totalCoin);
					orbLabel.text = string.Format("{0}", totalOrb);
				}
			}
		}
	}

	/// <summary>
	/// Enabling the tween grows the star from the zero scale that Init_Star gave it.
	/// </summary>
	private void Set_Star(int _index, bool _isActive)
	{
		this.m_starobj[_index].GetComponent<TweenScale>().enabled = _isActive;
	}

	/// <summary>
	/// Reached from Popup_EndEvent after the wrong-game popup is confirmed. The tutorial scene
	/// hands control to its tutorial state instead.
	/// </summary>
	private void Set_Result_MainMenu()
	{
		if (UnityEngine.Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
		{
			GameObject tutorial = GameObject.Find("Tutorial_Control");
			tutorial.GetComponent<Tutorial_Control>().Change_TutorialState(TUTORIAL_STATE.TUTORIAL_60);
		}
		else
		{
			this.Hide_Result();
			BaseGame.gamecontrol.Change_GameState(GAME_STATE.MENU_SCENE);
		}
	}

	/// <summary>
	/// Outside the tutorial, only a game_stage below 41 or exactly 9999 opens the shop. Any other
	/// value leaves the screen as it is.
	/// </summary>
	private void Set_Result_Retry()
	{
		if (UnityEngine.Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
		{
			GameObject tutorial = GameObject.Find("Tutorial_Control");
			tutorial.GetComponent<Tutorial_Control>().mrs.gameObject.SetActive(true);
			tutorial.GetComponent<Tutorial_Control>().mrs.Init_Tutorial_Result_Shop();
			tutorial.GetComponent<Tutorial_Control>().Change_TutorialState(TUTORIAL_STATE.TUTORIAL_39);
		}
		else if (BaseGame.game_stage < 41)
		{
			this.Change_State(RESLUTNEW_STATE.RESULT_SHOP);
		}
		else if (BaseGame.game_stage == 9999)
		{
			this.Change_State(RESLUTNEW_STATE.RESULT_SHOP);
		}
	}

	private void Set_Result_WorldMap()
	{
		this.Hide_Result();
		BaseGame.gamecontrol.Change_GameState(GAME_STATE.WORLD_SCENE);
	}

	/// <summary>
	/// Runs after Set_ViewData in RESULT_VIEW, so the star sum includes this game's updated best
	/// star count.
	/// </summary>
	private void Check_OtherData()
	{
		if (BaseGame.game_type == GAME_TYPE.STAGE)
		{
			Util_Game.Check_PetUnlock(PCOUNT_TYPE.STAGE, BaseGame.stage_index);
			Util_Game.Check_PetUnlock(PCOUNT_TYPE.SCORE, BaseGame.score_total);
			int starTotal = 0;
			// Sums stage_max entries, so stage_data must hold at least that many.
			for (int i = 0; i < BaseGame.stage_max; i++)
			{
				starTotal += SaveLoad.instance.Get_Data().stage_data[i].star;
			}
			Util_Game.Check_PetUnlock(PCOUNT_TYPE.STAR, starTotal);
			Util_Game.Plus_WCount(WCOUNT_TYPE.DISTANCE, (int)Util_Game.Get_SCount(SGAME_DATA.DISTANCE));
			Util_Game.Plus_WCount(WCOUNT_TYPE.SCORE, BaseGame.score_total);
			Util_Game.Plus_WCount(WCOUNT_TYPE.STAR, starTotal);
			if (BaseGame.result_ismission)
			{
				Util_Game.Plus_WCount(WCOUNT_TYPE.MISSION, 1);
			}
			Util_Game.Plus_WCount(WCOUNT_TYPE.COMBO, (int)BaseGame.game_count[3]);
		}
		Util_Game.Plus_WCount(WCOUNT_TYPE.PLAY_GAME, 1);
		this.Check_UseItem();
		Util_Game.Plus_WCount(WCOUNT_TYPE.ITEM_USE, this.m_useitem_savecount);
	}

	/// <summary>
	/// A slot counts once if it was bought or selected, even when it was both. The result ranges
	/// from 0 to 6.
	/// </summary>
	private void Check_UseItem()
	{
		int usedSlots = 0;
		this.m_useitem_savecount = 0;
		for (int i = 0; i < 6; i++)
		{
			if (Data_NetWork.Instance.menuitem_buy[i] > 0 || SaveLoad.instance.Get_Data().menuitem_select[i] > 0)
			{
				usedSlots++;
			}
		}
		this.m_useitem_savecount = usedSlots;
	}

	/// <summary>
	/// Compares the entry at _index with the next one and passes when they differ by at most 100,
	/// in either order. For example, 350 and 420 differ by 70 and pass, while 100 and 250 fail.
	/// _index + 1 must be inside game_sdata.
	/// </summary>
	private bool Check_Sdata(SGAME_DATA _index)
	{
		float larger = BaseGame.game_sdata[(int)_index];
		float smaller = BaseGame.game_sdata[(int)(_index + 1)];
		if (BaseGame.game_sdata[(int)_index] < BaseGame.game_sdata[(int)(_index + 1)])
		{
			larger = BaseGame.game_sdata[(int)(_index + 1)];
			smaller = BaseGame.game_sdata[(int)_index];
		}
		return larger - smaller <= 100f;
	}

	/// <summary>
	/// The state is stored before the switch, so nested calls and network replies see the latest
	/// state. A single call can run several states in a row.
	/// </summary>
	public void Change_State(RESLUTNEW_STATE _state)
	{
		this.m_state = _state;
		switch (_state)
		{
		case RESLUTNEW_STATE.INIT:
			// Endless games start the count-up here. Dungeon games end here, and stage games end
			// here after RESULT_LASTCHECK.
			if (BaseGame.game_type == GAME_TYPE.ENDLESS)
			{
				this.Change_State(RESLUTNEW_STATE.RESULT_SCORE);
			}
			break;
		case RESLUTNEW_STATE.CHECK_RESULTDATA:
		{
			// The coin and orb counts must equal their game_count entries and pass Check_Sdata.
			// Otherwise the illegal-data popup appears and the flow stops here.
			bool isValid = true;
			if (Util_Game.Get_SCount(SGAME_DATA.COIN) == BaseGame.game_count[7] && Util_Game.Get_SCount(SGAME_DATA.ORB) == BaseGame.game_count[14])
			{
				if (this.Check_Sdata(SGAME_DATA.COIN) && this.Check_Sdata(SGAME_DATA.ORB))
				{
					isValid = true;
				}
				else
				{
					isValid = false;
				}
			}
			else
			{
				isValid = false;
			}
			if (isValid)
			{
				this.Change_State(RESLUTNEW_STATE.SET_RESULTDATA);
			}
			else
			{
				menu_popup.instance.Set_Popup(Message_State.NET_ILLEGALDATA);
			}
			break;
		}
		case RESLUTNEW_STATE.SET_RESULTDATA:
			this.Init_ResultData();
			this.Change_State(RESLUTNEW_STATE.SERVER_FINISH);
			break;
		case RESLUTNEW_STATE.SERVER_FINISH:
			// Dungeon games send PLAY_FINISHDUNGEON and the others send PLAY_FINISH. Event_NetWork
			// receives the reply.
			if (BaseGame.game_type == GAME_TYPE.DUNGEON)
			{
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_FINISHDUNGEON, this.Event_NetWork);
			}
			else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
			{
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_FINISH, this.Event_NetWork);
			}
			else
			{
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_FINISH, this.Event_NetWork);
			}
			break;
		case RESLUTNEW_STATE.SERVER_FINISH_COMPLETE:
			this.Change_State(RESLUTNEW_STATE.SERVER_RANK);
			break;
		case RESLUTNEW_STATE.SERVER_FINISH_ERROR:
			// A wrong-game reply shows a popup that leads to the main menu. Other errors continue
			// to ranking only when end data exists, and otherwise the flow stays here.
			if (Data_NetWork.Instance.errorMsg == RC_RESPONSE.WRONG_GAME)
			{
				menu_popup.instance.successEvent += this.Popup_EndEvent;
				Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "NET_WRONGGAME", 0), new object[0]);
				menu_popup.instance.Set_PopupText(Message_State.EVENT_MESSAGE, Data_NetWork.Instance.popupmessagetext);
			}
			else if (Data_NetWork.Instance.gameenddata != null)
			{
				this.Change_State(RESLUTNEW_STATE.SERVER_RANK);
			}
			break;
		case RESLUTNEW_STATE.SERVER_RANK:
			if (this.m_CheckRank)
			{
				Network_Mgmt.Instance.Request_Process(NetState.TotalRank, this.Event_NetWork);
			}
			else
			{
				this.Change_State(RESLUTNEW_STATE.RESULT_VIEW);
			}
			break;
		case RESLUTNEW_STATE.SERVER_RANKDATA:
			Util_Game.Create_FrData();
			this.Change_State(RESLUTNEW_STATE.RESULT_VIEW);
			break;
		case RESLUTNEW_STATE.RESULT_VIEW:
			// Set_ViewData updates the saved stars before Check_OtherData sums them, and Save_Data
			// then writes both changes.
			this.Set_ViewData();
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			this.Show_Result();
			this.Check_OtherData();
			SaveLoad.instance.Save_Data();
			// Dungeon games stop at INIT, endless games continue through INIT into the count-up,
			// and stage games wait for the coroutine.
			if (BaseGame.game_type == GAME_TYPE.DUNGEON)
			{
				this.Change_State(RESLUTNEW_STATE.INIT);
			}
			else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
			{
				this.Change_State(RESLUTNEW_STATE.INIT);
			}
			else
			{
				UnityEngine.MonoBehaviour.print("view");
				base.StartCoroutine(this.waitallrank());
			}
			break;
		case RESLUTNEW_STATE.RESULT_SCORE:
		{
			// The count-up aims for about 25 ticks: 1 below a score of 50 and 5 below 1000.
			int ticks = 25;
			this.m_updateScore = 0;
			if (BaseGame.score_total < 50)
			{
				ticks = 1;
			}
			else if (BaseGame.score_total < 1000)
			{
				ticks = 5;
			}
			// Steps the displayed score toward the total in about that many ticks, so small scores count
			// up in 1 or 5 steps instead of 25. For example, a score of 800 gives a gap of 160,
			// which takes 5 ticks of 0.1 s. A total below 1 gives a gap of 0, and Update then
			// stops on the first tick because 0 >= total.
			this.m_updateGap = BaseGame.score_total / ticks;
			this.Set_ResultScore(this.m_updateScore);
			this.Set_DelayTime(0.1f);
			// The loop sound plays only above 50. RESULT_STAR and RESULT_SHOP stop it if it is
			// still playing.
			if (BaseGame.score_total > 50)
			{
				BaseGame.sound.Play_Loop(Re_Sound.EFF_NUMBER);
			}
			break;
		}
		case RESLUTNEW_STATE.RESULT_STAR:
			if (BaseGame.sound.Play_LoopPlaying(Re_Sound.EFF_NUMBER))
			{
				BaseGame.sound.Stop_Loop();
			}
			// ST stars are revealed one per 0.5 s. With none, the flow goes straight to the
			// mission check.
			if (Data_NetWork.Instance.gameenddata.ST > 0)
			{
				this.m_updateIndex = 0;
				this.Set_DelayTime(0.5f);
			}
			else
			{
				this.Change_State(RESLUTNEW_STATE.RESULT_MISSION);
			}
			break;
		case RESLUTNEW_STATE.RESULT_MISSION:
			this.Set_DelayTime(0.5f);
			break;
		case RESLUTNEW_STATE.RESULT_MARK:
		{
			TweenAlpha tweenAlpha = this.m_gameMark.gameObject.GetComponent<TweenAlpha>();
			TweenScale tweenScale = this.m_gameMark.gameObject.GetComponent<TweenScale>();
			TweenRotation tweenRotation = this.m_gameMark.gameObject.GetComponent<TweenRotation>();
			// Resetting the tweens before enabling them replays the mark's animation from its
			// start.
			tweenAlpha.Reset();
			tweenScale.Reset();
			tweenRotation.Reset();
			if (BaseGame.result_ismission)
			{
				this.m_gameMark.spriteName = "result_missuccess";
			}
			else
			{
				this.m_gameMark.spriteName = "result_misfail";
			}
			tweenAlpha.enabled = true;
			tweenScale.enabled = true;
			tweenRotation.enabled = true;
			// The 1.6 s wait lets the mark's tweens play before the sound state.
			this.Set_DelayTime(1.6f);
			break;
		}
		case RESLUTNEW_STATE.RESULT_MARK_SOUND:
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_RESULT);
			this.Set_DelayTime(0.5f);
			break;
		case RESLUTNEW_STATE.RESULT_LASTCHECK:
			// Any LASTGATE value above -1 opens the reward panel before the flow returns to INIT.
			if (Data_NetWork.Instance.gameenddata.LASTGATE > -1)
			{
				Util.SendMessage_UiPanel("04_result_reward", "Init_ResultReward");
			}
			this.Change_State(RESLUTNEW_STATE.INIT);
			break;
		case RESLUTNEW_STATE.RESULT_SHOP:
			if (BaseGame.sound.Play_LoopPlaying(Re_Sound.EFF_NUMBER))
			{
				BaseGame.sound.Stop_Loop();
			}
			// For example, game_stage 4 with stage_index 5 becomes 5. The cap keeps it from
			// passing the unlocked index.
			if (this.m_isNextStage)
			{
				BaseGame.game_stage++;
				if (BaseGame.game_stage > BaseGame.stage_index)
				{
					BaseGame.game_stage = BaseGame.stage_index;
				}
			}
			this.Hide_Result();
			Util.SendMessage_UiPanel("54_game_result_shop", "Init_Result_Shop");
			break;
		}
	}

	private void Set_DelayTime(float _max)
	{
		this.m_updateDelay = 0f;
		this.m_updateDelayMax = _max;
	}

	private void Set_ResultScore(int _score)
	{
		// Groups the digits with the culture's separator, so 1234567 shows as 1,234,567. The final
		// 0 makes zero show as "0".
		this.m_gameScore.text = string.Format("{0:###,###,###,##0}", _score);
	}

	private void Update()
	{
		if (this.TutorialUpdate)
		{
			this.TurorialResultUpdate();
		}
		// All other states wait for events or the coroutine, so the timer doesn't run.
		if (this.m_state != RESLUTNEW_STATE.RESULT_SCORE && this.m_state != RESLUTNEW_STATE.RESULT_MISSION && this.m_state != RESLUTNEW_STATE.RESULT_STAR && this.m_state != RESLUTNEW_STATE.RESULT_MARK && this.m_state != RESLUTNEW_STATE.RESULT_MARK_SOUND)
		{
			return;
		}
		this.m_updateDelay += Time.deltaTime;
		if (this.m_updateDelay >= this.m_updateDelayMax)
		{
			this.m_updateDelay = 0f;
			switch (this.m_state)
			{
			case RESLUTNEW_STATE.RESULT_SCORE:
				this.m_updateScore += this.m_updateGap;
				// Stage games move on to the stars. Other games stop the loop sound but stay here,
				// clamping to the total on every later tick.
				if (this.m_updateScore >= BaseGame.score_total)
				{
					this.m_updateScore = BaseGame.score_total;
					if (BaseGame.game_type == GAME_TYPE.STAGE)
					{
						this.Change_State(RESLUTNEW_STATE.RESULT_STAR);
					}
					else if (BaseGame.sound.Play_LoopPlaying(Re_Sound.EFF_NUMBER))
					{
						BaseGame.sound.Stop_Loop();
					}
				}
				this.Set_ResultScore(this.m_updateScore);
				break;
			case RESLUTNEW_STATE.RESULT_STAR:
				// Reveals stars 0 to ST-1, so ST must not exceed the number of star objects.
				this.Set_Star(this.m_updateIndex, true);
				this.m_updateIndex++;
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_STAR);
				if (this.m_updateIndex >= Data_NetWork.Instance.gameenddata.ST)
				{
					this.Change_State(RESLUTNEW_STATE.RESULT_MISSION);
				}
				break;
			case RESLUTNEW_STATE.RESULT_MISSION:
				if (Data_NetWork.Instance.gameenddata.ST > 0)
				{
					this.Set_ObjectMissionCheck(this.mission_obj[2], MISSION_STATE.SUCCESS);
				}
				else
				{
					this.Set_ObjectMissionCheck(this.mission_obj[2], MISSION_STATE.FAIL);
				}
				this.Change_State(RESLUTNEW_STATE.RESULT_MARK);
				break;
			case RESLUTNEW_STATE.RESULT_MARK:
				this.Change_State(RESLUTNEW_STATE.RESULT_MARK_SOUND);
				break;
			case RESLUTNEW_STATE.RESULT_MARK_SOUND:
				this.Change_State(RESLUTNEW_STATE.RESULT_LASTCHECK);
				break;
			}
		}
	}

	private void Popup_EndEvent(Message_State _state, bool _success)
	{
		// Unsubscribing first means the handler runs once per popup.
		menu_popup.instance.successEvent -= this.Popup_EndEvent;
		if (_success)
		{
			if (_state == Message_State.EVENT_MESSAGE)
			{
				this.Set_Result_MainMenu();
			}
		}
	}

	private void Event_NetWork(NetState _state, NetProcess _process)
	{
		// Event_Minus is called for every reply before it is handled.
		Network_Mgmt.Instance.Event_Minus();
		switch (_state)
		{
		case NetState.PLAY_FINISH:
		case NetState.PLAY_FINISHDUNGEON:
			if (_process == NetProcess.Success)
			{
				this.Change_State(RESLUTNEW_STATE.SERVER_FINISH_COMPLETE);
			}
			else
			{
				this.Change_State(RESLUTNEW_STATE.SERVER_FINISH_ERROR);
			}
			break;
		case NetState.TotalRank:
			// A failed ranking request has already gone on to the result, so the answer to its
			// retry from the connection popup doesn't show the result a second time.
			if (this.m_state != RESLUTNEW_STATE.SERVER_RANK)
			{
				break;
			}
			if (_process == NetProcess.Success)
			{
				this.Change_State(RESLUTNEW_STATE.SERVER_RANKDATA);
			}
			else
			{
				// A failed ranking request goes on to the result without the ranking data.
				this.Change_State(RESLUTNEW_STATE.RESULT_VIEW);
			}
			break;
		}
	}

	public void Init_Tutorial_Result_New()
	{
		this.Change_State(RESLUTNEW_STATE.CHECK_RESULTDATA);
	}

	public void SetOverrankTrue()
	{
		this.isOverrank = true;
	}

	public void SetOverrankFalse()
	{
		this.isOverrank = false;
	}

	/// <summary>
	/// If isOverrank is set when the wait ends, the state stays at RESULT_VIEW and Update does
	/// nothing more.
	/// </summary>
	private IEnumerator waitallrank()
	{
		yield return new WaitForSeconds(0.5f);
		if (!this.isOverrank)
		{
			BaseGame.isRankingUpdate = true;
			this.Change_State(RESLUTNEW_STATE.RESULT_SCORE);
		}
		yield break;
	}

	/// <summary>
	/// Uses a fixed total of 3000 and shows the success mark at once.
	/// </summary>
	public void SetTurorialResult()
	{
		this.TutorialUpdate = true;
		this.m_TutorialupdateDelay = 0.8f;
		this.m_Tutorialstart = 0;
		this.m_Tuto_totol_score = 3000;
		this.m_Tuto_update_score = 0;
		TweenAlpha tweenAlpha = this.m_gameMark.gameObject.GetComponent<TweenAlpha>();
		TweenScale tweenScale = this.m_gameMark.gameObject.GetComponent<TweenScale>();
		TweenRotation tweenRotation = this.m_gameMark.gameObject.GetComponent<TweenRotation>();
		tweenAlpha.Reset();
		tweenScale.Reset();
		tweenRotation.Reset();
		this.m_gameMark.spriteName = "result_missuccess";
		tweenAlpha.enabled = true;
		tweenScale.enabled = true;
		tweenRotation.enabled = true;
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_RESULT);
	}

	/// <summary>
	/// Adds 20 per frame, so 3000 takes 150 frames whatever the frame rate. A star appears every
	/// 0.8 s, up to three.
	/// </summary>
	private void TurorialResultUpdate()
	{
		if (this.m_Tuto_update_score >= this.m_Tuto_totol_score)
		{
			if (BaseGame.sound.Play_LoopPlaying(Re_Sound.EFF_NUMBER))
			{
				BaseGame.sound.Stop_Loop();
			}
			this.m_Tuto_update_score = this.m_Tuto_totol_score;
		}
		else
		{
			this.m_Tuto_update_score += 20;
			BaseGame.sound.Play_Loop(Re_Sound.EFF_NUMBER);
			this.Set_ResultScore(this.m_Tuto_update_score);
		}
		this.m_TutorialupdateDelay -= Time.deltaTime;
		if (this.m_TutorialupdateDelay <= 0f && this.m_Tutorialstart < 3)
		{
			this.Set_Star(this.m_Tutorialstart, true);
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_STAR);
			this.m_Tutorialstart++;
			this.m_TutorialupdateDelay = 0.8f;
		}
	}
}
