/*
 * Holds the data of one mission in plain fields behind get/set properties that do no checks, so
 * any value, including null or a negative number, is stored exactly as given. Classification, type
 * and state are internal, while the rest are public. Two separate progress pairs each hold a
 * current count and a total.
 */
using UnityEngine;
using System.Collections.Generic;
public class Mission
{

    /// <summary>
    /// 任务分类
    /// </summary>
    int mission_Classify;
    internal int Mission_Classify
    {
        get { return mission_Classify; }
        set { mission_Classify = value; }
    }
    /// <summary>
    /// 任务类型
    /// </summary>
    MissionType mission_Type;
    internal MissionType Mission_Type
    {
        get { return mission_Type; }
        set { mission_Type = value; }
    }
    /// <summary>
    /// 任务状态
    /// </summary>
    MissionState mission_State;
    internal MissionState Mission_State
    {
        get { return mission_State; }
        set { mission_State = value; }
    }

    int iD;                     //任务ID
    public int ID
    {
        get { return iD; }
        set { iD = value; }
    }

    string name;                //任务名
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    
    /// <summary>
    /// The class never compares a current progress with its total, so a current value above the
    /// total, or a total of zero, is kept unchanged.
    /// </summary>
    int allProgessOne;          //全部进度1
    public int AllProgessOne
    {
        get { return allProgessOne; }
        set { allProgessOne = value; }
    }

    int progessOne;             //当前进度1
    public int ProgessOne
    {
        get { return progessOne; }
        set { progessOne = value; }
    }

    int allProgessTwo;          //全部进度2
    public int AllProgessTwo
    {
        get { return allProgessTwo; }
        set { allProgessTwo = value; }
    }

    int progessTwo;             //当前进度2
    public int ProgessTwo
    {
        get { return progessTwo; }
        set { progessTwo = value; }
    }

    string describe;            //任务描述
    public string Describe
    {
        get { return describe; }
        set { describe = value; }
    }

    /// <summary>
    /// The list reference itself is stored and returned, so a caller's changes to it show in this
    /// mission, and it stays null until set.
    /// </summary>
    List<MissionAward> mission_Award;//任务奖励
    public List<MissionAward> Mission_Award
    {
        get { return mission_Award; }
        set { mission_Award = value; }
    }

    string url;                  //url
    /// <summary>
    /// The string is kept as text with no format check.
    /// </summary>
    public string Url { get { return url; } set { url = value; } }
}
