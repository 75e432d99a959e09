using UnityEngine;

public enum Scene_Type
{   
	Login=0,
	Menu_Splash,
	Menu_Title,
	Menu_Main,
	Menu_Loading,
	Game_Main,
	Game_Tutorial,
	LoginSystem
	
}
public enum PlatformChannel
{
	Tencent,
	AnySDK,
	MobilePay,
	PC,
	AndGame
}
public enum NetState
{
	/// <summary>
	/// Because NULL is -1, default(NetState) is 0, which is ACC_NOTICE, not NULL. Every later
	/// member is numbered by position, so inserting one renumbers all that follow.
	/// </summary>
	NULL=-1,//초기화
	ACC_NOTICE,
	ACC_LOGIN,//로그인
	ACC_ATTRW,//출석
	InviteFriends,//친구초대
	ACC_OPTPUSH,//푸쉬설문
	ACC_WITHDRAW,//회원탈퇴
	WEEK_GETWEEK,//미션정보
	ACC_ACHLIST,//업적리스트
	ACC_ACHRW,//업적보상
	RANK_WEEKRW,
	FR_INV,
	TotalRank,
	Mission,//미션보상
	Monthcard,//놀이꾼달
	MonthcardReward,//놀이꾼달 보상
	ReceiveGrankReward,
	Infinity,
	InfinityReward,
	Notice,
	MAIL_LIST,
	MAIL_RECV,
	MAIL_RECV_ITEM,
	MAIL_PUNCH,//쪽지

	SHOP_BUY,//상품구입
	SHOP_BUYAPPPROD,

	ACC_TUTORW,//튜토리얼 보상
	ACC_REVRW,

	PLAY_START,
	PLAY_FINISH,
	
	FriendsRank,	//랭킹
	
	ACC_EVENTDIRECTRW,
	ACC_GAMBLE,
	
	PLAY_BOAST,
	PLAY_STARTDUNGEON,
	PLAY_FINISHDUNGEON,

	ACC_ACIVITYLIST,
}

//server type
public enum SERVER_TYPE
{
	TEST	= 0,
	INSPECTION	,	
	REAL		,
	NEWREAL,
	APPLE
}

public enum NetProcess
{
	Null,
	Start,
	Success,
	DataError,
	TimeOut,
	ConnectError,
	FRISuccess,
}

public enum RC_RESPONSE
{
	SUCCESS,
	
	UNKNOWN_ERR,
	WRONG_MD5,
	WRONG_SESSION_KEY,

	WRONG_WEEK,
	WRONG_GAME,
	
	/// <summary>
	/// Codes 6 and 7 have no member. Casting either yields an unnamed value, and the members after
	/// this one run 9 to 12.
	/// </summary>
	CANNOT_START_NO_PUNCH=8,
	NOT_ENOUGH_MONEY,
	DELETED_MAIL,
	BLOCK_USER,
	DUNGEON_EXCEED,
	/// <summary>
	/// Sits far above the 0 to 12 range so it cannot collide with those codes.
	/// </summary>
	NET_CONNECTERROR=5000,
}

public enum SAVE_STATE
{
	SAVE_DATA = 0,
	FIRST_HELP,
	GAME_SAVE_STATE,
	REVIW_INFO,
	A4,
	A5,
	A6,
	A7,
	A8,
	A9,
	/// <summary>
	/// TOTAL is 10, which counts the placeholder slots A4 to A9.
	/// </summary>
	TOTAL
}

public enum SAVEOTHER_STATE
{
	/// <summary>
	/// This enum mirrors SAVE_STATE member for member, so a cast between them keeps the same-named
	/// slot.
	/// </summary>
	SAVE_DATA = 0,
	FIRST_HELP,
	GAME_SAVE_STATE,
	REVIW_INFO,
	A4,
	A5,
	A6,
	A7,
	A8,
	A9,
	TOTAL
}



public enum OBJ_STATE
{
	INIT = 0,
	ACTIVE,
	INACTIVE
}

//==========================================================
//-----------------------게임------------------------------
//==========================================================
public enum READY_STATE
{
	NULL=0,
	READY_START,
	READY_END,
	PAUSE_START,
	FEVER_START,
	LASTFEVER_START,
	CONTINUE_START,
	DRAGON_START,
	SELECT_START,
	ATTRACT_START,
	BAR_START,
	LIFE_START,
	LIGHT_START,
}

public enum GAME_STATE
{
	NULL = 0,
	GAME_CHECK,
	MENU_INIT,
	NOTICE,
	MENU_SCENE,

	// 하단 탭 : menu_bottom 은 (int)game_state - 5 를 btn_back 인덱스로 쓴다
	MENU_MAIN = 5,
	MENU_CHR,
	MENU_PET,
	WORLD_MAP,
	STAGE_INFO,
	WORLD_SCENE,
	GAME_SCENE,

	//게임
	GAME_LOAD,
	GAME_INIT,
	GAME_READY,
	GAME,
	GAME_MISSION,
	GAME_REVIVAL,
	GAME_CLEAR,
	GAME_RESULT,
}

public enum GAME_TYPE
{
	NORMAL = 0,		//스테이지
	DUNGEON,
	ENDLESS,
	// 스테이지 게임의 다른 이름 : menu_gateway 는 MISSION, menu_result_new 는 STAGE 로 본다
	MISSION = NORMAL,
	STAGE = NORMAL,
}

