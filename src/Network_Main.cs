/*
 * Holds the client's shared game state in Data_NetWork, one lazily built object that the menu
 * scripts read and write through Data_NetWork.Instance. For example, menu_wmission uses Missions
 * and Monthcard, and menu_worldmap uses the dungeon counters and logindata. After a request such
 * as ACC_ACHRW succeeds, the menu reads the matching response object from this instance, here
 * achrwdata.SHOPDATA. The other classes are plain field holders for those responses. Many of their
 * constructors create their list fields up front, while nested objects such as SHOPDATA or
 * DUNGEONINFO start null. DestroyIns drops the instance, so the next access starts again from
 * constructor defaults.
 */
using UnityEngine;

/// <summary>
/// The constructor is private, so only Instance creates this class, and every screen shares the
/// same fields until DestroyIns.
/// </summary>
internal class Data_NetWork
{


    public string popupmessagetext;
    public string sendmessagetext;
    /// <summary>
    /// Starts as an empty string, not null.
    /// </summary>
    public string selectedUserId = string.Empty;


    public int invate_cnt = 0;
    public int joomucktime;
    
    public int dungeon_maxcnt;
    public int dungeon_cnt;
    public int dungeon_time;
    public int dungeon_jumuck;

    public int gamepoint = 0;
    public int gamepoint_plus = 0;
    /// <summary>
    /// Thirty slots. The constructor overwrites every one with -1, so a fresh instance holds -1
    /// here, not 0.
    /// </summary>
    public int[] pet_level = new int[30];
    /// <summary>
    /// One purchase count per shop entry, BaseGame.shop_count long, zeroed by the constructor.
    /// </summary>
    public int[] menuitem_buy = new int[BaseGame.shop_count];
    /// <summary>
    /// The constructor creates every element, so each index below BaseGame.shop_item_gap holds a
    /// Chr_Info rather than null.
    /// </summary>
    public Chr_Info[] chr_data = new Chr_Info[BaseGame.shop_item_gap];

    public int UserRank;

    public bool isTurorialMenu = false;  // 스타일각 튜토리얼 메뉴


    public int coin = 0;
    public int dragonball = 0;
    public int joomuck = 0;

    public Login_Data logindata = null;
    public ATTENDANCES_DATA attrwdata = null;
    public FRINV_DATA frinvdata = null;
    public ACHRW_DATA achrwdata = null;
    public WEEKRW_DATA weekrwdata = null;
    public int InviteFriendsNum = 0;
    public GAMEF_DATA gameenddata = null;
	
	public int notice_event = 0;
	public NOTICE_DATA noticedata = null;
    public PUNCH_DATA punchdata = null;

    public ShopBuy_Data rtnitemdata = null;
    public ShopBuy_Data reviewdata = null;

    public EVENTDIRECT_DATA eventdirectdata = null;

    public ACCGAMBLE_DATA accgambledata = null;
	
	public int gamekey = 0;
    
	public RC_RESPONSE errorMsg = RC_RESPONSE.SUCCESS; 
	
	public System.Collections.Generic.List<RankFriendInfo> MainFriendsinfo = new System.Collections.Generic.List<RankFriendInfo> ();
	/// <summary>
	/// Forty entries. menu_worldmap reads one per stage index and treats the text "null" as no
	/// picture, so there must be at least one entry per stage.
	/// </summary>
	public string[] MainFriendsPic = new string[40];
	
    public System.Collections.Generic.List<RankFriendInfo> ALLFriendsinfo = new System.Collections.Generic.List<RankFriendInfo>();
    public System.Collections.Generic.List<RankFriendInfo> InfinityFriendsinfo = new System.Collections.Generic.List<RankFriendInfo>();
    public INFINITY_DATA InfinityAward = new INFINITY_DATA();

	public System.Collections.Generic.List<MailData> MailDatas = new System.Collections.Generic.List<MailData>();

	
	public System.Collections.Generic.List<Notice> Notices = new System.Collections.Generic.List<Notice>();//公告

	public System.Collections.Generic.List<RankFriendInfo> InviteFriends = new System.Collections.Generic.List<RankFriendInfo> ();//邀请的好友
	
	public System.Collections.Generic.List<Mission> Missions = new System.Collections.Generic.List<Mission>();//任务
	/// <summary>
	/// Starts true, so the first Show_Mission builds the rows. Init_Mission clears it, and later
	/// opens reuse the existing rows while it stays false.
	/// </summary>
	public bool Missions_update = true;
	
	/// <summary>
	/// Created up front. menu_wmission reads its STATE when counting badges, even before any
	/// month-card reply.
	/// </summary>
	public MONTHCARD_DATA Monthcard = new MONTHCARD_DATA();


