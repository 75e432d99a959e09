using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every text the screens show, by TestType and key. Each type is a file under
/// Resources/text (Common.txt, Tutorial.txt, Mission.txt, Shop.txt), one "KEY&lt;TAB&gt;text" a line;
/// a key written on several lines holds several texts, picked by index (0 first). "\n" in a text
/// is a line break. A type is read by Init_text, or on its first use.
/// </summary>
public class Text_Game {
    static Dictionary<TestType, Dictionary<string, List<string>>> m_text = new Dictionary<TestType, Dictionary<string, List<string>>>();

    #region .....读取
    public static void Init_text(TestType _type)
    {
        Dictionary<string, List<string>> temptable = new Dictionary<string, List<string>>();
        TextAsset tempasset = Resources.Load("text/" + _type.ToString(), typeof(TextAsset)) as TextAsset;
        string[] templines = tempasset.text.Split('\n');
        for (int i = 0; i < templines.Length; i++)
        {
            string templine = templines[i].TrimEnd('\r');
            int temptab = templine.IndexOf('\t');
            if (temptab < 1)
                continue;

            string tempkey = templine.Substring(0, temptab);
            List<string> templist;
            if (!temptable.TryGetValue(tempkey, out templist))
            {
                templist = new List<string>();
                temptable.Add(tempkey, templist);
            }
            templist.Add(templine.Substring(temptab + 1).Replace("\\n", "\n"));
        }
        m_text[_type] = temptable;
    }

    public static void Clear_text(TestType _type)
    {
        m_text.Remove(_type);
    }

    static Dictionary<string, List<string>> Get_Table(TestType _type)
    {
        if (!m_text.ContainsKey(_type))
            Init_text(_type);
        return m_text[_type];
    }

    static bool Has_text(TestType _type, string _key)
    {
        return Get_Table(_type).ContainsKey(_key);
    }
    #endregion

    #region .....文字
    /// <summary>
    /// The text of the key (its _index-th one); the key itself when there is none.
    /// </summary>
    public static string Get_text(TestType _type, string _key, int _index = 0)
    {
        List<string> templist;
        if (Get_Table(_type).TryGetValue(_key, out templist) && _index >= 0 && _index < templist.Count)
            return templist[_index];
        return _key;
    }

    // 任务名称, 如 "击破墙壁"
    public static string Get_MissionTitle(MISSION_TYPE _type)
    {
        return Get_text(TestType.Mission, "MISSION_TITLE_" + (int)_type);
    }

    // 任务说明, {0} = 目标
    public static string Get_MissionTextSub(int _type, float _goal)
    {
        return string.Format(Get_text(TestType.Mission, "MISSION_SUB_" + _type), _goal);
    }

    // 每周任务名称
    public static string Get_WeekMissionTitle(int _id)
    {
        return Get_text(TestType.Mission, "WEEK_MISSION_" + _id);
    }

    /// <summary>
    /// Item description. Skills (400-403) are formats: {0} value, {1} unit.
    /// </summary>
    public static string Get_ItemSub(int _item)
    {
        return Get_text(TestType.Shop, "ITEM_SUB_" + _item);
    }

    // 能力值单位 (秒, %)
    public static string Get_AblityUnit(int _item)
    {
        return Get_text(TestType.Shop, "ABILITY_UNIT_" + _item);
    }

    // 物品数量单位 (个, 枚…)
    public static string Get_Unit(int _item)
    {
        if (Has_text(TestType.Shop, "UNIT_" + _item))
            return Get_text(TestType.Shop, "UNIT_" + _item);
        return Get_text(TestType.Shop, "UNIT");
    }

    // 宠物格子说明, {0} = 能力值
    public static string Get_PetBoxSub(int _index, int _level)
    {
        return Get_text(TestType.Shop, "PET_BOX_" + _index);
    }

    // 选中宠物的说明: 未拥有(等级 < 1) / 已拥有
    public static string Get_PetSelSub(int _index, int _level)
    {
        return Get_text(TestType.Shop, "PET_SEL_" + _index, (_level > 0) ? 1 : 0);
    }

    // 购买/升级窗口的物品说明
    public static string Get_ItemDecoExplain(int _item)
    {
        return Get_text(TestType.Shop, "ITEM_EXPLAIN_" + _item);
    }

    // 购买/升级窗口中数值旁的名称
    public static string Get_ChrMark(int _item)
    {
        return Get_text(TestType.Shop, "ITEM_MARK_" + _item);
    }
    #endregion
}