/// <summary>
/// Slots of BaseGame.game_count (15), in MISSION_TYPE order: slot = MISSION_TYPE - 100, then ORB.
/// </summary>
public enum MCOUNT_TYPE
{
	WALL = 0,		// 벽파괴
	NPC,			// npc치기
	DISTANCE,		// 거리
	COMBO,			// 콤보
	FEVER,			// 피버
	SCORE,			// 점수
	TRAP,			// 덫 부수기
	COIN,			// 코인 먹기
	TIME,			// 시간 제한
	JUMP,			// 점프 회수
	WARP,			// 워프 회수
	LUCKBAG,		// 럭키백 회수
	DISTANCE_LIMITE,// 제한 시간안에 러닝
	JUMPSTAY,		// 무지주
	ORB,			// 여의주
}

public enum CHR_STATE
{
	READY = 0,
	RUN,
	PUNCH1,
	JUMP_UP,
	JUMP_DOWN,
	JUMP_WARP1,
	JUMP_WARP2,
	FEVER_START,
	FEVER_MOVE,
	FIVER_END,
	HIT,
	DEATH,
	REVIVAL,
}

public enum CAMERA_STATE
{
	INIT = 0,
	INACTIVE,
	ACTIVE,
	IDLE,
	ZOOM_OUT,
	ZOOM_IN,
	FOCUS,
	SHAKE_SMALL,
	SHAKE_BIG,
}


//================================
//---------EFFECT--------------

public enum CHR_EFFECT
{
	CLOUD_LINE = 0,
}

public enum EFFECT_BLOCK
{
	WALL_NOR = 0,
	ITEM_NOR,
	ITEM_COIN,
	ITEM_JUMP,
	ITEM_HP,
}

public enum FIXED_EFFEC
{
	FEVER = 0,
}

public enum Re_Sound
{
	//BGM
	BGM_MENU=0,
	BGM_GAMEOVER,
	BGM_INGAME1,
	BGM_INGAME2,
	BGM_TITLE,
	BGM_DUNGEON,

	//EFF
	EFF_ICE,
	EFF_WOOD,
	EFF_COIN,
	EFF_NPC,
	EFF_BALL,
	EFF_TRIGER,
	EFF_CANNON,
	EFF_BOMB,
	EFF_BUTTON,
	EFF_LEVELUP,
	EFF_MISSION,
	EFF_JUMP,
	EFF_NUMBER,
	EFF_NEWRECORD,
	EFF_METEO,
	EFF_ALERT,
	EFF_BOKJOO,
	EFF_WARF,
	EFF_RESULT,
	EFF_REVIVAL,
	EFF_STAR,

	//VOICE
	EFF_HAK,
	EFF_JARA,
	EFF_TIGER,
	EFF_AGER,
	EFF_DRAGON,

	VOI_READY,
	VOI_START,
	/// <summary>
	/// As long as it stays last, this equals the number of sounds: 6 BGM plus 21 EFF plus 5 voice
	/// plus 2 VOI gives 34.
	/// </summary>
	SOUND_MAX

}


public enum PAUSE_STATE
{
	MENU_MAIN=0,
	GOTO_MAIN,
	MENU_RESULT,
	GOTO_RESULT
}

public delegate void NMRequestCallback(WWW www);
//==========================================================
//------------FRIENDS_MESSAGE-------------------------------
//==========================================================

public enum MESSAGE_STATE
{
	INIT = 0,	
	
	POPUP_SEND,
	SERVER_LOAD,
	SERVER_GET,
	SERVER_SEND,
	SERVER_SEND_CHECK,
	VIEW_GET,
	VIEW_SEND,
	VIEW_LIST,
	VIEW_Fri_GET,
}

//친구초대
public enum INVATE_STATE
{
	INIT = 0,
	SET_DATA,
	VIEW,
	POPUP_INVATE,
	SERVER_SEND,
	COMPLETE_SERVER,
}

//지난주 랭킹
public enum LASTRANK_STATE
{
	INIT = 0,
	SERVER_LASTRANK,
	SERVER_FIRINFO,
	CREATE_ITEM,
	VIEW_ITEM,
	EXIT,
}

//출석
public enum ATTEND_STATE
{
	INIT = 0,
	SERVER_LOAD,
	VIEW,
	EXIT,
}

//자랑하기
public enum BOAST_STATE
{
	INIT = 0,
	SET_DATA,
	ANI_MOVE,
	END_MOVE,
	POPUP_BOAST,
	SERVER_BOAST,
	SERVER_COMPLETE,
	SERVER_ERROR,
	EXIT,
}

//뽑기
public enum GACHA_STATE
{
	INIT = 0,
	SET_DATA,
	SERVER_GACHA,
	SERVER_COMPLETE,
	SERVER_ERROR,
	SETDATA_ITEM,
	VIEW_ITEM,
	VIEW_SELECT,
	VIEW_END,
	EXIT,
}

//하단 메뉴 new 표시 (btn_new 인덱스)
public enum Menu_Bottom
{
	BTN_CHR = 2,		// Set_btn_new(2) 로 켜고 Set_Pet 에서 끈다
	BTN_GAMECHA = 3,
}
//==========================================================
//----------------기타------------------------------------/
//==========================================================

//URL
public enum URLLOAD_STATE
{
	INIT = 0,
	LOAD,
	FINISH,
	
	VIEW_TEXT,
	VIEW_URL,
	
	FAIL,
	EVENTDIRECT_SEVER,
	EVENTDIRECT_SEVER_SUCCESS,
	EVENTDIRECT_SEVER_FAIL
}

public enum WOLRDMAP_STATE
{
	INIT= 0,
	REVIEW_POPUP,
	REVIEW_WEBVIEW,
	REVIEW_SEVER,
	REVIEW_SEVER_SUCCESS,
	REVIEW_SEVER_FAIL

}

public enum TestType
{
    Common = 0,
    Tutorial,
    Mission,
    Shop,
    Total
}

