using UnityEngine;

/// <summary>
/// All three arrays have shop_item_gap (30) slots. A new int array is already zero, so the loop
/// only restates the default.
/// </summary>
[System.Serializable]
public class Chr_Info
{
    public int level { get; set; }                                      // 레벨

    public int[] skill_level;                                           // 스킬 업데이트 단게 - 해당
    public int[] skill_count;                                           // 키우는 스킬 몇개인지...
    public int[] item_level;                                            // 아이템 업데이트 단게 - 툭수, 토끼

    public Chr_Info()
    {
        level = 0;
        skill_level = new int[BaseGame.shop_item_gap];
        skill_count = new int[BaseGame.shop_item_gap];
        item_level = new int[BaseGame.shop_item_gap];
        for (int i = 0; i < BaseGame.shop_item_gap; i++)
        {
            skill_level[i] = 0;
            skill_count[i] = 0;
            item_level[i] = 0;
        }
    }
}

[System.Serializable]
public class Stage_Info
{
    public int star { get; set; }                                       // 별 갯수
    public int score { get; set; }                                      // 미션

    /// <summary>
    /// Eight slots; the constructor's loop bound of 8 must follow if this size changes.
    /// </summary>
    public int[] data = new int[8];                                     // 미션 클리어 여부

    public Stage_Info()
    {
        star = 0;
        score = 0;
        for (int i = 0; i < 8; i++) data[i] = 0;
    }
}

[System.Serializable]
public class Invate_Info
{
    public string id { get; set; }                                      // 카카오 일찌 저장
    public long time { get; set; }                                      // 카카오 일찌 저장

    public Invate_Info() 
    {
        id = string.Empty;
        time = 0;
    }
}

[System.Serializable]
public class Weekms_Info
{
    public int check { get; set; }                                     // 1주일 대전 한번에 체크
    public bool success { get; set; }                                   // 1주일 대전 성공함?

    /// <summary>
    /// Sized by joomuck_max (5) when the object is built.
    /// </summary>
    public int[] data = new int[BaseGame.joomuck_max];                  // 미션 클리어 여부

    public Weekms_Info()
    {
        // check and success are set inside the loop; with a zero length they keep the defaults 0
        // and false, which are the same values.
        for (int i = 0; i < BaseGame.joomuck_max; i++)
        {
            data[i] = 0;
            check = 0;
            success = false;
        }
    }
}

[System.Serializable]
public class UserData
{
    public UserInfo userinfo = new UserInfo();                          // 유저 데이타
    public int selectchr = 0;                                           // 현재 선택 케릭
    public int selectpet = 0;                                           // 현재 선택 펫
    public int weekData;                                                // 주간 시작일
    public int lastweekData;                                            // 지난주간 시작일
    /// <summary>
    /// These are arrays of classes, so they start with null entries, and the constructor does not
    /// fill them. Each Stage_Info and Weekms_Info must be created before use.
    /// </summary>
    public Stage_Info[] stage_data = new Stage_Info[BaseGame.stage_max];// 스테이지 [스테이지 고유 번호]
    public Weekms_Info[] weekms = new Weekms_Info[BaseGame.weekms_count];// 1주일 대전
    public byte[] save = new byte[10];                                  // 정보 갱신 확인
    public bool[] option = new bool[4];                                 // 옵션
    public int[] menuitem_select = new int[BaseGame.shop_count];        // 메뉴 아이템 선택
    public int[] pet_unlock = new int[30];                              // 펫 잠금
    public int[] week_missionk = new int[25];							// 주간 미션

    public UserData()
    {
    }
}

[System.Serializable]
public class OtherData
{
	public byte[] save = new byte [10];                                 // 정보 갱신 확인
	/// <summary>
	/// Every array here is indexed by stage, from 0 to stage_max - 1.
	/// </summary>
	public int[] stage_punch = new int[BaseGame.stage_max];				// 스테이지 클리어 하는데 걸린 턴수
	public int[] other_0 = new int[BaseGame.stage_max];					// 예비스테이지 스탯0
	public int[] other_1 = new int[BaseGame.stage_max];					// 예비스테이지 스탯1
	public int[] other_2 = new int[BaseGame.stage_max];					// 예비스테이지 스탯2
	public int[] other_3 = new int[BaseGame.stage_max];					// 예비스테이지 스탯3
	public int[] other_4 = new int[BaseGame.stage_max];					// 예비스테이지 스탯4
	public int[] other_5 = new int[BaseGame.stage_max];					// 예비스테이지 스탯5
	public int[] other_6 = new int[BaseGame.stage_max];					// 예비스테이지 스탯6
	public int[] other_7 = new int[BaseGame.stage_max];					// 예비스테이지 스탯7
	public int[] other_8 = new int[BaseGame.stage_max];					// 예비스테이지 스탯8
	public int[] other_9 = new int[BaseGame.stage_max];					// 예비스테이지 스탯9
}

/// <summary>
/// The defaults mark an empty purchase: NONE pay, NULL item, and zero price, count and discount.
/// </summary>
class Buy_Info
{
    public PAY_TYPE buy_pay = PAY_TYPE.NONE;			                // 구매 방식 => 캐시, 보석
    public int buy_price = 0;								            // 구매 금액
    public int buy_count = 0;                                           // 구매하는 아이템 갯수
    public int buy_dc_percent = 0;                                      // 할인율
    public SHOP_ITEM buy_item = SHOP_ITEM.NULL;		                    // 구매하는 아이템

    public SHOP_TYPE buy_item_type = SHOP_TYPE.NONE;                    // 구매하는 아이템 종류
    public bool buy_immediately = false;                                // 즉시 구매할때...
}

/// <summary>
/// 게임 중 미션 한 칸 (BaseGame.mission[2]). A value type: BaseGame.mission[i].init() and
/// Set_Data() change the array element itself.
/// </summary>
public struct Missions
{
    public MISSION_TYPE type;                                           // 미션 종류
    public float type_goal;                                             // 목표치
    public MISSION_STATE state;                                         // 진행 상태

    public UILabel title;                                               // 미션 제목
    public UILabel label;                                               // 미션 진행
    public UISprite mark;                                               // 성공/실패 마크

    /// <summary>
    /// Also clears the UI references, so title, label and mark must be reassigned after a reset.
    /// </summary>
    public void init()
    {
        type = MISSION_TYPE.S_NULL;
        type_goal = 0;
        state = MISSION_STATE.NULL;
        title = null;
        label = null;
        mark = null;
    }

    // 보상(_item, _count)은 게임 종료 때 서버가 준다 (GAMEF_DATA.RWIT0ID / RWIT1ID).
    public void Set_Data(MISSION_TYPE _type, int _goal, SHOP_ITEM _item, int _count)
    {
        // _item and _count are not stored, and _goal is kept as a float. Every call sets state
        // back to NULL.
        type = _type;
        type_goal = _goal;
        state = MISSION_STATE.NULL;
    }
}

/// <summary>
/// 맵 파일 한 개 (Util_Map.Load_fileData). Per object: data[i,0..2] bytes (kind, type, sub
/// count), pos/scale[i,0..2], and sub-part triples subpos/subscale[i,k,0..2].
/// </summary>
public struct LoadInfo
{
    /// <summary>
    /// A default LoadInfo has isload false and null arrays, so check isload before indexing.
    /// </summary>
    public bool isload;                                                 // 읽었나
    public int count;                                                   // 오브젝트 갯수
    public byte[,] data;
    public float[,] pos;
    public float[,] scale;
    public float[,,] subpos;
    public float[,,] subscale;
}
