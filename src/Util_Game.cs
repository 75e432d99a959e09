/*
 * Static helpers shared across the game; none of them holds state of its own. They read and write
 * global fields in BaseGame, the player's records in Data_NetWork.Instance, the item table in
 * Data_Game.instance.datagame, and the save held by SaveLoad.instance. A purchase goes through
 * Check_BuyGetItem, which spends currency through Use_Pay, and then through Plus_GetItem, which
 * raises the owned count or level and saves. Character and pet levels are stored offset by
 * BaseGame.special_num, so a direct read of those fields gives the encoded value rather than the
 * level; the Get_ and Set_ level helpers decode, encode and clamp. Other groups map item indices
 * to sprite and font names, compute star thresholds and scores, format mission labels, track
 * in-game item use, weekly-mission counters and split accumulators, and maintain friend, invite
 * and rank lists.
 */
using UnityEngine;
using System.Collections.Generic;
using QQSPort;

/// <summary>
/// Every member is static and is called through the class name; nothing here uses a component
/// instance.
/// </summary>
public class Util_Game : MonoBehaviour {
    #region .....게임_전반
    /// <summary>
    /// 현재 위치의 z값으로 바닥 레이어 전후를 체크 -> TRUE : 뒤레이어 FALSE : 앞레이어
    /// </summary>
    /// <param name="_z"></param>
    /// <returns></returns>
    public static bool Get_BackLayer(float _z)
    {
        // The test is strictly greater, so a z exactly equal to backlayer_value counts as the
        // front layer.
        if (_z > BaseGame.backlayer_value) return true;
        return false;
    }

    /// <summary>
    /// 캐릭터 스케일
    /// </summary>
    /// <returns></returns>
    public static Vector3 Get_ChrScale(bool _forwordlayer, bool _isskillbig)
    {
        Vector3 tempv3 = Vector3.one;

        // There are four fixed scales: the front layer gets 1, or 1.5 with the skill-enlarged
        // flag, and the back layer gets 0.4, or 0.6 with the flag. z stays 1 in every case, so
        // only x and y change.
        if (_forwordlayer)
        {
            if (_isskillbig)
                tempv3 = new Vector3(1.5f, 1.5f, 1f);
            else
                tempv3 = new Vector3(1f, 1f, 1f);
        }
        else
        {
            if (_isskillbig)
                tempv3 = new Vector3(.6f, .6f, 1f);
            else
                tempv3 = new Vector3(.4f, .4f, 1f);
        }

        return tempv3;
    }

    /// <summary>
    /// 각각의 스테이지에 맞는 스타 점수를 가져온다
    /// </summary>
    /// <param name="_stage">스테이지</param>
    /// <param name="_star">1~3 스타의 개수</param>
    /// <returns></returns>
    public static int Get_StarScore(int _stage, int _star)
    {
        // tempi starts at 1, so a _star outside 1 to 3 matches no case and returns 1 instead of a
        // threshold.
        int tempi = 1;

        // Stages below 3 use the lower base; from stage 3 on, the base doubles while the per-stage
        // step stays the same. Example: stage 2 with 3 stars gives 4000 + 2 * 2000 = 8000, and
        // stage 3 with 1 star gives 2000 + 3 * 500 = 3500.
        if (_stage < 3)
        {
            switch (_star)
            {
                case 1:
                    // Within each branch, each star level doubles both the base and the step of
                    // the level below, so for a given stage the three thresholds stand in the
                    // ratio 1 : 2 : 4 in their step terms.
                    tempi = 1000 + _stage * 500;
                    break;
                case 2:
                    tempi = 2000 + _stage * 1000;
                    break;
                case 3:
                    tempi = 4000 + _stage * 2000;
                    break;
            }
        }
        else
        {
            switch (_star)
            {
                case 1:
                    tempi = 2000 + _stage * 500;
                    break;
                case 2:
                    tempi = 4000 + _stage * 1000;
                    break;
                case 3:
                    tempi = 8000 + _stage * 2000;
                    break;
            }
        }

        return tempi;
    }

    /// <summary>
    /// 결과창에 나오는 별의 갯수 구한다
    /// </summary>
    /// <param name="_stage">스테이지</param>
    /// <param name="_socre">점수</param>
    /// <param name="_ismission">미션타입결정</param>
    /// <returns></returns>
    public static int Get_ResultStarCount(int _stage, int _socre, bool _ismission)
    {
        int tempi = 0;      //기본

        if (_ismission == false)
        {
            tempi = 0;      //엔들레스면 무조건 0
        }
        else if (Get_StarScore(_stage, 3) <= _socre)
        {
            tempi = 3;
        }
        else if (Get_StarScore(_stage, 2) <= _socre)
        {
            tempi = 2;
        }
        else if (Get_StarScore(_stage, 1) <= _socre)
        {
            tempi = 1;
        }

        return tempi;
    }

    /// <summary>
    /// 게임중 최종 타캐득점수(최대 일어난 거리 + 최대 orb수 + 보너스)
    /// </summary>
    /// <returns></returns>
    public static int Get_TotalScore()
    {
        // The result is the sum of three run counters held in BaseGame. The (int) cast binds only
        // to score_distance, so any fractional part of the distance is dropped before the two
        // other terms are added.
        return (int)BaseGame.score_distance + BaseGame.score_combo + BaseGame.score_npc;
    }

    /// <summary>
    /// 게임이 우선인지 데이터가 우선인지를 설정한다
    /// </summary>
    public static void Set_GameThema()
    {
        // Game type is checked before the stage. Dungeon always gives theme 9 and endless gives
        // theme 0, whatever game_stage holds.
        if (BaseGame.game_type == GAME_TYPE.DUNGEON)
        {
            BaseGame.game_thema = 9;
            return;
        }
        if (BaseGame.game_type == GAME_TYPE.ENDLESS)
        {
            BaseGame.game_thema = 0;
            return;
        }

        // Other game types switch from theme 0 to theme 1 once game_stage reaches thema_change; a
        // stage equal to thema_change already gets theme 1.
        if (BaseGame.game_stage < BaseGame.thema_change)
            BaseGame.game_thema = 0;
        else
            BaseGame.game_thema = 1;
    }

    /// <summary>
    /// 전체의 미션데이터를 불러온다
    /// </summary>
    /// <returns></returns>
    public static int[][] Get_MissionData()
    {
        Stage_Info[] tempstage = SaveLoad.instance.Get_Data().stage_data;
        // The outer array is new, but each inner array is the same int[] object held in the saved
        // stage_data, so writing into the result changes the save data as well.
        int[][] tempData = new int[BaseGame.stage_max][];

        // stage_data must hold at least stage_max entries, or the indexing here throws
        // IndexOutOfRangeException.
        for (int i = 0; i < BaseGame.stage_max; i++)
            tempData[i] = tempstage[i].data;

        return tempData;
    }

    /// <summary>
    /// 아이템의 스프라이트 이름을 가져온다(레벨이 포함된 도구 아이템)
    /// </summary>
    /// <param name="_index">아이템 index</param>
    /// <param name="_level">아이템 level</param>
    /// <returns></returns>
    public static string Get_ItemSpriteName(int _index, int _level)
    {
        string tempstr = "error";

        switch (_index)
        {
            case ITEMS.ABILITY_MASK:
            case ITEMS.ABILITY_TAIL:
            case ITEMS.ABILITY_GLOVE:
            case ITEMS.ABILITY_SHOE:
                // A negative level is raised to 0 before the tier is computed.
                if (_level < 1)
                    _level = 0;

                // Appends a two-digit tier to the base name from the single-argument overload, one
                // tier per item_nextlevel levels. Example with item_nextlevel 5: levels 1 to 5
                // give (0..4 / 5) + 1 = 01, and level 6 gives (5 / 5) + 1 = 02. Level 0 gives (-1
                // / 5) + 1 = 01, because C# integer division truncates toward zero. An index with
                // no base sprite yields "error" followed by the digits.
                tempstr = string.Format("{0}{1:00}", Get_ItemSpriteName(_index), ((_level - 1) / BaseGame.item_nextlevel) + 1);
                break;
            default:
                // Items without tiered sprites use the plain base name unchanged.
                tempstr = Get_ItemSpriteName(_index);
                break;
        }


        return tempstr;
    }