public struct WorldInfo
{
    public long score;
    public Texture2D texture;
    public int data_index;
    public string imgurl;
    public int imagebird;
}

public enum Main_State
{
	Init = 0,
	

    SERVER_RANK,
    SERVER_FIRINFO,

    CREATE_ITEM,
    VIEW_ITEM,

	CHECK_ATTEND,
    CHECK_LASTRANK,
	MISSION_INFO,
	
	POPUP_MESSAGE,

    SEND_PUNCH,
	SEND_COMPLETE,
	SEND_ERROR
}

//타이틀
public enum Title_State
{
    Init = 0,
    Notice_Init,
    Notice_View,

    Game_Init ,

	SERVER_LOGIN,
	SERVER_WEEK,

	SERVER_CHECK_SENDFAIL,
	SERVER_REMOVE_SENDFAIL,

    SERVER_FRINVLIST,
	SERVER_FRINVLIST_END,

    PUSH_CHECK,

	NEXT_MAINMENU,
	
	}




//메세지
public enum Message_State
{
	/// <summary>
	/// Negative values are the generic popup kinds and 0 upward are specific cases. Nothing is
	/// named from -9 to -4.
	/// </summary>
	INIT = -10,


	EVENT_MESSAGE= -3,
	CONFORM_MESSAGE = -2,
	ONLY_MESSAGE = -1,
	
	
	POPUP_BUYLOCK=0,		//코인부족 구입
	GOTO_DRAGONBALL,		//드래곤볼로 이동
	GOTO_COIN,				//코인으로 변경
	GOTO_TUTORIAL,			//튜토리얼로 변경
	
	GAME_EXIT,				//종료하기
	GAME_LOGOUT,			//콧 나갈지 여부.
	GAME_WITHDRAW,			//탈퇴하기

	NET_ERROR,				//서버오류
	NET_NOTCONNECT,			//인터넷 끊김
	NET_VERSIONUP,			//버전체크

	NET_WRONGWEEK,			//최신화 처리
	NET_NOPUNCH,			//펀치 확인 팝업
	NET_NOMONEY,			//코인부족
	NET_SENDFAIL,			//쪽지전송실패
	NET_SESSIONFAIL,		//세션에러 다시로그인
	NET_ALREADYEND,			//이미 아이템 보상받음
	NET_DELETED_MAIL,			//메일삭제되어있어서 받지못함.

	NET_BLOCKID,			//차단된 아이디
	NET_DUNGEON_EXCEED,		//횟수 초과.
	NET_ILLEGALDATA,		//비정상적인 요청..

	CHR_BUY_ASK,			//캐릭터 구매 여부
	CHR_BUY_SUCCESS,		//캐릭터 구매 완료

	CHR_UP_ASK,				//캐릭터 업그레이드 여부
	CHR_UP_PROCESS,			//캐릭터 업그레이드 처리중
	CHR_UP_SUCCESS,			//캐릭터 업그레이드 완료

	ITEM_BUY_ASK,			//아이템 구매 여부
	ITEM_BUY_SUCCESS,		//아이템 구매 완료

	ITEM_UP_ASK,			//아이템 업그레이드 여부
	ITEM_UP_PROCESS,		//아이템 업그레이드 처리중
	ITEM_UP_SUCCESS,		//아이템 업그레이드 완료

	PAY_BUY_ASK,			//결제 구매 여부
	PAY_BUY_SUCCESS,		//결제 구매 완료

	PET_BUY_ASK,			//펫 구매 여부
	PET_BUY_SUCCESS,		//펫 구매 완료

	PET_UP_ASK,				//펫 업그레이드 여부
	PET_UP_PROCESS,			//펫 업그레이드 처리중
	PET_UP_SUCCESS,			//펫 업그레이드 완료
	PET_UNLOCK,
	WEEK_GOAL,
}


//메일
public enum RESULTITEM_TYPE
{
	/// <summary>
	/// This order differs from SHOP_TYPE. PET_BODY is 1 here but 5 there, and CHR_ITEM is 2 here
	/// but 1 there, so a value cannot be cast across.
	/// </summary>
	CHR_BODY = 0,
	PET_BODY,
	CHR_ITEM,
	CHR_SKILL,
	DISPOSABLE_ITEM,
	TOTAL
}

//부활다시시작 
public enum REVIVAL_STATE
{
	INIT = 0,
	INIT_DATA,
	POPUP_CONFIRM,
	POPUP_CHECK,
	POPUP_ITEMERROR,
	POPUP_ITEMFREE,
	SERVER_SEND,
	SERVER_ERROR,
	SERVER_COMPLETE,
	BUY_ITEM,
	ACTIVE_ITEM,
	INACTIVE_ITEM
}

//부활 무료 아이템
public enum FREEITEM_TYPE
{
	NONE = 0,
	INVATE,			//친구초대 보상
}

//여의주 구매
public enum COMSUME_TYPE
{
	INIT = 0,
}

//게이트웨이 (스테이지 입구)
public enum GATEWAY_STATE
{
	INIT = 0,
	NET_START,
	NET_START_COMPLETE,
	NET_START_ERROR,
	NET_BUY,
	NET_BUY_COMPLETE,
}

public enum GATEWAY_TYPE
{
	SHOP = 0,
	SKILLNITEM,
	MISSION,
	DUNGEON,
}

public enum RESLUT_STATE
{
	INIT = 0,
	CHECK_RESULTDATA,
	SET_RESULTDATA,
	ITEM_BUY	,
	ITEM_BUY_COMPLETE,
	SERVER_FINISH	,
	SERVER_FINISH_COMPLETE,
	SERVER_FINISH_ERROR	,
	RESULT_VIEW			,
	SERVER_START,
	SERVER_START_COMPLETE,
	GAME_START,
	POPUP_STAGE_ITEM
}

