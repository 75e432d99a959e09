/*
 * Sends each client request to the game server as a Unity coroutine, one public method per server
 * path. Each method builds the URL from qaURL (the account notice request uses the notice base
 * instead) and reads the user ID and the session value SK, sometimes WK, from shared singletons.
 * It fills a WWWForm, yields on a WWW POST until the download finishes, then passes the WWW to the
 * caller's callback without checking its status. Nothing runs until the caller enumerates the
 * iterator, usually through StartCoroutine, so global values such as Globle, BaseGame and
 * logindata are read at that moment, not when the method is called. Most methods read logindata
 * without a null check, so login data must exist before they run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// net 请求管理
/// </summary>
public class NMRequest
{
	/// <summary>
	/// Field initializers run once per instance, so the server base URL is fixed when the NMRequest
	/// is constructed; a later change to the setting does not reach an existing instance.
	/// </summary>
	public string qaURL = Util_Setting.Get_ServerUrl();
	/// <summary>
	/// Appended to most endpoint paths. Several methods write ".kfb" into the path literally, so
	/// changing this field does not affect those requests.
	/// </summary>
	private string extensionPath = ".kfb";
	/// <summary>
	/// Private and not reassigned anywhere in this class, so GP is always sent as the string "True"
	/// (bool.ToString()).
	/// </summary>
	private bool m_gp = true;
	/// <summary>
	/// Also constant "True"; only the login request sends it, as DUNGEON.
	/// </summary>
	private bool m_dungeon = true;

	public NMRequest ()
	{

	}
	
	// ==================== RequestURLPath ====================

	//账户(Account)
	public IEnumerator Net_Accnotice (long _time,NMRequestCallback callback)
	{//账户公告请求
		// The only request built on the notice base URL. It carries just Time and reads no login
		// data, so it can run before login.
		string url = Util_Setting.Get_NoticeUrl () + "/acc/notice" + extensionPath;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("[1]开始公告请求---Net_Accnotice _time.ToString() = " + _time.ToString ());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("Time",_time.ToString());
		
		// WWW with a form performs a POST; yielding it suspends the coroutine until the transfer
		// ends, whether it succeeded or failed.
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	public IEnumerator Net_Acclogin (string id,long now,string md5,NMRequestCallback callback)
	{//账户登陆请求
		
		// Login is the only request here that calls SetPart, and it does so before the form is
		// built, so the call happens even if the request later fails.
		Network_Mgmt.Instance.SetPart("93");
		string url = qaURL + "/acc/login" + extensionPath;
		
		if (Network_Mgmt.Instance.IsDebug) {
			// Inside the debug branch id.ToString() is called, so a null id throws only when
			// IsDebug is on.
			Debug.Log ("[2]登录请求--- ID = "+ id.ToString() +" TY = " + Util_Setting.Get_App_type() + 
				" VR = " + Util_Setting.Get_Version() + " NOW = " + now.ToString() + " MD5 = " + md5 + "NICKNAME" + Globle.User_Info.nickname);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("TY",Util_Setting.Get_App_type());
		form.AddField("VR",Util_Setting.Get_Version());
		form.AddField("NOW",now.ToString());
		form.AddField("MD5",md5);
		// NICKNAME, IMG and accessToken come from Globle.User_Info as it stands when the coroutine
		// runs, so User_Info must be filled before login starts.
		form.AddField ("NICKNAME", Globle.User_Info.nickname);
		form.AddField ("IMG", Globle.User_Info.picurl);
		form.AddField ("accessToken", Globle.User_Info.accessToken);
		// Both flags use bool.ToString(), so the server receives "True" for GP and DUNGEON.
		form.AddField ("GP", m_gp.ToString ());
		form.AddField ("DUNGEON", m_dungeon.ToString ());
		form.AddField ("channelId", Globle.Channel);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}

	//朋友(Friends)
	public IEnumerator Net_Frinfo (string[] fid,NMRequestCallback callback)
	{//朋友信息请求
	
		// The form carries only ID and SK; nothing from the fid argument is added to it.
		string url = qaURL + "/fr/info" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		// Reading SK throws NullReferenceException if logindata has not been set, so this and the
		// similar requests below need a completed login.
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("[3]请求好友信息 Net_Frinfo ID = " + id + " SK = " + sk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}
	
	//全服排行
	public IEnumerator Net_AllRank (NMRequestCallback callback)
	{//全服信息请求
		
		// Same shape as the friend info request: ID and SK only, posted to the global rank path.
		string url = qaURL + "/rank/global" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("全服排行信息 Net_Frinfo ID = " + id + " SK = " + sk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}
	
	//签到(AccountCheck-in)
	public IEnumerator Net_AccattRw (int chid, NMRequestCallback callback)
	{//签到请求
	
		string url = qaURL + "/acc/attRw" +extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("签到请求 ID = " + id.ToString() + " SK = " + sk.ToString() + " CHID = " + chid.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// CHID is sent as its decimal string, together with the constant GP flag.
		form.AddField("CHID",chid.ToString());
		form.AddField ("GP", m_gp.ToString ());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}
	
	//推送(Push)
	public IEnumerator Net_AccoptPush (string push,NMRequestCallback callback)
	{//推送请求
	
		string url = qaURL + "/acc/optPush" +extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log (" ID = " + id + " SK = " +sk.ToString() + " push = " + push.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// PUSH is passed through exactly as the caller gives it.
		form.AddField("PUSH",push);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	
	//Fortune Wheel(提取)
	public IEnumerator Net_Accwithdraw ( long now , string md5, NMRequestCallback callback)
	{
	
		string url = qaURL + "/acc/withdraw" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log (" ID = " + id + " SK = " +sk.ToString() + " NOW = " + now.ToString() + " MD5 = " + md5);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// NOW and MD5 come from the caller; this class does not compute or check the hash.
		form.AddField("NOW",now.ToString());
		form.AddField("MD5",md5);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}

	//周榜
	public IEnumerator Net_WeekgetWeek (NMRequestCallback callback)
	{//获得周排名信息
	
		string url = qaURL + "/week/getWeek" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		// WK is taken from the same login data as SK and sent as a decimal string.
		int wk = Data_NetWork.Instance.logindata.WK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log (" ID = " + id + " SK = " +sk.ToString()+ " wk = " + wk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("WK",wk.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	public IEnumerator Net_AccachList (NMRequestCallback callback)
	{//每日任务提交请求
	
		string url = qaURL + "/acc/achList" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		int wk = Data_NetWork.Instance.logindata.WK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("Net_AccachList  ID = " + id + " SK = " + sk.ToString() + " wk = " + wk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("WK",wk.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}
	public IEnumerator Net_AccachRw (int chid,string aidx,NMRequestCallback callback)
	{//领取任务奖励
	
		// The task id sent as TID is read from Globle.MissionID rather than from the arguments, so
		// MissionID must be set before the coroutine starts.
		string url = qaURL + "/task/gettaskreward.kfb";
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		int wk = Data_NetWork.Instance.logindata.WK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("任务完成提交 ID = " + id + " SK = " + sk.ToString() + " TID = " + Globle.MissionID);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("TID",Globle.MissionID);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}

	//周榜(Rank week)
	public IEnumerator Net_RankweekRw (int chid,NMRequestCallback callback)
	{//周排名任务完成请求
	
	string url = qaURL + "/rank/weekRw"+extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		int wk = Data_NetWork.Instance.logindata.WK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("Net_Rank_weekRw  url = " +url+ " ID = " + id + " SK = " + sk.ToString() + " wk = " + wk.ToString()+ " CHID = " + chid.ToString());
		}
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// Carries CHID from the argument plus WK from login data, unlike the other week request,
		// which sends no CHID.
		form.AddField("CHID",chid.ToString());
		form.AddField("WK",wk.ToString());

		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}



	//Friends
	public IEnumerator Net_Frinv (int _invcnt , string fid , string md5 ,NMRequestCallback callback)
	{//邀请好友请求
	
		string url = qaURL + "/fr/inv" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("邀请好友请求 Net_Fr_inv  url = " +url+" ID = " + id + " SK = " + sk.ToString() + " INVCNT = " + _invcnt + " md5 = " + md5 + " FID = "+ fid.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// INVCNT, MD5 and FID come straight from the arguments; only ID and SK come from global
		// state.
		form.AddField("INVCNT",_invcnt.ToString());
		form.AddField("MD5",md5);
		form.AddField("FID",fid);
		form.AddField ("GP", m_gp.ToString ());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	public IEnumerator Net_FrinvRw (NMRequestCallback callback)
	{//请求好友邀请
		
		string url = qaURL + "/fr/get20player.kfb";
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("请求邀请好友信息 Net_Fr_invRw  url = " + url);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",Util_Setting.Get_UserId ());
		// This uses the int overload of WWWForm.AddField, which sends the same decimal text as
		// sk.ToString() in the other methods.
		form.AddField("SK",Data_NetWork.Instance.logindata.SK);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	public IEnumerator Net_Mission (NMRequestCallback callback)
	{//请求任务信息
	
	// The task list request carries ID and SK only and is posted to a hard-coded .kfb path.
	string url = qaURL + "/task/gettasklist.kfb";
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("请求请求任务信息 Net_Fr_invRw  url = " + url);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",Util_Setting.Get_UserId ());
		form.AddField("SK",Data_NetWork.Instance.logindata.SK);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	
	}
	public IEnumerator Net_Notice (NMRequestCallback callback)
	{//请求公告信息
	
	// Unlike the account notice request, this one needs login data for SK and goes to qaURL.
	string url = qaURL + "/acc/acboard.kfb";
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("请求请求任务信息 Net_Fr_invRw  url = " + url);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",Util_Setting.Get_UserId ());
		form.AddField("SK",Data_NetWork.Instance.logindata.SK);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	
	}
	public IEnumerator Net_Monthcard (NMRequestCallback callback)
	{//请求月卡信息
	
	// The month card query sends ID and SK only; the reward claim below posts the same two fields
	// to another path.
	string url = qaURL + "/acc/getmonthcard.kfb";
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("请求请求月卡信息 Net_Fr_invRw  url = " + url);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",Util_Setting.Get_UserId ());
		form.AddField("SK",Data_NetWork.Instance.logindata.SK);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	
	}
	public IEnumerator Net_MonthcardReward (NMRequestCallback callback)
	{//领取月卡奖励
	
		string url = qaURL + "/acc/getmonthcardreward.kfb";
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("领取月卡奖励 ID = " + id + " SK = " + sk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	public IEnumerator Net_ReceiveGrankReward (NMRequestCallback callback)
	{//领取排名奖励
	
		string url = qaURL + "/acc/receivegrankreward.kfb";
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("领取排名奖励 ID = " + id + " SK = " + sk.ToString() + " RANK = " + Data_NetWork.Instance.rankward.rank.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// RANK is read from Data_NetWork.Instance.rankward, so rankward must already hold the rank
		// being claimed.
		form.AddField("RANK",Data_NetWork.Instance.rankward.rank.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}

	//无限排行榜
	public IEnumerator Net_Infinity (NMRequestCallback callback)
	{//请求无限排行榜信息
	
		string url = qaURL + "/rank/unlimitglobal.kfb";
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("请求无限排行信息 Net_Fr_invRw  url = " + url);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",Util_Setting.Get_UserId ());
		form.AddField("SK",Data_NetWork.Instance.logindata.SK);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);

	}
	public IEnumerator Net_ReceiveInfinityReward (NMRequestCallback callback)
	{//领取排名奖励
	
		string url = qaURL + "/acc/receiveunlimitrankreward.kfb";
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("无限排名奖励 ID = " + id + " SK = " + sk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// RANK is always sent as the literal -1 here, through the int overload, instead of a value
		// read from rankward.
		form.AddField("RANK",-1);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}

	//Mail
	public IEnumerator Net_Maillist ( NMRequestCallback callback)
	{//Mail信息列表请求
		
		string url = qaURL + "/mail/list" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("Mail信息列表请求 Net_Mail_list  url = " +url+" ID = " + id + " SK = " + sk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	
	public IEnumerator Net_Mailrecv (int chid,string key,NMRequestCallback callback)
	{//Mail好友信息处理
	
		string url = qaURL + "/fr/acceptfriendreq" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		if (Network_Mgmt.Instance.IsDebug) {
			// Debug output only; it shows the same FRIID and ISACC values that the form sends
			// below.
			Debug.Log ("Mail好友信息处理请求 url = " +url+" ID = " + id + " SK = " + sk.ToString() + " FRIID = " + Data_NetWork.Instance.selectedUserId.ToString()+" ISACC = " + Globle.Mail_Is.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("KEY",key);
		// FRIID comes from Data_NetWork.Instance.selectedUserId, so the friend must be selected
		// before this runs. The URL path targets the friend accept endpoint, not the mail path.
		form.AddField("FRIID",Data_NetWork.Instance.selectedUserId);
		// ISACC is the string form of Globle.Mail_Is, whatever value the caller last set there.
		form.AddField("ISACC",Globle.Mail_Is.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}
	public IEnumerator Net_MailrecvItem (int chid,string key,NMRequestCallback callback)
	{//Mail领取物品
		
		string url = qaURL + "/mail/recv" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		// The CHID sent is worked out from the saved character selection. For example, selectchr 2
		// gives ITEMS.CHR_0 + 2, so the saved data must be loaded first.
		int _selectchr = SaveLoad.instance.Get_Data().selectchr;
		int _chrindex = _selectchr+ITEMS.CHR_0;
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("Mail领取物品 url = " +url+" ID = " + id + " SK = " + sk.ToString() + "CHID= "+_chrindex);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("KEY",key);
		form.AddField("CHID",_chrindex);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	public IEnumerator Net_Mailpunch (string fid,NMRequestCallback callback)
	{//Mail请求 邀请好友
		
		string url = qaURL + "/mail/punch" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("Mail请求 Net_Mail_punch  url = " +url+" ID = " + id + " SK = " + sk.ToString() + " fid = " + fid.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("FID",fid);
		// Adds the constant GP flag after FID, like the invite request.
		form.AddField ("GP", m_gp.ToString ());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);

	}

	//商店
	public IEnumerator Net_Shopbuy (int chid,int itid,int store,bool inst,int dc,int dcp,NMRequestCallback callback)
	{//商店购买请求
	
		string url = qaURL + "/shop/buy" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("商店购买请求 ID = " + id + " SK = " + sk.ToString() + " CHID = " + chid.ToString() + " itid = " + itid.ToString()
				+ " store = " + store.ToString() + " inst = " + inst.ToString() + " dc = " + dc.ToString() + " dcp = " + dcp.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("CHID",chid.ToString());
		form.AddField("ITID",itid.ToString());
		form.AddField("STORE",store.ToString());
		// inst goes out as "True" or "False" through bool.ToString(); the other numbers go out as
		// decimal strings.
		form.AddField("INST",inst.ToString());
		form.AddField("DC",dc.ToString());
		form.AddField("DCP",dcp.ToString());
		form.AddField ("GP", m_gp.ToString ());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);

	}
	public IEnumerator Net_ShopbuyAppProd (int chid , string receipt,NMRequestCallback callback)
	{//商店购买请求 app商品
	
		string url = qaURL + "/shop/buyAppProd" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log (" ID = " + id + " SK = " + sk.ToString() + " CHID = " + chid.ToString() + " receipt = " + receipt.ToString());
		}
		// These two logs sit outside the IsDebug check, so every purchase prints the URL, ID, SK,
		// CHID and receipt.
		Debug.Log (" url = " + url.ToString());
		Debug.Log (" ID = " + id + " SK = " + sk.ToString() + " CHID = " + chid.ToString() + " receipt = " + receipt.ToString());
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("CHID",chid.ToString());
		// The receipt string is sent as the caller gives it, without any change.
		form.AddField("RECEIPT",receipt);
		form.AddField ("GP", m_gp.ToString ());
		
		WWW www = new WWW(url, form);
		yield return www;

		callback(www);		
	}

	//账户(tutoRw)
	public IEnumerator Net_AcctutoRw (NMRequestCallback callback)
	{//tutoRw请求
	
		string url = qaURL + "/acc/tutoRw" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log (" ID = " + id + " SK = " + sk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	public IEnumerator Net_AccrevRw (NMRequestCallback callback)
	{//revRw请求
	
		string url = qaURL + "/acc/revRw" + extensionPath;
		
		string id = Util_Setting.Get_UserId();

		// The client holds no session key of its own: without login data the SK sent is 0, which
		// the server refuses as a wrong session key.
		int sk = 0;
		if (Data_NetWork.Instance.logindata != null) {
			sk = Data_NetWork.Instance.logindata.SK;
		}
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log (" ID = " + id + " SK = " + sk.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	
	//游戏(Play)
	public IEnumerator Net_Playstart (int chid,int clv,int pid,NMRequestCallback callback)
	{//游戏开始请求
	
		string url = qaURL + "/play/start" + extensionPath;
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		int wk = Data_NetWork.Instance.logindata.WK;
		// GN is the current BaseGame.game_stage at the moment the coroutine runs.
		int gn = BaseGame.game_stage;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("游戏开始 ID = " + id + " SK = " + sk.ToString() + " gn = "+ gn.ToString() + " chid = " + chid.ToString() + " clv = " + clv.ToString() + " pid = " + pid.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("WK",wk.ToString());
		form.AddField("GN",gn.ToString());
		form.AddField("CHID",chid.ToString());
		form.AddField("CLV",clv.ToString());
		form.AddField("PID",pid.ToString());
		form.AddField ("GP", m_gp.ToString ());
		// j is declared outside the loop, but each match resets it to 0 before use.
		int j = 0;
		// The loop finds the user's own entry in ALLFriendsinfo and sends every entry before it as
		// a repeated APPIDS field. With the list [A, B, me, C], i = 2 matches and APPIDS A then
		// APPIDS B are added. If the user is absent, no APPIDS field is sent. If the user's ID
		// appears twice, the entries before each copy are added again.
		for (int i=0;i<Data_NetWork.Instance.ALLFriendsinfo.Count;i++)
		{
			if(Data_NetWork.Instance.ALLFriendsinfo[i].ID == id)
			{
				for(j= 0;j<i;j++)
				{
					form.AddField("APPIDS",Data_NetWork.Instance.ALLFriendsinfo[j].ID.ToString());
				}
			}
		}
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	
	}
	public IEnumerator Net_Playfinish ( int pk, string md5,NMRequestCallback callback)
	{//游戏完成请求
	
		string url = qaURL + "/play/finish" + extensionPath;
		string id = Util_Setting.Get_UserId();
		int gn = BaseGame.game_stage;
		int sk = Data_NetWork.Instance.logindata.SK;
		int wk = Data_NetWork.Instance.logindata.WK;
		// PT, GD and BL are read from the game state when the coroutine runs. GD and BL are cast
		// to int before being sent.
		int pt = Util_Game.Get_TotalScore();
		int gd = (int)Util_Game.Get_SCount(SGAME_DATA.COIN);
		int bl = (int)Util_Game.Get_SCount(SGAME_DATA.ORB);
		// RW is sent as "True" or "False" from BaseGame.result_ismission; USEINV is the count of
		// free revivals.
		bool rw = BaseGame.result_ismission;
		int useinv = BaseGame.cntFreeRevival;
		// This is a reference to BaseGame's live list, so its contents at send time are what gets
		// posted. A null list throws in the loops below.
		System.Collections.Generic.List<IDLV_INFO> itemlist = BaseGame.Use_itemlist;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("游戏完成请求 Net_Play_finish  url = "+ url + " ID = " + id + " SK = " + sk.ToString() + " WK " + wk.ToString() + " gn = "+ gn.ToString() + " pk = " + pk.ToString() + " md5 = "
				+ md5 + " pt = " + pt.ToString() + " gd = " + gd.ToString() + " bl = " + bl.ToString()+ " rw = " + rw.ToString());
		}
		// These item logs run whether or not IsDebug is set.
		for(int i = 0;i<itemlist.Count;i++)
		{
			Debug.Log (" ITID["+i+"] = " + itemlist[i].ID.ToString());
			Debug.Log (" ITCNT["+i+"] = " + itemlist[i].CNT.ToString());
		}

		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("WK",wk.ToString());
		form.AddField("GN",gn.ToString());
		form.AddField("PK",pk.ToString());
		form.AddField("MD5",md5);
		form.AddField("PT",pt.ToString());
		form.AddField("GD",gd.ToString());
		form.AddField("BL",bl.ToString());
		form.AddField("RW",rw.ToString());
		form.AddField("USEINV",useinv.ToString());
		// All ITID values are added first, then all ITCNT values, so ID and count are paired only
		// by position. For the list [(5,2),(9,1)] the form has ITID 5, ITID 9, ITCNT 2, ITCNT 1.
		// An empty list sends neither field.
		for(int i = 0;i<itemlist.Count;i++)
		{
			form.AddField("ITID",itemlist[i].ID.ToString());
		}
		for(int i = 0;i<itemlist.Count;i++)
		{
			form.AddField("ITCNT",itemlist[i].CNT.ToString());
		}
		form.AddField ("GP", m_gp.ToString ());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);	
	}
	public IEnumerator Net_PlayfinishMission ( int pk, string md5,NMRequestCallback callback)
	{//任务完成请求
	
		string url = qaURL + "/task/submitTask" + extensionPath;
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		int wk = Data_NetWork.Instance.logindata.WK;

		// Only ID, SK and the TR summary go into this form; pk, md5 and wk are not added to it.
		WWWForm form = new WWWForm ();
		form.AddField ("ID", id);
		form.AddField ("SK", sk.ToString ());

		// Builds the TR value as a JSON array by hand: one object for each index of
		// Globle.MissionCount with a count above zero. push_first puts a comma before every
		// element except the first.
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		bool push_first = false;
		sb.Append ("[");

		for (int i = 0; i < Globle.MissionCount.Length; i++) {
			if (Globle.MissionCount [i] > 0) {

				// Indices 40, 42, 43 and 44 are reported only when the game type is ENDLESS. For
				// example, counts at index 3 = 2 and index 40 = 1 outside endless mode give
				// [{"taskType":3,"count":2}].
				if ((i == 40 || i == 42 || i == 43 || i == 44) && BaseGame.game_type != GAME_TYPE.ENDLESS) {
					continue;
				}
				if (push_first) {
					sb.Append (",");
				} else {
					push_first = true;
				}
				// The count is cast to int before being written, and the index itself is used as
				// taskType.
				sb.Append ("{\"taskType\":" + i + ",\"count\":" + (int)Globle.MissionCount [i] + "}");

				Debug.Log ("type = " + i + ", cnt = " + (int)Globle.MissionCount [i]);
			}
		}
		// If no index qualifies, the array closes with nothing inside and TR is sent as "[]".
		sb.Append ("]");

		form.AddField ("TR", sb.ToString ());

		WWW www = new WWW (url, form);
		yield return www;
		// This log runs after the request and reads index 46, so MissionCount needs at least 47
		// entries. Otherwise it throws before the callback on the next line is reached.
		Debug.Log("不切换道路活动数据"+Globle.MissionCount[40]+"     "+Globle.MissionCount[42]+"     "+Globle.MissionCount[43]+"     "+Globle.MissionCount[44]+"     "+Globle.MissionCount[46]);
		callback(www);	
	}

	//账户(AccountDirect)
	public IEnumerator Net_AccEventDirectRw (string _eidx,NMRequestCallback callback)
	{//账户直接购买请求
		
		string url = qaURL + "/acc/eventDirectRw" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("Net_AccEventDirectRw  url = " +url+ " ID = " + id + " SK = " + sk + " EIDX = " + _eidx);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// EIDX is the caller's string and is sent unchanged alongside ID and SK.
		form.AddField("EIDX",_eidx);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}
	public IEnumerator Net_AccGamble (int chid,NMRequestCallback callback)
	{//抽奖请求
	
		string url = qaURL + "/acc/gamble" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("抽奖请求 Net_AccEventDirectRw  url = " +url+ " ID = " + id + " SK = " + sk + " CHID = " + chid.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// Sends CHID only, with no GP flag, unlike the shop and check-in requests.
		form.AddField("CHID",chid.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}

	//朋友(playboast)
	public IEnumerator Net_PlayBoast (string fid,NMRequestCallback callback)
	{//播放狂欢
	
		string url = qaURL + "/play/boast" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("Net_AccEventDirectRw  url = " +url+ " ID = " + id + " SK = " + sk + " FID = " + fid);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// FID names the friend and is sent as the caller gives it.
		form.AddField("FID",fid);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
		
	}

	//游戏
	public IEnumerator Net_PlayStartDungeon (int chid,int clv,int pid,NMRequestCallback callback)
	{//开始请求无限关卡
	
		// Compared with the normal start request, this one sends no WK, GN, GP or APPIDS fields.
		string url = qaURL + "/play/startDungeon" + extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("开始请求无限关卡 Net_AccEventDirectRw  url = " +url+ " ID = " + id + " SK = " + sk + 
				" CHID = " + chid.ToString() + " CLV = " + clv.ToString() + " PID = " + pid.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("CHID",chid.ToString());
		form.AddField("CLV",clv.ToString());
		form.AddField("PID",pid.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}

	public IEnumerator Net_PlayFinishDungeon (int pk,string md5,NMRequestCallback callback)
	{//完成无限关卡请求
		string url = qaURL + "/play/finishDungeon" + extensionPath;
		
		string id = Util_Setting.Get_UserId();

		// As in the revRw request, without login data the SK sent is 0 and the server refuses
		// the result.
		int sk = 0;
		// This null check means the request can run without login data; see the revRw request
		// above.
		if (Data_NetWork.Instance.logindata != null) {
			sk = Data_NetWork.Instance.logindata.SK;
		}

		// Coin and orb counts are read and cast to int the same way as in the normal finish
		// request.
		int gd = (int)Util_Game.Get_SCount(SGAME_DATA.COIN);
		int bl = (int)Util_Game.Get_SCount(SGAME_DATA.ORB);

		
		System.Collections.Generic.List<IDLV_INFO> itemlist = BaseGame.Use_itemlist;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("完成无限关卡请求  url = "+ url + " ID = " + id + " SK = " + sk.ToString() +  " pk = " + pk.ToString() + " md5 = "+ md5 + " gd = " + gd.ToString() + " bl = " + bl.ToString());
		}
		for(int i = 0;i<itemlist.Count;i++)
		{
			Debug.Log (" ITID["+i+"] = " + itemlist[i].ID.ToString());
			Debug.Log (" ITCNT["+i+"] = " + itemlist[i].CNT.ToString());
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		form.AddField("PK",pk.ToString());
		form.AddField("MD5",md5);
		form.AddField("GD",gd.ToString());
		form.AddField("BL",bl.ToString());
		// Items are encoded like the normal finish request: all ITIDs, then all ITCNTs, matched by
		// position. This request has no PT, WK, GN, RW, USEINV or GP fields.
		for(int i = 0;i<itemlist.Count;i++)
		{
			form.AddField("ITID",itemlist[i].ID.ToString());
		}
		for(int i = 0;i<itemlist.Count;i++)
		{
			form.AddField("ITCNT",itemlist[i].CNT.ToString());
		}
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}


	//活动List
	public IEnumerator Net_AccActivitylist(NMRequestCallback callback)//活动排行
	{
		
		string url = qaURL + "/acc/getactivityrank"+extensionPath;
		
		string id = Util_Setting.Get_UserId();
		int sk = Data_NetWork.Instance.logindata.SK;
		
		if (Network_Mgmt.Instance.IsDebug) {
			Debug.Log ("活动排行 Net_AccActivitylist  url = " +url+" ID = " + id + " SK = " + sk);
		}
		
		WWWForm form = new WWWForm();
		form.AddField("ID",id);
		form.AddField("SK",sk.ToString());
		// TYPE is taken from menu_notice.rank as it stands when the coroutine runs.
		form.AddField("TYPE",menu_notice.rank);
		
		WWW www = new WWW(url, form);
		yield return www;
		
		callback(www);
	}
	
}