    /// <summary>
    /// 아이템의 스프라이트 이름을 가져온다
    /// </summary>
    /// <param name="_index">아이템 index</param>
    /// <returns></returns>
    public static string Get_TitleItemName(int _index)
    {
        // The three base currencies return their icons. The seven sale bundles of each currency
        // share one font sprite per currency. Any other index yields "error".
        string tempstr = "error";

        switch (_index)
        {
            case ITEMS.COIN:
                tempstr = "com_icon_coin";
                break;
            case ITEMS.DRAGONBALL:
                tempstr = "com_icon_orb";
                break;
            case ITEMS.JUMUCK:
                tempstr = "com_icon_fist";
                break;

            case ITEMS.SALE_COIN01:
            case ITEMS.SALE_COIN02:
            case ITEMS.SALE_COIN03:
            case ITEMS.SALE_COIN04:
            case ITEMS.SALE_COIN05:
            case ITEMS.SALE_COIN06:
            case ITEMS.SALE_COIN07:
                tempstr = "shop_font_coin";
                break;
            case ITEMS.SALE_JUMUCK01:
            case ITEMS.SALE_JUMUCK02:
            case ITEMS.SALE_JUMUCK03:
            case ITEMS.SALE_JUMUCK04:
            case ITEMS.SALE_JUMUCK05:
            case ITEMS.SALE_JUMUCK06:
            case ITEMS.SALE_JUMUCK07:
                tempstr = "shop_font_fist";
                break;
            case ITEMS.SALE_ORB01:
            case ITEMS.SALE_ORB02:
            case ITEMS.SALE_ORB03:
            case ITEMS.SALE_ORB04:
            case ITEMS.SALE_ORB05:
            case ITEMS.SALE_ORB06:
            case ITEMS.SALE_ORB07:
                tempstr = "shop_font_orb";
                break;
        }


        return tempstr;
    }

    /// <summary>
    /// 업글비용 구하
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public static int Get_Upgrade_ItemPrice(int _index, int _level)
    {
        // Upgrade cost grows linearly with the level passed in. Example: an upspirce of 100 and an
        // upepirce of 50 at level 3 give 100 + 50 * 3 = 250. _index is used directly as the
        // position in datagame.
        return Data_Game.instance.datagame[_index].upspirce + (Data_Game.instance.datagame[_index].upepirce * _level);
    }

    /// <summary>
    /// 문상점구매비용 구하
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_Immediately_ItemPrice(int _index)
    {
        // This reads the same nowprice field as Get_ItemNowPrice, so both return the same value
        // for an index.
        return Data_Game.instance.datagame[_index].nowprice;
    }

    /// <summary>
    /// 실드 카운트 구하
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_ItemCount(int _index)
    {
        // Returns the ea quantity from the item's table row.
        return Data_Game.instance.datagame[_index].ea;
    }

    /// <summary>
    /// 즉시구매비용 구하
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_ItemNowPrice(int _index)
    {
        return Data_Game.instance.datagame[_index].nowprice;
    }

    /// <summary>
    /// 구매비용 구하
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_ItemPrice(int _index)
    {
        return Data_Game.instance.datagame[_index].price;
    }

    /// <summary>
    /// 아이템의 스프라이트 이름을 가져온다
    /// </summary>
    /// <param name="_index">아이템 index</param>
    /// <returns></returns>
    public static string Get_ItemSpriteName(int _index)
    {
        // Maps one item index to its icon sprite name; any index without a case returns "error".
        // The first sale bundle of each currency reuses the base currency icon, so the numbered
        // shop icons run one behind the bundle number: bundle 02 uses sprite 01, up to bundle 07
        // on sprite 06.
        string tempstr = "error";

        switch (_index)
        {
            case ITEMS.COIN:
                tempstr = "com_icon_coin";
                break;
            case ITEMS.DRAGONBALL:
                tempstr = "com_icon_orb";
                break;
            case ITEMS.JUMUCK:
                tempstr = "com_icon_fist";
                break;

            case ITEMS.SALE_COIN01:
                tempstr = "com_icon_coin";
                break;
            case ITEMS.SALE_COIN02:
                tempstr = "shop_icon_coin01";
                break;
            case ITEMS.SALE_COIN03:
                tempstr = "shop_icon_coin02";
                break;
            case ITEMS.SALE_COIN04:
                tempstr = "shop_icon_coin03";
                break;
            case ITEMS.SALE_COIN05:
                tempstr = "shop_icon_coin04";
                break;
            case ITEMS.SALE_COIN06:
                tempstr = "shop_icon_coin05";
                break;
            case ITEMS.SALE_COIN07:
                tempstr = "shop_icon_coin06";
                break;

            case ITEMS.SALE_JUMUCK01:
                tempstr = "com_icon_fist";
                break;
            case ITEMS.SALE_JUMUCK02:
                tempstr = "shop_icon_fist01";
                break;
            case ITEMS.SALE_JUMUCK03:
                tempstr = "shop_icon_fist02";
                break;
            case ITEMS.SALE_JUMUCK04:
                tempstr = "shop_icon_fist03";
                break;
            case ITEMS.SALE_JUMUCK05:
                tempstr = "shop_icon_fist04";
                break;
            case ITEMS.SALE_JUMUCK06:
                tempstr = "shop_icon_fist05";
                break;
            case ITEMS.SALE_JUMUCK07:
                tempstr = "shop_icon_fist06";
                break;

            case ITEMS.SALE_ORB01:
                tempstr = "com_icon_orb";
                break;
            case ITEMS.SALE_ORB02:
                tempstr = "shop_icon_orb01";
                break;
            case ITEMS.SALE_ORB03:
                tempstr = "shop_icon_orb02";
                break;
            case ITEMS.SALE_ORB04:
                tempstr = "shop_icon_orb03";
                break;
            case ITEMS.SALE_ORB05:
                tempstr = "shop_icon_orb04";
                break;
            case ITEMS.SALE_ORB06:
                tempstr = "shop_icon_orb05";
                break;
            case ITEMS.SALE_ORB07:
                tempstr = "shop_icon_orb06";
                break;

            case ITEMS.ABILITY_MASK:
                tempstr = "shop_icon_mask";
                break;
            case ITEMS.ABILITY_TAIL:
                tempstr = "shop_icon_tail";
                break;
            case ITEMS.ABILITY_GLOVE:
                tempstr = "shop_icon_glove";
                break;
            case ITEMS.ABILITY_SHOE:
                tempstr = "shop_icon_shoe";
                break;

            case ITEMS.SKILL_CPUNCH:
                tempstr = "shop_icon_crpunch";
                break;
            case ITEMS.SKILL_CLOUD:
                tempstr = "shop_icon_cloud";
                break;
            case ITEMS.SKILL_BIGBODY:
                tempstr = "shop_icon_bigbody";
                break;
            case ITEMS.SKILL_PALM:
                tempstr = "shop_icon_palm";
                break;

            case ITEMS.SHOP_JUMP:
                tempstr = "shop_icon_jump";
                break;
            case ITEMS.SHOP_SHERE:
                tempstr = "shop_icon_hp";
                break;
            case ITEMS.SHOP_FEVER:
                tempstr = "shop_icon_fever";
                break;
            case ITEMS.SHOP_CLOUD:
                tempstr = "shop_icon_cloud";
                break;
            case ITEMS.SHOP_CONTINUE:
                tempstr = "shop_icon_continue";
                break;
            case ITEMS.SHOP_SHIELD:
                tempstr = "shop_icon_shield";
                break;

            case ITEMS.CHR_0:
                tempstr = "main_cht_01";
                break;
            case ITEMS.CHR_1:
                tempstr = "main_cht_02";
                break;
            case ITEMS.CHR_2:
                tempstr = "main_cht_03";
                break;
            case ITEMS.CHR_3:
                tempstr = "main_cht_04";
                break;
            case ITEMS.CHR_4:
                tempstr = "main_cht_05";
                break;

            // PET_0, SKILL_CLOUD and SHOP_CLOUD all resolve to the same cloud icon.
            case ITEMS.PET_0:
                tempstr = "shop_icon_cloud";
                break;
            case ITEMS.PET_1:
                tempstr = "shop_icon_hak";
                break;
            case ITEMS.PET_2:
                tempstr = "shop_icon_turtle";
                break;
            case ITEMS.PET_3:
                tempstr = "shop_icon_tiger";
                break;
            case ITEMS.PET_4:
                tempstr = "shop_icon_croc";
                break;
            case ITEMS.PET_5:
                tempstr = "shop_icon_dragon";
                break;
        }


        return tempstr;
    }