public enum RESLUTNEW_STATE
{
    INIT = 0,
    CHECK_RESULTDATA,
    SET_RESULTDATA,
    SERVER_FINISH,
    SERVER_FINISH_COMPLETE,
    SERVER_FINISH_ERROR,
    SERVER_RANK,
    SERVER_RANKDATA,
    RESULT_VIEW,
	RESULT_SCORE,
    RESULT_STAR,
	RESULT_MISSION,
	RESULT_MARK,
    RESULT_MARK_SOUND,
	RESULT_LASTCHECK,
    RESULT_SHOP,
}



//팝업 Type
public enum POPUP_TYPE
{
	/// <summary>
	/// default(POPUP_TYPE) is 0, which is MESSAGE, not INIT.
	/// </summary>
	INIT = -1,
	MESSAGE = 0,
	SHOP_BUY,
	SHOP_UPGRADE,
	PAY_ITEM,
	ACHIEVEMENT
}

public enum POPUP_PARTS
{
	BASIC = 0,
	LV,
	HP,
	COUNT,
	PRICE,
	GAUGE,
	MARK,
	EFFECT,
	TEXT_SUB
}

public enum POPUPBTN_TYPE
{
	NONE=0,
	OK,
	YES_NO
}

//==========================================================
//-----------------------Quest System--------------------------
//==========================================================
enum MissionType
{
	/// <summary>
	/// Starts at 1, so default(MissionType) is 0, which has no name. These enums have no access
	/// modifier, so they are internal to the assembly.
	/// </summary>
	Achievement = 1,
	Mission,
	Activity
}

enum MissionState
{
	Init = 0,
	Reward = 1,
	Finish = 2,
}

enum MonthcardState
{
	Init = 0,
	Reward = 1,
	Finish = 2,
}

//출석보상
public enum WELFARE_STATE
{
	MONTHCARD = 0	,	//월간카드
	RANK      = 1	,	//주간보상
	OTHER	  = 2		//랭킹보상
}
//월간 카드 보상
public enum WELFAREITEM_STATE
{
	INIT = 0,	//시작
	BUY,
	BUYAGAIN,		//재구매
	RECEIVE,	//받기
	RECEIVED	//받음
}


//==========================================================
//-----------------------Shop System--------------------------
//==========================================================

public enum SHOP_TYPE
{
	NONE		= -1,	//구매 정보 없음
	CHR_BODY	= 0,
	CHR_ITEM	= 1,
	CHR_SKILL	= 2,
    GAME_PAY	= 3,
	DISPOSABLE_ITEM	= 4,
    PET_BODY=5,


}

/// <summary>
/// Items are grouped in blocks of a hundred. COIN_3 = 202 falls in block 2, and ITEM_REVIVAL takes
/// 599 at the top of the 5xx block.
/// </summary>
public enum SHOP_ITEM
{
	NULL = 0,
	DRAGONBALL = 100,
	DRAGONBALL_2 = 101,
	DRAGONBALL_3 = 102,
	DRAGONBALL_4 = 103,
	DRAGONBALL_5 = 104,
	DRAGONBALL_6 = 105,
	DRAGONBALL_7 = 106,
	
	COIN = 200,
	COIN_2 = 201,
	COIN_3 = 202,
	COIN_4 = 203,
	COIN_5 = 204,
	COIN_6 = 205,
	COIN_7 = 206,

	JOOMUCK = 300,
	JOOMUCK_2 = 301,
	JOOMUCK_3 = 302,
	JOOMUCK_4 = 303,
	JOOMUCK_5 = 304,
	JOOMUCK_6 = 305,
	JOOMUCK_7 = 306,

	SKILL_1 = 400,
	SKILL_2 = 401,
	SKILL_3 = 402,
	SKILL_4 = 403,

	ITEM_FACE = 500,		
	ITEM_TAIL = 501,		
	ITEM_GLOVE = 502,	
	ITEM_SHOES = 503,	
	ITEM_ITEM_10 =510,		//골드코인
	ITEM_ITEM_11 =511,		//실버코인
	ITEM_ITEM_12 =512,		//자석
	ITEM_ITEM_13 =513,		//먹이
	ITEM_ITEM_14 =514,		//깃털
	ITEM_ITEM_15 =515,		//럭키백
	ITEM_ITEM_16 =516,		//뽑기권
	ITEM_REVIVAL=599,

	CHR_0 = 600,
	CHR_1 = 601,
	CHR_2 = 602,
	CHR_3 = 603,
	CHR_4 = 604,
		


	PET_CLOUD = 700,
	PET_HAK = 701,
	PET_2 = 702,
	PET_3 = 703,
	PET_4 = 704,
	PET_5 = 705,
	PET_6 = 706,


	ITEM_GAME_0 = 900,
	ITEM_GAME_1 = 901,
	ITEM_GAME_2 = 902,
	ITEM_GAME_3 = 903,
	ITEM_GAME_4 = 904,
	ITEM_GAME_5 = 905,
	ITEM_GAME_6 = 906,
	ITEM_GAME_7 = 907

}

/// <summary>
/// Item ids as int constants, for switch labels and offsets (SHOP_JUMP + n is menuitem_buy[n]).
/// They are the SHOP_ITEM ids; COIN, DRAGONBALL and JUMUCK are the PAY_TYPE values (pay icons).
/// </summary>
public static class ITEMS
{
	public const int COIN			= (int)PAY_TYPE.COIN;
	public const int DRAGONBALL		= (int)PAY_TYPE.DRAGONBALL;
	public const int JUMUCK			= (int)PAY_TYPE.JOOMUCK;

