/*
 * Shows a popup comparing the player's rank with a friend's. SetData fills both rank items, and
 * animationStart brings the panel on screen and replays the slide tweens. The OK and share buttons
 * switch the result screen to RESULT_VIEW, move the panel away and deactivate it.
 */
using UnityEngine;

public class menu_overrank_popup : MonoBehaviour {
	public GameObject myrank;
	public GameObject friendrank;
	public TweenRotation flash1;
	public TweenRotation flash2;
	public GameObject MyLight;
	public GameObject btn_ok;
	public GameObject btn_share;
	public menu_result_new menuresultnew;
	public static menu_overrank_popup MenuRankEffect;

	void Awake(){
		// The static field holds the most recently awakened instance.
		MenuRankEffect = this;
	}
	public void animationStart(){
				setPos(true);
				MyLight.SetActive(false);
				// Tweens are reset before Play so they run from the start each time the popup
				// opens.
				myrank.GetComponent<TweenPosition> ().Reset ();
				friendrank.GetComponent<TweenPosition> ().Reset ();
				myrank.GetComponent<TweenPosition>().Play(true);
				friendrank.GetComponent<TweenPosition>().Play(true);
	}

	public void SetData(RankFriendInfo mySelf,RankFriendInfo other){
		myrank.GetComponent<item_rank> ().Set_RankItem (mySelf);
		friendrank.GetComponent<item_rank> ().Set_RankItem (other);
	}
	/// <summary>
	/// True places the panel at the origin; false parks it at x 1110.
	/// </summary>
	public void setPos(bool ispos){
		if(ispos)
			transform.localPosition = new Vector3 (0,0,-5);
		else
			transform.localPosition = new Vector3 (1110,0,-5);
	}
	void Set_Ok(){
		Util.SendMessage_UiPanel ("53_game_result_new", "SetOverrankFalse");
		menuresultnew.Change_State (RESLUTNEW_STATE.RESULT_VIEW);
		setPos (false);
		gameObject.SetActive (false);
	}

	void Set_Share(){
		menuresultnew.Change_State (RESLUTNEW_STATE.RESULT_VIEW);
		setPos (false);
		gameObject.SetActive (false);
		print ("share");
	}
	//################################
	/// 플래시 효과 끝나면 나오기
	///################################
	void StartLight(){
		// Turns the light on and restarts both flash rotations together.
		MyLight.SetActive(true);
		flash1.Reset ();
		flash2.Reset ();
		flash1.Play (true);
		flash2.Play (true);
	}
}
