using System.IO;
using System.Text.Json;

/// <summary>
/// The local save: UserData (options, stages, selections, weekly missions and the account) kept
/// as JSON in a file under Globle.WriteablePath and read back on first use.
/// </summary>
public class SaveLoad {
    static SaveLoad _instance = null;
    static readonly JsonSerializerOptions m_options = new JsonSerializerOptions { IncludeFields = true };

    private UserData m_data;

    public static SaveLoad instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SaveLoad();
                _instance.Load_Data();
            }
            return _instance;
        }
    }

    string Get_Path()
    {
        return Path.Combine(Globle.WriteablePath, "userdata.json");
    }

    #region .....读取/保存
    void Load_Data()
    {
        // A new install starts from the reset values, userid "NULL".
        string temppath = Get_Path();
        if (File.Exists(temppath))
            m_data = JsonSerializer.Deserialize<UserData>(File.ReadAllText(temppath), m_options);
        else
            m_data = New_Data();
    }

    public void Save_Data()
    {
        Directory.CreateDirectory(Globle.WriteablePath);
        File.WriteAllText(Get_Path(), JsonSerializer.Serialize(m_data, m_options));
    }

    /// <summary>
    /// Back to a new install (logout, withdrawal), saved at once.
    /// </summary>
    public void Reset()
    {
        m_data = New_Data();
        Save_Data();
    }

    UserData New_Data()
    {
        UserData tempdata = new UserData();
        // 0 sound, 1 effect, 2 push, 3 quality: all on
        for (int i = 0; i < tempdata.option.Length; i++)
            tempdata.option[i] = true;
        // UserData leaves its stage and weekly entries null.
        for (int i = 0; i < tempdata.stage_data.Length; i++)
            tempdata.stage_data[i] = new Stage_Info();
        for (int i = 0; i < tempdata.weekms.Length; i++)
            tempdata.weekms[i] = new Weekms_Info();
        return tempdata;
    }
    #endregion

    #region .....数据
    public UserData Get_Data()
    {
        return m_data;
    }

    public UserInfo Get_UserInfo()
    {
        return m_data.userinfo;
    }

    public void setUser_Info(UserInfo _info)
    {
        m_data.userinfo = _info;
    }

    public Weekms_Info Get_WeekInfo(int _index)
    {
        return m_data.weekms[_index];
    }

    /// <summary>
    /// Before the login reply is applied: stage records, pets, run items and character items go
    /// back to their reset values, so what the server leaves out does not keep old values. The
    /// stage missions (stage_data[].data) come from the week data and are kept.
    /// </summary>
    public void Init_SerVerData()
    {
        for (int i = 0; i < m_data.stage_data.Length; i++)
        {
            m_data.stage_data[i].star = 0;
            m_data.stage_data[i].score = 0;
        }

        Data_NetWork tempnet = Data_NetWork.Instance;
        for (int i = 0; i < tempnet.pet_level.Length; i++)
            tempnet.pet_level[i] = -1;
        for (int i = 0; i < tempnet.menuitem_buy.Length; i++)
            tempnet.menuitem_buy[i] = 0;
        for (int i = 0; i < tempnet.chr_data.Length; i++)
            tempnet.chr_data[i] = new Chr_Info();
    }

    /// <summary>
    /// Week data: each MS row is the mission pair of stage GN, stored as
    /// [type, goal, reward item, reward count] x 2; each AC row is weekly mission AIDX, stored as
    /// [id, count type, goal, reward item, reward count] with its progress cleared.
    /// </summary>
    public void Set_MissionData(WEEK_DATA _week)
    {
        for (int i = 0; i < _week.MS.Count; i++)
        {
            MS_DATA tempms = _week.MS[i];
            int[] tempdata = m_data.stage_data[tempms.GN].data;
            tempdata[(int)MISSION_VALUE.MID] = tempms.MID;
            tempdata[(int)MISSION_VALUE.VL] = tempms.VL;
            tempdata[(int)MISSION_VALUE.RWID] = tempms.RWID;
            tempdata[(int)MISSION_VALUE.RWVL] = tempms.RWVL;
            tempdata[(int)MISSION_VALUE.MID2] = tempms.MID2;
            tempdata[(int)MISSION_VALUE.VL2] = tempms.VL2;
            tempdata[(int)MISSION_VALUE.RWID2] = tempms.RWID2;
            tempdata[(int)MISSION_VALUE.RWVL2] = tempms.RWVL2;
        }

        for (int i = 0; i < _week.AC.Count; i++)
        {
            AC_DATA tempac = _week.AC[i];
            Weekms_Info tempinfo = new Weekms_Info();
            tempinfo.data[0] = tempac.AID;
            tempinfo.data[1] = tempac.TID;
            tempinfo.data[2] = tempac.VL;
            tempinfo.data[3] = tempac.RWID;
            tempinfo.data[4] = tempac.RWVL;
            m_data.weekms[tempac.AIDX] = tempinfo;
        }
    }
    #endregion
}