	public const int SALE_ORB01		= (int)SHOP_ITEM.DRAGONBALL;		//100
	public const int SALE_ORB02		= (int)SHOP_ITEM.DRAGONBALL_2;
	public const int SALE_ORB03		= (int)SHOP_ITEM.DRAGONBALL_3;
	public const int SALE_ORB04		= (int)SHOP_ITEM.DRAGONBALL_4;
	public const int SALE_ORB05		= (int)SHOP_ITEM.DRAGONBALL_5;
	public const int SALE_ORB06		= (int)SHOP_ITEM.DRAGONBALL_6;
	public const int SALE_ORB07		= (int)SHOP_ITEM.DRAGONBALL_7;

	public const int SALE_COIN01	= (int)SHOP_ITEM.COIN;				//200
	public const int SALE_COIN02	= (int)SHOP_ITEM.COIN_2;
	public const int SALE_COIN03	= (int)SHOP_ITEM.COIN_3;
	public const int SALE_COIN04	= (int)SHOP_ITEM.COIN_4;
	public const int SALE_COIN05	= (int)SHOP_ITEM.COIN_5;
	public const int SALE_COIN06	= (int)SHOP_ITEM.COIN_6;
	public const int SALE_COIN07	= (int)SHOP_ITEM.COIN_7;

	public const int SALE_JUMUCK01	= (int)SHOP_ITEM.JOOMUCK;			//300
	public const int SALE_JUMUCK02	= (int)SHOP_ITEM.JOOMUCK_2;
	public const int SALE_JUMUCK03	= (int)SHOP_ITEM.JOOMUCK_3;
	public const int SALE_JUMUCK04	= (int)SHOP_ITEM.JOOMUCK_4;
	public const int SALE_JUMUCK05	= (int)SHOP_ITEM.JOOMUCK_5;
	public const int SALE_JUMUCK06	= (int)SHOP_ITEM.JOOMUCK_6;
	public const int SALE_JUMUCK07	= (int)SHOP_ITEM.JOOMUCK_7;

	public const int SKILL_CPUNCH	= (int)SHOP_ITEM.SKILL_1;			//400 스킬은 연속
	public const int SKILL_CLOUD	= (int)SHOP_ITEM.SKILL_2;
	public const int SKILL_BIGBODY	= (int)SHOP_ITEM.SKILL_3;
	public const int SKILL_PALM		= (int)SHOP_ITEM.SKILL_4;

	public const int ABILITY_MASK	= (int)SHOP_ITEM.ITEM_FACE;			//500 장비는 연속
	public const int ABILITY_TAIL	= (int)SHOP_ITEM.ITEM_TAIL;
	public const int ABILITY_GLOVE	= (int)SHOP_ITEM.ITEM_GLOVE;
	public const int ABILITY_SHOE	= (int)SHOP_ITEM.ITEM_SHOES;

	public const int SHOP_JUMP		= (int)SHOP_ITEM.ITEM_ITEM_10;		//510 상점 아이템은 연속, SHOP_SPEED 가 마지막
	public const int SHOP_SHERE		= (int)SHOP_ITEM.ITEM_ITEM_11;
	public const int SHOP_FEVER		= (int)SHOP_ITEM.ITEM_ITEM_12;
	public const int SHOP_CLOUD		= (int)SHOP_ITEM.ITEM_ITEM_13;
	public const int SHOP_CONTINUE	= (int)SHOP_ITEM.ITEM_ITEM_14;
	public const int SHOP_SHIELD	= (int)SHOP_ITEM.ITEM_ITEM_15;
	public const int SHOP_SPEED		= (int)SHOP_ITEM.ITEM_ITEM_16;

	public const int CHR_0			= (int)SHOP_ITEM.CHR_0;				//600
	public const int CHR_1			= (int)SHOP_ITEM.CHR_1;
	public const int CHR_2			= (int)SHOP_ITEM.CHR_2;
	public const int CHR_3			= (int)SHOP_ITEM.CHR_3;
	public const int CHR_4			= (int)SHOP_ITEM.CHR_4;

	public const int PET_0			= (int)SHOP_ITEM.PET_CLOUD;			//700
	public const int PET_1			= (int)SHOP_ITEM.PET_HAK;
	public const int PET_2			= (int)SHOP_ITEM.PET_2;
	public const int PET_3			= (int)SHOP_ITEM.PET_3;
	public const int PET_4			= (int)SHOP_ITEM.PET_4;
	public const int PET_5			= (int)SHOP_ITEM.PET_5;
}
//==========================================================
//-----------------------Player System--------------------------
//==========================================================
public enum SHOP_EQUIPMENT
{
	HEAD = 0,
	TAIL ,
	HAND ,
	FOOT ,
	TOTAL
}

public enum PAY_TYPE
{
	NONE = -1,		//구매 방식 없음
	CASH = 0,
	COIN,
	DRAGONBALL,
    JOOMUCK,
	FREE			//무료 : 항상 결제 성공
}

//==========================================================
//-----------------------NEW_MISSION_TYPE-------------------
//==========================================================
public enum NEW_MISSION_TYPE
{	
	MISSION_WALL		= 10,		// 벽파괴
	MISSION_NPC			,	// npc치기
	MISSION_JUMPSTAY	,	//누른채로 뛰기
	MISSION_BEYOND		,	//x칸 넘게 파괴...

	MISSION_JUMP	=14,	//점프하기 1ea
	MISSION_WARP	,
	MISSION_FEVER	,		//피버타임 피버파괴	*mission_beyond
	
	MISSION_LUCKBAG	=19,	//럭키백파괴.
	
	MISSION_COMBO	=20,	//코볼갯수
	
	MISSION_RESTART	=25,	//이어하기 횟수
	MISSION_DISTANCE	,	//m 0108 재설정..
	
