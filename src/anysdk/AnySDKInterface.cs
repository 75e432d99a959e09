/*
 * Unity component that links the SDK's user and payment functions to the game. The login callback
 * parses a JSON string into global user info, then loads the menu scene. The payment-success
 * callback starts a coroutine that posts the user ID and session key to the server. When the
 * response arrives, it refreshes the dragonball count and several UI panels. The remaining methods
 * forward to SDK user functions, each only when the SDK reports that function as supported.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;



namespace anysdk
{
	public class AnySDKInterface : MonoBehaviour
	{
		private GUIStyle fontStyle;

		void Awake()
		{
			fontStyle = new GUIStyle ();
			fontStyle.alignment = TextAnchor.MiddleCenter;
			fontStyle.fontSize = 40;
		}


		public void LoginCall(string str)
		{
			JSONNode obj = JSON.Parse (str);

			Globle.User_Info.userid = obj ["id"].Value;
			Globle.Channel = AnySDK.getChannelId ();
			Globle.User_Info.nickname = obj ["name"].Value;
			// The avatar value is stored twice, joined by a comma.
			Globle.User_Info.picurl = obj ["avatar"] + "," + obj ["avatar"];

				// 不管成功失败都跳转离开
			Application.LoadLevelAsync (Scene_Type.Menu_Splash.ToString ());

		}

		public void PayCallSuccess(string str)
		{
			StartCoroutine(SetData (CallBack));


		}


		IEnumerator SetData(NMRequestCallback call)
		{
			string uri = "http://203.0.113.10:8080/kfb/acc/getgbp.kfb";
			// The session key comes from the stored login data, so login must have completed
			// first.
			int sk = Data_NetWork.Instance.logindata.SK;
			WWWForm form = new WWWForm ();
			form.AddField ("ID", Globle.User_Info.userid);
			form.AddField ("SK", sk.ToString());


			WWW w = new WWW (uri , form);


			// Suspends the coroutine until the request finishes, so the callback sees the full
			// response text.
			yield return w;
			call (w);
		}

		void CallBack(WWW www)
		{
			// The popup appears before the response is checked, so it shows even when RC is
			// nonzero.
			menu_popup.instance.Set_PopupText (Message_State.ONLY_MESSAGE, "支付成功！");
			JSONNode obj = JSON.Parse (www.text);
			// A null parse result skips the dragonball update but not the panel refreshes below.
			if (obj != null && obj ["RC"].AsInt == 0) {
				GameParms.Set_Dragonball(obj["BALL"].AsInt);
				GameParms.Refresh_Coin_Dragonball();
			}
			Util_Game.Check_PetUnlock (PCOUNT_TYPE.STAR, 50);
			// The main menu is refreshed only when its object exists in the current scene.
			if (GameObject.Find ("12_menu_main")) {
				Util.SendMessage_UiPanel ("12_menu_main", "Init_MainMenu");
			}
			Util.SendMessage_UiPanel ("10_menu_top", "Init_Top");
			Util.SendMessage_UiPanel ("22_shop_dragonball", "Hide_Dragonball");
		}

		public void login()
		{
			AnySDKUser.login ();
			AnySDKIAP.resetPayStatus ();
		}

		public void logout()
		{
			if (AnySDKUser.isFunctionSupported ("logout")) {
				AnySDKUser.callFunction ("logout");
			} 
		}

		public void exit() 
		{
			if (AnySDKUser.isFunctionSupported ("exit")) {
				AnySDKUser.callFunction ("exit");
			} 

		}
		public void pause()
		{
			if (AnySDKUser.isFunctionSupported ("pause")) {
				AnySDKUser.callFunction ("pause");
			} 

		}

		public void destory() 
		{
			if (AnySDKUser.isFunctionSupported ("destroy")) {
				AnySDKUser.callFunction ("destroy");
			} 

		}

		public void getOrderId ()
		{
			string orderId = AnySDKIAP.getOrderId (); 
			AnySDK.log( "AnySDK@ getOrder id "+orderId);
			
			Debug.Log ("订单号："+orderId);
		}

		public void payForProduct(Dictionary<string, string> products) 
		{
			AnySDKIAP.payForProduct (products);
		}

	}
}