    public System.Collections.Generic.List<RankFriendInfo> lastrankinfo = new System.Collections.Generic.List<RankFriendInfo>();
    public RANKAWARD_DATA rankward = new RANKAWARD_DATA();

    public System.Collections.Generic.List<ALLRANK_INFO> allrank_info = new System.Collections.Generic.List<ALLRANK_INFO>();
    public System.Collections.Generic.List<FIGHT_DATA> fight_data = new System.Collections.Generic.List<FIGHT_DATA>();
    public FIGHTINFO fight_info = new FIGHTINFO();
    
    public System.Collections.Generic.List<ACTIVITY_RANK> activity_rank = new System.Collections.Generic.List<ACTIVITY_RANK>();    

    /// <summary>
    /// Fills the arrays with their start values: zero purchases, -1 in every pet slot, and a fresh
    /// Chr_Info with zero levels in each character slot. The inner loop indexes each Chr_Info's
    /// skill_level, skill_count and item_level from 0 to BaseGame.shop_item_gap - 1, so those
    /// arrays must be at least that long.
    /// </summary>
    private Data_NetWork()
    {
        invate_cnt = 0;
		
		for( int i = 0; i < BaseGame.shop_count; i++ )
		    menuitem_buy[i] = 0;
		
		for( int i = 0; i < 30; i++ )
		    pet_level[i] = -1;
		
		for( int i = 0; i < BaseGame.shop_item_gap; i++ )
		{
			chr_data[i] = new Chr_Info();
			chr_data[i].level = 0;
			for( int j = 0; j < BaseGame.shop_item_gap; j++ )
			{
				chr_data[i].skill_level[j] = 0;
				chr_data[i].skill_count[j] = 0;
				chr_data[i].item_level[j] = 0;
			}
		}
        errorMsg = RC_RESPONSE.SUCCESS; 
    }
	
    private static Data_NetWork _instance = null;
	/// <summary>
	/// Builds the object on the first read and returns that same object on every later read, until
	/// DestroyIns clears the field.
	/// </summary>
	public static Data_NetWork Instance
	{
	    get
	    {
	        if (_instance == null)
	        {
	            _instance = new Data_NetWork();
	        }
	        return _instance;
	    }
	}
    
    ~Data_NetWork()
    {
        pet_level = null;
        menuitem_buy = null;
        chr_data = null;
        logindata = null;
        attrwdata = null;
        frinvdata = null;
        weekrwdata = null;
        gameenddata = null;
		noticedata = null;
        punchdata = null;
        rtnitemdata = null;
        reviewdata = null;
    }
    
    /// <summary>
    /// Only drops the static reference. Callers still holding the old object keep its data, and the
    /// next Instance read runs the constructor again, so every field returns to its default.
    /// </summary>
    public void DestroyIns ()
    {
        _instance = null;
    }
}

/// <summary>
/// The constructor creates NT; MAIN stays null until assigned.
/// </summary>
public class NOTICE_DATA
{
    public MAIN_DATA MAIN;
    public System.Collections.Generic.List<NT_DATA> NT;
    public NOTICE_DATA()
    {
        NT = new System.Collections.Generic.List<NT_DATA>();
    }
}

public class MAIN_DATA
{
    public bool JOB;
	public int TYP;
	public string TX;
}

public class NT_DATA
{
	public int TYP;
	public string TX;
	public int EIDX;
	public string LINK;
}

/// <summary>
/// The constructor creates five of the six list fields. LOCK_PET, like DUNGEONINFO, stays null
/// until assigned.
/// </summary>
public class Login_Data
{
	public int SK;		//1 : 상점 사용 가능
	public int NOW;
	public bool VR;		//업데이트
	public int WK;		//수령함
	public int WKDT;	//수령함 체크 날짜
	public int GD;		//7일 상점
	public int BL;		//추천인
	public int PN;		//펀치
	public int PNDT;	//다음 펀치 시작 시간
	public int GP;		//한국 보석 순위
	
	public System.Collections.Generic.List<GATE_INFO> G;
	public System.Collections.Generic.List<CHR_INFO> CH;
	public System.Collections.Generic.List<IDLV_INFO> PET;
	public System.Collections.Generic.List<IDLV_INFO> IT;
	
	public int INV_CNT;
	public System.Collections.Generic.List<int> INV_RIDX;
	public string INV_INFO;
	public string INV_ITINFO;
	
	public string NICKNAME;
	