	MISSION_SCORE = 27,//'0109 미션범위를 30000 ~ 100000까지로 개포
	MISSION_HAMMER = 28,
	MISSION_SKILL = 35,
    MISSION_FEATHER,
    MISSION_MAGNET,

    MISSION_FOOD,

    MISSION_WARPSCORE = 40,             //워프로 스코어 획득 무제한부활권
    MISSION_WARPSCORE_NOREVIVE = 42,    //워프로 스코어 획득 1번 이하

    MISSION_LEVEL_SCORE=43,              //x점수점수획득하기 6000 넘은 경우에만 부활권 3회
    MISSION_LEVEL_SCORE_NOREVIVE = 44,    //x점수점수획득하기 4000 넘은 경우에만 부활권 1회로 부활가능

    MISSION_LEVEL_HIGHSCORE = 46,           //1등 점수 획득하기 1등점수의 50~80%

    /// <summary>
    /// TOTAL is one past the highest value (46), not a count. Values are sparse: 17, 18, 21 to 24,
    /// 29 to 34, 39, 41 and 45 have no name.
    /// </summary>
    TOTAL = 47	,
}

//========================================================
//--------------------WEEK_MISSION_TYPE---------------------
//========================================================
//'범위.. 역업적

public enum WEEKMISSION_TYPE //
{
	W_NULL = 0,		
	W_WALL		= 200,			// 벽파괴
	W_NPC			,			// npc치기
	W_DISTANCE	,	// 거리
	W_COMBO		,	// 콤보1
	W_SCORE		,	// 점수
	W_TRAP		,			// 덫 부수기
	W_COIN		,	//코인 먹기
	W_LEVELUP		,	//캐릭터 레벨업
	W_STAR		,	//
	W_SENDPUNCH	,				// 쪽지 (멀티 플레이)
	W_CHANGE_COIN = 210	,				// 코인으로 교환
	W_CHANGE_PUNCH			,				// 드래곤볼로 교환
	W_PLAY_GAME ,		//플레이 회수
	W_MISSION,			//미션 완료
	W_ITEM_USE = 214,			//아이템 사용 횟수
	W_ITEM_UP,			//아이템 업그레이드 
	W_MISSION_1,		// 미션 랜덤 1개 완료
	W_REVIVAL,	//부활회수	
	W_CONTINUE	,				// 계속하기
	W_MAGNET,
	W_GOLD_COIN,
	W_SLIVER_COIN,
	W_FOOD,

	W_FEATHER,

	/// <summary>
	/// The explicit 210, 214 and 224 match what the position would give anyway. C# allows duplicate
	/// enum values, so adding a member before one of them silently gives two names the same number,
	/// with no compile error.
	/// </summary>
	W_LUCKBAG = 224,			//럭키백 획득
	TOTAL,
}

/// <summary>
/// The order here differs from WEEKMISSION_TYPE (FEVER is added, CONTINUE is absent), so
/// subtracting 200 does not map between them. W_SCORE is 204, and 204 - 200 = 4 is FEVER here, not
/// SCORE.
/// </summary>
public enum WCOUNT_TYPE
{
	WALL = 0	,		// 벽파괴
	NPC			,	// npc치기
	DISTANCE	,	// 거리
	COMBO		,	// 콤보
	FEVER		,	//피버
	SCORE		,	// 점수
	TRAP		,	// 덫 부수기
	COIN		,	//코인 먹기
	LEVELUP		,	//캐릭터 레벨업
	STAR		,	//별획득하기
	SENDPUNCH	,	// 쪽지 (멀티 플레이)
	CHANGE_COIN		,	// 코인으로 교환
	CHANGE_PUNCH	,	// 드래곤볼로 교환
	PLAY_GAME		,	//플레이 회수
	MISSION			,	//미션 완료
	ITEM_USE		,	//아이템 사용 횟수
	ITEM_UP			,	//아이템 업그레이드 
	WMISSION_1			,
	REVIVAL			,	//부활회수
	LUCKBAG			,	//럭키백 획득
	MAGNET			,	//자석 획득
	GOLD_COIN		,	//획득
	SLIVER_COIN		,	//획득
	FOOD			,	//획득
	FEATHER			,	//획득
	TOTAL
}

//========================================================
//---------------------PCOUNT_TYPE-------------------------
//========================================================

public enum PCOUNT_TYPE
{
	NONE	= 0,
	STAGE	,		// 스테이지
	SCORE	,	// 스코어
	STAR	,	// 스타(반짝이)
	CHR_LEVEL,	//코릭터 경험치
	ATTEND		,	// 출석
	/// <summary>
	/// TOTAL is fixed at 30, not the member count of 6. Anything sized by it has slots 6 to 29 with
	/// no name.
	/// </summary>
	TOTAL		= 30
}



//분석용 enum
public enum SGAME_DATA
{
	/// <summary>
	/// Each stat takes a block of four: DISTANCE 0, COIN 4, ORB 8, COMBO 12, with TOTAL 16. Only
	/// the first two slots of each block are named for use.
	/// </summary>
	DISTANCE=0,
	DISTANCE_2,
	NULL1,
	NULL2,

	COIN,
	COIN_2,
	NULL3,
	NULL4,
	
	ORB,
	ORB_2,
	NULL5,
	NULL6,
	
	COMBO,
	COMBO_2,
	NULL7,
	NULL8,
	
	TOTAL
}

public enum WMISSION_TYPE
{
	/// <summary>
	/// The negative values sit below INIT (0), which leaves 0 and up free for counts.
	/// </summary>
	GETITEM = -2,
	SUCCESS	= -1,
	INIT	=  0
}

