using System.IO;
using System.Text.Json;

/// <summary>
/// The second local save: OtherData (energy cost of each stage and its flags), kept as JSON in a
/// file under Globle.WriteablePath next to the SaveLoad file.
/// </summary>
public class SaveLoad_Other {
    static SaveLoad_Other _instance = null;
    static readonly JsonSerializerOptions m_options = new JsonSerializerOptions { IncludeFields = true };

    private OtherData m_data;

    public static SaveLoad_Other instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SaveLoad_Other();
                _instance.Load_Data();
            }
            return _instance;
        }
    }

    string Get_Path()
    {
        return Path.Combine(Globle.WriteablePath, "otherdata.json");
    }

    void Load_Data()
    {
        string temppath = Get_Path();
        if (File.Exists(temppath))
            m_data = JsonSerializer.Deserialize<OtherData>(File.ReadAllText(temppath), m_options);
        else
            m_data = new OtherData();
    }

    void Save_Data()
    {
        Directory.CreateDirectory(Globle.WriteablePath);
        File.WriteAllText(Get_Path(), JsonSerializer.Serialize(m_data, m_options));
    }

    public void Reset()
    {
        m_data = new OtherData();
        Save_Data();
    }

    public OtherData Get_Data()
    {
        return m_data;
    }

    /// <summary>
    /// 各关卡消耗的拳头数
    /// </summary>
    public int[] Get_Stagepunch()
    {
        return m_data.stage_punch;
    }

    /// <summary>
    /// Stores the PUNCH of each MS row for stage GN and marks this device as holding the stage
    /// table (save[bidMachine] = 1), so the title screen stops asking for the week again.
    /// </summary>
    public void Set_MissionPunch(WEEK_DATA _week)
    {
        for (int i = 0; i < _week.MS.Count; i++)
        {
            MS_DATA tempms = _week.MS[i];
            m_data.stage_punch[tempms.GN] = tempms.PUNCH;
        }
        m_data.save[(int)SAVEOTHER_STATE.SAVE_DATA] = 1;
        Save_Data();
    }
}
