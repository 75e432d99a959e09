/*
 * Runs the bottom menu bar. Show_Bottom refreshes the badges and then slides the panel in.
 * Init_Bottom sets the "new" and warning badges from Data_NetWork's login, mail, invite and
 * mission data, then places the indicator and the gacha badge. Button handlers either message
 * another UI panel by name or change BaseGame's menu state and move the indicator to match.
 * Set_Infinity asks Network_Mgmt for data, and Event_NetWork opens the panel once the reply
 * succeeds.
 */
using UnityEngine;
using System.Xml.Serialization;

using SmoothMoves;
using BT;

public class menu_bottom : MonoBehaviour
{
	public Transform[] btn_back;
	public GameObject indicate_sprite;
	public UISprite[] btn_new;
	public UISprite[] btn_waring;

	public void Show_Bottom() {
		// Badges are refreshed before the panel moves, so they are already correct when it
		// appears.
		Init_Bottom();
		Util.Move_Panel(this.gameObject, true, false);
	}
	void Hide_Bottom() {

		Util.Move_Panel(this.gameObject, false, false);
		// The panel is only marked inactive in uicontrol while the main menu scene is loaded.
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString()) {
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
	public void Init_Bottom() {

		// Every "new" badge is hidden by alpha, and the BTN_CHR one is also deactivated outright.
		for(int i = 0; i < btn_new.Length; i++) {
			btn_new[i].alpha = 0;
		}
		btn_new[(int)Menu_Bottom.BTN_CHR].gameObject.SetActive(false);

		// Warning slots are 0 for missions, 1 for mail and 2 for invites; without login data all
		// three are cleared.
		if(Data_NetWork.Instance.logindata != null) {
			if(Data_NetWork.Instance.logindata.MAILCNT > 0) 
				btn_waring[1].alpha = 1;
			else
				btn_waring[1].alpha = 0;

			if(Data_NetWork.Instance.InviteFriendsNum > 0) 
				btn_waring[2].alpha = 1;
			else
				btn_waring[2].alpha = 0;

			// The mission warning shows once any mission's progress reaches its total, and the
			// loop stops at the first such mission. If the list is empty, slot 0 keeps whatever
			// alpha it had before.
			for(int i = 0; i < Data_NetWork.Instance.Missions.Count; i++) {
				if(Data_NetWork.Instance.Missions[i].ProgessOne >= Data_NetWork.Instance.Missions[i].AllProgessOne) {
					print(Data_NetWork.Instance.Missions[i].Name);
					btn_waring[0].alpha = 1;
					break;
				}
				else
					btn_waring[0].alpha = 0;
			}
		}
		else {
			for(int i = 0; i < btn_waring.Length; i++) {
				btn_waring[i].alpha = 0;
			}
		}


		Set_Indicator();
		Init_Gacha();

	}
	void Set_Indicator() {
		// Bottom buttons start at MENU_MAIN, so MENU_MAIN maps to btn_back[0]; any later state is
		// clamped onto the last button. States before MENU_MAIN would give a negative index.
		int bottom = (int)BaseGame.game_state - (int)GAME_STATE.MENU_MAIN;
		if(bottom > btn_back.Length - 1)
			bottom = btn_back.Length - 1;

		Vector3 pos = btn_back[bottom].localPosition;
		pos.y += 2.5f;
		indicate_sprite.transform.localPosition = pos;
	}
	//User Interface
	void Set_Option() {
		Util.SendMessage_UiPanel("15_menu_option", "Show_Option");
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_Welfare() {
		Util.SendMessage_UiPanel("70_menu_Welfare", "Show_Welfare");
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_Fight() {
		Util.SendMessage_UiPanel("72_menu_fight", "Show_Fight");
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	public void Set_Mission() {
		Util.SendMessage_UiPanel("17_menu_wmission", "Show_Mission");
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	public void Reset_Mission() {
	}
	void Set_Message() {
		Util.SendMessage_UiPanel("16_menu_message", "Init_Message");
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_Invate() {
		Util.SendMessage_UiPanel("19_menu_invate", "Init_Invate");
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}

	//Change State
	void Set_Main() {
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
		Set_Indicator();
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_Chr() {

		BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_CHR);
		Set_Indicator();
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	void Set_Pet() {
		// Opening the pet menu hides the BTN_CHR "new" badge.
		btn_new[(int)Menu_Bottom.BTN_CHR].gameObject.SetActive(false);
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_PET);
		Set_Indicator();
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
	}
	
	void Init_Gacha() {
		int gamePoint = Data_NetWork.Instance.gamepoint + Data_NetWork.Instance.gamepoint_plus;
		// Integer division gives whole draws. For example, 150 + 70 points with a cost of 100
		// gives 2, so the badge shows.
		int count = gamePoint / BaseGame.gachause_point;

		if(count > 0) {	//가챠 횟수 있을 때
			// The tween's target is set along with the current alpha, so the tween aims at the
			// same visibility.
			btn_new[(int)Menu_Bottom.BTN_GAMECHA].GetComponent<TweenAlpha>().to = 1;
			btn_new[(int)Menu_Bottom.BTN_GAMECHA].alpha = 1;
		}
		else {		//가챠 내용 없을 때
			btn_new[(int)Menu_Bottom.BTN_GAMECHA].GetComponent<TweenAlpha>().to = 0;
			btn_new[(int)Menu_Bottom.BTN_GAMECHA].alpha = 0;
		}
	}
	private void Init_Notice()
	{
		Util.SendMessage_UiPanel("75_menu_notice", "Show_Notice");
	}
	/// <summary>
	/// This toggles the badge's active state, whereas Init_Bottom hides badges by alpha.
	/// </summary>
	public void Set_btn_new(int i, bool state) {
		print("xxx");
		btn_new[i].gameObject.SetActive(state);
	}
	void Set_Gacha() {
		int gamePoint = Data_NetWork.Instance.gamepoint + Data_NetWork.Instance.gamepoint_plus;
		int count = gamePoint / BaseGame.gachause_point;
		// Same draw count as Init_Gacha. With no draws, a yes/no dialog appears instead, and "yes"
		// calls Set_Start.
		if(count > 0) {
			Set_Indicator();
			Util.SendMessage_UiPanel("67_gacha_page", "Show_Gacha");
			BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
		}
		else {
			UIMessage.UI_Message.OpenMessage_Yes_No("去闯关", "知道了", "抽奖次数不足！每次闯关可累计抽奖积分，抽奖积分每满100分可获得一次抽奖机会（抽奖积分可在界面角色下方查看）", (bool bo) => {
				if(bo) {
					Set_Start();
				}
			});
		}
	}
	void Set_Start() {
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		// From the main, character or pet menu, Start goes to the world map; from any other state
		// it goes to game loading.
		if(BaseGame.game_state == GAME_STATE.MENU_MAIN ||
		   BaseGame.game_state == GAME_STATE.MENU_CHR ||
		   BaseGame.game_state == GAME_STATE.MENU_PET)
		{
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.WORLD_MAP);
		}
		else {
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_LOAD);
		}
	}

	public void Set_Infinity() {
		Network_Mgmt.Instance.Request_Process(NetState.Infinity, Event_NetWork);
	}
	void OnGUI() {
	}
	void Event_NetWork(NetState _state,NetProcess _process)
	{
		// Event_Minus runs for every reply, before the outcome is checked. Failed replies do
		// nothing else.
		Network_Mgmt.Instance.Event_Minus();
		switch(_state) {
			case NetState.Infinity:
				if(_process == NetProcess.Success)
				{
					Util.SendMessage_UiPanel("71_menu_infinity", "Show_Infinity");
					BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);
				}
				else
				{

				}
				break;
			case NetState.Notice:
				if(_process == NetProcess.Success)
				{
					// The notice is only shown when the login data's isTutorialMenu flag is set.
					if(Data_NetWork.Instance.logindata.isTutorialMenu)
					{
						Util.SendMessage_UiPanel("75_menu_notice", "Show_Notice");
					}
				}
				else
				{

				}
				break;
		}
	}
}