public enum WMISSION_STATE
{
	INIT = 0,
	SERVER_GETITEM,	
	SERVER_SUCCESS,
	SERVER_FAIL
}

public enum WITHDRAW_STATE
{
	NONE = -1,
	INIT = 0,
	SERVER_WITHDRAW,
	GAME_LOGOUT,
	GAME_WITHDRAW
}

public enum WEEK_VALUE
{
	TID = 0,
	AID,
	VL,
	RWID,
	RWVL,
	TOTAL
}


public enum MISSION_VALUE
{
	/// <summary>
	/// The second set is the first set plus 4 (MID2 = MID + 4), giving two quadruples in an 8-slot
	/// TOTAL.
	/// </summary>
	MID = 0,//type
	VL = 1,//기준점
	RWID = 2,//리워드 종류
	RWVL = 3,//리워드 보상갯수
    MID2 = 4,//type
    VL2 = 5,//기준점
    RWID2 = 6,//리워드 종류
    RWVL2 = 7,//리워드 보상갯수
	TOTAL
}
public enum MISSION_TYPE
{
	/// <summary>
	/// Real types run from 100 to 113, and TOTAL lands on 114.
	/// </summary>
	S_NULL = 0		,
	S_WALL = 100		,		// 벽파괴
	S_NPC			,	// npc치기
	S_DISTANCE	,	// 거리
	S_COMBO		,	// 콤보
	S_FEVER		,	//피버
	S_SCORE		,	// 점수
	S_TRAP		,	// 덫 부수기
	S_COIN		,	//코인 먹기
	S_TIME_LIMITE	,	//시간 제한.
	S_JUMP		,	//점프 회수.
	S_WARP		,	//워프 회수.
	S_LUCKBAG		,	//럭키백 회수..
	S_DISTANCE_LIMITE,//제한 시간안에 러닝.
	S_JUMPSTAY		, //무지주..
	
	TOTAL,
}

public enum MISSION_STATE
{
	NULL = 0,
	PLAY,
	SUCCESS,
	FAIL
}



//==========================================================
//----------------Meteo System list---------
//==========================================================

public enum METEO_STATE
{
	INIT = 0,
	ACTIVE,
	HIT,
	INACTIVE
}

public enum METEO_LEVEL
{
	YELLOW = 0,
	RED
}

public enum METEOCNT_STATE
{
	INIT = 0,
	READY,
	WARNING,
	ACTION,
	END
}

//럭키백
public enum LUCKBAG_STATE
{
	/// <summary>
	/// game_luckbag indexes its animation names by this value, so HIT stays 2.
	/// </summary>
	INIT = 0,
	ACTIVE,
	HIT,
	INACTIVE
}

//==========================================================
//----------------Item list---------
//==========================================================
public enum SHILD_TYPE
{
	NONE = 0,
	TIME = 1,
	ITEM = 2,
}

//맵 아이템 : 맵 데이터 값, game_item 의 sprite_name 순서
public enum MAPITEM_TYPE
{
	GAME_ITEM_SLIVER = 0,	//실버코인
	GAME_ITEM_GOLD,			//골드코인
	GAME_ITEM_FEATHER,		//깃털
	GAME_ITEM_MAGNET,		//자석
	GAME_ITEM_FOOD,			//먹이
	GAME_ITEM_PROTECTIVE,	//보호
	GAME_ITEM_JEWEL,		//보석
	GAME_ITEM_ORB,			//여의주
}

public enum ITEM_STATE
{
	INIT = 0,
	CREATE,
	ACTIVE,
	GET,
	INACTIVE
}
public enum PET_TYPE
{
	CLOUD = 0,
	HAK,
	TURTLE,
	TIGER,
	CROCODILE,
	DRAGONE,
	TOTAL
}

public enum PET_STATE
{
	/// <summary>
	/// default(PET_STATE) is 0, which is APPEAR, so an unassigned field does not read as INIT.
	/// </summary>
	INIT  = -1,
	APPEAR,
	MOVE,
	INACTIVE,
	WARP,
	ENDMOVE
}

//==========================================================
//----------------Wall list---------
//==========================================================

public enum WALL_STATE
{
	INIT = 0,
	ACTIVE,
	BREAK,
	BREAK_OUT,
	INACTIVE
}

public enum WALL_TYPE
{
	/// <summary>
	/// The tens digit is the series and the units digit the variant, e.g. WALL_TYPE_13 = 13 is
	/// series 1, variant 3. The leading 00 is plain decimal 0.
	/// </summary>
	WALL_TYPE_00 = 00,
	WALL_TYPE_01,					
	WALL_TYPE_02,					
	WALL_TYPE_03,					
	WALL_TYPE_04,					
	WALL_TYPE_05,			

	WALL_TYPE_10 = 10,
	WALL_TYPE_11,					
	WALL_TYPE_12,					
	WALL_TYPE_13,					
	WALL_TYPE_14,					
	WALL_TYPE_15,	

	WALL_TYPE_90 = 90,
	WALL_TYPE_91,
	WALL_TYPE_92,
	WALL_TYPE_93,
	WALL_TYPE_94,
	WALL_TYPE_95,
}

//road
public enum ROAD_TYPE
{
	ROAD_TYPE_01 = 0,					
	ROAD_TYPE_02,

}

//deco : 맵 데이터 값
public enum DECO_TYPE
{
	DECO_TYPE_01 = 0,
}

//==========================================================
//--------------------Trap list-------------
//==========================================================

public enum TRAP_STATE
{
	INIT = 0,
	DROP,
	BREAK,
	DROP_CRASH,
	INIT_CRASH,
	INACTIVE
}

public enum TRAP_TYPE
{
	TRAP_TYPE_01= 0,
	TRAP_TYPE_02
}

