/*
 * Runs the top resource bar: it shows coin and dragonball counts, lights one fist icon per stored
 * fist, and shows either a countdown to the next fist or how many fists are above five. Show_Top
 * fills the bar and slides it in. While m_Active is set, Update calls Update_Paddle every few
 * frames; Update_Paddle compares the server fist deadline with the current time and adds any fists
 * earned. Hide_Top clears m_Active, which stops that polling.
 */
using UnityEngine;

public class menu_top : MonoBehaviour {


	private bool			m_Active;
	/// <summary>
	/// Frames to wait between Update_Paddle calls: 10 while there are fewer than five fists, 1000
	/// once there are five or more.
	/// </summary>
	private	int				m_ViewTimeCount	= 5;
	private int				m_ViewCount;
	//리소스
	private UILabel 		m_coin;
	private UILabel 		m_dragonball;
	public	UISprite[] 		m_Joomuck;
	public UILabel			m_joomuck_plus;

	public	GameObject		test;


	void Awake()
	{
		for(int i = 0;i<m_Joomuck.Length - 1;i++)
		{
			m_Joomuck[i].GetComponent<TweenPosition>().Play(false);
			m_Joomuck[i].GetComponent<TweenAlpha>().Play(false);
			m_Joomuck[i].GetComponent<TweenScale>().Play(false);
		}
		
	}

	// 팝업창 열기
	public void Show_Top()
	{
		Init_Top();
		Util.Move_Panel(this.gameObject,true,false);
	}

	// 팝업창 닫기
	private void Hide_Top()
	{
		Util.Move_Panel(this.gameObject,false,false);
		m_Active = false;

		// Only the Game_Main and Menu_Main scenes have a controller to notify; in any other scene
		// only the panel move and the m_Active change happen.
		if(Application.loadedLevelName == Scene_Type.Game_Main.ToString())
		{
			BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
		}
		else if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
		}
		
	}

	private void Init_Top()
	{
		m_Active = true;
		m_ViewTimeCount = 10;
		// Both labels are looked up by object name on the first open and cached after that.
		if(m_coin == null)
		{
			m_coin = GameObject.Find("01_top_coin_num").GetComponent<UILabel>();
			m_dragonball = GameObject.Find("01_top_dragonball_num").GetComponent<UILabel>();
		}
		m_coin.text = string.Format("{0}",GameParms.GetCoin());
		m_dragonball.text = string.Format("{0}",GameParms.Get_Dragonball());
		View_Joomuck();
		Update_Paddle();
	}

	private	void	View_Joomuck()
	{

		string str;
		int cur = Util_Game.Get_Joomuck();
		for(int i = 0;i<m_Joomuck.Length;i++)
		{	
			// Icon i is lit when the count is greater than i, so a count of 3 lights icons 0 to 2.
			if(cur > i )
			{
				str = "com_icon_fist";
			}
			else 
			{
				str = "com_icon_fist_off";
			}

			m_Joomuck[i].spriteName = str;
		}
	}

	//코인샵
	private	void	Shop_Coin()
	{
		Util.SendMessage_UiPanel("24_shop_coin","Show_Coin");
	}
	//드레곤볼 샵
	private	void	Shop_DragonBall()
	{
		// Guest players get only a message whose callback does nothing; channels not listed in the
		// switch do nothing either.
		if (Globle.is_tourist) {
			UIMessage.UI_Message.OpenMessage("游客登录","QQ账号登录后，方可购买道具，建议您尽快登录QQ账号。",
				(bool b) => {
				return;
			});
			
		}else{
			switch (Globle.Platform_Channel) {
			case PlatformChannel.Tencent:
				QQMainPanel.CallAndroidPay();
				
				break;
			case PlatformChannel.AnySDK:
				Util.SendMessage_UiPanel("22_shop_dragonball","Show_Dragonball");
				break;
			case PlatformChannel.MobilePay:
				QQMainPanel.CallAndroidPay();
				
				break;
			case PlatformChannel.PC:
				Util.SendMessage_UiPanel("22_shop_dragonball","Show_Dragonball");
				break;
			case PlatformChannel.AndGame:
				return;
			}
		}


	}
	//주먹 샵
	private	void	Shop_Joomuck()
	{
		Util.SendMessage_UiPanel("23_shop_joomuck","Show_Joomuck");
	}

	/// <summary>
	/// Seconds to refill one fist; every case returns 300, so the argument does not change the
	/// result.
	/// </summary>
	public int	Update_PaddleTime(int _joomuck)
	{
		int _time = 300;
		switch(_joomuck)
		{
		case  0: _time = 300;break;	//startNum == 0 goesIn 5分鐘
		case  1: _time = 300;break; //startNum == 1 goesIn 5分鐘
		case  2: _time = 300;break; //startNum == 2 goesIn 5分鐘
		case  3: _time = 300;break; //startNum == 3 goesIn 5分鐘
		case  4: _time = 300;break; //startNum == 4 goesIn 5分鐘
		default: _time = 300;break; //startNum == 5
		}

		return _time;
	}

	void	Update()
	{
		if(m_Active)
		{
			m_ViewCount ++ ;
			// The test uses >, so with a count of 10 the refresh runs on every 11th frame.
			if(m_ViewCount > m_ViewTimeCount)
			{
				m_ViewCount = 0;
				Update_Paddle();
			}
		}
	}

	public void Update_Paddle()
	{
		long joomuck = Util_Game.Get_Joomuck();
		long exceed = joomuck - 5;
		// At five or more fists no timer runs: with 7 fists the label reads +2.
		if(exceed >= 0)
		{
			m_ViewTimeCount = 1000;
			m_joomuck_plus.text =string.Format("+{0}",exceed);
			View_Joomuck();
			return;
		} 
		m_ViewTimeCount = 10;
		long timeStamp = Common.ConvertJavaTimeStamp(System.DateTime.Now) / 1000;
		long joomucktime = Data_NetWork.Instance.joomucktime;

		// 남지 않은  타임 계산
		long leaveTime = joomucktime - timeStamp;
		if(leaveTime > 0)
		{
			m_joomuck_plus.text = Util.Convert_TimeText(leaveTime);
		}
		else
		{
			// The passed deadline earns one fist, and each later slot below five adds 300 seconds.
			// Example: 2 fists and a deadline 400 s ago give -400; slot 3 brings this to -100
			// (plus_num 2), and slot 4 brings it to 200 and stops the loop. So 2 fists are added
			// and 200 goes to Set_BeforeTime.
			int plus_num = 1;
			for(int index = Util_Game.Get_Joomuck() + 1;index < 5 ; index ++)
			{
				leaveTime += Update_PaddleTime(index);
				if(leaveTime <= 0)
				{
					plus_num += 1;
				}
				else
				{
					break;
				}
			}
			Util_Game.Plus_Joomuck(plus_num);
			Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime((int)leaveTime);
			View_Joomuck();
		}
	}

	private void ResetAnimation(){}

}
