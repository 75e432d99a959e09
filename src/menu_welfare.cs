/*
 * Runs the welfare popup with two tabs: WelfareContent[0] for the month card and WelfareContent[1]
 * for the weekly rank reward. Init_Welfare checks which tab is active and sets that tab's button
 * sprite and enabled state through Change_State. The rank reward is claimed by a Network_Mgmt
 * request whose reply updates the local flag and the button. The month card is bought by posting a
 * form from a coroutine. On success the callback disables the button, requests mission data whose
 * reply opens the mission panel, and closes the popup.
 */
using UnityEngine;
using System.Collections;

public class menu_welfare : MonoBehaviour 
{

	private bool		m_welfare_active;
	public GameObject	BuyMounthCard_btn;
	public GameObject	ReceiveRank_btn;

	public GameObject	wMission;

    public UILabel rank;
    public UILabel award1;
    public UILabel award2;


    public GameObject[] WelfareContent;

	private bool isBuy = true;
	// 팝업창 열기
	public void Show_Welfare()
	{
		m_welfare_active = true; 
		Init_Welfare();	
		Util.Move_Panel(this.gameObject,true,true);
	}

	// 팝업창 닫기
	private void Hide_Welfare()
	{
		m_welfare_active = false;
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		Util.Move_Panel(this.gameObject,false,true);
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
		}

	}

	/// <summary>
	/// MONTHCARD responds only to BUY and BUYAGAIN, and RANK only to RECEIVE and RECEIVED; any
	/// other pairing changes nothing. Each case finds the button's child popup_buy_sprite by name.
	/// </summary>
	public	void	Change_State(WELFARE_STATE w_state , WELFAREITEM_STATE _state)
	{
		if(w_state == WELFARE_STATE.MONTHCARD)
		{
			switch(_state)
			{
			case WELFAREITEM_STATE.BUY:
				BuyMounthCard_btn.transform.FindChild("popup_buy_sprite").gameObject.GetComponentInChildren<UISprite>().spriteName = "welfare_buy";
				BuyMounthCard_btn.GetComponent<UIButton>().isEnabled = true;
				break;
			case WELFAREITEM_STATE.BUYAGAIN:
				BuyMounthCard_btn.transform.FindChild("popup_buy_sprite").gameObject.GetComponentInChildren<UISprite>().spriteName = "welfare_buyagain";
				BuyMounthCard_btn.GetComponent<UIButton>().isEnabled = false;
				break;
			}
		}
		if(w_state == WELFARE_STATE.RANK)
		{
			switch(_state)
			{
			case WELFAREITEM_STATE.RECEIVE:
				ReceiveRank_btn.transform.FindChild("popup_buy_sprite").gameObject.GetComponentInChildren<UISprite>().spriteName = "welfare_get";
				ReceiveRank_btn.GetComponent<UIButton>().isEnabled =true;
				break;
			case WELFAREITEM_STATE.RECEIVED:
				ReceiveRank_btn.transform.FindChild("popup_buy_sprite").gameObject.GetComponentInChildren<UISprite>().spriteName = "welfare_getfinish";
				ReceiveRank_btn.GetComponent<UIButton>().isEnabled =false;
				break;
			}

				
		}
		
		
	}

	private	void	Init_Welfare()
	{
        // The tab is chosen by which content object is active; if neither is active, nothing is
        // updated.
        if (WelfareContent[0].active)
        {
            // A COUNT of 0 or less offers a purchase; a card that is already held shows the
            // disabled buy-again sprite.
            if (Data_NetWork.Instance.Monthcard.COUNT <= 0)
            {
                Change_State(WELFARE_STATE.MONTHCARD, WELFAREITEM_STATE.BUY);
            }
            else
            {
                Change_State(WELFARE_STATE.MONTHCARD, WELFAREITEM_STATE.BUYAGAIN);
            }
        }
        else if(WelfareContent[1].active)
        {
            // The reward can be claimed only while it is unclaimed and the rank is positive;
            // otherwise the label shows 0 and the button is disabled.
            if (!Data_NetWork.Instance.rankward.isgetreward && Data_NetWork.Instance.rankward.rank>0)
            {
                rank.text = Data_NetWork.Instance.rankward.rank.ToString();
                Change_State(WELFARE_STATE.RANK, WELFAREITEM_STATE.RECEIVE);
            }
            else
            {
                rank.text = "0";
                Change_State(WELFARE_STATE.RANK, WELFAREITEM_STATE.RECEIVED);
            }
        }
	}
    /// <summary>
    /// 领取每周排名奖励
    /// </summary>
    private void ReceiveReward()
    {
        // The reply is handled in Event_NetWork under ReceiveGrankReward.
        Network_Mgmt.Instance.Request_Process(NetState.ReceiveGrankReward, Event_NetWork);

    }
    private void Buy_Mouthcard()
    {
        WWWForm form = new WWWForm();
        // A fresh GUID on each call gives every purchase its own order id; the other fields are
        // fixed values.
        form.AddField("order_id", System.Guid.NewGuid().ToString());
        form.AddField("product_count", "1");
        form.AddField("amount", "1");
        form.AddField("pay_status", "1");
        form.AddField("pay_time", "2014-8-20 2014:13:11");
        form.AddField("user_id", Globle.User_Info.userid);
        form.AddField("order_type", "1");
        form.AddField("game_user_id", "1");
        form.AddField("game_id", "");
        form.AddField("server_id", "");
        form.AddField("product_name", "com.nfl.game.kr.kungfubird_07");
        form.AddField("product_id", "107");
        form.AddField("private_data", "");
        form.AddField("channel_number", "");
        form.AddField("sign", "");
        form.AddField("source", "");
        StartCoroutine(BuyMonthCard(form, CallBack));
    }
    private IEnumerator BuyMonthCard(WWWForm wwwForm, NMRequestCallback call)
    {
        string url = Util_Setting.Get_ServerUrl() + "/shop/buyAnysdkProd.kfb";
        WWW www = new WWW(url, wwwForm);
        // Waits for the post to finish, whether it succeeded or failed, before passing the WWW to
        // the callback.
        yield return www;
        call(www);
    }
    private void CallBack(WWW www)
    {
        // Only a transfer with no error and a parsed rc of 0 counts; otherwise the callback does
        // nothing and the player sees no message.
        if (www.error == null && new NWParser().parseRcFromJsonString(www.text) == 0)
        {
            print("购买月卡返回" + www.text);
            menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, "支付成功！");
            BuyMounthCard_btn.GetComponent<UIButton>().isEnabled = false;
            Network_Mgmt.Instance.Request_Process(NetState.Mission, Event_NetWork);
            Hide_Welfare();
        }
    }
	private	void	Event_NetWork(NetState _state, NetProcess _process)
	{
		
		Network_Mgmt.Instance.Event_Minus();
		switch(_state)
		{
        case NetState.ReceiveGrankReward:
            if (_process == NetProcess.Success)
            {
                menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, "领取成功！");
                // Setting the local flag makes a later Init_Welfare show the reward as received
                // without asking the server.
                Data_NetWork.Instance.rankward.isgetreward = true;
                Change_State(WELFARE_STATE.RANK, WELFAREITEM_STATE.RECEIVED);
            }
            else
            {
                menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, "领取失败！");
            }
            break;
        case NetState.Mission:
            // The mission panel is opened whether or not the request succeeded.
            wMission.SetActive(true);
            if (_process == NetProcess.Success)
            {
                wMission.GetComponent<menu_wmission>().Show_Mission();
            }
            else
            {
                wMission.GetComponent<menu_wmission>().Show_Mission();
            }
            break;
		}
	}

    /// <summary>
    /// Both tab handlers rerun Init_Welfare, which reads whichever content object is active at that
    /// moment.
    /// </summary>
    private void ShowMonthCard()
    { 
        Init_Welfare();
    }
    private void ShowRankAward()
    { 
        Init_Welfare();
    }
}
