/*
 * Runs the head-to-head match screen. It shows a searching panel, learns the opponent and the
 * match id from socket messages, and starts an endless-mode game after a short delay. When that
 * game ends it reports the local score and shows a win or a loss with the reward and the win
 * streak. The socket callback only parses JSON and raises the flags isMatchResult, isFightOver and
 * isMatch_false; Update handles each flag once and does the UI work inside the frame loop.
 * Globle.otherUser and Globle.FightID carry the opponent and the match id between panels, and
 * Data_NetWork.Instance.fight_info holds per-fight streaks and rewards indexed by WhichFight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;


public class menu_match : MonoBehaviour
{
	/// <summary>
	/// Set by command 10002 once the opponent is known; Update then calls MatchResult once and
	/// clears it.
	/// </summary>
	bool isMatchResult = false; 
	/// <summary>
	/// Set by command 10005 with the final result; Update reads it together with fightUser.isOver
	/// and isWin.
	/// </summary>
	bool isFightOver = false;
	/// <summary>
	/// Set by command 10008; Update then returns to the fight menu and hides this panel.
	/// </summary>
	bool isMatch_false = false;

	/// <summary>
	/// Child views of this screen: index 0 is the search view, 1 the first result view, 2 the final
	/// result view.
	/// </summary>
	public GameObject[] Match_Panel;

	public UILabel match_reward_label;
	public UILabel match_winnum_label;
	public UILabel match_nickname0_label;
	public UILabel match_nickname1_label;
	public UITexture match_pic0;
	public UITexture match_pic1;
	public UISprite match_serch;
	public UISprite match_reward_sprite;
	public UISprite match_sex0;
	public UISprite match_sex1;
	
	public UILabel result1_nickname0_label;
	public UILabel result1_nickname1_label;
	public UILabel result1_score0_label;
	public UILabel result1_score1_label;
	public UITexture result1_pic0;
	public UITexture result1_pic1;
	public UISprite result1_sex0;
	public UISprite result1_sex1;
	
	public UILabel result2_nickname0_label;
	public UILabel result2_nickname1_label;
	public UILabel result2_score0_label;
	public UILabel result2_reward_label;
	public UITexture result2_pic0;
	public UITexture result2_pic1;
	public UISprite result2_sex0;
	public UISprite result2_sex1;
	public UISprite result2_victory;
	public UISprite result2_failed;
	public UISprite result2_reward_type;

	
	bool isWin;

	/// <summary>
	/// Built fresh from each 10002 message and also published as Globle.otherUser.
	/// </summary>
	RankFriendInfo otherUser;
	/// <summary>
	/// Opponent score, name and finished flag, overwritten by each 10005 message and reused across
	/// matches.
	/// </summary>
	RankFriendInfo fightUser = new RankFriendInfo ();
	
	// Use this for initialization
	void Start () {
		// OnDestroy removes this same handler.
		NetSocket.GetInstance().SocketMessageEvent += new NetSocket.DelegateSocketMessage(menu_match_SocketMessageEvent);
	}
	
	#region Socket
	private void menu_match_SocketMessageEvent(PackageCmd packageCmd)
	{
		switch (packageCmd.Cmd)
		{
		case 10002:
			
			JSONNode data_fight = JSON.Parse(packageCmd.Str);
			
			//content_Mc [0] 是对战id content_Mc[1] 是对战双方的信息
			Globle.FightID = data_fight [0].AsInt;
			JSONNode content_Data = data_fight [1];
			
			JSONNode msg1 = content_Data [0];
			JSONNode msg2 = content_Data [1];
			
			otherUser = new RankFriendInfo ();
			// The entry whose id isn't the local player's is the opponent.
			if (msg1 ["appId"].Value != Globle.User_Info.userid) {
				otherUser.ID = msg1 ["appId"].Value;
				otherUser.NickName = msg1 ["nickName"].Value;
				
				// img holds one or two comma-separated URLs: one piece sets only SmallImgurl, two
				// set small then large, e.g. "a.png,b.png" gives LargeImgurl b.png; three or more
				// pieces set neither.
				string[] imgPaths = msg1 ["img"].Value.Split (',');
				if (imgPaths.Length == 1) {
					otherUser.SmallImgurl = imgPaths [0];
				}
				if (imgPaths.Length == 2) {
					otherUser.SmallImgurl = imgPaths [0];
					otherUser.LargeImgurl = imgPaths [1];
				}
				
			} else {
				// Here msg1 is the local player, so the opponent comes from msg2 with the same
				// image rule.
				otherUser.ID = msg2 ["appId"].Value;
				otherUser.NickName = msg2 ["nickName"].Value;
				
				string[] imgPaths = msg2 ["img"].Value.Split (',');
				if (imgPaths.Length == 1) {
					otherUser.SmallImgurl = imgPaths [0];
				}
				if (imgPaths.Length == 2) {
					otherUser.SmallImgurl = imgPaths [0];
					otherUser.LargeImgurl = imgPaths [1];
				}
				
			}
			Globle.otherUser = otherUser;
			print (packageCmd.Str);
			isMatchResult = true;
			
			break;
		case 10004: 
			print (packageCmd.Str);
			break;
		case 10005:
			
			JSONNode data_result = JSON.Parse(packageCmd.Str);
			// Payload order: 0 win flag, 1 the two players, 2 the value for GameParms.SetCoin, 3
			// the value for GameParms.Set_Dragonball.
			isWin = data_result [0].AsBool;
			
			GameParms.SetCoin (data_result [2].AsInt);
			GameParms.Set_Dragonball (data_result [3].AsInt);
			
			JSONNode users = data_result [1];
			JSONNode[] user_Mc = new JSONNode[2];
			
			user_Mc [0] = users [0];
			user_Mc [1] = users [1];
			
			
			// Only the entry that isn't the local user is copied into fightUser; the local entry
			// is just logged.
			for (int i=0; i<2; i++) {
				if (user_Mc [i] ["appId"].Value == Globle.User_Info.userid) {
					print(fightUser.rewardNum+"xxxxxxxxxxxx");
				} else {
					fightUser.Score = user_Mc [i] ["point"].AsInt;
					fightUser.NickName = user_Mc [i] ["nickName"].Value;
					fightUser.isOver = user_Mc [i] ["over"].AsBool;
				}
			}
			
			print ("10005" + packageCmd.Str);
			Debug.Log ("resultXXXXX" + isWin + "  " + fightUser.Score + "   " + fightUser.isShowPush);
			isFightOver = true;
			break;
		case 10006:
			print ("10006" + packageCmd.Str);
			
			JSONNode WinAgainMsg = JSON.Parse (packageCmd.Str);
			
			// Stores element 0 of the 10006 payload as text in fight_info.WinAgainMsg.
			Data_NetWork.Instance.fight_info.WinAgainMsg = WinAgainMsg [0].Value;
			
			break;
		case 10008:
			isMatch_false = true;
			print ("10008" + packageCmd.Str);
			break;
			
		default:
			break;
		}
	}
	#endregion
	/// <summary>
	/// Slides the panel in and shows only the search view, which holds placeholder data until 10002
	/// arrives.
	/// </summary>
	void Show_Match()
	{
		
		Util.Move_Panel (this.gameObject, true, true);
		
		foreach(GameObject _ob in Match_Panel)
		{
			_ob.SetActive(false);
		}
		Match_Panel [0].SetActive (true);
		
		InitMatch ();
		
	}
	void Show_Result1()
	{
		print ("show result1");
		Util.Move_Panel (this.gameObject, true, true);
		
		foreach(GameObject _ob in Match_Panel)
		{
			_ob.SetActive(false);
		}
		Match_Panel [1].SetActive (true);
		
		InitResult1 ();
		
	}
	
	/// <summary>
	/// Swaps view 1 for view 2 without moving the panel, so it relies on Show_Result1 having
	/// already moved it in.
	/// </summary>
	void Show_Result2(bool win)
	{
		print ("show result2");
		Match_Panel [2].SetActive (true);
		Match_Panel [1].SetActive (false);
		InitResult2 (win);
	}
	void Hide_Match()
	{
		Util.Move_Panel (this.gameObject, false, true);
		
		if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString ()) {
			BaseGame.uicontrol.Set_UiActive (this.gameObject.name, false);
		}
	}
	void InitMatch()
	{
		
		if (Data_NetWork.Instance.fight_info.WinAgain [Data_NetWork.Instance.fight_info.WhichFight] == 3) {    
			match_reward_label.text = "1000";								
		} else {
			match_reward_label.text = "1000";
		}
		
		match_winnum_label.text = (Data_NetWork.Instance.fight_info.WinAgain [Data_NetWork.Instance.fight_info.WhichFight]).ToString ();
		
		match_nickname0_label.text = Globle.User_Info.nickname;
		
		match_nickname1_label.text = "player";
		
		match_serch.gameObject.SetActive (true);
		
		match_reward_sprite.spriteName = "fight_reward_coin";
		
		match_sex0.spriteName = "fight_chr_sex";
		match_sex1.spriteName = "fight_chr_sex2";
		
		match_serch.gameObject.animation.CrossFade ("search", 0f);
		
		
	}
	/// <summary>
	/// Runs once per 10002 message. It stops the search animation, shows the opponent, reward and
	/// streak, then schedules the game start.
	/// </summary>
	void MatchResult()
	{
		match_serch.gameObject.SetActive (false);
		
		
		// A streak of exactly 3 shows 1.5 times the reward, e.g. FightReward 200 shows "300"; any
		// other streak shows the base value.
		if (Data_NetWork.Instance.fight_info.WinAgain [Data_NetWork.Instance.fight_info.WhichFight] == 3) {
			match_reward_label.text = (Data_NetWork.Instance.fight_info.FightReward [Data_NetWork.Instance.fight_info.WhichFight] * 1.5f).ToString ();
		} else {
			match_reward_label.text = ( Data_NetWork.Instance.fight_info.FightReward [Data_NetWork.Instance.fight_info.WhichFight]).ToString ();
		}
		
		match_winnum_label.text = (Data_NetWork.Instance.fight_info.WinAgain [Data_NetWork.Instance.fight_info.WhichFight]).ToString ();
		
		match_nickname1_label.text = Globle.otherUser.NickName;
		
		// Coin icon for WhichFight 0 and 1, ball icon for any higher index.
		if (Data_NetWork.Instance.fight_info.WhichFight < 2) {
			match_reward_sprite.spriteName = "fight_reward_coin";
		} else {
			match_reward_sprite.spriteName = "fight_reward_ball";
		}
		
		match_sex0.spriteName = "fight_chr_sex";
		match_sex1.spriteName = "fight_chr_sex2";
		
		match_pic1.gameObject.SetActive (true);
		// Only the large image URL is loaded, so an opponent with a single URL gets no picture
		// here.
		if (Globle.otherUser.LargeImgurl != null) {
			LoadFriendTexture (match_pic1);
		}
		
		StartCoroutine (StartGame ());
	}
	
	//加载远程图片
	public void LoadFriendTexture(UITexture otherpic)
	{
		// The cache file name is the writeable path plus the hash of the large URL; load_Image
		// writes that name and load_local_Image reads it.
		if (!File.Exists (Globle.WriteablePath + "/ImageCache_" + Globle.otherUser.LargeImgurl.GetHashCode ())) {
			StartCoroutine (load_Image (otherpic, Globle.otherUser.LargeImgurl));
		} else {
			
			StartCoroutine (load_local_Image (otherpic, Globle.otherUser.LargeImgurl));
		}
	}
	
	/// <summary>
	/// The download limit is counted in frame time. If the download isn't done after about 5
	/// seconds, or it reports an error, the img/kb_icon texture is shown instead. On success the
	/// texture is applied and saved as PNG under the cache name.
	/// </summary>
	IEnumerator load_Image(UITexture _obj, string _img_url)	{
		
		WWW www = new WWW(_img_url);
		
		float elapsedTime = 0.0f;
		while (!www.isDone) {
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 5.0f) break;
			yield return null;
		}
		if(!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			print(www.error);
			_obj.mainTexture = Resources.Load("img/kb_icon") as Texture2D;
			www.Dispose();
			yield break;
		}
		
		_obj.mainTexture = www.texture;			
		
		byte[] pngData = www.texture.EncodeToPNG();
		
		File.WriteAllBytes(Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode(), pngData);			
		
		www.Dispose();
		www = null;
		yield return null;
	}
	
	IEnumerator load_local_Image(UITexture _obj, string _img_url)	{
		
		string filePath = "file:///" + Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode();
		
		WWW www = new WWW(filePath);
		yield return www;
		
		_obj.mainTexture = www.texture;
		
		www.Dispose();
		www = null;
		yield return null;
	}
	/// <summary>
	/// Waits 2 seconds with the opponent on screen, then starts an endless game whose stage number
	/// is the match id, and slides this panel out.
	/// </summary>
	IEnumerator StartGame()
	{
		yield return new WaitForSeconds (2.0f);
		
		
		
		BaseGame.game_stage = Globle.FightID;
		
		BaseGame.game_type = GAME_TYPE.ENDLESS;
		
		BaseGame.menucontrol.Change_MenuState (GAME_STATE.STAGE_INFO);
	
		
		Util.Move_Panel (this.gameObject, false, true);
		
		if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString ()) {
			BaseGame.uicontrol.Set_UiActive (this.gameObject.name, false);
		}
		
	}
	
	void InitResult1()
	{
		// Reset before the score report; Update shows view 2 only after a 10005 message sets this
		// flag to true.
		fightUser.isOver = false;
		
		result1_nickname0_label.text = Globle.User_Info.nickname;
		result1_nickname1_label.text = Globle.otherUser.NickName;
		
		result1_score0_label.text = ( Util_Game.Get_TotalScore ()).ToString ();
		
		result1_sex0.spriteName = "fight_chr_sex";
		result1_sex1.spriteName = "fight_chr_sex2";
		
		if (Globle.otherUser.LargeImgurl != null) {
			LoadFriendTexture (result1_pic1);
		}
		
		// For example, match 57, score 1200 and fight 1 give "[57,1200,true,1]", sent as command
		// 10004.
		string msg1 = string.Format ("[{0},{1},{2},{3}]", new object[]{
				Globle.FightID, Util_Game.Get_TotalScore (), "true", Data_NetWork.Instance.fight_info.WhichFight
			});
		NetSocket.GetInstance ().SendMessage (NetPackage.CombinationPackage (msg1, 10004));
		
	}
	void InitResult2(bool win)
	{
		
		result2_nickname0_label.text = Globle.User_Info.nickname;
		result2_nickname1_label.text = fightUser.NickName;
		
		result2_score0_label.text = ( Util_Game.Get_TotalScore ()).ToString ();
		
		if (Data_NetWork.Instance.fight_info.WhichFight < 2) {
			result2_reward_type.spriteName = "fight_reward_coin";
		} else {
			result2_reward_type.spriteName = "fight_reward_ball";
		}
		
		if (win) {
			
			// A win at streak 3 pays 1.5 times the reward and the streak stays at 3. A win below 3
			// adds one to the streak and shows the base reward, so 2 becomes 3 and the next win
			// pays 1.5 times.
			if (Data_NetWork.Instance.fight_info.WinAgain [Data_NetWork.Instance.fight_info.WhichFight] == 3) {
				result2_reward_label.text = (Data_NetWork.Instance.fight_info.FightReward [Data_NetWork.Instance.fight_info.WhichFight] * 1.5f).ToString ();			
			} else {
				Data_NetWork.Instance.fight_info.WinAgain [Data_NetWork.Instance.fight_info.WhichFight]++;
				result2_reward_label.text = (Data_NetWork.Instance.fight_info.FightReward [Data_NetWork.Instance.fight_info.WhichFight]).ToString ();
			}
		} else {
			// Any loss resets the streak to 0 and shows a reward of 0.
			Data_NetWork.Instance.fight_info.WinAgain [Data_NetWork.Instance.fight_info.WhichFight] = 0;
			result2_reward_label.text = "0";
		}
		
		result2_sex0.spriteName = "fight_chr_sex";
		result2_sex1.spriteName = "fight_chr_sex2";
		
		if (win) {
			result2_victory.spriteName = "fight_victory";
			result2_failed.spriteName = "fight_failed";
		} else {
			result2_victory.spriteName = "fight_failed";
			result2_failed.spriteName = "fight_victory";
		}
		
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		if (isMatchResult) {
			MatchResult ();
			isMatchResult = false;
		}
		
		
		if (isFightOver) {
			isFightOver =false;
			// If the opponent hasn't finished, neither branch runs but the flag is still cleared,
			// so the view stays as it is until another 10005 message arrives.
			if (fightUser.isOver && isWin) {
				Show_Result2 (true);
			} else if (fightUser.isOver && !isWin) {
				Show_Result2 (false);
			}
			
		} 
		
		if (isMatch_false) {
			isMatch_false = false;
			Util.SendMessage_UiPanel ("72_menu_fight", "Show_Fight");
			
			Hide_Match();
		}
		
	}
	
	void OnGUI()
	{
		if (Input.GetKeyDown (KeyCode.R)) {
			
			print("Close Socket");
			
			NetSocket.GetInstance().Closed();
		}
	}
	
	void Return_MainMenu()
	{
		print ("Close Socket");
		
		BaseGame.gamecontrol.Change_GameState (GAME_STATE.MENU_SCENE);
	}
	
	void OnDestroy()
	{
		
		// Removing an equal delegate detaches the handler added in Start, so the socket stops
		// calling this destroyed component.
		NetSocket.GetInstance().SocketMessageEvent-= new NetSocket.DelegateSocketMessage(menu_match_SocketMessageEvent);
	}
}
