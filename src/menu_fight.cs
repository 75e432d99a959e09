/*
 * A match-lobby panel exchanges socket messages with the server and sends the player to a match, a
 * shop or a result list. Start subscribes menu_fight_SocketMessageEvent to NetSocket and OnDestroy
 * removes it. The handler parses each package's JSON: command 10000 fills the fight_info arrays,
 * and command 10007 replaces Data_NetWork.Instance.fight_data and sets GetFightlist. The handler
 * never builds rows itself; the next Update sees the flag and calls InitFightList. Each of the
 * four fight buttons checks coin or dragonball stock and Get_Joomuck, sends command 10003 with the
 * room index when both pass, and closes the panel on every path.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class menu_fight : MonoBehaviour
{

    public GameObject fightGrid;
    public GameObject fightPrefab;
    public GameObject fightlist;

    /// <summary>
    /// Set by the 10007 handler and cleared by Update, so the row list is built once per reply.
    /// </summary>
    public bool GetFightlist;

    void Start()
    {
        print("start menu fight");
        NetSocket.GetInstance().SocketMessageEvent += new NetSocket.DelegateSocketMessage(menu_fight_SocketMessageEvent);

    }

    void menu_fight_SocketMessageEvent(PackageCmd packageCmd)
    {
        JSONNode info = JSONNode.Parse(packageCmd.Str);

        switch (packageCmd.Cmd)
        {
            // info[1] holds one int per room for WinAgain, and elements 1 and 2 of each info[0][i]
            // fill FightReward and FightWaste. The loop length comes from info[1], so info[0] and
            // the fight_info arrays need at least that many entries.
            case 10000:
                print("10000" + packageCmd.Str);
                for (int i = 0; i < info[1].Count; i++)
                {
                    Data_NetWork.Instance.fight_info.WinAgain[i] = info[1][i].AsInt;
                    Data_NetWork.Instance.fight_info.FightReward[i] = info[0][i][1].AsInt;
                    Data_NetWork.Instance.fight_info.FightWaste[i] = info[0][i][2].AsInt;
                }
                break;
            case 10006:
                print("10006" + packageCmd.Str);
                break;
            case 10007:
                // A new list is built for each reply and replaces fight_data rather than adding to
                // it.
                List<FIGHT_DATA> list = new List<FIGHT_DATA>();
                print("10007" + packageCmd.Str + info.Count);
                for (int i = 0; i < info.Count; i++)
                {
                    FIGHT_DATA fd = new FIGHT_DATA();
                    JSONNode data = info[i];
                    fd.NICKNAME = data["nickName"].Value;
                    fd.POINT = data["point"].AsInt;
                    fd.ISOVER = data["over"].AsBool;
                    fd.rewardType = data["itemType"].AsInt;
                    fd.rewardnum = data["itemValue"].AsInt;
                    // img is split on commas. With one part that part is used, and with two parts
                    // the second is used; for example, "a,b" yields "b". With three or more parts
                    // IMG is left unset.
                    string[] img = data["img"].Value.Split(',');
                    if (img.Length == 1)
                    {
                        fd.IMG = img[0];
                    }
                    if (img.Length == 2)
                    {
                        fd.IMG = img[1];
                    }
                    list.Add(fd);
                }
                Data_NetWork.Instance.fight_data = list;
                GetFightlist = true;
                break;
        }
    }

    /// <summary>
    /// Consumes the flag set by the socket handler, so InitFightList runs once per 10007 reply.
    /// </summary>
    void Update()
    {
        if (GetFightlist)
        {
            GetFightlist = false;
            InitFightList();
        }
    }

    /// <summary>
    /// Adds one row per fight_data entry under fightGrid, every row named fightlist0, at local z
    /// -0.1 with unit scale. It does not remove old rows; Show_FightList clears them before
    /// requesting the list. Setting repositionNow makes the UIGrid lay out the new rows.
    /// </summary>
    void InitFightList()
    {
        for (int i = 0; i < Data_NetWork.Instance.fight_data.Count; i++)
        {
            GameObject _itemBox = (GameObject)Object.Instantiate(fightPrefab);
            _itemBox.name = "fightlist0";
            _itemBox.transform.parent = fightGrid.transform;
            _itemBox.transform.localPosition = new Vector3(0f, 0f, -0.1f);
            _itemBox.transform.localScale = Vector3.one;

            _itemBox.GetComponent<item_fight>().Set_MessageItem(Data_NetWork.Instance.fight_data[i]);
        }
        fightGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    #region 대전
    public void Show_Fight()
    {
        Util.Move_Panel(gameObject, true);
        // Sends command 10000 with the user id in a JSON array. The reply fills fight_info through
        // the socket handler.
        NetSocket.GetInstance().SendMessage(NetPackage.CombinationPackage("[\"" + Globle.User_Info.userid + "\"]", 10000));
    }
    /// <summary>
    /// Opens the panel without requesting fight_info again.
    /// </summary>
    public void Show_Fight_ReturnGame()
    {
        Util.Move_Panel(gameObject, true);
    }
    /// <summary>
    /// Clears Globle.isFightHouse before sliding the panel out. The UI-active flag is cleared only
    /// in the Menu_Main scene.
    /// </summary>
    private void Hide_Fight()
    {
        Globle.isFightHouse = false;
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
        Util.Move_Panel(gameObject, false);
        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
    }

    /// <summary>
    /// Room 0 needs more than 388 coins (exactly 388 is not enough) and a positive Get_Joomuck.
    /// When both hold it sends 10003 with [0] and opens the match popup; otherwise it opens the
    /// joomuck shop or the coin shop. Hide_Fight runs on every path.
    /// </summary>
    private void CoinFight0()
    {
        Data_NetWork.Instance.fight_info.WhichFight = 0;
        if (GameParms.GetCoin() > 388)
        {
            if (Util_Game.Get_Joomuck() > 0)
            {
                NetSocket.GetInstance().SendMessage(NetPackage.CombinationPackage("[0]", 10003));
                Util.SendMessage_UiPanel("73_Match_popup", "Show_Match");
            }
            else
            {
                Util.SendMessage_UiPanel("23_shop_joomuck", "Show_Joomuck");
            }
        }
        else
        {
            Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
        }
        Hide_Fight();
    }
    /// <summary>
    /// Same flow as CoinFight0 for room 1, with a threshold of more than 1888 coins.
    /// </summary>
    private void CoinFight1()
    {
        Data_NetWork.Instance.fight_info.WhichFight = 1;
        print("Coin1");
        if (GameParms.GetCoin() > 1888)
        {
            if (Util_Game.Get_Joomuck() > 0)
            {
                NetSocket.GetInstance().SendMessage(NetPackage.CombinationPackage("[1]", 10003));
                Util.SendMessage_UiPanel("73_Match_popup", "Show_Match");
            }
            else
            {
                Util.SendMessage_UiPanel("23_shop_joomuck", "Show_Joomuck");
            }
        }
        else
        {
            Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
        }
        Hide_Fight();
    }
    /// <summary>
    /// Rooms 2 and 3 check dragonball stock instead of coins: more than 1 here and more than 18 in
    /// DragonFight1. When stock is short they open the dragonball shop.
    /// </summary>
    private void DragonFight0()
    {
        Data_NetWork.Instance.fight_info.WhichFight = 2;
        print("Dragon0");
        if (GameParms.Get_Dragonball() > 1)
        {
            if (Util_Game.Get_Joomuck() > 0)
            {
                NetSocket.GetInstance().SendMessage(NetPackage.CombinationPackage("[2]", 10003));
                Util.SendMessage_UiPanel("73_Match_popup", "Show_Match");
            }
            else
            {
                Util.SendMessage_UiPanel("23_shop_joomuck", "Show_Joomuck");
            }
        }
        else
        {
            Util.SendMessage_UiPanel("22_shop_dragonball", "Show_Dragonball");
        }
        Hide_Fight();
    }
    private void DragonFight1()
    {
        Data_NetWork.Instance.fight_info.WhichFight = 3;
        print("Dragon1");
        if (GameParms.Get_Dragonball() > 18)
        {
            if (Util_Game.Get_Joomuck() > 0)
            {
                NetSocket.GetInstance().SendMessage(NetPackage.CombinationPackage("[3]", 10003));
                Util.SendMessage_UiPanel("73_Match_popup", "Show_Match");
            }
            else
            {
                Util.SendMessage_UiPanel("23_shop_joomuck", "Show_Joomuck");
            }
        }
        else
        {
            Util.SendMessage_UiPanel("22_shop_dragonball", "Show_Dragonball");
        }
        Hide_Fight();
    }

    private void Show_FightList()
    {
        fightlist.SetActive(true);
        // Each child is unparented before Destroy so that childCount drops at once. Destroy only
        // takes effect at the end of the frame, so without unparenting the loop would keep finding
        // the same child.
        while (fightGrid.transform.childCount > 0)
        {
            GameObject obj = fightGrid.transform.GetChild(0).gameObject;

            obj.transform.parent = null;
            Destroy(obj);
        }
        // Sends 10007 with an empty array. The rows are rebuilt when the 10007 reply arrives and
        // Update sees GetFightlist.
        NetSocket.GetInstance().SendMessage(NetPackage.CombinationPackage("[]", 10007));
    }

    private void Hide_FightList()
    {
        fightlist.SetActive(false);
    }
    /// <summary>
    /// A successful PLAY_START reply switches the menu to GAME_SCENE. On failure nothing happens
    /// beyond Event_Minus.
    /// </summary>
    private void Event_NetWork(NetState _state, NetProcess _process)
    {
        Network_Mgmt.Instance.Event_Minus();
        switch (_state)
        {
            case NetState.PLAY_START:
                if (_process == NetProcess.Success)
                {
                    BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_SCENE);
                }
                break;
        }
    }
    #endregion
    /// <summary>
    /// Removing a freshly created delegate works because delegate equality compares the target and
    /// the method.
    /// </summary>
    void OnDestroy()
    {
        NetSocket.GetInstance().SocketMessageEvent -= new NetSocket.DelegateSocketMessage(menu_fight_SocketMessageEvent);
    }

    void OnGUI()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            print("Close Socket");
        }

    }

}