//==========================================================
//--------------------Cannon, Event list-------------
//==========================================================

public enum CANNON_STATE
{
	INIT = 0,
	ACTIVE,
	INACTIVE
}

//맵 데이터 값
public enum CANNON_TYPE
{
	CANNON_TYPE_01 = 0,
}

//맵 데이터 값
public enum EVENT_TYPE
{
	EVENT_TYPE_01 = 0,
}
	
	
//==========================================================
//----------------Obj_Kind list
//==========================================================

//objKind
public enum OBJ_KIND
{
	ROAD = 0,
	DECO,
	WALL,
	TRAP,
	CANNON,
	ITEM,
	EVENT,
	TOTAL
}
//========================튜토리얼
public enum TUTORIAL_STATE
{
	/// <summary>
	/// The numbers in the names are not the values. TUTORIAL_1 is 2, and each insertion shifts
	/// every later state.
	/// </summary>
	LOAD = 0,
	VIEW,
	TUTORIAL_1,
	TUTORIAL_1_2,
	TUTORIAL_2_0,
	TUTORIAL_2_2,
	

	TUTORIAL_5,
	TUTORIAL_5_2,
	TUTORIAL_6,
	TUTORIAL_6_2,
	TUTORIAL_7,
	TUTORIAL_8,
	TUTORIAL_8_2,
	TUTORIAL_8_3,
	TUTORIAL_9,
	TUTORIAL_10,
	TUTORIAL_11,
	TUTORIAL_12,
	
	TUTORIAL_12_1,
	
	TUTORIAL_12_2,
	TUTORIAL_13,
	TUTORIAL_14,
	TUTORIAL_15,
	TUTORIAL_15_2,

	TUTORIAL_17,
	TUTORIAL_17_2,
	TUTORIAL_18,
	TUTORIAL_19,
	TUTORIAL_20,
	TUTORIAL_21,
	TUTORIAL_22,

	TUTORIAL_23,
	TUTORIAL_24,
	TUTORIAL_25,
	TUTORIAL_26,
	TUTORIAL_27,
	TUTORIAL_28,

	TUTORIAL_29,
	TUTORIAL_30,

	TUTORIAL_SEVER_COMPLETE,		//서버 연동 튜토리얼 종료

	TUTORIAL_END,
	// 튜토리얼 메뉴
	TUTORIAL_39,
	TUTORIAL_40,
	TUTORIAL_41,
	TUTORIAL_42,

	TUTORIAL_43,
	TUTORIAL_44,
	TUTORIAL_45,
	
	TUTORIAL_49,
	TUTORIAL_50,
	TUTORIAL_50_2,

	TUTORIAL_51,
	TUTORIAL_51_2,
	TUTORIAL_52,
	TUTORIAL_52_2,

	TUTORIAL_53,
	TUTORIAL_53_2,
	TUTORIAL_54,
	TUTORIAL_54_2,
	TUTORIAL_55,
	TUTORIAL_55_2,

	TUTORIAL_56,
	TUTORIAL_56_2,
	TUTORIAL_56_3,

	TUTORIAL_57,
	TUTORIAL_58,

	TUTORIAL_60,

	TUTORIAL_100,

}

////////튜토리얼 메뉴
public enum TUTORIAL_MENU_STATE
{
	LOAD = 0,
	VIEW,
	TUTORIALMENU_1,
	TUTORIALMENU_2,
	TUTORIALMENU_3,
	TUTORIALMENU_4,
	TUTORIALMENU_5,
	TUTORIALMENU_6,
	TUTORIALMENU_7,
	TUTORIALMENU_8,
	TUTORIALMENU_9,
}

public enum OPTION_STATE
{
	SOUND = 0,
    EFFECT,
	PUSH,
    QUALITY,
	TOTAL
}

public enum ORB_TYPE
{
	INIT= 0,
	STORE_SEND,
	STORE_FAIL,
	STORE_RESULT,
	STORE_COMSUME,
	
	STORE_INVENTORY,	
    SERVER_SEND,
	SERVER_FAIL,
	SERVER_SUCCESS
}

public enum REVIEW_TYPE
{
	INIT = 0,
	OK,
	ITEM,	
	END
}

/// <summary>
/// Each flag is a single bit at 24, 25 or 26, leaving the low 24 bits of an int free. FlipX | Rot90
/// gives 0x05000000.
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
	None = 0,
	FlipX = 0x01000000,
	FlipY = 0x02000000,
	Rot90 = 0x04000000,
}

namespace AnimationOrTween
{
	public enum Direction
	{
		/// <summary>
		/// The sign gives the direction: -1 is back, +1 is forward and 0 toggles.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// The values match Direction, so -1 disables after Reverse and +1 after Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay,
	}

	public enum Trigger
	{
		OnClick = 0,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}

namespace anysdk
{
	public enum AnySDKAdsTypeEnum
	{
		AD_TYPE_BANNER = 0,
		AD_TYPE_FULLSCREEN,
		AD_TYPE_MOREAPP,
		AD_TYPE_OFFERWALL,
	}

	public enum AnySDKToolBarPlaceEnum
	{
		/// <summary>
		/// Starts at 1, so default 0 has no name. kUnkown is -1 even though it is listed last.
		/// </summary>
		kToolBarTopLeft = 1,
		kToolBarTopRight,
		kToolBarTopLeftMid,
		kToolBarTopRightMid,
		kToolBarTopBottomLeft,
		kToolBarTopBottomRight,
		kUnkown = -1,
	}
}

namespace tk2dRuntime
{
	/// <summary>
	/// UsesSpriteCollection lets a caller pick out only the objects drawing from a given collection
	/// before calling ForceBuild on them.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
