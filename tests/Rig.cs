using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

// Set-up shared by the rule tests: a fresh engine, data folder and game state, server replies read
// from files, and the popup panel the error and shop rules end in.
static class Rig
{
    static readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    static Rig()
    {
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataDir);
        // Unless a server stand-in is mapped, requests go to a closed local port and fail at once.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_HOST_MAP")))
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "play.server.example=127.0.0.1:1");
    }

    public static void Fresh()
    {
        Engine.Reset();
        if (Directory.Exists(dataDir))
            Directory.Delete(dataDir, true);
        Data_NetWork.Instance.DestroyIns();
        Reload();
        Globle.User_Info = new UserInfo();
        Globle.is_tourist = false;
        QQMainPanel.StartLogin = true;
        BaseGame.buyinfo = null;
        BaseGame.game_sdata = null;
        BaseGame.clearGlobalData();
        // The rest as a new start has them.
        BaseGame.buy_select = 0;
        BaseGame.game_state = default(GAME_STATE);
        BaseGame.game_type = GAME_TYPE.NORMAL;
        BaseGame.game_count = null;
        BaseGame.mission = null;
        BaseGame.isPause = false;
        BaseGame.isTutorial = false;
        BaseGame.gamecontrol = null;
        BaseGame.gameui = null;
        BaseGame.effectfont = null;
        BaseGame.isfever = false;
        BaseGame.fever_cnt = 0;
        BaseGame.fever_active_cnt = 0;
        BaseGame.isViewNotice = false;
        BaseGame.myrank = BaseGame.mylastrank = BaseGame.Init_Rank;
    }

    // Drops the loaded saves: the next use reads them from file again.
    public static void Reload()
    {
        typeof(SaveLoad).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(SaveLoad_Other).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // A server reply as WWW hands it to the callbacks.
    public static WWW Reply(string json)
    {
        string path = Path.Combine(dataDir, "replies", Guid.NewGuid().ToString("N") + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, json);
        return new WWW("file://" + path);
    }

    // Calls a private method of the game (button handlers, reply callbacks).
    public static object Call(object target, string method, params object[] args)
    {
        try
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            return null;
        }
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    // "60_menu_popup" with the message panel and the pay panel (popup_obj 0 and 3) the way
    // menu_popup looks their parts up; "L:" label, "S:" sprite, "B:" button, "O:" plain object.
    static readonly string[] messageParts = {
        "L:00_popup_text_sub", "B:10_popup_ok_btn", "B:11_popup_yes_btn", "B:12_popup_no_btn",
        "L:popup_ok_Label", "L:popup_yes_Label", "L:popup_no_Label", "S:00_popup_popup", "S:00_popup_popup01" };
    static readonly string[] payParts = {
        "L:00_popup_text_explain", "S:00_popup_title", "S:05_popup_item_img", "L:10_popup_mark_value",
        "O:23_popup_mark", "S:20_popup_pay_img", "L:20_popup_price_value", "L:20_popup_item_text" };

    public static menu_popup Popup()
    {
        GameObject root = Obj("60_menu_popup");
        GameObject[] panels = new GameObject[4];
        for (int i = 0; i < panels.Length; i++)
            panels[i] = Obj("popup_" + i, root, false);
        Parts(panels[0], messageParts);
        Parts(panels[3], messageParts);
        Parts(panels[3], payParts);
        menu_popup popup = root.AddComponent<menu_popup>();
        popup.popup_obj = panels;
        return popup;
    }

    static void Parts(GameObject panel, string[] parts)
    {
        foreach (string part in parts)
        {
            GameObject go = Obj(part.Substring(2), panel);
            switch (part[0])
            {
                case 'L': go.AddComponent<UILabel>(); break;
                case 'S': go.AddComponent<UISprite>(); break;
                case 'B': go.AddComponent<BoxCollider>(); go.AddComponent<UIButton>(); break;
            }
        }
    }

    // The state of the popup on screen, INIT when no panel is up.
    public static Message_State Showing(menu_popup popup)
    {
        foreach (GameObject panel in popup.popup_obj)
            if (panel.activeInHierarchy)
                return popup.Get_State();
        return Message_State.INIT;
    }

    public static string Text(menu_popup popup)
    {
        return ObjectTools.FindChild(popup.popup_obj[0], "00_popup_text_sub").GetComponent<UILabel>().text;
    }
}