	public bool ATRW;
	public int TUTO;//튜토리얼진행단계
	public bool REV;//리뷰완료여부
	public bool PNABLE;
	public int MAILCNT;
	public bool PUSH;
	public DUNGEON_INFO DUNGEONINFO;

	public bool isTutorialMenu = false;
	
	public bool isNotice = false;
	
	public System.Collections.Generic.List<string> LOCK_PET;
	
    public Login_Data ()
    {
        G = new System.Collections.Generic.List<GATE_INFO>();
        CH = new System.Collections.Generic.List<CHR_INFO>();
        PET = new System.Collections.Generic.List<IDLV_INFO>();
        IT = new System.Collections.Generic.List<IDLV_INFO>();
        INV_RIDX = new System.Collections.Generic.List<int>();
    }
}

public class GATE_INFO
{
	public int GN;	//마을 넘버
	public int PT;	//평점
	public bool RW;	//보상수령가능여부
}

/// <summary>
/// EQ and SKL are created empty by the constructor.
/// </summary>
public class CHR_INFO
{
	public int ID;	//캐릭터 ID
	public int LV;	//레벨
	public System.Collections.Generic.List<IDLV_INFO> EQ;	//장비
	public System.Collections.Generic.List<IDLV_INFO> SKL;	//스킬
	
    public CHR_INFO()
    {
	    EQ = new System.Collections.Generic.List<IDLV_INFO>();
        SKL = new System.Collections.Generic.List<IDLV_INFO>();
	}
}

public class IDLV_INFO
{
	public int ID;
	public int LV;
	public int CNT;
}

public class DUNGEON_INFO
{
	public int DLIMIT;	//하루 최대 횟수
	public int DCNT;	//남은 횟수
	public int DNEXTDT;	//다음 충전 시간
	public int DPUNCH;	//입장 주먹
}

public class AT_INFO
{
	public int DAY;
	public int ID;		//보상 아이템
	public int CNT;		//보상 갯수
}

/// <summary>
/// AT is created empty by the constructor.
/// </summary>
public class ATTENDANCES_DATA
{
	public int ATDC;	//출석 일수
	public bool ATRW;	//보상 수령 가능
	public int ATNRD;
	public int ADDGP;
	public System.Collections.Generic.List<AT_INFO> AT;

    public ATTENDANCES_DATA()
    {
        AT = new System.Collections.Generic.List<AT_INFO>();
    }
}

/// <summary>
/// Item grant and the new balances, sent back by purchases and rewards.
/// </summary>
public class ShopBuy_Data
{
	public int ITID;	//받은 아이템
	public int ITCNT;	//갯수
	public int GD;		//코인
	public int BL;		//여의주
	public int PN;		//주먹
	public int PNDT;	//다음 주먹 시간
	public int GP;		//뽑기 포인트
	public int ADDGP;
}

public class FRINV_DATA
{
	public int NOW;
	public int INVCNT;	//초대 횟수
	public int INVRIDX;	//초대 보상 인덱스, -1 은 보상 없음
	public int ADDGP;
	public ShopBuy_Data SHOPDATA;
}

public class ACHLIST_DATA
{
	public int WK;
	public System.Collections.Generic.List<int> AID;

    public ACHLIST_DATA()
    {
        AID = new System.Collections.Generic.List<int>();
    }
}

public class ACHRW_DATA
{
	public int WK;
	public bool GOT;
	public ShopBuy_Data SHOPDATA;
}

public class WF_DATA
{
	public string FID;	//친구 아이디
	public int RK;		//순위
	public long CPT;	//점수
	public int CGN;
}

public class RW_INFO
{
	public int IDX;
	public int ITID;
	public int ITCNT;
}

/// <summary>
/// The constructor creates F and RW; SHOPDATA stays null until assigned.
/// </summary>
public class WEEKRW_DATA
{
	public int WK;
	public bool GOT;
	public System.Collections.Generic.List<WF_DATA> F;
	public System.Collections.Generic.List<RW_INFO> RW;
	public ShopBuy_Data SHOPDATA;

    public WEEKRW_DATA()
    {
        F = new System.Collections.Generic.List<WF_DATA>();
        RW = new System.Collections.Generic.List<RW_INFO>();
    }
}

public class RANKTOTAL_DATA
{
	public int WK;
	public System.Collections.Generic.List<WF_DATA> F;

    public RANKTOTAL_DATA()
    {
        F = new System.Collections.Generic.List<WF_DATA>();
    }
}

public class MS_DATA
{
	public int GN;		//스테이지
	public int MID;		//미션1 종류
	public int VL;		//미션1 목표
	public int MID2;	//미션2 종류
	public int VL2;		//미션2 목표
	public int RWID;
	public int RWVL;
	public int RWID2;
	public int RWVL2;
	public int PUNCH;	//클리어 주먹 수
}

