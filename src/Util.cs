using System;
using UnityEngine;

/// <summary>
/// Helpers every panel uses: messages to panels by name, panel moves, scene changes, times and
/// small conversions.
/// </summary>
public class Util {
    #region .....面板消息
    /// <summary>
    /// Sends a message to a UI panel. A hidden panel is found in the scene's registry
    /// (Ui_Control / UiGame_Control), switched on, then given the message.
    /// </summary>
    /// <param name="_objname">panel name</param>
    /// <param name="_method">method name</param>
    public static void SendMessage_UiPanel(string _objname, string _method)
    {
        GameObject tempobj = Find_Panel(_objname, true);
        if (tempobj != null)
            tempobj.SendMessage(_method);
    }

    /// <summary>
    /// 向对象发送消息
    /// </summary>
    public static void SendMessage_Obj(string _objname, string _method)
    {
        GameObject tempobj = Find_Panel(_objname, true);
        if (tempobj != null)
            tempobj.SendMessage(_method);
    }

    /// <summary>
    /// 向对象发送消息(带参数)
    /// </summary>
    public static void SendMessage_Obj(string _objname, string _method, string _value)
    {
        GameObject tempobj = Find_Panel(_objname, true);
        if (tempobj != null)
            tempobj.SendMessage(_method, _value);
    }

    /// <summary>
    /// Looks the name up in the scene's panel registry first (it holds hidden panels too), then in
    /// the active objects. A registered panel is switched on when _isActive is true.
    /// </summary>
    static GameObject Find_Panel(string _objname, bool _isActive)
    {
        if (BaseGame.uicontrol != null && Find_Regist(BaseGame.uicontrol.m_uiObj, _objname) != null)
        {
            if (_isActive)
                BaseGame.uicontrol.Set_UiActive(_objname, true);
            return Find_Regist(BaseGame.uicontrol.m_uiObj, _objname);
        }
        if (BaseGame.uigamecontrol != null && Find_Regist(BaseGame.uigamecontrol.m_uiObj, _objname) != null)
        {
            if (_isActive)
                BaseGame.uigamecontrol.Set_UiActive(_objname, true);
            return Find_Regist(BaseGame.uigamecontrol.m_uiObj, _objname);
        }
        return GameObject.Find(_objname);
    }

    static GameObject Find_Regist(GameObject[] _list, string _objname)
    {
        if (_list == null)
            return null;
        for (int i = 0; i < _list.Length; i++)
        {
            if (_list[i] != null && _list[i].name == _objname)
                return _list[i];
        }
        return null;
    }
    #endregion

    #region .....面板移动
    /// <summary>
    /// Moves the panel into view (0,0) or out of view (0,1000); z is kept.
    /// </summary>
    /// <param name="_isShow">true: into view</param>
    /// <param name="_ispunch">true: replays the panel's own TweenScale from the start</param>
    public static void Move_Panel(GameObject _obj, bool _isShow, bool _ispunch = false)
    {
        if (_obj == null)
            return;

        float tempz = _obj.transform.localPosition.z;
        if (_isShow)
            Move_Panel(_obj, new Vector3(0, 0, tempz));
        else
            Move_Panel(_obj, new Vector3(0, 1000, tempz));

        if (_isShow && _ispunch)
        {
            TweenScale temptween = _obj.GetComponent<TweenScale>();
            if (temptween != null)
            {
                temptween.Reset();
                temptween.Play(true);
            }
        }
    }

    /// <summary>
    /// Moves a panel by name; a registered panel is switched on when shown.
    /// </summary>
    public static void Move_Panel(string _objname, bool _isShow)
    {
        Move_Panel(Find_Panel(_objname, _isShow), _isShow);
    }

    /// <summary>
    /// 面板移到指定位置
    /// </summary>
    public static void Move_Panel(GameObject _obj, Vector3 _pos)
    {
        if (_obj != null)
            _obj.transform.localPosition = _pos;
    }

