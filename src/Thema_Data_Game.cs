/*
 * Builds a fixed table of shop item definitions and serves it through a lazily created singleton.
 * On first access to instance, a Data_Game is constructed, which evaluates the item array
 * (fetching each localized name), and init then copies every entry into a dictionary keyed by item
 * id. Callers look items up through datagame; the array is only the source for that copy. Ids are
 * grouped by hundreds per category, as the section comments in the table show.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One item definition with public, mutable fields. The dictionary holds the same objects as the
/// array, so changing a field through datagame changes the one shared entry.
/// </summary>
class gamedata
{
    public int id;										    // 아이템 아이디
    public string name;										// 아이템 이름
    public int ea;											// 아이템 갯수
    public int nowprice;									// 강화 적용치
    public int pay;	                                        // 결제 방식
    public int price;										// 가격
    public int upspirce;									// 가격 업 레벨1 레벨2
    public int upepirce;									// 가격 업 레벨3~5
    public string sub;	                                    // 설명
    public int usetime;                                     // 지속시간
    public float ability;                                   // 성능 
    public float plus;                                      // 성능2

    /// <summary>
    /// Copies each argument into its field by position, so table rows must keep this argument
    /// order. For example, the row for 701 (1, 20, 200, 22000, 0, 2000, empty, 5, 8f, 0.7f) gives
    /// ea 1, nowprice 20, pay 200, price 22000, upspirce 0, upepirce 2000, usetime 5, ability 8 and
    /// plus 0.7.
    /// </summary>
    public gamedata(int _id, string _name, int _ea, int _nowprice, int _pay, int _price, int _upspirce, int _upepirce, string _sub, int _usetime, float _ability, float _plus)
    {
        id = _id;                                           ///< 아이템 고유번호
        name = _name;                                       ///< 아이템 이름
        ea = _ea;                                           ///< 아이템 갯수
        nowprice = _nowprice;                               ///< 강화 가격
        pay = _pay;                                         ///< 결제 방식 (캐시, 보석, 현금)
        price = _price;                                     ///< 구입 가격
        upspirce = _upspirce;                               ///< 강화 가격 -상승치 1
        upepirce = _upepirce;                               ///< 강화 가격 -상승치 2
        sub = _sub;                                         ///< 설명
        usetime = _usetime;                                 ///< 지속시간
        ability = _ability;                                 ///< 강화치
        plus = _plus;                                       ///< 기타 강화치
    }
}


class Data_Game 
{
    private static Data_Game _instance = null;
    /// <summary>
    /// The first read builds the object and fills the dictionary. Later reads return the same
    /// object until _instance is cleared.
    /// </summary>
    public static Data_Game instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Data_Game();
                _instance.init();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Clearing _instance makes the next read of instance build a fresh table and dictionary,
    /// re-reading every item name.
    /// </summary>
    private void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// This field initializer runs when Data_Game is constructed, which is before init. Each
    /// Text_Game.Get_text call therefore runs at that moment, and the names are fixed for the
    /// object's lifetime. The twelve columns follow the gamedata constructor order. For example,
    /// row 104 has ea 130, pay 1000 and price 10000.
    /// </summary>
    private gamedata[] _gamedata = new gamedata[]
		{
			// itemUse
			new gamedata(100, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_100"),	1,0,0,100,0,0,string.Empty, 0, 0, 0),
			new gamedata(101, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_101"),	10,0,1000,1000,0,0,string.Empty, 0, 0, 0),
			new gamedata(102, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_102"),	33,0,1000,3000,0,0,string.Empty, 0, 0, 0),
            new gamedata(103, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_103"),	60,0,1000,5000,0,0,string.Empty, 0, 0, 0),
			new gamedata(104, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_104"),	130,0,1000,10000,0,0,string.Empty, 0, 0, 0),
			new gamedata(105, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_105"),	420,0,1000,30000,0,0,string.Empty, 0, 0, 0),
			new gamedata(106, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_106"),	750,0,1000,50000,0,0,string.Empty, 0, 0, 0),

			// itemMana
			new gamedata(200, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_200"),	1,0,0,0,0,0,string.Empty, 0, 0, 0),
			new gamedata(201, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_201"),	2000,0,100,8,0,0,string.Empty, 0, 0, 0),
			new gamedata(202, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_202"),	4800,0,100,16,0,0,string.Empty, 0, 0, 0),
			new gamedata(203, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_203"),	11200,0,100,32,0,0,string.Empty, 0, 0, 0),
			new gamedata(204, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_204"),	19200,0,100,48,0,0,string.Empty, 0, 0, 0),
			new gamedata(205, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_205"),	36000,0,100,80,0,0,string.Empty, 0, 0, 0),
			new gamedata(206, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_206"),	80000,0,100,160,0,0,string.Empty, 0, 0, 0),

			// itemOrb
			new gamedata(300, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_300"),	1,0,0,1,0,0,string.Empty, 0, 0, 0),
			new gamedata(301, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_301"),	5,0,100,6,0,0,string.Empty, 0, 0, 0),
			new gamedata(302, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_302"),	12,0,100,12,0,0,string.Empty, 0, 0, 0),
			new gamedata(303, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_303"),	28,0,100,24,0,0,string.Empty, 0, 0, 0),
			new gamedata(304, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_304"),	48,0,100,36,0,0,string.Empty, 0, 0, 0),
			new gamedata(305, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_305"),	90,0,100,60,0,0,string.Empty, 0, 0, 0),
			new gamedata(306, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_306"),	2000,0,100,120,0,0,string.Empty, 0, 0, 0),
			
			// itemOneself
			new gamedata(400, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_400"),	1,0,200,400, 0,0,string.Empty, 6, 6f, 0.2f),
			new gamedata(401, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_401"),	1,0,200,600, 0,0,string.Empty, 8, 8f, 0.2f),
			new gamedata(402, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_402"),	1,0,200,800, 0,0,string.Empty, 10, 10f, 0.2f),
			new gamedata(403, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_403"),	1,0,200,900, 0,0,string.Empty, 10, 10f,0.2f),
			
			// itemProtection
			new gamedata(500, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_500"),	1,0,200,800,800,500,string.Empty, 0, 0.2f, 0.2f),	// 방어성공확률
			new gamedata(501, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_501"),	1,0,200,500,500,500,string.Empty, 0, 1f, 1f),	// 방어 추가 판수
			new gamedata(502, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_502"),	1,0,200,800,800,500,string.Empty, 0, 1f, 1f),
			new gamedata(503, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_503"),	1,0,200,500,500,500,string.Empty, 0, 1f, 1f),

			// itemSpeedExcl
			new gamedata(510, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_510"),	1,0,200,800, 0,0,string.Empty, 0, 2f,0f),        // 1초 스피드 증가
			new gamedata(511, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_511"),	1,0,200,1000, 0,0,string.Empty, 0, 100f, 0f),  // 코인 획득량 100% 배증
			new gamedata(512, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_512"),	1,0,200,800, 0,0,string.Empty, 0, 50f, 0f),    // Orb 획득량 증가
			new gamedata(513, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_513"),	1,0,200,800, 0,0,string.Empty, 3, 3f,0f),	// 3step 스피드 증가
			new gamedata(514, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_514"),	1,0,200,1400,0,0,string.Empty, 0, 50f, 0f),    // 코인획득 증가
			new gamedata(515, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_515"),	1,0,200,1200,0,0,string.Empty, 0, 1f ,0f),      // 무료 부활권
			new gamedata(599, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_599"),	1,0,200,3600,0,0,string.Empty, 0, 1f, 0f),	// 아바타부활

			// itemAbsorption
			new gamedata(600, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_600"),	1,0,100,0, 0,300,string.Empty, 0, 50f,5),
			new gamedata(601, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_601"),	1,0,100,110, 0,400,string.Empty, 0, 100f, 5),
			new gamedata(602, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_602"),	1,0,100,120, 0,400,string.Empty, 0, 100f, 5),
			new gamedata(603, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_603"),	1,0,100,150, 0,500,string.Empty, 0, 120f, 5),
			new gamedata(604, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_604"),	1,0,100,98, 0,400,string.Empty, 0, 110f, 5),

			// itemMagic
			new gamedata(700, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_700"),	1,0,200,0, 0,1000,string.Empty, 4, 4f, 0.5f),
			new gamedata(701, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_701"),	1,20,200,22000, 0,2000,string.Empty, 5, 8f, 0.7f),
			new gamedata(702, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_702"),	1,180,200,19200, 0,2500,string.Empty, 6, 2f, 0.2f),
			new gamedata(703, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_703"),	1,220,200,36000, 0,3000,string.Empty, 6, 5f, 0.5f),
			new gamedata(704, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_704"),	1,248,200,50400, 0,3500,string.Empty, 7, 15f, 2f),
			new gamedata(705, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_705"),	1,298,200,80000, 0,4000,string.Empty, 8, 25f, 5f),

			// hideItems
			new gamedata(900, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_900"),	1,0,0,0, 0,0,string.Empty, 0, 30f,0),
			new gamedata(901, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_901"),	1,0,0,0, 0,0,string.Empty, 0, 30f,0),

			new gamedata(902, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_902"),	1,0,0,0, 0,0,string.Empty, 0, 3f,0),
			new gamedata(903, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_903"),	1,0,0,0, 0,0,string.Empty, 0, 10f,0),
			new gamedata(904, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_904"),	1,0,0,0, 0,0,string.Empty, 0, 1f,0),
			new gamedata(905, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_905"),	1,0,0,0, 0,0,string.Empty, 3, 3f,0),

			new gamedata(906, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_906"),	1,0,0,0, 0,0,string.Empty, 0, 30f,0),
			new gamedata(907, Text_Game.Get_text(TestType.Shop, "ITEM_NAME_907"),	1,0,0,0, 0,0,string.Empty, 0, 1f,0),
		};
 

    /// <summary>
    /// Keyed by gamedata.id and filled only by init. It is empty until then, and the instance
    /// getter ensures init has run.
    /// </summary>
    public Dictionary<int, gamedata> datagame = new Dictionary<int, gamedata>();



    /// <summary>
    /// Runs once from the instance getter and adds entries in array order.
    /// </summary>
    private void init()
    {
        foreach (gamedata item in _gamedata)
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so every id in the table
            // must be unique.
            datagame.Add(item.id, item);
        }
    }
}