    /// <summary>
    /// 아이템의 폰트 이름을 가져온다
    /// </summary>
    /// <param name="_index">아이템 index</param>
    /// <returns></returns>
    public static string Get_ItemFontName(int _index)
    {
        // The starting value is always replaced, since every index either hits a case or falls to
        // default.
        string tempstr = "com_icon_coin";

        switch (_index)
        {
            case ITEMS.SALE_ORB01:
            case ITEMS.SALE_ORB02:
            case ITEMS.SALE_ORB03:
            case ITEMS.SALE_ORB04:
            case ITEMS.SALE_ORB05:
            case ITEMS.SALE_ORB06:
            case ITEMS.SALE_ORB07:
                tempstr = "shop_font_orb";
                break;

            case ITEMS.SALE_COIN01:
            case ITEMS.SALE_COIN02:
            case ITEMS.SALE_COIN03:
            case ITEMS.SALE_COIN04:
            case ITEMS.SALE_COIN05:
            case ITEMS.SALE_COIN06:
            case ITEMS.SALE_COIN07:
                tempstr = "shop_font_coin";
                break;

            case ITEMS.SALE_JUMUCK01:
            case ITEMS.SALE_JUMUCK02:
            case ITEMS.SALE_JUMUCK03:
            case ITEMS.SALE_JUMUCK04:
            case ITEMS.SALE_JUMUCK05:
            case ITEMS.SALE_JUMUCK06:
            case ITEMS.SALE_JUMUCK07:
                tempstr = "shop_font_fist";
                break;

            case ITEMS.PET_0:
                tempstr = "shop_font_cloud";
                break;
            case ITEMS.PET_1:
                tempstr = "shop_font_hak";
                break;
            case ITEMS.PET_2:
                tempstr = "shop_font_turtle";
                break;
            case ITEMS.PET_3:
                tempstr = "shop_font_tiger";
                break;
            case ITEMS.PET_4:
                tempstr = "shop_font_croc";
                break;
            case ITEMS.PET_5:
                tempstr = "shop_font_dragon";
                break;

            default:
                // Items without a dedicated font sprite fall back to the display name from the
                // data table, so depending on the index the caller receives either a sprite name
                // or plain text.
                tempstr = Get_ItemName(_index);
                break;
        }


        return tempstr;
    }

    /// <summary>
    /// 상점에 나오는 아이템의 이름문자를 가져온다
    /// </summary>
    /// <param name="_index">아이템 index</param>
    /// <returns></returns>
    public static string Get_ItemName(int _index)
    {
        return Data_Game.instance.datagame[_index].name;
    }

    /// <summary>
    /// 돈이나 여의봉(잭)을 소모하는 아이템인지 체크한다
    /// </summary>
    /// <param name="_type">PAY_TYPE 참고</param>
    /// <param name="_price">비용</param>
    /// <returns></returns>
    public static bool Check_BuyGetItem(PAY_TYPE _type, int _price)
    {
        bool tempcheck = false;

        // Use_Pay both checks and deducts, so when this returns true the price has already been
        // taken from the balance.
        if (Use_Pay(_type, _price))
        {
            tempcheck = true;
        }
        else
        {
            //아이템이 부족한 경우
            switch (_type)
            {
                case PAY_TYPE.DRAGONBALL:
                    QQMainPanel.CallAndroidPay();
                    break;
                case PAY_TYPE.COIN:
                    Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
                    break;
            }
        }

        return tempcheck;
    }

    /// <summary>
    /// 기본 아이템인지 체크
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static bool Check_BaseItem(int _index)
    {
        bool tempcheck = false;
        switch (_index)
        {
            // Index 0 is grouped with the coin, orb and fist sale bundles. Every other index,
            // including characters, pets, skills and abilities, returns false.
            case 0:

            case ITEMS.SALE_COIN01:
            case ITEMS.SALE_COIN02:
            case ITEMS.SALE_COIN03:
            case ITEMS.SALE_COIN04:
            case ITEMS.SALE_COIN05:
            case ITEMS.SALE_COIN06:
            case ITEMS.SALE_COIN07:

            case ITEMS.SALE_ORB01:
            case ITEMS.SALE_ORB02:
            case ITEMS.SALE_ORB03:
            case ITEMS.SALE_ORB04:
            case ITEMS.SALE_ORB05:
            case ITEMS.SALE_ORB06:
            case ITEMS.SALE_ORB07:

            case ITEMS.SALE_JUMUCK01:
            case ITEMS.SALE_JUMUCK02:
            case ITEMS.SALE_JUMUCK03:
            case ITEMS.SALE_JUMUCK04:
            case ITEMS.SALE_JUMUCK05:
            case ITEMS.SALE_JUMUCK06:
            case ITEMS.SALE_JUMUCK07:
                tempcheck = true;
                break;
            default:
                tempcheck = false;
                break;
        }

        return tempcheck;
    }
    #endregion

    #region .....캐릭터_구입
    /// <summary>
    /// 아이탬 구매 후 데이터베이스에 업데이트
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_count"></param>
    public static void Plus_GetItem(int _index, int _count)
    {
        // templ stays 0 unless a branch sets it. The level-up sound in each branch plays only when
        // templ is above 0, that is, when an item already at level 1 or more moved up, not on a
        // first purchase.
        int templ = 0;
        int tempchar = 0;

        switch (_index)
        {
            case ITEMS.SALE_COIN01:
            case ITEMS.SALE_COIN02:
            case ITEMS.SALE_COIN03:
            case ITEMS.SALE_COIN04:
            case ITEMS.SALE_COIN05:
            case ITEMS.SALE_COIN06:
            case ITEMS.SALE_COIN07:
                // Bundle purchases add _count straight to the matching currency; the bundle index
                // only selects which currency.
                GameParms.Plus_Coin(_count);
                break;
            case ITEMS.SALE_ORB01:
            case ITEMS.SALE_ORB02:
            case ITEMS.SALE_ORB03:
            case ITEMS.SALE_ORB04:
            case ITEMS.SALE_ORB05:
            case ITEMS.SALE_ORB06:
            case ITEMS.SALE_ORB07:
                GameParms.Plus_Dragonball(_count);
                break;
            case ITEMS.SALE_JUMUCK01:
            case ITEMS.SALE_JUMUCK02:
            case ITEMS.SALE_JUMUCK03:
            case ITEMS.SALE_JUMUCK04:
            case ITEMS.SALE_JUMUCK05:
            case ITEMS.SALE_JUMUCK06:
            case ITEMS.SALE_JUMUCK07:
                Plus_Joomuck(_count);
                break;

            case ITEMS.SKILL_CPUNCH:
            case ITEMS.SKILL_CLOUD:
            case ITEMS.SKILL_BIGBODY:
            case ITEMS.SKILL_PALM:
                // The skill slot is the offset from SKILL_CPUNCH, 0 to 3, on the currently
                // selected character.
                tempchar = _index - ITEMS.SKILL_CPUNCH;

                // The count grows on every purchase, but the level grows only while it is below
                // skill_maxlevel. At the cap templ stays 0, so no level-up sound plays.
                Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_count[tempchar] += _count;

                if (Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_level[tempchar] < BaseGame.skill_maxlevel)
                {
                    // templ holds the level before the increment, so the first purchase raises
                    // level 0 to 1 without the sound.
                    templ = Get_ChrSkilllevel(BaseGame.sel_chr, tempchar);
                    Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_level[tempchar] = templ + 1;
                }

                if (templ > 0)
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_LEVELUP);
                break;
            case ITEMS.ABILITY_MASK:
            case ITEMS.ABILITY_TAIL:
            case ITEMS.ABILITY_GLOVE:
            case ITEMS.ABILITY_SHOE:
                // The ability slot is the offset from ABILITY_MASK. No cap is applied here, so the
                // stored item level keeps rising with each purchase. Item levels are stored
                // without the special_num offset.
                tempchar = _index - ITEMS.ABILITY_MASK;
                templ = Data_NetWork.Instance.chr_data[BaseGame.sel_chr].item_level[tempchar];
                Data_NetWork.Instance.chr_data[BaseGame.sel_chr].item_level[tempchar] = templ + 1;

                if (templ > 0)
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_LEVELUP);
                break;

