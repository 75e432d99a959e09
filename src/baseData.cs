using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game state shared through static fields; instances only trigger the reset in the constructor and
/// the clearing in the finalizer.
/// </summary>
class BaseGame
{
    //-------------------------------------------- public or protected Function
    ~BaseGame()
    {
        // buyinfo is static, so collecting any BaseGame instance drops the array for all code;
        // Init must run again before the next use.
        if (buyinfo == null) return;
        for (int i = 0; i < buyinfo.Length; i++ )
        {
            buyinfo[i] = null;
        }
        buyinfo = null;
    }
    /// <summary>
    /// Each new instance clears shared control references and calls Init, which affects every
    /// reader of those fields.
    /// </summary>
    public BaseGame()
    {
        clearGlobalData();
    }

    /// <summary>
    /// Allocates only the arrays that are still null, so repeated calls keep the existing values.
    /// </summary>
    public static void Init()
    {
        if (buyinfo == null)
        {
            // Three purchase slots. A new array holds null entries, so each slot gets a fresh
            // Buy_Info.
            buyinfo = new Buy_Info[3];
            for (int i = 0; i < buyinfo.Length; i++)
            {
                if (buyinfo[i] == null) buyinfo[i] = new Buy_Info();
            }
        }
        if (game_sdata == null)
        {
            // One float per SGAME_DATA entry below TOTAL.
            game_sdata = new float[(int)SGAME_DATA.TOTAL];
            for (int i = 0; i < (int)SGAME_DATA.TOTAL; i++) game_sdata[i] = 0;
        }
        if (weekms_index == null)
        {
            weekms_index = new int[weekms_count];
            for (int i = 0; i < weekms_count; i++) weekms_index[i] = 0;
        }

    }
    public static readonly int score_distance_value = 10;				// 10m
    public static readonly float backlayer_value = 4;				    // 4칸
    /// <summary>
    /// Also sizes the three per-character arrays in Chr_Info, so changing it changes their saved
    /// length.
    /// </summary>
    public static readonly int shop_item_gap = 30;                      // 상점 아이템 구분 단위
    /// <summary>
    /// Sizes UserData.stage_data and every OtherData array, so stage indexes run from 0 to 39.
    /// </summary>
    public static readonly int stage_max = 40;                          // 스테이지 단위 : 10개 => 세로, 8개 => 가로
    public static readonly int item_lv_max = 20;                        // item 강화 최대치
    /// <summary>
    /// Sizes UserData.menuitem_select.
    /// </summary>
    public static readonly int shop_count = 20;
    /// <summary>
    /// Sizes both weekms_index here and UserData.weekms.
    /// </summary>
    public static readonly int weekms_count = 5;                        // 대전 최대치
    /// <summary>
    /// Sizes Weekms_Info.data.
    /// </summary>
    public static readonly int joomuck_max = 5;						    // 대전 달성 조건 최대치
    public static readonly int special_num = 2;                         // 특수 스텟
    public static readonly int item_nextlevel = 5;                         // 강화 필요 횟수
    public static readonly int item_maxlevel = 20;                         // 강화 최대값 20
    public static readonly int skill_maxlevel = 20;                         // 스킬 강화 최대값 20
    public static readonly int pet_maxlevel = 10;                          // 펫 강화 최대값 10
    public static readonly int thema_change = 20;                          // 테마 변경 간격
    public static readonly int Basic_Rank = 9999;                          // 기본값
    public static readonly int Init_Rank = 10000;                          // 초기값
    public static readonly int game_datacount = 2;                         // 의상 종류
    public static readonly int gachause_point = 100;                       // 가챠 포인트 사용양
    /// <summary>
    /// Static initializers run in text order. Init_Rank sits above these two, so they start at
    /// 10000; moved above it, they would read 0.
    /// </summary>
    static public int myrank = Init_Rank;                                  // 내 랭킹
    static public int mylastrank = Init_Rank;                              // 지난 랭킹
    //-------------------------------------------- public or protected Var
	static public GAME_STATE game_state;								    // 게임 상태
	static public GAME_STATE regame_state;				                    // 재 게임으로 진입시 이전 스테이트 복귀용
	static public GAME_STATE next_state;				                    // 다음 화면

	static public GAME_TYPE game_type;                                      // 게임 종류(스토리, 이벤트)
	static public int stage_index = 0;									    // 스테이지 인덱스
	static public int game_thema = 0;                                       // 게임 테마
	
	static public bool isGameEnd = false;								    // 게임의 끝인지!
	static public bool isPause = false;								        // 게임 일시정지 - 
	static public bool isTutorial = false;								    // 튜토리얼 인지 ?
	static public bool isRevival = false;								    // 부활 했는지!
    static public int cntFreeRevival = 0;                                   // 부활 횟수
    static public float timeScale;                                          // 시간 배율
    static public bool isRankingUpdate = false;                             // 랭킹 업데이트
    static public Scene_Type loadState;                                     // 로딩 떄 필요

	static public effect_font effectfont;							        // 이펙트 폰트

	static public int score = 0;										    // 점수
    static public int score_total = 0;								        // 토탈 점수
    static public bool result_ismission = false;							// 미션인지 ?
	static public int result_coin = 0;									    // 준 코인
	static public float score_distance = 0f;							    // 거리 점수
	static public int score_npc = 0;									    // npc 점수
	static public int score_combo = 0;								        // 보스 점수
	static public float[] game_count;                                       // 최대 범위      
	static public float combo_time = 0;									    // 연속 점수
	static public float combo_timeMax;								        // 연속 최대 점수