    /// <summary>
    /// Shows (alpha 1) or hides (alpha 0) every widget under the object.
    /// </summary>
    public static void Ngui_ChildAlpha(GameObject _obj, bool _isView)
    {
        UIWidget[] tempwidget = _obj.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < tempwidget.Length; i++)
            tempwidget[i].alpha = _isView ? 1f : 0f;
    }
    #endregion

    #region .....场景
    /// <summary>
    /// Goes to the scene through Menu_Loading, whose Loading_Control loads BaseGame.loadState.
    /// </summary>
    public static void Next_Scenes(Scene_Type _scene)
    {
        BaseGame.loadState = _scene;
        Application.LoadLevelAsync(Scene_Type.Menu_Loading.ToString());
    }

    /// <summary>
    /// 保存后退出
    /// </summary>
    public static void Set_ApplicationQuit()
    {
        SaveLoad.instance.Save_Data();
        Application.Quit();
    }
    #endregion

    #region .....时间
    /// <summary>
    /// Now in milliseconds, on the scale of Common.ConvertJavaTimeStamp.
    /// </summary>
    public static long Get_NowTime()
    {
        return Common.ConvertJavaTimeStamp(DateTime.Now);
    }

    /// <summary>
    /// Seconds left from the server to an absolute time in seconds: now + _time.
    /// </summary>
    public static int Set_BeforeTime(int _time)
    {
        return (int)(Get_NowTime() / 1000) + _time;
    }

    /// <summary>
    /// Seconds to "mm:ss" ("h:mm:ss" from one hour up).
    /// </summary>
    public static string Convert_TimeText(long _time)
    {
        if (_time < 0)
            _time = 0;
        if (_time >= 3600)
            return string.Format("{0}:{1:00}:{2:00}", _time / 3600, (_time % 3600) / 60, _time % 60);
        return string.Format("{0:00}:{1:00}", _time / 60, _time % 60);
    }

    /// <summary>
    /// Seconds to "hh:mm:ss".
    /// </summary>
    public static string Convert_HourText(long _time)
    {
        if (_time < 0)
            _time = 0;
        return string.Format("{0:00}:{1:00}:{2:00}", _time / 3600, (_time % 3600) / 60, _time % 60);
    }

    /// <summary>
    /// Seconds to "mm:ss.ff".
    /// </summary>
    public static string Convert_MiliTimeText(float _time)
    {
        if (_time < 0)
            _time = 0;
        int tempmili = (int)(_time * 100);
        return string.Format("{0:00}:{1:00}.{2:00}", tempmili / 6000, (tempmili / 100) % 60, tempmili % 100);
    }
    #endregion

    #region .....其他
    /// <summary>
    /// Colour from 0-255 values.
    /// </summary>
    public static Color Get_Color(float _r, float _g, float _b)
    {
        return new Color(_r / 255f, _g / 255f, _b / 255f);
    }

    /// <summary>
    /// "5,10,20" -> {5, 10, 20}
    /// </summary>
    public static int[] Get_Split(string _text)
    {
        string[] tempstr = _text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        int[] tempint = new int[tempstr.Length];
        for (int i = 0; i < tempstr.Length; i++)
            tempint[i] = int.Parse(tempstr[i].Trim());
        return tempint;
    }

    /// <summary>
    /// Random int in [_min, _max) other than _except (_min when nothing else is left).
    /// </summary>
    public static int Except_Random(int _min, int _max, int _except)
    {
        if (_except < _min || _except >= _max)
            return UnityEngine.Random.Range(_min, _max);
        if (_max - _min < 2)
            return _min;

        int temprandom = UnityEngine.Random.Range(_min, _max - 1);
        if (temprandom >= _except)
            temprandom++;
        return temprandom;
    }

    /// <summary>
    /// Mission type to its BaseGame.game_count slot (MCOUNT_TYPE order, S_WALL = 0).
    /// </summary>
    public static int Index_Mission(MISSION_TYPE _type)
    {
        return (int)_type - (int)MISSION_TYPE.S_WALL;
    }

    // The character's body collider is the object "Chr"; its magnet range "00_magnet_collider"
    // only pulls items toward it (game_item).
    public static bool Check_ChrBody(string _name)
    {
        return _name == "Chr";
    }

    public static bool Check_ChrGet(string _name)
    {
        return _name == "Chr";
    }

    public static bool Check_ChrCrash(string _name)
    {
        return _name == "Chr";
    }
    #endregion
}