            case ITEMS.SHOP_JUMP:
            case ITEMS.SHOP_SHERE:
            case ITEMS.SHOP_FEVER:
            case ITEMS.SHOP_CLOUD:
            case ITEMS.SHOP_CONTINUE:
            case ITEMS.SHOP_SHIELD:
            case ITEMS.SHOP_SPEED:
                // Consumable shop items are counted in menuitem_buy, indexed by offset from
                // SHOP_JUMP, so that array needs a slot for each of the seven cases.
                Data_NetWork.Instance.menuitem_buy[_index - ITEMS.SHOP_JUMP] += _count;
                break;

            case ITEMS.CHR_0:
            case ITEMS.CHR_1:
            case ITEMS.CHR_2:
            case ITEMS.CHR_3:
            case ITEMS.CHR_4:
                // Character levels go through the offset-aware helpers: Get_Chrlevel decodes the
                // stored value, and Set_ChrLevel re-encodes it and caps it at item_lv_max.
                tempchar = _index - ITEMS.CHR_0;
                templ = Get_Chrlevel(tempchar);
                Set_ChrLevel(tempchar, templ + 1);

                if (templ > 0)
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_LEVELUP);
                break;

            case ITEMS.PET_0:
            case ITEMS.PET_1:
            case ITEMS.PET_2:
            case ITEMS.PET_3:
            case ITEMS.PET_4:
            case ITEMS.PET_5:
            // PET_6 is handled like the other pets, so pet_level must have at least seven
            // slots.
            case (int)SHOP_ITEM.PET_6:
                // Get_PetLevel returns -1 for a pet not yet owned, which is set to level 1.
                // Otherwise the level rises by one, and Set_PetLevel caps it at pet_maxlevel.
                tempchar = _index - ITEMS.PET_0;
                templ = Get_PetLevel(tempchar);
                if (templ == -1)
                {
                    Set_PetLevel(tempchar, 1);
                }
                else
                {
                    Set_PetLevel(tempchar, templ + 1);
                }

                if (templ > 0)
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_LEVELUP);
                break;
        }

        // Every call saves, including one whose index matched no case and changed nothing.
        SaveLoad.instance.Save_Data();
    }

    /// <summary>
    /// 캐릭터 사운드 가져오기
    /// 0:강점2, 1:파도, 2:DashPunch, 3:쿵점프, 4:(버튼클릭)타격, 
    /// 5:클락션입구, 6:크리쳐, 7:
    /// </summary>
    /// <param name="_index">캐릭터 인덱스</param>
    /// <returns></returns>
    public static int Get_ChrSoundIndex(int _index)
    {
        // Each character owns a block of eight sound slots; character 2 starts at 2 * 8 = 16 and
        // uses slots 16 to 23.
        return _index * 8;
    }
    #endregion

    #region .....게임_도중
    /// <summary>
    /// 미션 서브라벨
    /// </summary>
    /// <param name="type"></param>
    /// <param name="_count"></param>
    /// <param name="_max"></param>
    /// <returns></returns>
    public static string Get_MissionSub(MISSION_TYPE _type, float _count, float _max)
    {
        string tempstr;
        switch (_type)
        {
            case MISSION_TYPE.S_WALL:
            case MISSION_TYPE.S_NPC:
            case MISSION_TYPE.S_COMBO:
            case MISSION_TYPE.S_FEVER:
            case MISSION_TYPE.S_SCORE:
            case MISSION_TYPE.S_TRAP:
            case MISSION_TYPE.S_COIN:
            case MISSION_TYPE.S_JUMP:
            case MISSION_TYPE.S_WARP:
            case MISSION_TYPE.S_LUCKBAG:

                // Count-based missions truncate both numbers. The current value is wrapped in a
                // red hex colour tag, and [-] closes it. Example: 12.9 of 30 renders as
                // [ff0000]12[-]/30.
                tempstr = string.Format("[ff0000]{0}[-]/{1}", (int)_count, (int)_max);
                break;
            case MISSION_TYPE.S_JUMPSTAY:
                // ##0.00 always shows two decimals and at least one integer digit, so 0.5 becomes
                // 0.50.
                tempstr = string.Format("[ff0000]{0:##0.00}[-]/{1:##0.00}", _count, _max);
                break;
            case MISSION_TYPE.S_DISTANCE:
                // The target uses ##0, which rounds rather than truncates, so a max of 149.6 shows
                // as 150m.
                tempstr = string.Format("[ff0000]{0:##0.00}m[-]/{1:##0}m", _count, _max);
                break;
            case MISSION_TYPE.S_DISTANCE_LIMITE:
                // Distance-limited missions show only the current distance, with no target.
                tempstr = string.Format("[ff0000]{0:##0.00}m[-]", _count);
                break;
            case MISSION_TYPE.S_TIME_LIMITE:
                // Time-limited missions pass the count to Util.Convert_MiliTimeText and get no
                // colour tag.
                tempstr = Util.Convert_MiliTimeText(_count);
                break;
            default:
                // Mission types not listed get an empty label.
                tempstr = string.Empty;
                break;
        }

        return tempstr;
    }

    /// <summary>
    /// 미션 결과창 라벨
    /// </summary>
    /// <param name="type"></param>
    /// <param name="_count"></param>
    /// <returns></returns>
    public static string Get_MissionText(MISSION_TYPE type, float _count)
    {
        string tempstr;
        switch (type)
        {
            case MISSION_TYPE.S_WALL:
                // Each case looks up a localized template by key and fills its placeholder with
                // the value; count-based missions pass a truncated int.
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_WALL"), (int)_count);
                break;
            case MISSION_TYPE.S_NPC:
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_NPC"), (int)_count);
                break;
            case MISSION_TYPE.S_COMBO:
            case MISSION_TYPE.S_FEVER:
            case MISSION_TYPE.S_JUMP:
            case MISSION_TYPE.S_WARP:
                // COMBO, FEVER, JUMP and WARP share the combo result template and differ only in
                // the count passed.
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_COMBO"), (int)_count);
                break;
            case MISSION_TYPE.S_SCORE:
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_SCORE"), (int)_count);
                break;
            case MISSION_TYPE.S_LUCKBAG:
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_LUCKBAG"), (int)_count);
                break;
            case MISSION_TYPE.S_TRAP:
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_TRAP"), (int)_count);
                break;
            case MISSION_TYPE.S_COIN:
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_COIN"), (int)_count);
                break;
            case MISSION_TYPE.S_JUMPSTAY:
                // JUMPSTAY and the two distance types pass the float unrounded, so any number
                // formatting comes from the template itself.
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_JUMPSTAY"), _count);
                break;
            case MISSION_TYPE.S_DISTANCE:
            case MISSION_TYPE.S_DISTANCE_LIMITE:
                tempstr = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_DISTANCE"), _count);
                break;
            case MISSION_TYPE.S_TIME_LIMITE:
                tempstr = Util.Convert_MiliTimeText(_count);
                break;
            default:
                tempstr = string.Empty;
                break;
        }

        return tempstr;
    }

    /// <summary>
    /// 현재 캐릭터의 아이템 레벨을 가져온다
    /// </summary>
    /// <param name="_selchr"></param>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_ChrItemlevel(int _selchr, int _index)
    {
        // Raw read of the selected character's item level, which carries no special_num offset,
        // unlike character and pet levels.
        return Data_NetWork.Instance.chr_data[_selchr].item_level[_index];
    }

    /// <summary>
    /// 현재 캐릭터의 스킬 레벨을 가져온다
    /// </summary>
    /// <param name="_selchr"></param>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_ChrSkilllevel(int _selchr, int _index)
    {
        // Skill levels are also stored plain, exactly as Plus_GetItem writes them.
        return Data_NetWork.Instance.chr_data[_selchr].skill_level[_index];
    }

    /// <summary>
    /// 현재 캐릭터의 스킬카운트 레벨을 가져온다
    /// </summary>
    /// <param name="_selchr"></param>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_ChrSkillCount(int _selchr, int _index)
    {
        return Data_NetWork.Instance.chr_data[_selchr].skill_count[_index];
    }

    /// <summary>
    /// 펫 레벨을 가져온다
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_PetLevel(int _index)
    {
        int templevel = 0;

        // A stored value of -1 or below means the pet is not owned, and the method returns -1.
        // Otherwise the level is the stored value minus special_num. Example with special_num 10:
        // a stored 13 reads as 3.
        if (Data_NetWork.Instance.pet_level[_index] > -1)
        {
            templevel = Data_NetWork.Instance.pet_level[_index] - BaseGame.special_num;
            // Reading can therefore write to Data_NetWork when the stored value is over the limit,
            // and the caller still receives pet_maxlevel.
            if (templevel > BaseGame.pet_maxlevel)
            {
                templevel = BaseGame.pet_maxlevel;
                // The stored slot is rewritten as pet_maxlevel plus special_num, as Set_PetLevel
                // stores it.
                Data_NetWork.Instance.pet_level[_index] = BaseGame.pet_maxlevel + BaseGame.special_num;
            }
        }
        else
        {
            templevel = -1;
        }

        return templevel;
    }

    /// <summary>
    /// 펫 레벨을 셋팅한다
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_value"></param>
    public static void Set_PetLevel(int _index, int _value)
    {
        // Encodes by adding special_num, then caps the stored value at pet_maxlevel plus
        // special_num. Example with special_num 10 and pet_maxlevel 5: setting 7 stores 17, which
        // is capped to 15 and reads back as 5.
        Data_NetWork.Instance.pet_level[_index] = _value + BaseGame.special_num;
        if (Data_NetWork.Instance.pet_level[_index] > BaseGame.pet_maxlevel + BaseGame.special_num)
            Data_NetWork.Instance.pet_level[_index] = BaseGame.pet_maxlevel + BaseGame.special_num;
    }

    /// <summary>
    /// 캐릭터 데이터 받은정보로 객체로 가져오기
    /// </summary>
    /// <param name="_selchr"></param>
    public static Chr_Info Get_Chr(int _selchr)
    {
        return Data_NetWork.Instance.chr_data[_selchr];
    }

    /// <summary>
    /// 캐릭터 레벨
    /// </summary>
    /// <param name="_selchr"></param>
    public static int Get_Chrlevel(int _selchr)
    {
        // Character levels use the same special_num offset as pet levels. Decoded levels above
        // item_lv_max are clamped on read, and the stored value is rewritten to item_lv_max plus
        // special_num.
        int level = Data_NetWork.Instance.chr_data[_selchr].level - BaseGame.special_num;
        if (level > BaseGame.item_lv_max)
        {
            level = BaseGame.item_lv_max;
            Data_NetWork.Instance.chr_data[_selchr].level = BaseGame.item_lv_max + BaseGame.special_num;
        }

        return level;
    }

    /// <summary>
    /// 캐릭터 레벨셋팅
    /// </summary>
    /// <param name="_selchr"></param>
    /// <param name="_value"></param>
    public static void Set_ChrLevel(int _selchr, int _value)
    {
        // Uses the same encoding that Get_Chrlevel decodes: the stored value is _value plus
        // special_num, capped at item_lv_max plus special_num.
        Data_NetWork.Instance.chr_data[_selchr].level = _value + BaseGame.special_num;
        if (Data_NetWork.Instance.chr_data[_selchr].level > BaseGame.item_lv_max + BaseGame.special_num)
            Data_NetWork.Instance.chr_data[_selchr].level = BaseGame.item_lv_max + BaseGame.special_num;
    }

    /// <summary>
    /// 캐릭터의 선택된 아이템 상태여부 체크
    /// </summary>
    /// <param name="_selchr">캐릭터 인덱스</param>
    /// <returns></returns>
    public static bool Check_SelItem(int _selchr)
    {
        // Any value above 0 counts as selected, while Set_SelItem writes only 1 or 0.
        if (BaseGame.sel_item[_selchr] > 0) return true;
        else
            return false;
    }

    /// <summary>
    /// 캐릭터의 선택된 아이템 상태여부 저장
    /// </summary>
    /// <param name="_selchr">캐릭터 인덱스</param>
    /// <returns></returns>
    public static void Set_SelItem(int _selchr, bool _isActive)
    {
        BaseGame.sel_item[_selchr] = ((_isActive) ? 1 : 0);
    }

    /// <summary>
    /// 아이템의 지속시간을 얻어온다
    /// </summary>
    /// <param name="_index">아이템 인덱스</param>
    /// <param name="_level">아이템의 레벨</param>
    /// <returns></returns>
    public static float Get_ItemUseTime(int _index, int _level)
    {
        // Duration uses the same base-plus-per-level formula as Get_Ability; there is no separate
        // duration column.
        return Get_Ability(_index, _level);
    }

    /// <summary>
    /// 스킬의 지속시간을 얻어온다
    /// </summary>
    /// <param name="_index">아이템 인덱스</param>
    /// <param name="_level">아이템의 레벨</param>
    /// <returns></returns>
    public static float Get_SkillUseTime(int _index, int _level)
    {
        return Get_Ability(_index, _level);
    }

    public static int Get_UseTime(int _itemindex)
    {
        // usetime is a flat table value and is not scaled by level.
        return Data_Game.instance.datagame[_itemindex].usetime;
    }

    /// <summary>
    /// default 어빌리티얻어옴
    /// </summary>
    /// <param name="_itemindex"></param>
    /// <returns></returns>
    public static float Get_BasicAbility(int _itemindex)
    {
        return Data_Game.instance.datagame[_itemindex].ability;
    }

    /// <summary>
    /// 레벨업어빌리티얻어옴
    /// </summary>
    /// <param name="_itemindex"></param>
    /// <returns></returns>
    public static float Get_plusAbility(int _itemindex)
    {
        return Data_Game.instance.datagame[_itemindex].plus;
    }

    /// <summary>
    /// 총어빌리티 얻어옴
    /// </summary>
    /// <param name="_level"></param>
    /// <returns></returns>
    public static float Get_Ability(int _itemindex, int _level)
    {
        // Level 1 yields the base ability, and each level above it adds plus once; levels of 0 or
        // below are treated as level 1. Example: ability 3 and plus 0.5 at level 4 give 3 + 0.5 *
        // 3 = 4.5.
        int templevel = _level - 1;
        if (templevel < 0) templevel = 0;


        return Get_BasicAbility(_itemindex) + (Get_plusAbility(_itemindex) * templevel);
    }

    /// <summary>
    /// 펫의 파이버타임얻어옴
    /// </summary>
    /// <param name="_itemindex"></param>
    /// <returns></returns>
    public static float Get_PetFeverTime(int _itemindex)
    {
        // templev is the pet's position counted from PET_0.
        int templev = _itemindex - ITEMS.PET_0;
        float temptime = Get_UseTime(_itemindex);

        // Only PET_0 scales with its pet level through Get_Ability; every other pet keeps the flat
        // usetime. If PET_0 is not owned, Get_PetLevel returns -1, which Get_Ability treats as
        // level 1, so the time is the base ability.
        if (templev == 0)
        {
            temptime = Get_Ability(_itemindex, Get_PetLevel(templev));
        }

        // The head item slot of the selected character adds the mask ability to every pet's time
        // once it is at level 1 or above.
        int temp = Get_ChrItemlevel(BaseGame.sel_chr, (int)SHOP_EQUIPMENT.HEAD);
        if (temp > 0)
        {
            temptime += Get_Ability(ITEMS.ABILITY_MASK, temp);
        }

        return temptime;
    }

    /// <summary>
    /// 히어로 HP 데이터
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public static int Get_ChrHp(int _index, int _level)
    {
        int temphp = 0;
        // The character's row in datagame sits at CHR_0 plus _index. HP is that row's ability
        // value at the given level, truncated to int.
        temphp = (int)Get_Ability(ITEMS.CHR_0 + _index, _level);

        //히어로 튜토리얼 명중 방지
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
        {
            // In the tutorial scene, identified by Application.loadedLevelName, HP is fixed at
            // 1000 whatever the level.
            temphp = 1000;
        }

        return temphp;
    }

    /// <summary>
    /// 코인 업글로 인한 아이템
    /// </summary>
    /// <param name="_pos"></param>
    public static void Create_Item(UnityEngine.Vector3 _pos, Vector3 _scale)
    {
        // 아이템 결정
        int templ = Random.Range(0, 200);

        // Random.Range with ints excludes the upper bound, so the roll is 0 to 199. When the
        // previous index stored in getitem is above 1, every roll above 1 is forced to 1. Example:
        // getitem 3 with roll 150 gives 1; getitem 0 with roll 150 falls through and rerolls to 0
        // to 5; getitem 3 with roll 0 keeps 0.
        if (BaseGame.getitem > 1 && templ > 1)
        {
            templ = 1;
        }
        else if (templ > 7)
        {
            // Rolls above 7 are redrawn uniformly from 0 to 5, while rolls 0 to 6 are kept as they
            // are.
            templ = Random.Range(0, 6);
        }
        else if (templ == 7)
        {
            // Index 7 survives only while the ORB count is 0 and game_vieworb is at most 1.
            // Otherwise it is rerolled into 0 to 5, which limits how often it can appear in a run.
            if (BaseGame.game_count[(int)MCOUNT_TYPE.ORB] > 0 || BaseGame.game_vieworb > 1)
            {
                templ = Random.Range(0, 6);
            }
            else
            {
                // game_vieworb counts each index-7 drop that was allowed, and it feeds the limit
                // tested above.
                BaseGame.game_vieworb++;

            }
        }
        // The chosen index is stored, so the next call can apply the getitem rule above.
        BaseGame.getitem = templ;

        BaseGame.boardcontrol.Create_GameItem(OBJ_KIND.ITEM, templ, _pos, _scale);
    }

    /// <summary>
    /// 리스트 초기화
    /// </summary>
    /// <param name="_itemlist"></param>
    public static void Init_itemList(List<GameObject> _itemlist)
    {
        for (int i = 0; i < _itemlist.Count; i++)
        {
            // DestroyImmediate removes each object at once rather than at the end of the frame;
            // Clear then leaves the caller with an empty list.
            GameObject.DestroyImmediate(_itemlist[i]);
        }
        _itemlist.Clear();
    }

    /// <summary>
    /// 초대리스트 초기화
    /// </summary>
    /// <param name="_listinfo"></param>
    public static void Init_ListInfo(List<Invate_Info> _listinfo)
    {
        for (int i = 0; i < _listinfo.Count; i++)
        {
            // Each slot is set to null before Clear empties the list.
            _listinfo[i] = null;
        }
        _listinfo.Clear();
    }

    /// <summary>
    /// 로딩팝업
    /// </summary>
    /// <param name="_isActive"></param>
    public static void Set_LoadingImg(bool _isActive)
    {
        // Both states are sent by message name to the same 51_menu_loading panel.
        if (_isActive == true)
            Util.SendMessage_UiPanel("51_menu_loading", "Show_Loading");
        else
            Util.SendMessage_UiPanel("51_menu_loading", "Hide_Loading");
    }

    /// <summary>
    /// 사용자 기본 이미지
    /// </summary>
    /// <returns></returns>
    public static Texture2D Get_NormalImg()
    {
        // Loads from a Resources folder path; the as cast yields null if the asset is missing or
        // is not a Texture2D.
        return Resources.Load("img/kb_icon", typeof(Texture2D)) as Texture2D;
    }

    /// <summary>
    /// 닉네임 표시
    /// </summary>
    /// <param name="_nickname"></param>
    /// <returns></returns>
    public static string Get_NickName(string _nickname)
    {
        string tempstr = string.Empty;

        // A null nickname returns an empty string. Names longer than 8 characters are cut to the
        // first 8 plus "...", so "abcdefghij" becomes "abcdefgh...". Length counts UTF-16 code
        // units, so a character outside the basic plane counts as two.
        if (_nickname != null)
        {
            if (_nickname.Length > 8)
            {
                tempstr = string.Format("{0}...", _nickname.Substring(0, 8));
            }
            else
            {
                tempstr = _nickname;
            }
        }

        return tempstr;
    }

    /// <summary>
    /// 인게임 특수템 체크 저장
    /// </summary>
    /// <param name="_itemid"></param>
    /// <param name="_count"></param>
    public static void Plus_GameUseItem(int _itemid, int _count)
    {
        bool tempcheck = false;

        // Linear search by ID: the first matching entry's count is raised in place and the search
        // stops. With no match a new entry is appended, so the list keeps one entry per ID as long
        // as additions come through this method.
        for (int i = 0; i < BaseGame.Use_itemlist.Count; i++)
        {
            if (BaseGame.Use_itemlist[i].ID == _itemid)
            {
                tempcheck = true;
                BaseGame.Use_itemlist[i].CNT += _count;
                break;
            }
        }
        if (tempcheck == false)
        {
            Set_GameUseItem(_itemid, _count);
        }
    }

    /// <summary>
    /// 인게임 특수템 카운트 불러오기
    /// </summary>
    /// <param name="_itemid"></param>
    /// <returns></returns>
    public static int Get_GameUseItem(int _itemid)
    {
        // Returns the count of the first entry with the ID, or 0 when the ID was never recorded.
        int tempcnt = 0;
        for (int i = 0; i < BaseGame.Use_itemlist.Count; i++)
        {
            if (BaseGame.Use_itemlist[i].ID == _itemid)
            {
                tempcnt = BaseGame.Use_itemlist[i].CNT;
                break;
            }
        }

        return tempcnt;
    }

    /// <summary>
    /// 인게임 특수템 설정
    /// </summary>
    /// <param name="_itemid"></param>
    public static void Set_GameUseItem(int _itemid, int _count)
    {
        // Appends without checking for the ID. Called directly with an existing ID, it adds a
        // second entry, and Get_GameUseItem reads only the first.
        IDLV_INFO temp = new IDLV_INFO();

        temp.ID = _itemid;
        temp.CNT = _count;

        BaseGame.Use_itemlist.Add(temp);
    }

    /// <summary>
    /// 인게임 특수템 초기화
    /// </summary>
    public static void Init_GameUseItem()
    {
        BaseGame.Use_itemlist.Clear();
    }
    #endregion

    #region .....츨습기능, 골드계산, 유저정보 받아오기
    /// <summary>
    /// Checks whether the balance covers the count without deducting anything. FREE always returns
    /// true, and a pay type not listed returns false.
    /// </summary>
    public static bool Load_Pay(PAY_TYPE _type, int _count)
    {
        bool flag = false;

        if (_type == PAY_TYPE.COIN)
        {
            if (GameParms.GetCoin() >= _count)
                flag = true;
        }
        else if (_type == PAY_TYPE.DRAGONBALL)
        {
            if (GameParms.Get_Dragonball() >= _count)
                flag = true;
        }
        else if (_type == PAY_TYPE.JOOMUCK)
        {
            if (Get_Joomuck() >= _count)
                flag = true;
        }
        else if (_type == PAY_TYPE.FREE)
        {
            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// 결제 기능
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_use"></param>
    /// <returns></returns>
    public static bool Use_Pay(PAY_TYPE _type, int _use)
    {
        bool flag = false;
        int templ = 0;

        // Each currency path computes the balance after the charge and commits it only if it is
        // zero or more, so a failed payment leaves the balance untouched. Example: 100 coins and a
        // price of 120 give -20, which returns false and keeps 100.
        if (_type == PAY_TYPE.COIN)
        {
            templ = GameParms.GetCoin() - _use;
            if (templ >= 0)
            {
                GameParms.SetCoin(templ);
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else if (_type == PAY_TYPE.DRAGONBALL)
        {
            templ = GameParms.Get_Dragonball() - _use;
            if (templ >= 0)
            {
                GameParms.Set_Dragonball(templ);
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else if (_type == PAY_TYPE.JOOMUCK)
        {
            templ = Get_Joomuck() - _use;
            if (templ >= 0)
            {
                Set_Joomuck(templ);
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else if (_type == PAY_TYPE.FREE)
        {
            flag = true;
        }

        // Pay types other than the four handled return false and charge nothing.
        return flag;
    }

    /// <summary>
    /// 여의주
    /// </summary>
    /// <returns></returns>
    public static int Get_Joomuck()
    {
        return Data_NetWork.Instance.joomuck;
    }
    /// <summary>
    /// 여의주 계산
    /// </summary>
    /// <param name="_value"></param>
    public static void Set_Joomuck(int _value)
    {
        Data_NetWork.Instance.joomuck = _value;
    }
    public static void Plus_Joomuck(int _plus)
    {
        // Changes the balance in Data_NetWork without saving; Plus_GetItem calls Save_Data after
        // its switch.
        int templ = Get_Joomuck() + _plus;
        Set_Joomuck(templ);
    }
    #endregion

    #region .....친구, 초대이미지
    /// <summary>
    /// 친구 정보에서 초대 리스트 체크
    /// </summary>
    /// <param name="_info"></param>
    /// <param name="_id"></param>
    /// <param name="_nowtime"></param>
    /// <returns></returns>
    public static bool Check_InvateFri(List<Invate_Info> _info, string _id, long _nowtime)
    {
        // Only the first entry with this ID is considered. The friend counts as invited while the
        // current time is still before the stored time; at or after that time, or when no entry
        // exists, the result is false.
        Invate_Info temp = _info.Find(
            delegate(Invate_Info _invateinfo)
            {
                return _invateinfo.id == _id;
            }
            );

        if (temp != null)
        {
            if (_nowtime < temp.time)
                return true;
            else
                return false;
        }

        return false;
    }

    /// <summary>
    /// 펫 언락된 상황 체크
    /// </summary>
    public static void Check_PetUnlock(PCOUNT_TYPE _type, int _value)
    {

    }

    /// <summary>
    /// 카톡 팝업 하단에 나오는 문구
    /// </summary>
    /// <param name="_nickname">상대방의 닉네임</param>
    /// <param name="_isInvate">초대인지 검색인지</param>
    public static void Set_KaKaoPopupText(string _nickname, bool _isInvate)
    {
        // Both branches set popupmessagetext for the popup and sendmessagetext for the outgoing
        // message, each built from localized templates.
        if (_isInvate == true)
        {
            //초대팝업
            Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "KAKAO_INVATE_POP", 0), _nickname);

            // Random.Range(0, 3) picks template variant 0, 1 or 2.
            string temptext = Text_Game.Get_text(TestType.Common, "KAKAO_INVATE_TEXT00", Random.Range(0, 3));
            // When notice_event equals 100, the event template replaces the random variant.
            if (Data_NetWork.Instance.notice_event == 100)
            {
                temptext = Text_Game.Get_text(TestType.Common, "KAKAO_INVATE_EVENT", 0);
            }
            Data_NetWork.Instance.sendmessagetext = string.Format(temptext, SaveLoad.instance.Get_UserInfo().username);
        }
        else
        {
            //메세지팝업
            Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "KAKAO_MESSAGE_POP", 0), _nickname);

            // The message template is formatted twice: first with the fixed literal, then the
            // result again with the user's own name.
            string temptext = string.Format(Text_Game.Get_text(TestType.Common, "KAKAO_MESSAGE_TEXT00", Random.Range(0, 3)), "好友xxx");

            Data_NetWork.Instance.sendmessagetext = string.Format(temptext, SaveLoad.instance.Get_UserInfo().username);
        }
    }

    /// <summary>
    /// 선물하기 리스트중 초대리스트에 있는 인원 제거
    /// </summary>
    /// <param name="_item"></param>
    /// <param name="_invate"></param>
    /// <returns></returns>
    public static List<RankFriendInfo> Get_Friend(List<RankFriendInfo> _item, List<Invate_Info> _invate)
    {
        RankFriendInfo temp;
        // The result is a shallow copy, so the caller's list is unchanged, and the same
        // RankFriendInfo objects appear in both lists.
        List<RankFriendInfo> result = new List<RankFriendInfo>();
        foreach (RankFriendInfo item in _item)
        {
            result.Add(item);
        }

        for (int i = 0; i < _invate.Count; i++)
        {
            temp = result.Find(
                delegate(RankFriendInfo _invateinfo)
                {
                    // Each pass removes the first entry that matches this invite ID.
                    return _invateinfo.ID == _invate[i].id;
                }
                );
            // Friends with no matching invite stay in the result, and invites with no matching
            // friend are skipped.
            if (temp != null)
                result.Remove(temp);
        }

        return result;
    }

    /// <summary>
    /// 카톡 선물보내기에 하루 저장된 받은정보 초기화
    /// </summary>
    /// <param name="_info"></param>
    public static void Remove_SaveFriend(List<Invate_Info> _info)
    {
        Invate_Info temp;
        // The current time is read once, and expiry is a strict comparison, so an entry whose time
        // equals it is kept.
        long tempnow = Util.Get_NowTime();
        // Each loop step removes at most one expired entry, found by searching from the start.
        // The loop runs once per entry it started with, so every expired entry is removed.
        for (int i = _info.Count - 1; i >= 0; i--)
        {
            temp = _info.Find(
                delegate(Invate_Info _invateinfo)
                {
                    return tempnow > _invateinfo.time;
                }
                );
            if (temp != null)
                _info.Remove(temp);
        }
    }
    #endregion

    #region .....주간미션
    /// <summary>
    /// 주간 미션의 횟수를 플러스 시킨다
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_value"></param>
    public static void Plus_WCount(WCOUNT_TYPE _type, int _value)
    {
        // Weekly mission target types are stored as the WCOUNT_TYPE value plus 200, so the lookup
        // adds 200. If no active weekly mission targets this type, nothing is counted.
        int tempchecki = Check_WCountIndex((int)_type + 200);

        if (tempchecki < 0)
            return;

        // Types not listed in this switch are ignored, even when a mission targets them.
        switch (_type)
        {
            case WCOUNT_TYPE.WALL:
            case WCOUNT_TYPE.NPC:
            case WCOUNT_TYPE.DISTANCE:
            case WCOUNT_TYPE.COMBO:
            case WCOUNT_TYPE.FEVER:
            case WCOUNT_TYPE.SCORE:
            case WCOUNT_TYPE.TRAP:
            case WCOUNT_TYPE.COIN:
            case WCOUNT_TYPE.LEVELUP:
            case WCOUNT_TYPE.STAR:
            case WCOUNT_TYPE.SENDPUNCH:
            case WCOUNT_TYPE.CHANGE_COIN:
            case WCOUNT_TYPE.CHANGE_PUNCH:
            case WCOUNT_TYPE.PLAY_GAME:
            case WCOUNT_TYPE.MISSION:
            case WCOUNT_TYPE.ITEM_USE:
            case WCOUNT_TYPE.ITEM_UP:
            case WCOUNT_TYPE.REVIVAL:
            case WCOUNT_TYPE.LUCKBAG:
            case WCOUNT_TYPE.MAGNET:
            case WCOUNT_TYPE.GOLD_COIN:
            case WCOUNT_TYPE.SLIVER_COIN:
            case WCOUNT_TYPE.FOOD:
            case WCOUNT_TYPE.FEATHER:
                // The counter array is indexed by the plain enum value, without the 200 offset,
                // and _value is added to the stored count.
                SaveLoad.instance.Get_Data().week_missionk[(int)_type] += _value;
                break;
            //주간미션의 저장값을 _value로 바꿀때
            case WCOUNT_TYPE.WMISSION_1:
                SaveLoad.instance.Get_Data().week_missionk[(int)_type] = _value;
                break;
        }
    }

    /// <summary>
    /// 주간 미션의 index를 가져온다
    /// </summary>
    public static void Init_WCountIndex()
    {
        // Copies each saved mission's target type, data[1], into weekms_index by position.
        // weekms_index must be at least as long as weekms, and until it is set, Check_WCountIndex
        // returns -1.
        Weekms_Info[] tempinfo = SaveLoad.instance.Get_Data().weekms;

        for (int i = 0; i < tempinfo.Length; i++)
            BaseGame.weekms_index[i] = tempinfo[i].data[1];// 목표타입
    }

    /// <summary>
    /// 주간 미션의 인덱스를 체크한다
    /// </summary>
    /// <param name="_index"></param>
    public static int Check_WCountIndex(int _index)
    {
        int tempcheck = -1;

        if (BaseGame.weekms_index == null)
            return tempcheck;

        // Scans only the first weekms_count slots and returns the slot of the first match, or -1.
        for (int i = 0; i < BaseGame.weekms_count; i++)
        {
            if (BaseGame.weekms_index[i] == _index)
            {
                tempcheck = i;
                break;
            }
        }

        return tempcheck;
    }

    /// <summary>
    /// 주간미션의 완료 유무
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static bool Check_WMission(int _index)
    {
        // A mission is complete once its check progress reaches data[2] of the same record;
        // reaching it exactly counts as done.
        if (SaveLoad.instance.Get_WeekInfo(_index).check >= SaveLoad.instance.Get_WeekInfo(_index).data[2])
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 보상품을 string으로 보내주기
    /// </summary>
    /// <param name="_baseItemIdCnt"></param>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static string Get_InvateItemSub(int[] _baseItemIdCnt, int _index)
    {
        // The array holds pairs of item ID and count, so reward 1 reads elements 2 and 3. Example:
        // {5, 100, 7, 3} with _index 1 gives item 7 and count 3, formatted as name, count and
        // unit.
        int templ = _baseItemIdCnt[_index * 2];
        int tempc = _baseItemIdCnt[_index * 2 + 1];

        return string.Format("{0} {1}{2}", Get_ItemName(templ), tempc, Text_Game.Get_Unit(templ));
    }
    #endregion

    #region .....누적카운트
    /// <summary>
    /// 현재기록은 홀수 최다기록은 짝수 배열에 저장(2칸씩)
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_value"></param>
    public static void Set_SCount(SGAME_DATA _type, float _value)
    {
        if (BaseGame.game_sdata == null)
            return;

        int _index = (int)_type;                // 홀수 배열인덱스
        // The value is split over two consecutive slots, and the pair always sums back to it: 7
        // gives (int)3.5 = 3 and 7 - 3 = 4. The array must have a slot at _index + 1.
        int _half = (int)(_value / 2);       // 반으로 나뉘어진 값

        BaseGame.game_sdata[_index] = _half;
        BaseGame.game_sdata[_index + 1] = _value - _half;     // + 1 배열은 _value에서 _half를 감한값을 더해준다
    }

    /// <summary>
    /// 값을 누적 시켜준다(둘의 값을 비교하여 적은곳에 누적)
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_value"></param>
    public static void Plus_SCount(SGAME_DATA _type, float _value)
    {
        if (BaseGame.game_sdata == null)
            return;

        int _index = (int)_type;                // 홀수 배열인덱스

        // Adds to whichever slot is smaller, or to the first when they are equal, which keeps the
        // two halves close. Example: slots 3 and 4 plus 2 give 5 and 4.
        if (BaseGame.game_sdata[_index] > BaseGame.game_sdata[_index + 1])
            BaseGame.game_sdata[_index + 1] += _value;
        else
            BaseGame.game_sdata[_index] += _value;
    }

    /// <summary>
    /// 두배열의 값을 더한뒤 돌려준다
    /// </summary>
    /// <param name="type"></param>
    public static float Get_SCount(SGAME_DATA type)
    {
        if (BaseGame.game_sdata == null)
            return 0;

        float count = 0;

        // Sums exactly the two slots starting at the type's index, which recovers the total kept
        // by Set_SCount and Plus_SCount.
        for (int i = (int)type; i < (int)type + 2; i++)
            count += BaseGame.game_sdata[i];

        return count;
    }

    #endregion


    #region .....OLD Rank
    /// <summary>
    /// 친구 데이터 객체변환
    /// </summary>
    /// <returns></returns>
    public static int Create_FrData()
    {
        //랭킹 순서
        Data_NetWork.Instance.MainFriendsinfo.Sort(SortList);

        //나의 랭킹 순위
        Check_MyRankInfo();

        // The shared friend list has already been sorted in place by rank and the player's ranks
        // updated; the count is returned last.
        return Data_NetWork.Instance.MainFriendsinfo.Count;
    }

    public static void Check_MyRankInfo()
    {
        // Finds the player's own entry in the friend list by user ID.
        string _myid = Util_Setting.Get_UserId();
        List<RankFriendInfo> temprank = Data_NetWork.Instance.MainFriendsinfo;
        RankFriendInfo temp = temprank.Find(
            delegate(RankFriendInfo _data)
            {
                return _data.ID == _myid;
            }
            );
        if (temp != null)
        {
            // Both ranks still at Init_Rank means no rank has been recorded yet, so both take the
            // current rank.
            if (BaseGame.myrank == BaseGame.Init_Rank && BaseGame.mylastrank == BaseGame.Init_Rank)
            {
                BaseGame.myrank = temp.Rank;
                BaseGame.mylastrank = temp.Rank;
            }
            else if (BaseGame.myrank > temp.Rank)
            {
                // A smaller rank number is an improvement, so the old rank moves to mylastrank. A
                // worse or equal rank changes neither field.
                BaseGame.mylastrank = BaseGame.myrank;
                BaseGame.myrank = temp.Rank;
            }
        }
        else
        {
            // With no entry for the player, both ranks fall back to Basic_Rank.
            BaseGame.myrank = BaseGame.Basic_Rank;
            BaseGame.mylastrank = BaseGame.Basic_Rank;
        }
    }

    /// <summary>
    /// 순위 정렬하기
    /// </summary>
    /// <param name="p1"></param>
    /// <param name="p2"></param>
    /// <returns></returns>
    public static int SortList(RankFriendInfo p1, RankFriendInfo p2)
    {
        // Sorts ascending by Rank. Ties compare as equal, and List.Sort is not stable, so friends
        // with the same rank may end up in any order.
        // 1차 정렬 기준: 순위
        if (p1.Rank < p2.Rank)
        {
            return -1;
        }
        else if (p1.Rank > p2.Rank)
        {
            return 1;
        }
        return 0;
    }
    #endregion

    #region .....게임 결과
    /// <summary>
    /// 시작전 게임포인트 초기화
    /// </summary>
    public static void Init_GamePoint(int _point)
    {
        // Sets the base points and zeroes the per-run bonus. Add_GamePoint adds only to
        // gamepoint_plus, so this call comes before that run's additions.
        Data_NetWork.Instance.gamepoint = _point;
        Data_NetWork.Instance.gamepoint_plus = 0;
    }
    /// <summary>
    /// 게임포인트 계산
    /// </summary>
    public static void Add_GamePoint(int _pluspoint)
    {
        Data_NetWork.Instance.gamepoint_plus += _pluspoint;
    }
    #endregion

}