    static public PET_TYPE sel_pet;                                         // 현재 선택된 펫 타입
    static public float gamespeed = 0f;                                     // 게임 속도
    static public float ditancespeed = 0.65f;                               // 게임 속도
    static public int sel_chr = 0;                                          // 의상 변경
    static public float fever_active_cnt;                                   // 피버 활성 타임
	static public float fever_cnt = 0;									    // 피버 게이지 갯수
    static public float fever_cntMax;                                       // 피버 게이지 최대값
    static public bool isfever = false;                                     // 피버 타임인지?
    
	static public int buy_select = 0;                                       // 아이템 선택
	static public float[] game_sdata = null;							    // 스테이지 정보

    static public GATEWAY_STATE gateway_state;  
    static public GATEWAY_TYPE gateway_type;  
    
    static public bool isGuest = false;                                     // 게스트 모드 : 1=설치후 한번만 접속시 web login 을 호출한적 있을때
    static public bool isjumpPress = false;                                 // 점프 중...
    static public bool forwordlayer = false;                                // 화면 전개
    static public bool isViewNotice = false;                                // 공지사항 띄우는거 체크
    
    //-------------------------------------------- public or protected Function
    static public void clearGlobalData()
    {
        // Only these eight references are cleared. menucontrol, gamecontrol, uigamecontrol,
        // gameui, luckbagcontrol and meteocontrol keep their objects, and Init then leaves the
        // existing arrays as they are.
        chrscript = null;
        tutorialcontrol = null;
        boardcontrol = null;
        sound = null;
        garbagecontrol = null;
        bgcontrol = null;
        uicontrol = null;
        menuready = null;
        Init();
    }

    //-------------------------------------------- public object Var
    static public chr_script chrscript = null;						        // chr_script
    static public Tutorial_Control tutorialcontrol = null;				    // Tutorial_Control


	static public int game_stage = 0;									    // 게임 스테이지 선택
    static public Missions[] mission = null;							    // 미션
	static public int load_map_level = 0;								    // 로딩할 맵 레벨

	static public int gamespeed_level = 0;								    // 게임 스피드 얼마나 쓰나
    static public Menu_Control menucontrol = null;                          // Menu_Control
    static public Game_Control gamecontrol = null;                          // Game_Control
    static public menu_ready menuready = null;                              // menu_ready

    static public Board_Control boardcontrol = null;				        // Board_control
	static public Sound_Control sound = null;							    // 사운드용

	static public List<IDLV_INFO> Use_itemlist = new List<IDLV_INFO>();     // 아이템 사용 목록을 저장
	static public int game_vieworb = 0;                                     // 게임 내 화면에 표시되는 Orb
    /// <summary>
    /// Fixed at 15 slots; an index of 15 or more throws.
    /// </summary>
    static public int[] sel_item = new int[15];							    // 선택된 아이템 정보
	static public int getitem = 0;								            // 내가 획득한 아이템


	static public LuckBag_Control luckbagcontrol = null;					// LuckBag_Control
	static public Meteo_Control meteocontrol = null;						// Meteo_Control
	static public Garbage_Control garbagecontrol = null;					// Garbage_Control
	static public Bg_Control bgcontrol = null;							    // bg control


	static public Ui_Control uicontrol = null;							    // Ui control
	static public UiGame_Control uigamecontrol = null;					    // UiGame_Control
    static public game_ui gameui = null;                                    // Gamelayer에 그려지는 ui

    static public int result_orb = 0;                                       // 게임 결과 Orb

    /// <summary>
    /// Null until Init runs, and the finalizer can set it back to null.
    /// </summary>
    static public Buy_Info[] buyinfo = null;                                // 구매 정보
    static public int[] weekms_index = null;                                // 대전 정보 순서
    static public bool kakao_daymaxerror = false;                           // 카카오 일일 최대 오류
}


public class CaptureScreenshot : MonoBehaviour
{
    public Share myShare;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void ScreenShot()
    {
        // Full screen, from the bottom-left corner.
        Screenshot(new Rect(Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1));
    }



    //截图   
    void Screenshot(Rect rect)
    {
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        // ReadPixels copies from the active render target into the texture at (0,0); Apply then
        // uploads the change.
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();


        byte[] bytes = screenShot.EncodeToPNG();
        // The texture is only needed for encoding, so it is destroyed before the write.
        Destroy(screenShot);
        // Within a run, the hash of a constant string is the same on every call, so each shot
        // replaces the previous file.
        string filename = Globle.WriteablePath + "/CutImageCache_" + "screenshot".GetHashCode() + ".png";

        System.IO.File.WriteAllBytes(filename, bytes);
        Debug.Log(string.Format("截屏了一张图片: {0}", filename));

        // Sharing starts only after the PNG is on disk.
        myShare.ShareWeChat();
    }

    //截图   
    Texture2D CaptureScreenshot2(Rect rect)
    {
        // Unlike Screenshot, this returns the texture instead of destroying it; the caller must
        // Destroy it.
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        byte[] bytes = screenShot.EncodeToPNG();
        // The bytes are PNG, but this name has no .png extension.
        string filename = Globle.WriteablePath + "/ImageCache_" + "screenshot".GetHashCode();
        System.IO.File.WriteAllBytes(Globle.WriteablePath + "/ImageCache_" + "screenshot".GetHashCode(), bytes);
        Debug.Log(string.Format("截屏了一张图片: {0}", filename));

        return screenShot;
    }
}
