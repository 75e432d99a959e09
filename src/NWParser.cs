/*
 * Turns JSON text from the game server into the client's data objects, with one parse method per
 * kind of response. Each method parses the string with SimpleJSON and passes the RC field to
 * Check_ResultSuccess. On success it copies named fields into a new object, list or node. On
 * failure it returns null, except that ParserAccTutorialFromJsonString returns -1 and
 * parseRcFromJsonString returns the code either way. Check_ResultSuccess records the outcome in
 * Data_NetWork.Instance.errorMsg on every call, so callers can read why a result was null. A few
 * parsers also write shared state: the static functionOpen and info fields, and the friend
 * pictures and Infinity award on Data_NetWork.Instance.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class NWParser
{
	/// <summary>
	/// Set from the ARENA_OPEN flag of each successful login response in parseLoginFromJsonString.
	/// Being static, it is shared by all instances and keeps the value from the last login parsed.
	/// </summary>
	public static bool functionOpen;
	
    /// <summary>
    /// The parse methods use no instance fields, only their argument and the static members, so any
    /// instance gives the same results.
    /// </summary>
    public NWParser()
    {
    }
		
	/// <summary>
	/// Static text written by parseAchRwFromJsonString from the response's result field. It keeps
	/// the last successful value until that method succeeds again.
	/// </summary>
	public static string info=string.Empty;
	/// <summary>
	/// Treats RC 0 as success and any other code as failure, and overwrites
	/// Data_NetWork.Instance.errorMsg in both cases. 0 stores RC_RESPONSE.SUCCESS, while a code
	/// such as 7 stores (RC_RESPONSE)7 whether or not the enum names that value. Every parser calls
	/// this before reading other fields, so errorMsg reflects the most recent response parsed.
	/// </summary>
	public static bool Check_ResultSuccess(int _rc)
	{
		if(_rc == 0)
		{
			Data_NetWork.Instance.errorMsg = RC_RESPONSE.SUCCESS;
			return true;
		}else
		{
			Data_NetWork.Instance.errorMsg = (RC_RESPONSE)_rc;
			return false;
		}
		//解析返回信息
	}
	/// <summary>
	/// Returns the isgetreward flag and the rank in a new RANKAWARD_DATA, or null when RC is
	/// non-zero.
	/// </summary>
	public RANKAWARD_DATA ParserAccRankawardFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			RANKAWARD_DATA data = new RANKAWARD_DATA();
			data.isgetreward = responseJSON["isgetreward"].AsBool;
			data.rank = responseJSON["rank"].AsInt;
			return data;
		}
		else 
			return null;
	}
	
	/// <summary>
	/// Returns the TUTO value on success and -1 on failure, so a TUTO of -1 sent by the server
	/// would look the same to the caller as a failure.
	/// </summary>
	public int ParserAccTutorialFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			return responseJSON["TUTO"].AsInt;
		}
		else 
			return -1;
	}
	
	/// <summary>
	/// lastCount becomes COUNT, and todayState is cast to MonthcardState with no range check.
	/// ParseMonthcardFromJsonString reads the same two fields and also adds a fixed award.
	/// </summary>
	public MONTHCARD_DATA ParserAccMonthcardFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			MONTHCARD_DATA MONTH=new MONTHCARD_DATA();
			MONTH.COUNT=responseJSON["lastCount"].AsInt;
			MONTH.STATE=(MonthcardState)responseJSON["todayState"].AsInt;
			return MONTH;
		}
		else 
			return null;
	}

	/// <summary>
	/// Builds a UserInfo from the nested user object; the (string) casts take each node's text
	/// value. ParserAccRegistFromJsonString reads exactly the same fields.
	/// </summary>
	public UserInfo ParserAccLoginFromJsonString(string jsonString)
	{	
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			JSONNode user=responseJSON["user"];
			return new UserInfo{userid=(string)user["userId"],username=(string)user["username"],password=(string)user["password"],nickname=(string)user["nicheng"]};
		}
		else 
			return null;

	}
	public UserInfo ParserAccLoginQuickFromJsonString(string jsonString)
	{	
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			JSONNode user=responseJSON["user"];
			// nicheng is not read here, so nickname stays at the UserInfo default, unlike the
			// login and register parsers.
			return new UserInfo{userid=(string)user["userId"],username=(string)user["username"],password=(string)user["password"]};
		}
		else 
			return null;
	}
	
	
	public UserInfo ParserAccRegistFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			JSONNode user=responseJSON["user"];
			return new UserInfo{userid=(string)user["userId"],username=(string)user["username"],password=(string)user["password"],nickname=(string)user["nicheng"]};
		}
		else 
			return null;

	}

	/// <summary>
	/// Reads the single MAIN object, then appends one NT_DATA per element of the NT array in array
	/// order. NT is only added to here, so a new NOTICE_DATA must already create that list.
	/// </summary>
	public NOTICE_DATA parseAccnoticeFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			NOTICE_DATA notice = new NOTICE_DATA();
			MAIN_DATA maindata=new MAIN_DATA();
			maindata.JOB=responseJSON["MAIN"]["JOB"].AsBool;
			maindata.TYP=responseJSON["MAIN"]["TYP"].AsInt;
			maindata.TX=responseJSON["MAIN"]["TX"].Value.ToString();
			notice.MAIN=maindata;
				
			for(int i=0;i<responseJSON["NT"].Count;i++)
			{
	
				JSONNode nt = responseJSON["NT"][i];
				NT_DATA data = new NT_DATA();
				data.TYP=nt["TYP"].AsInt;
				data.TX=nt["TX"].Value.ToString();
				data.EIDX=nt["EIDX"].AsInt;
				data.LINK=nt["LINK"].Value.ToString();
				notice.NT.Add(data);
				
			}
			return notice;
		}
		else 
			return null;

	}
	
	/// <summary>
	/// Fills one Login_Data in this order: scalar fields, the gate list G, characters CH with their
	/// nested EQ and SKL arrays, pets, items, the INV object, and finally a DUNGEON_INFO. G, CH,
	/// PET, IT and INV_RIDX are only added to, never created here, so a new Login_Data must supply
	/// them.
	/// </summary>
	public Login_Data parseLoginFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			Login_Data login = new Login_Data();
			login.SK=responseJSON["SK"].AsInt;
			login.NOW=responseJSON["NOW"].AsInt;
			login.VR=responseJSON["VR"].AsBool;
			login.WK=responseJSON["WK"].AsInt;
			login.WKDT=responseJSON["WKDT"].AsInt;
			login.GD=responseJSON["GD"].AsInt;
			login.BL=responseJSON["BL"].AsInt;
			login.PN=responseJSON["PN"].AsInt;
			login.PNDT=responseJSON["PNDT"].AsInt;
			login.GP=responseJSON["GP"].AsInt;
			// ToString() is used here instead of Value, so for a string node the stored nickname
			// includes its JSON quotes.
			login.NICKNAME=responseJSON["NICKNAME"].ToString();
			// Updates the static field as a side effect, before the rest of the response is read.
			functionOpen=responseJSON["ARENA_OPEN"].AsBool;
			// isTutorialMenu is only ever set to true here. When TAGS serialises to empty text, it
			// keeps whatever value Login_Data starts with.
			if(responseJSON["TAGS"].ToString()!=string.Empty)
			{
				login.isTutorialMenu=true;
			}
			for(int i=0;i<responseJSON["G"].Count;i++)
			{
				
				JSONNode gs = responseJSON["G"][i];
				GATE_INFO data = new GATE_INFO();
				data.GN=gs["GN"].AsInt;
				data.PT=gs["PT"].AsInt;
				data.RW=gs["RW"].AsBool;
				login.G.Add(data);
				
			}
			for(int i=0;i<responseJSON["CH"].Count;i++)
			{
				
				JSONNode chs = responseJSON["CH"][i];
				// This local shadows the static info field, so the loop never touches that static.
				CHR_INFO info = new CHR_INFO();
				info.ID=chs["ID"].AsInt;
				info.LV=chs["LV"].AsInt;
				// Equipment entries carry ID and LV only. Skill entries below also carry CNT, and
				// item entries carry ID and CNT without LV, so unread IDLV_INFO fields keep their
				// defaults.
				for(int j=0;j<chs["EQ"].Count;j++)
				{
					JSONNode eqs = chs["EQ"][j];
					IDLV_INFO item= new IDLV_INFO();
					item.ID=eqs["ID"].AsInt;
					item.LV=eqs["LV"].AsInt;
					info.EQ.Add(item);
				}
				for(int j=0;j<chs["SKL"].Count;j++)
				{
				
					JSONNode skl = chs["SKL"][j];
					IDLV_INFO item= new IDLV_INFO();
					item.ID=skl["ID"].AsInt;
					item.LV=skl["LV"].AsInt;
					item.CNT=skl["CNT"].AsInt;
					info.SKL.Add(item);
				}
				
				login.CH.Add(info);
			}
			for(int i=0;i<responseJSON["PET"].Count;i++)
			{
				JSONNode pet = responseJSON["PET"][i];
				IDLV_INFO item= new IDLV_INFO();
				item.ID=pet["ID"].AsInt;
				item.LV=pet["LV"].AsInt;
				login.PET.Add(item);
			}
			for(int i=0;i<responseJSON["IT"].Count;i++)
			{
				JSONNode it = responseJSON["IT"][i];
				IDLV_INFO item= new IDLV_INFO();
				item.ID=it["ID"].AsInt;
				item.CNT=it["CNT"].AsInt;
				login.IT.Add(item);
			}
			
			// INV is a nested object. CNT is a single count, RIDX is an int array copied in order,
			// and INFO and ITINFO are kept as raw text for other code to interpret.
			login.INV_CNT =responseJSON["INV"]["CNT"].AsInt;
			for(int i=0;i<responseJSON["INV"]["RIDX"].Count;i++)
			{
				login.INV_RIDX.Add(responseJSON["INV"]["RIDX"][i].AsInt);
			}
			
			login.INV_INFO=responseJSON["INV"]["INFO"].Value.ToString();
			
			login.INV_ITINFO=responseJSON["INV"]["ITINFO"].Value.ToString();
			
			login.ATRW=responseJSON["ATRW"].AsBool;
			login.TUTO=responseJSON["TUTO"].AsInt;
			login.REV=responseJSON["REV"].AsBool;
			login.PNABLE=responseJSON["PNABLE"].AsBool;
			login.MAILCNT=responseJSON["MAILCNT"].AsInt;
			login.PUSH=responseJSON["PUSH"].AsBool;
			
			// The dungeon values arrive as top-level D* keys rather than a nested object, and are
			// grouped into a fresh DUNGEON_INFO. The dungeon start and finish parsers fill it the
			// same way.
			login.DUNGEONINFO=new DUNGEON_INFO();
			login.DUNGEONINFO.DLIMIT=responseJSON["DLIMIT"].AsInt;
			login.DUNGEONINFO.DCNT=responseJSON["DCNT"].AsInt;
			login.DUNGEONINFO.DNEXTDT=responseJSON["DNEXTDT"].AsInt;
			login.DUNGEONINFO.DPUNCH=responseJSON["DPUNCH"].AsInt;
			
			return login;
		}
		else 
			return null;

	
	}
	
	/// <summary>
	/// ATDC, ATRW, ATNRD and ADDGP are scalars. Each AT entry gives a DAY with an item ID and CNT,
	/// appended in array order; AT must already be created by ATTENDANCES_DATA.
	/// </summary>
	public ATTENDANCES_DATA parseAttendancesFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			ATTENDANCES_DATA ATTENDANCES= new ATTENDANCES_DATA();
			
			ATTENDANCES.ATDC=responseJSON["ATDC"].AsInt;
			ATTENDANCES.ATRW=responseJSON["ATRW"].AsBool;
			ATTENDANCES.ATNRD=responseJSON["ATNRD"].AsInt;
			ATTENDANCES.ADDGP=responseJSON["ADDGP"].AsInt;
			for(int i=0;i<responseJSON["AT"].Count;i++)
			{
				
				JSONNode day = responseJSON["AT"][i];
				AT_INFO data = new AT_INFO();
				data.DAY=day["DAY"].AsInt;
				data.ID=day["ID"].AsInt;
				data.CNT=day["CNT"].AsInt;
				
				ATTENDANCES.AT.Add(data);
				
			}
			return ATTENDANCES;
		}
		else 
			return null;

		
	}
	
	
	/// <summary>
	/// Before the list is built, each gatelistimg entry is copied into
	/// Data_NetWork.Instance.MainFriendsPic at the same index. That collection must therefore
	/// already have at least as many slots as the array has entries. Entries get isShowPush true;
	/// that flag is the only difference from parseFrinAllFromJsonString.
	/// </summary>
	public List<RankFriendInfo> parseFrinfoFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			for(int i =0;i <responseJSON["gatelistimg"].Count;i++){
				Data_NetWork.Instance.MainFriendsPic[i] = (string)responseJSON["gatelistimg"][i];
			}
		
			List<RankFriendInfo> list = new List<RankFriendInfo>();
			for(int i=0;i<responseJSON["F"].Count;i++)
			{
				
				JSONNode friend = responseJSON["F"][i];
				RankFriendInfo data = new RankFriendInfo();
				data.ID=friend["FID"].Value.ToString();
				data.CLV=friend["CLV"].AsInt;
				data.Chid=friend["CHID"].AsInt;
				data.pid=friend["PID"].AsInt;
				data.Push=friend["PUSH"].AsBool;
				data.PNDT =  friend["PNDT"].AsInt;
				data.NickName = friend["NICKNAME"].ToString();
				// IMGURL holds one or two comma-separated URLs. "a" sets only SmallImgurl, "a,b"
				// sets SmallImgurl to a and LargeImgurl to b, and three or more parts set neither.
				// An empty IMGURL splits into one empty part, so SmallImgurl becomes an empty
				// string.
				string[] url = friend["IMGURL"].Value.ToString().Split(',');
				if(url.Length==1)
				{
					data.SmallImgurl=url[0];
				}
				if(url.Length==2)
				{
					data.SmallImgurl=url[0];
					data.LargeImgurl=url[1];
				}
				data.Rank=friend["PK"].AsInt;
				data.Score=friend["SC"].AsInt;
				data.isShowPush=true;
				// texture starts as null on each new entry; nothing in this parser loads it.
				data.texture=null;
				list.Add(data);
				
			}
			return list;
		}else
			return null;
	}
	
	
	/// <summary>
	/// Same entry mapping as parseFrinfoFromJsonString, but isShowPush is false and the shared
	/// friend pictures are not touched.
	/// </summary>
	public List<RankFriendInfo> parseFrinAllFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			List<RankFriendInfo> list = new List<RankFriendInfo>();
			
			for(int i=0;i<responseJSON["F"].Count;i++)
			{
				JSONNode friend = responseJSON["F"][i];
				RankFriendInfo data = new RankFriendInfo();
				data.ID=friend["FID"].Value.ToString();
				data.CLV=friend["CLV"].AsInt;
				data.Chid=friend["CHID"].AsInt;
				data.pid=friend["PID"].AsInt;
				data.Push=friend["PUSH"].AsBool;
				data.PNDT =  friend["PNDT"].AsInt;
				data.NickName = friend["NICKNAME"].ToString();
				string[] url = friend["IMGURL"].Value.ToString().Split(',');
				if(url.Length==1)
				{
					data.SmallImgurl=url[0];
				}
				if(url.Length==2)
				{
					data.SmallImgurl=url[0];
					data.LargeImgurl=url[1];
				}
				data.Rank=friend["PK"].AsInt;
				data.Score=friend["SC"].AsInt;
				data.isShowPush=false;
				data.texture=null;
				list.Add(data);
				
			}
			
			return list;
		}else 
			return null;

		//友达信息
	}
	
	/// <summary>
	/// Like parseFrinAllFromJsonString, but also reads ISFRI and ISREQ and keeps only the first
	/// IMGURL part. Before returning the list, it updates the shared
	/// Data_NetWork.Instance.InfinityAward from isgetreward and basereward.
	/// </summary>
	public List<RankFriendInfo> parseFrinInfinityFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			List<RankFriendInfo> list = new List<RankFriendInfo>();
			
			for(int i=0;i<responseJSON["F"].Count;i++)
			{
				JSONNode friend = responseJSON["F"][i];
				RankFriendInfo data = new RankFriendInfo();
				data.ID=friend["FID"].Value.ToString();
				data.CLV=friend["CLV"].AsInt;
				data.Chid=friend["CHID"].AsInt;
				data.pid=friend["PID"].AsInt;
				data.Push=friend["PUSH"].AsBool;
				data.PNDT =  friend["PNDT"].AsInt;
				data.NickName = friend["NICKNAME"].ToString();
				// url[0] always exists, because Split returns at least one element even for empty
				// text; any second URL is ignored here.
				string[] url = friend["IMGURL"].Value.ToString().Split(',');
				data.SmallImgurl=url[0];
				data.Rank=friend["PK"].AsInt;
				data.Score=friend["SC"].AsInt;
				data.ISFRI=friend["ISFRI"].AsBool;
				data.ISREQ=friend["ISREQ"].AsBool;
				data.isShowPush=false;
				data.texture=null;
				list.Add(data);
				
			}
			// STATE is set to the inverse of isgetreward: true when the reward has not been taken
			// yet.
			if(responseJSON["isgetreward"].AsBool){
				Data_NetWork.Instance.InfinityAward.STATE=false;
			}else{
				Data_NetWork.Instance.InfinityAward.STATE=true;
			}
			//奖励数据;
			if(responseJSON["basereward"].ToString()!="\"null\"")
			{
				// basereward.reward is a type,count list with its quotes trimmed. The first pair
				// fills AWARD[0] and every later pair writes AWARD[1], so "3,100,5,2" gives type 3
				// x100 and type 5 x2, and a third pair would replace the second. The list needs an
				// even number of numeric parts for int.Parse and award[j+1]. When basereward
				// serialises to the quoted text null, the previous award data stays in place.
				string[]award = responseJSON["basereward"]["reward"].ToString().Trim('"').Split(',');
				for(int j=0;j<award.Length;j=j+2){
					if(j==0){
						Data_NetWork.Instance.InfinityAward.AWARD[0].AwardType=(SHOP_ITEM)(int.Parse(award[j]));
						Data_NetWork.Instance.InfinityAward.AWARD[0].AwardNumber=int.Parse(award[j+1]);
					}else{
						Data_NetWork.Instance.InfinityAward.AWARD[1].AwardType=(SHOP_ITEM)(int.Parse(award[j]));
						Data_NetWork.Instance.InfinityAward.AWARD[1].AwardNumber=int.Parse(award[j+1]);
					}
				}
			}
			return list;
		}else 
			return null;
		//无限友达;
	}
	
	/// <summary>
	/// Returns the frList node itself rather than a converted list, so callers read it with
	/// SimpleJSON indexers; null on failure.
	/// </summary>
	public JSONNode ParseRcFriendJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			return responseJSON["frList"];
		}else 
			return null;
	}
	
	/// <summary>
	/// Returns the raw RC for callers that only need the outcome. The bool result is discarded, but
	/// errorMsg is still updated.
	/// </summary>
	public int parseRcFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		int rc=responseJSON["RC"].AsInt;
		Check_ResultSuccess(rc);
		return rc;

	}
	
	/// <summary>
	/// The item ID and count plus GD, BL, PN, PNDT and ADDGP come from top-level keys. Several
	/// reward parsers below fill a ShopBuy_Data in their SHOPDATA field from the same keys.
	/// </summary>
	public ShopBuy_Data parseShopbuyAppProdFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			return new ShopBuy_Data{
				ITID=responseJSON["ITID"].AsInt,
				ITCNT=responseJSON["ITCNT"].AsInt,
				GD=responseJSON["GD"].AsInt,
				BL=responseJSON["BL"].AsInt,
				PN=responseJSON["PN"].AsInt,
				PNDT=responseJSON["PNDT"].AsInt,
				ADDGP=responseJSON["ADDGP"].AsInt
			};
		}else 
			return null;

		
	}
	
	/// <summary>
	/// Each MS entry carries two MID/VL pairs, two RWID/RWVL pairs and PUNCH. Each AC entry is one
	/// flat row. Both lists keep the server's order and must already exist on a new WEEK_DATA.
	/// </summary>
	public WEEK_DATA parseWeekFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			WEEK_DATA week = new WEEK_DATA();
			for(int i=0;i<responseJSON["MS"].Count;i++)
			{
				
				JSONNode stage = responseJSON["MS"][i];
				MS_DATA data = new MS_DATA();
				
				data.GN=stage["GN"].AsInt;
				data.MID=stage["MID"].AsInt;
				data.VL=stage["VL"].AsInt;
				
				
				data.MID2=stage["MID2"].AsInt;
				data.VL2=stage["VL2"].AsInt;
				
				data.RWID=stage["RWID"].AsInt;
				data.RWVL=stage["RWVL"].AsInt;
				data.RWID2=stage["RWID2"].AsInt;
				data.RWVL2=stage["RWVL2"].AsInt;
				
				data.PUNCH=stage["PUNCH"].AsInt;
				
				
				week.MS.Add(data);
				
			}
			for(int i=0;i<responseJSON["AC"].Count;i++)
			{
				
				JSONNode ach = responseJSON["AC"][i];
				AC_DATA data = new AC_DATA();
				data.AIDX=ach["AIDX"].AsInt;
				data.TID=ach["TID"].AsInt;
				data.AID=ach["AID"].AsInt;
				data.VL=ach["VL"].AsInt;
				data.RWID=ach["RWID"].AsInt;
				data.RWVL=ach["RWVL"].AsInt;
				
				week.AC.Add(data);
				
			}
			
			return week;
		}else 
			return null;

	}
	
	public ACHLIST_DATA parseAccachListFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			ACHLIST_DATA achlist = new ACHLIST_DATA();
			achlist.WK=responseJSON["WK"].AsInt;
			
			for(int i=0;i<responseJSON["AID"].Count;i++)
			{
				achlist.AID.Add(responseJSON["AT"][i].AsInt);
				
			}
			return achlist;
		}else 
			return null;
		

	}

	/// <summary>
	/// GOT is set to true on every success without being read from the response. The balance keys
	/// fill SHOPDATA, and the result text is copied into the static info field as a side effect.
	/// </summary>
	public ACHRW_DATA parseAchRwFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			ACHRW_DATA ACHRW = new ACHRW_DATA();
			ACHRW.WK=responseJSON["WK"].AsInt;
			ACHRW.GOT=true;
			ACHRW.SHOPDATA=new ShopBuy_Data();
			ACHRW.SHOPDATA.ITID=responseJSON["ITID"].AsInt;
			ACHRW.SHOPDATA.ITCNT=responseJSON["ITCNT"].AsInt;
			ACHRW.SHOPDATA.GD=responseJSON["GD"].AsInt;
			ACHRW.SHOPDATA.BL=responseJSON["BL"].AsInt;
			ACHRW.SHOPDATA.PN=responseJSON["PN"].AsInt;
			ACHRW.SHOPDATA.PNDT=responseJSON["PNDT"].AsInt;
			info=responseJSON["result"].Value;
			return ACHRW;
		
		}else 
			return null;
		
	}
	
	
	/// <summary>
	/// Unlike parseAchRwFromJsonString, GOT here is read from the response. F and RW entries are
	/// appended in array order, and the top-level balance keys fill SHOPDATA.
	/// </summary>
	public WEEKRW_DATA parseRankweekRwFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			WEEKRW_DATA WEEKRW = new WEEKRW_DATA();
			WEEKRW.WK=responseJSON["WK"].AsInt;
			WEEKRW.GOT=responseJSON["GOT"].AsBool;
			
			for(int i=0;i<responseJSON["F"].Count;i++)
			{
				
				JSONNode friend = responseJSON["F"][i];
				WF_DATA data = new WF_DATA();
				
				data.FID=friend["FID"].Value.ToString();
				data.RK=friend["RK"].AsInt;
				// CPT is read as a double and cast to long, so values above the int range survive.
				// A fractional part is dropped toward zero, so 12.9 becomes 12.
				data.CPT=(long)friend["CPT"].AsDouble;
				data.CGN=friend["CGN"].AsInt;
				
				
				WEEKRW.F.Add(data);
				
			}
			for(int i=0;i<responseJSON["RW"].Count;i++)
			{
				
				JSONNode reward = responseJSON["RW"][i];
				RW_INFO data = new RW_INFO();
				
				data.IDX=reward["IDX"].AsInt;
				data.ITID=reward["ITID"].AsInt;
				data.ITCNT=reward["ITCNT"].AsInt;
				
				
				
				WEEKRW.RW.Add(data);
				
			}
			
			//SHOPBUY_DATA
			WEEKRW.SHOPDATA=new ShopBuy_Data();
			WEEKRW.SHOPDATA.ITID=responseJSON["ITID"].AsInt;
			WEEKRW.SHOPDATA.ITCNT=responseJSON["ITCNT"].AsInt;
			WEEKRW.SHOPDATA.GD=responseJSON["GD"].AsInt;
			WEEKRW.SHOPDATA.BL=responseJSON["BL"].AsInt;
			WEEKRW.SHOPDATA.PN=responseJSON["PN"].AsInt;
			WEEKRW.SHOPDATA.PNDT=responseJSON["PNDT"].AsInt;
			
			return WEEKRW;
		}else 
			return null;

	}
	
	
	/// <summary>
	/// Reads scalar counts and a SHOPDATA block. INVRIDX here is a single int, whereas
	/// parseLoginFromJsonString reads INV.RIDX as a list.
	/// </summary>
	public FRINV_DATA parseFrinvFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			FRINV_DATA FRINV = new FRINV_DATA();
			
			FRINV.NOW=responseJSON["NOW"].AsInt;
			FRINV.INVCNT=responseJSON["INVCNT"].AsInt;
			FRINV.INVRIDX=responseJSON["INVRIDX"].AsInt;
			FRINV.ADDGP=responseJSON["ADDGP"].AsInt;
			
			//SHOPBUY_DATA
			FRINV.SHOPDATA=new ShopBuy_Data();
			FRINV.SHOPDATA.ITID=responseJSON["ITID"].AsInt;
			FRINV.SHOPDATA.ITCNT=responseJSON["ITCNT"].AsInt;
			FRINV.SHOPDATA.GD=responseJSON["GD"].AsInt;
			FRINV.SHOPDATA.BL=responseJSON["BL"].AsInt;
			FRINV.SHOPDATA.PN=responseJSON["PN"].AsInt;
			FRINV.SHOPDATA.PNDT=responseJSON["PNDT"].AsInt;
			
			return FRINV;
		}else 
			return null;

	}
	
	
	/// <summary>
	/// Uses the same F entry mapping as parseRankweekRwFromJsonString, without GOT, RW or SHOPDATA.
	/// </summary>
	public RANKTOTAL_DATA parseRanktotalFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			RANKTOTAL_DATA RANKTOTAL = new RANKTOTAL_DATA();
			
			RANKTOTAL.WK=responseJSON["WK"].AsInt;
			
			for(int i=0;i<responseJSON["F"].Count;i++)
			{
				
				JSONNode friend = responseJSON["F"][i];
				WF_DATA data = new WF_DATA();
				
				data.FID=friend["FID"].Value.ToString();
				data.RK=friend["RK"].AsInt;
				data.CPT=(long)friend["CPT"].AsDouble;
				data.CGN=friend["CGN"].AsInt;
				
				RANKTOTAL.F.Add(data);
				
			}
			
			return RANKTOTAL;
		}else 
			return null;

	}
	
	/// <summary>
	/// Each M entry becomes one MailData in array order. FID and TXT use Value, so they hold
	/// unquoted text.
	/// </summary>
	public List<MailData> parseMaillistFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			List<MailData> list = new List<MailData>();
			for(int i=0;i<responseJSON["M"].Count;i++)
			{
				
				JSONNode mail = responseJSON["M"][i];
				MailData data = new MailData();
				
				data.KEY=mail["KEY"].AsInt;
				data.FID=mail["FID"].Value.ToString();
				data.TXT=mail["TXT"].Value.ToString();
				data.ITID=mail["ITID"].AsInt;
				data.CNT=mail["CNT"].AsInt;
				data.DT=mail["DT"].AsInt;
				data.ISFRIREQMAIL=mail["ISFRIREQMAIL"].AsBool;
				
				list.Add(data);
				
			}
			
			return list;
		}else 
			return null;

		//Mail列表
	}
	
	
	
	/// <summary>
	/// Only SUC, DT and ADDGP are read; any other PUNCH_DATA members keep their defaults.
	/// </summary>
	public PUNCH_DATA parseMailpunchFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			return new PUNCH_DATA{
				SUC=responseJSON["SUC"].AsInt,
				DT=responseJSON["DT"].AsInt,
				ADDGP=responseJSON["ADDGP"].AsInt
			};
		}else 
			return null;
	}
	
	
	
	/// <summary>
	/// After the scalar fields, appends one ALLRANK_INFO per gaterank entry. nickname uses
	/// ToString(), so a string name keeps its JSON quotes.
	/// </summary>
	public GAMES_DATA parsePlaystartFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			GAMES_DATA GAMES= new GAMES_DATA();
			
			GAMES.WK=responseJSON["WK"].AsInt;
			GAMES.PK=responseJSON["PK"].AsInt;
			GAMES.PN=responseJSON["PN"].AsInt;
			GAMES.PNDT=responseJSON["PNDT"].AsInt;
			GAMES.ADDGP=responseJSON["ADDGP"].AsInt;
			//gaterank
			for(int i=0;i<responseJSON["gaterank"].Count;i++)
			{
				JSONNode grList = responseJSON["gaterank"][i];
				ALLRANK_INFO allrank = new ALLRANK_INFO();
				allrank.gate=grList["gate"].AsInt;
				allrank.point=grList["point"].AsInt;
				allrank.rwDt=grList["rwDt"].AsInt;
				allrank.star=grList["star"].AsInt;
				allrank.nickname = grList["nickname"].ToString();
				allrank.chid=grList["chid"].AsInt;
				GAMES.GateRank.Add(allrank);
			}
			
			return GAMES;
		}else 
			return null;
	}
	
	/// <summary>
	/// Copies a flat set of reward and balance fields. RW is read as a bool, while each RWIT0/RWIT1
	/// reward is a separate pair of ID and count ints.
	/// </summary>
	public GAMEF_DATA parsePlayfinishFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			
			return new GAMEF_DATA{
				WK=responseJSON["WK"].AsInt,
				RW=responseJSON["RW"].AsBool,
				RWIT0ID=responseJSON["RWIT0ID"].AsInt,
				RWIT0CNT=responseJSON["RWIT0CNT"].AsInt,
				RWIT1ID=responseJSON["RWIT1ID"].AsInt,
				RWIT1CNT=responseJSON["RWIT1CNT"].AsInt,
				ST=responseJSON["ST"].AsInt,
				SRWGD=responseJSON["SRWGD"].AsInt,
				SRWBL=responseJSON["SRWBL"].AsInt,
				LASTGATE=responseJSON["LASTGATE"].AsInt,
				GRWITID=responseJSON["GRWITID"].AsInt,
				GRWITCNT=responseJSON["GRWITCNT"].AsInt,
				GD=responseJSON["GD"].AsInt,
				BL=responseJSON["BL"].AsInt,
				PN=responseJSON["PN"].AsInt,
				PNDT=responseJSON["PNDT"].AsInt,
				ADDGP=responseJSON["ADDGP"].AsInt
				
			};
		}else 
			return null;
	}
	
	/// <summary>
	/// SUCCESS is an int read separately from the RC check; the balance keys fill SHOPDATA.
	/// </summary>
	public EVENTDIRECT_DATA parseEventDirectRwFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{	
			
			EVENTDIRECT_DATA direct= new EVENTDIRECT_DATA();
			
			direct.SUCCESS=responseJSON["SUCCESS"].AsInt;
			
			direct.SHOPDATA=new ShopBuy_Data();
			direct.SHOPDATA.ITID=responseJSON["ITID"].AsInt;
			direct.SHOPDATA.ITCNT=responseJSON["ITCNT"].AsInt;
			direct.SHOPDATA.GD=responseJSON["GD"].AsInt;
			direct.SHOPDATA.BL=responseJSON["BL"].AsInt;
			direct.SHOPDATA.PN=responseJSON["PN"].AsInt;
			direct.SHOPDATA.PNDT=responseJSON["PNDT"].AsInt;

			return direct;
		}else 
			return null;
	}

	/// <summary>
	/// MISS entries carry only ITID and ITCNT, so other RW_INFO fields keep their defaults. This is
	/// the only SHOPDATA block in the class that also reads GP.
	/// </summary>
	public ACCGAMBLE_DATA parseAccGambleFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			ACCGAMBLE_DATA gamble = new ACCGAMBLE_DATA();
			
			for(int i=0;i<responseJSON["MISS"].Count;i++)
			{
				
				JSONNode miss = responseJSON["MISS"][i];
				RW_INFO rw_info = new RW_INFO();
				
				rw_info.ITID=miss["ITID"].AsInt;
				rw_info.ITCNT=miss["ITCNT"].AsInt;
				
				gamble.MISS.Add(rw_info);
				
			}
			
			gamble.SHOPDATA=new ShopBuy_Data();
			
			gamble.SHOPDATA.ITID=responseJSON["ITID"].AsInt;
			gamble.SHOPDATA.ITCNT=responseJSON["ITCNT"].AsInt;
			gamble.SHOPDATA.GD=responseJSON["GD"].AsInt;
			gamble.SHOPDATA.BL=responseJSON["BL"].AsInt;
			gamble.SHOPDATA.PN=responseJSON["PN"].AsInt;
			gamble.SHOPDATA.PNDT=responseJSON["PNDT"].AsInt;
			gamble.SHOPDATA.GP=responseJSON["GP"].AsInt;
			
			return gamble;
		}else 
			return null;
	}
	
	
	/// <summary>
	/// Only ADDGP is read; every other ShopBuy_Data field keeps its default.
	/// </summary>
	public ShopBuy_Data parsePlayBoastFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			
			return new ShopBuy_Data{
				ADDGP=responseJSON["ADDGP"].AsInt,
			};
			
		}else 
			return null;
	}
	
	/// <summary>
	/// Reads PK, PN, PNDT and ADDGP, plus the same top-level D* keys that the login parser groups
	/// into DUNGEON_INFO.
	/// </summary>
	public DUNGEONS_DATA parsePlayStartDungeonFromJsonString(string jsonString)
	{
		
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			DUNGEONS_DATA DUNGEONS= new DUNGEONS_DATA();
			
			DUNGEONS.PK=responseJSON["PK"].AsInt;
			DUNGEONS.PN=responseJSON["PN"].AsInt;
			DUNGEONS.PNDT=responseJSON["PNDT"].AsInt;
			DUNGEONS.ADDGP=responseJSON["ADDGP"].AsInt;
			
			DUNGEONS.DUNGEONINFO=new DUNGEON_INFO();
			DUNGEONS.DUNGEONINFO.DLIMIT=responseJSON["DLIMIT"].AsInt;
			DUNGEONS.DUNGEONINFO.DCNT=responseJSON["DCNT"].AsInt;
			DUNGEONS.DUNGEONINFO.DNEXTDT=responseJSON["DNEXTDT"].AsInt;
			DUNGEONS.DUNGEONINFO.DPUNCH=responseJSON["DPUNCH"].AsInt;
			
			return DUNGEONS;
		}else 
			return null;
	}
	
	/// <summary>
	/// The finish response adds GD and BL to the dungeon values, but PK and ADDGP are not read.
	/// </summary>
	public DUNGEONF_DATA parsePlayFinishDungeonFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			DUNGEONF_DATA DUNGEONS= new DUNGEONF_DATA();
			
			
			DUNGEONS.GD=responseJSON["GD"].AsInt;
			DUNGEONS.BL=responseJSON["BL"].AsInt;
			DUNGEONS.PN=responseJSON["PN"].AsInt;
			DUNGEONS.PNDT=responseJSON["PNDT"].AsInt;
			
			DUNGEONS.DUNGEONINFO=new DUNGEON_INFO();
			DUNGEONS.DUNGEONINFO.DLIMIT=responseJSON["DLIMIT"].AsInt;
			DUNGEONS.DUNGEONINFO.DCNT=responseJSON["DCNT"].AsInt;
			DUNGEONS.DUNGEONINFO.DNEXTDT=responseJSON["DNEXTDT"].AsInt;
			DUNGEONS.DUNGEONINFO.DPUNCH=responseJSON["DPUNCH"].AsInt;
			
			return DUNGEONS;
		}else 
			return null;
	}
	
	//Mission;
	public List<Mission> ParseMissionFromJsonString(string jsonString)
	{
		// Builds one Mission per taskInfoList entry in array order. taskCategory and taskState are
		// cast directly to MissionType and MissionState, and the taskTarget/taskProgess and
		// taskTarget1/taskProgess1 pairs fill the two progress counters.
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			List<Mission> list=new List<Mission>();
			for(int i=0;i<responseJSON["taskInfoList"].Count;i++)
			{
				JSONNode task = responseJSON["taskInfoList"][i];
				Mission MISSION = new Mission();
				MISSION.ID=task["id"].AsInt;
				MISSION.Mission_Classify=task["taskType"].AsInt;
				MISSION.Mission_Type=(MissionType)task["taskCategory"].AsInt;
				MISSION.Name=task["taskName"].Value;
				// A line break sent as a backslash and n ("\\n" in the JSON) becomes a real one.
				MISSION.Describe=task["taskDescribe"].Value.Replace("\\n","\n");
				MISSION.AllProgessOne=task["taskTarget"].AsInt;
				MISSION.ProgessOne=task["taskProgess"].AsInt;
				MISSION.AllProgessTwo=task["taskTarget1"].AsInt;
				MISSION.ProgessTwo=task["taskProgess1"].AsInt;
				MISSION.Mission_State=(MissionState)task["taskState"].AsInt;
				MISSION.Url=task["img"].ToString();
				
				// taskReward holds type,count pairs in sequence, e.g. "1,50,2,10" becomes two
				// awards: type 1 x50 and type 2 x10. ToString() keeps the JSON quotes, which
				// Trim('"') strips before splitting. An empty list gives no award, and a last part
				// without its count is skipped.
				string[] award=task["taskReward"].ToString().Trim('"').Split(',');
				// Each mission gets its own new award list, so awards never carry over from one
				// mission to the next.
				MISSION.Mission_Award=new List<MissionAward>();
				for(int j=0;j+1<award.Length;j=j+2){
					MissionAward mis_award;
					mis_award = new MissionAward();
					mis_award.AwardType=(SHOP_ITEM)(int.Parse(award[j]));
					mis_award.AwardNumber=int.Parse(award[j+1]);
					MISSION.Mission_Award.Add(mis_award);
				}
				list.Add(MISSION);
			}
			return list;
		}else 
			return null;
	}
	
	public List<Notice> ParseNoticeFromJsonString(string jsonString)
	{
		// Each acboardlist entry becomes one Notice. Its text fields are read with Value, so they
		// are unquoted. start_time and end_time stay as raw strings and are not parsed as dates.
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			List<Notice> noticelist  = new List<Notice>();
			
			for(int i=0;i<responseJSON["acboardlist"].Count;i++){
				JSONNode acboardlist = responseJSON["acboardlist"][i];
				Notice NOTICE = new Notice();
				NOTICE.Id = acboardlist["id"].AsInt;
				NOTICE.Title = acboardlist["title"].Value;
				NOTICE.Content = acboardlist["content"].Value;
				NOTICE.StartTime = acboardlist["start_time"].Value;
				NOTICE.EndTime = acboardlist["end_time"].Value;
				NOTICE.Img = acboardlist["img"].Value;
              	NOTICE.Reward = acboardlist["reward"].Value;
             	NOTICE.Subtitle = acboardlist["subtitle"].Value;
				NOTICE.Is_rank = acboardlist["is_rank"].AsInt;
				noticelist.Add(NOTICE);
			}
				
			return noticelist;
		}else 
			return null;
	}
	
	/// <summary>
	/// Reads the same month-card fields as ParserAccMonthcardFromJsonString, and adds an AWARD that
	/// is fixed in code at DRAGONBALL x10 instead of being read from the response.
	/// </summary>
	public MONTHCARD_DATA ParseMonthcardFromJsonString(string jsonString)
	{
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			MONTHCARD_DATA   month= new MONTHCARD_DATA();
			
			month.COUNT=responseJSON["lastCount"].AsInt;
			month.STATE=(MonthcardState)responseJSON["todayState"].AsInt;
			MissionAward mis_award;
			mis_award = new MissionAward();
			mis_award.AwardType=SHOP_ITEM.DRAGONBALL;
			mis_award.AwardNumber=10;
			month.AWARD=mis_award;
			return month;
		}else 
			return null;
	}
	
	public List<ACTIVITY_RANK> parseAcivityListFromJsonString(string jsonString)
	{
		 // The list is created before the RC check, but on failure the method returns null, not
		 // this empty list.
		 List<ACTIVITY_RANK> activityList = new List<ACTIVITY_RANK>();
		JSONNode responseJSON = JSON.Parse(jsonString);
		if(Check_ResultSuccess(responseJSON["RC"].AsInt))
		{
			JSONNode rankList  = responseJSON["rank"];
			for(int i=0;i<rankList.Count;i++)
			{
				
				ACTIVITY_RANK data = new ACTIVITY_RANK();
				JSONNode entry = rankList[i];
				data.RANK = entry["rank"].AsInt;
				// The (string) casts take each field's text value. Rank entries keep the order the
				// server sends them in.
				data.NICKNAME = (string)entry["nickname"];
				data.POINT = entry["point"].AsInt;
				data.IMG = (string)entry["img"];
				
				activityList.Add(data);
			}

			return activityList;
		}
		else
			return null;

	}
}