public class AC_DATA
{
	public int AIDX;
	public int TID;
	public int AID;
	public int VL;
	public int RWID;
	public int RWVL;
}

/// <summary>
/// Both lists are created empty by the constructor.
/// </summary>
public class WEEK_DATA
{
	public System.Collections.Generic.List<MS_DATA> MS;
	public System.Collections.Generic.List<AC_DATA> AC;

    public WEEK_DATA()
    {
        MS = new System.Collections.Generic.List<MS_DATA>();
        AC = new System.Collections.Generic.List<AC_DATA>();
    }
}

public class MailData
{
	public int KEY;
	public string FID;	//보낸 사람
	public string TXT;
	public int ITID;
	public int CNT;
	public int DT;
	public bool ISFRIREQMAIL;	//친구 요청 메일
}

public class PUNCH_DATA
{
	public int SUC;		//0 : 성공, 1 : DT 후에 다시
	public int DT;
	public int ADDGP;
}

public class ALLRANK_INFO
{
	public int gate;
	public int point;
	public int rwDt;
	public int star;
	public string nickname;
	public int chid;
}

/// <summary>
/// GateRank is created empty. Its entries have the same ALLRANK_INFO shape as
/// Data_NetWork.allrank_info.
/// </summary>
public class GAMES_DATA
{
	public int WK;
	public int PK;		//게임 키
	public int PN;
	public int PNDT;
	public int ADDGP;
	public System.Collections.Generic.List<ALLRANK_INFO> GateRank;

    public GAMES_DATA()
    {
        GateRank = new System.Collections.Generic.List<ALLRANK_INFO>();
    }
}

public class GAMEF_DATA
{
	public int WK;
	public bool RW;
	public int RWIT0ID;	//미션1 보상
	public int RWIT0CNT;
	public int RWIT1ID;	//미션2 보상
	public int RWIT1CNT;
	public int ST;		//별
	public int SRWGD;
	public int SRWBL;
	public int LASTGATE;	//-1 이하는 보상 없음
	public int GRWITID;
	public int GRWITCNT;
	public int GD;
	public int BL;
	public int PN;
	public int PNDT;
	public int ADDGP;
}

public class DUNGEONS_DATA
{
	public int PK;
	public int PN;
	public int PNDT;
	public int ADDGP;
	public DUNGEON_INFO DUNGEONINFO;
}

public class DUNGEONF_DATA
{
	public int GD;
	public int BL;
	public int PN;
	public int PNDT;
	public DUNGEON_INFO DUNGEONINFO;
}

public class EVENTDIRECT_DATA
{
	public int SUCCESS;
	public ShopBuy_Data SHOPDATA;
}

/// <summary>
/// MISS is created empty; SHOPDATA stays null until assigned.
/// </summary>
public class ACCGAMBLE_DATA
{
	public System.Collections.Generic.List<RW_INFO> MISS;
	public ShopBuy_Data SHOPDATA;

    public ACCGAMBLE_DATA()
    {
        MISS = new System.Collections.Generic.List<RW_INFO>();
    }
}

public class MONTHCARD_DATA
{
	public int COUNT;	//남은 일수
	/// <summary>
	/// menu_wmission counts the month-card row toward the activity badge only while this is
	/// MonthcardState.Reward, even when its award button is enabled.
	/// </summary>
	internal MonthcardState STATE;
	public MissionAward AWARD;
}

public class RANKAWARD_DATA
{
	public bool isgetreward;
	public int rank;
}

public class INFINITY_DATA
{
	public bool STATE;	//true : 보상 받기 전
	/// <summary>
	/// Two slots, and both elements start null until assigned.
	/// </summary>
	public MissionAward[] AWARD = new MissionAward[2];
}

public class FIGHT_DATA
{
	public string NICKNAME;
	public int POINT;
	public bool ISOVER;
	public int rewardType;
	public int rewardnum;
	public string IMG;
}

/// <summary>
/// Arena fights 0 to 3 (0, 1 coin; 2, 3 dragon ball): win streak, reward and entry fee of each.
/// </summary>
public class FIGHTINFO
{
	/// <summary>
	/// Each of the three arrays below holds four entries, one per fight described above.
	/// </summary>
	public int WhichFight;
	public int[] WinAgain = new int[4];
	public float[] FightReward = new float[4];
	public int[] FightWaste = new int[4];
	public string WinAgainMsg;
}

public class ACTIVITY_RANK
{
	public int RANK;
	public string NICKNAME;
	public int POINT;
	public string IMG;
}
