/*
 * Checks main-menu features against the game server reached through Play.Server. Each test first
 * shapes the server records of the tourist, and of other players when needed, through Tourist and
 * Other, which funnel into Change: that method edits a record under the server's lock and logs the
 * player in through the server's own login handler when needed. The test then reaches the menu
 * with ToMainMenu or Play.ToMainMenu and drives it with Play.Do commands or
 * SendMessage("OnClick"). Finally it compares labels and game-side values with the server's
 * records. Label and Row fail with a screen dump when their object is missing. Tests that link the
 * tourist to other players unlink them in finally.
 */
using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

// The main menu: the menu tutorial, rankings, punches, attendance, last week's
// ranking, notices, missions, mail, invites, gacha and the energy refill.
public class MainMenuTests
{
    // The tourist's record on the server (the tourist id is the device id); the server's own login
    // makes it when the server doesn't know it yet. Changes are made under the server's lock.
    public static User Tourist(Action<User> change = null)
    {
        // The tourist is logged in only when the server has no record for the device id, so state
        // left by earlier tests carries over unless a change overwrites it.
        return Change(SystemInfo.deviceUniqueIdentifier, false, change);
    }

    // Another player, signed in through the server's login.
    public static User Other(string id, Action<User> change)
    {
        // Passing true makes Change log the player in every time, even when the server already
        // knows the id.
        return Change(id, true, change);
    }

    /// <summary>
    /// The whole step runs under Play.Server.Lock: an optional login, the lookup, the caller's
    /// change and the return. The record is returned after the change, and callers read its fields
    /// later without the lock.
    /// </summary>
    static User Change(string id, bool login, Action<User> change)
    {
        lock (Play.Server.Lock)
        {
            if (login || !Play.Server.Users.ContainsKey(id))
                Login(id);
            User u = Play.Server.Users[id];
            if (change != null)
                change(u);
            return u;
        }
    }

    /// <summary>
    /// The request goes to the server's Handle as if the client had sent it. MD5 hashes the id
    /// joined with a fixed text that holds the same 0 sent as NOW. For "menu-rival" the hashed text
    /// is "menu-rival_goodluck_0_gg".
    /// </summary>
    static void Login(string id)
    {
        Play.Server.Handle("/kfb/acc/login.kfb", new List<KeyValuePair<string, string>> {
            new KeyValuePair<string, string>("ID", id), new KeyValuePair<string, string>("NOW", "0"),
            new KeyValuePair<string, string>("MD5", Server.Md5(id + "_goodluck_0_gg")) });
    }

    public static long Today
    {
        // Whole days since the Unix epoch on the server's clock, truncated. A clock 36 hours past
        // the epoch gives 1.
        get { return (long)(Play.Server.Clock() - DateTime.UnixEpoch).TotalDays; }
    }

    // A returning tourist at the main menu, past both tutorials, today's attendance and last week's
    // ranking (with no score last week its screen closes at once).
    internal static void ToMainMenu(Action<User> change = null)
    {
        Tourist(u => {
            u.Tuto = 207; u.TutoRw = true; u.Tags = "TUTORIALMENU_7"; u.AttDay = Today; u.LastWeekBest = 0;
            // The caller's change runs after the defaults, so it can override them, as
            // LastWeekBest = 5000 does in the last-week ranking test.
            if (change != null)
                change(u);
        });
        Play.ToMainMenu();
        // One second gives the menu's opening screens time to appear before the test looks at
        // them.
        Play.Do("wait 1");
    }

    public static string Label(string path)
    {
        GameObject go = GameObject.Find(path);
        // A missing object fails with the path and a dump of the screen instead of a
        // null-reference error on the next line.
        Assert.True(go != null, path + " is not shown\n" + Play.Screen);
        return go.GetComponent<UILabel>().text;
    }

    static T Row<T>(string list, Func<T, bool> match) where T : Component
    {
        // Only components under the object at the list path are searched, and the first row that
        // matches is returned.
        foreach (T row in GameObject.Find(list).GetComponentsInChildren<T>())
            if (match(row))
                return row;
        Assert.Fail("no such row in " + list + "\n" + Play.Screen);
        // Assert.Fail throws, so this return is never reached and only meets C#'s rule that every
        // path returns.
        return null;
    }

    // The title asks for the notice; the main menu opens with it, and its event pays on coming back
    [Fact]
    public void NoticeOpensTheMenuAndItsEventIsRewardedOnComingBackToTheGame()
    {
        // The tourist's Events are cleared so the server holds no record of the notice's event
        // before the test.
        Tourist(u => { u.Tuto = 207; u.TutoRw = true; u.Tags = "TUTORIALMENU_7"; u.AttDay = Today; u.LastWeekBest = 0; u.Events.Clear(); });
        // The Bl value before the event, which must rise by exactly 5 afterwards.
        int balls = Tourist().Bl;
        Play.Boot();
        Play.Do("wait 3", "click UIMessage/Message/ok", "wait 5");
        Assert.Equal("新版本上线，领取如意珠奖励", Label("52_menu_urlview/m_label"));

        // The notice's page is opened, then leave and back take the game away and bring it back,
        // which is when the event's reward is paid.
        Play.Do("send 52_menu_urlview Url_View", "leave", "back", "wait 0.5");
        Assert.Equal("获得如意珠 5颗！", Label("60_menu_popup/popup_obj_0/00_popup_text_sub"));
        Assert.Equal(balls + 5, Tourist().Bl);
        Play.Do("send 52_menu_urlview Close_View", "wait 1");
        Assert.NotNull(GameObject.Find("12_menu_main"));
    }

    // In maintenance the title shows the server's notice before login, and closing it leaves the game
    [Fact]
    public void MaintenanceNoticeIsShownAtTheTitle()
    {
        Play.Server.Maintenance = "服务器维护中";
        try
        {
            Play.Boot();
            Play.Do("wait 3", "click UIMessage/Message/ok", "wait 3");
            // The scene command's second output line names the loaded scene, which must still be
            // the title.
            Assert.Equal("Menu_Title", Play.Do("scene").Split('\n')[1].Trim());
            Assert.Equal("服务器维护中", Label("52_menu_urlview/m_label"));
            // The game may quit only once the maintenance notice is closed, not while it is shown.
            Assert.False(Engine.QuitRequested);
            Play.Do("send 52_menu_urlview Close_View");
            Assert.True(Engine.QuitRequested);
        }
        finally
        {
            Play.Server.Maintenance = null;
        }
    }

    [Fact]
    public void MenuTutorialStepsToTheNoticesAndIsRecordedOnTheServer()
    {
        // A new player: the tutorial's reward brings the points the menu tutorial's gacha draw spends.
        lock (Play.Server.Lock)
            Play.Server.Users.Remove(Globle.Mac);
        Play.ToMainMenu();
        Assert.Equal("欢迎来到主菜单！", Label("74_menu_toturial/explane/tutorialexplane"));
        // A new player's tutorial reward must leave Gp at 100 on the server.
        Assert.Equal(100, Tourist().Gp);

        // Steps 2 to 8, each a tap on the highlighted spot; step 6 waits for the gacha draw.
        for (int step = 2; step <= 8; step++)
            Play.Do("click 74_menu_toturial/tutorial_btn", step == 6 ? "wait 7" : "wait 1");
        // After step 8 the tutorial object is gone and the notice list is shown.
        Assert.Null(GameObject.Find("74_menu_toturial"));
        Assert.NotNull(GameObject.Find("75_menu_notice/List"));
        Assert.Equal("TUTORIALMENU_7", Tourist().Tags);
        Assert.Equal(207, Tourist().Tuto);
        // The gacha draw in step 6 spends all 100 of the Gp.
        Assert.Equal(0, Tourist().Gp);
    }

    [Fact]
    public void RankingRowsComeFromTheServersRankings()
    {
        // A WeekBest of 9000000 puts the rival above the tourist, and the label shows it with
        // thousands separators as "9,000,000".
        User rival = Other("menu-rival", u => { u.Nick = "对手"; u.WeekBest = 9000000; });
        // The friendship is added both ways, so each side lists the other.
        ToMainMenu(me => { me.Friends.Add(rival.Id); rival.Friends.Add(me.Id); });
        try
        {
            string friends = "12_menu_main/friendrank_list/m_grid/", all = "12_menu_main/allrank_list/06_all_rank_list/";
            // Rows are numbered from 001 by score, so the rival is first and the tourist second.
            Assert.Equal("对手", Label(friends + "001_item_rank_list/m_nickname"));
            Assert.Equal("9,000,000", Label(friends + "001_item_rank_list/m_scorevalue"));
            Assert.Equal(Globle.User_Info.nickname, Label(friends + "002_item_rank_list/m_nickname"));
            Play.Do("send 12_menu_main ALLRanklist");
            // Switching to the all-players ranking removes the friend list from the menu.
            Assert.Null(GameObject.Find("12_menu_main/friendrank_list"));
            Assert.Equal("对手", Label(all + "001_item_rank_list/m_nickname"));
        }
        finally
        {
            // The cleanup also zeroes the rival's WeekBest, so it won't lead rankings in later
            // tests.
            Tourist(me => { me.Friends.Remove(rival.Id); rival.Friends.Remove(me.Id); rival.WeekBest = 0; });
        }
    }

    [Fact]
    public void PunchToAFriendLeavesAMailWithTheFriend()
    {
        // The friend's mails are cleared so the assertion can only find the mail this punch
        // leaves.
        User friend = Other("menu-friend", u => { u.Nick = "好友"; u.Mails.Clear(); });
        // The tourist's PunchAt entry for the friend is removed so no earlier punch to this friend
        // is on record.
        ToMainMenu(me => { me.PunchAt.Remove(friend.Id); me.Friends.Add(friend.Id); friend.Friends.Add(me.Id); });
        try
        {
            int gp = Tourist().Gp;
            item_rank row = Row<item_rank>("12_menu_main/friendrank_list", r => r.m_data.ID == friend.Id);
            // Sending OnClick to the button acts as a tap on the punch button.
            row.m_sendbtn.gameObject.SendMessage("OnClick");
            // Set_Yes answers the confirmation popup, and one second waits for the server.
            Play.Do("wait 0.5", "send 60_menu_popup Set_Yes", "wait 1");
            Assert.False(row.m_sendbtn.gameObject.activeInHierarchy);
            lock (Play.Server.Lock)
            {
                // The friend must receive a mail from the tourist with item 300, and the tourist's
                // Gp must rise by 5.
                Assert.Contains(friend.Mails, m => m.Fid == Tourist().Id && m.ItId == 300);
                Assert.Equal(gp + 5, Tourist().Gp);
            }
        }
        finally
        {
            Tourist(me => { me.Friends.Remove(friend.Id); friend.Friends.Remove(me.Id); });
        }
    }

    // The back key while the punch question is open brings up the exit question
    [Fact]
    public void BackKeyOverThePunchQuestionShowsTheExitQuestion()
    {
        User friend = Other("menu-friend", null);
        ToMainMenu(me => { me.PunchAt.Remove(friend.Id); me.Friends.Add(friend.Id); friend.Friends.Add(me.Id); });
        try
        {
            Row<item_rank>("12_menu_main/friendrank_list", r => r.m_data.ID == friend.Id).m_sendbtn.gameObject.SendMessage("OnClick");
            // Escape is pressed while the punch question is still open, and the popup must then
            // hold the exit question.
            Assert.Contains("\"确定要退出游戏吗？\"", Play.Do("wait 0.5", "key Escape", "wait 0.2", "show 60_menu_popup"));
        }
        finally
        {
            Tourist(me => { me.Friends.Remove(friend.Id); friend.Friends.Remove(me.Id); });
        }
    }

    [Fact]
    public void AttendanceRewardIsGrantedOnlyWhenTheServerSaysSo()
    {
        // An AttDay of -1 lies before any Today, and an AttCount of 0 makes the next attendance
        // day one.
        Tourist(u => { u.AttDay = -1; u.AttCount = 0; u.Tags = "TUTORIALMENU_7"; u.LastWeekBest = 0; });
        Play.ToMainMenu();
        // Day one's reward, one jump item (510), on the server and in the game.
        int jumps = Tourist().Items[510];
        // The server records today's attendance during the login.
        Assert.Equal(Today, Tourist().AttDay);
        // menuitem_buy is indexed from item 510, so index 0 holds the jump item's count.
        Assert.Equal(jumps, Data_NetWork.Instance.menuitem_buy[0]);
        Assert.Equal("1", Label("20_menu_attend/gameobj_0/02_invate_item_value"));

        // The panel loaded again the same day: the server grants nothing, nor does the game.
        Play.Do("send 20_menu_attend Init_Attend", "wait 1");
        // Loading the panel again the same day must change neither the server's count nor the
        // game's count.
        Assert.Equal(jumps, Tourist().Items[510]);
        Assert.Equal(jumps, Data_NetWork.Instance.menuitem_buy[0]);

        // The fourth day's coins: a tap on the table shows that day's reward.
        Tourist(u => { u.AttDay = -1; u.AttCount = 3; });
        // The gameobj_ suffix counts from 0, so gameobj_3 is day four.
        Play.Do("send 20_menu_attend Init_Attend", "wait 1", "click 20_menu_attend/gameobj_3");
        Assert.Equal("金币 X 3000", Label("UIMessageOther/Message/text"));
    }

    [Fact]
    public void LastWeeksRankingShowsTheRowsAndTheServersReward()
    {
        User pal = Other("menu-pal", u => { u.Nick = "旧友"; u.LastWeekBest = 3000; });
        // The tourist's 5000 beats the pal's 3000. With WeekRwGot false the reward is still open,
        // and a Bl of 5 plus 5 more gives the 10 checked below.
        ToMainMenu(u => { u.LastWeekBest = 5000; u.WeekRwGot = false; u.Bl = 5; u.Friends.Add(pal.Id); pal.Friends.Add(u.Id); });
        try
        {
            // First of the player's friends last week: the first tier, 5 dragonballs.
            Assert.Equal("5000", Label("18_menu_ranklast/m_grid/001_item_lastrank_list/m_scorevalue"));
            Assert.Equal(Globle.User_Info.nickname, Label("18_menu_ranklast/m_grid/001_item_lastrank_list/m_nickname"));
            Assert.Equal("旧友", Label("18_menu_ranklast/m_grid/002_item_lastrank_list/m_nickname"));
            Assert.Equal("获得如意珠 5颗！", Label("60_menu_popup/popup_obj_0/00_popup_text_sub"));
            Assert.Equal(10, Tourist().Bl);
            Assert.Equal(10, GameParms.Get_Dragonball());
            // The saved lastweekData must equal the WK value from the login answer.
            Assert.Equal(Data_NetWork.Instance.logindata.WK, SaveLoad.instance.Get_Data().lastweekData);
        }
        finally
        {
            // The chained assignment zeroes LastWeekBest for both players before they are
            // unlinked.
            Tourist(u => { u.LastWeekBest = pal.LastWeekBest = 0; u.Friends.Remove(pal.Id); pal.Friends.Remove(u.Id); });
        }
    }

    [Fact]
    public void NoticeOpensTheActivityRankingFromTheServer()
    {
        // A WeekSum of 777777 is shown on the activity ranking as "777777", with no separators.
        User runner = Other("menu-runner", u => { u.Nick = "跑者"; u.WeekSum = 777777; });
        ToMainMenu();
        try
        {
            // is_rank 1 marks the ranking notice. The content test picks is_rank 0.
            Notice_Item notice = Row<Notice_Item>("75_menu_notice/List", n => n.is_rank == 1);
            Assert.Equal("每周冲榜", notice.title.text);
            notice.transform.Find("Button").gameObject.SendMessage("OnClick");
            Play.Do("wait 1");
            Assert.Null(GameObject.Find("75_menu_notice/List"));
            item_activity_rank row = Row<item_activity_rank>("75_menu_notice/Flag", r => r.m_nickname.text == "跑者");
            Assert.Equal("777777", row.m_point.text);
        }
        finally
        {
            // Tourist is called here only to run the reset under the server's lock.
            Tourist(me => runner.WeekSum = 0);
        }
    }

    // A content notice opens its text
    [Fact]
    public void ContentNoticeOpensItsText()
    {
        ToMainMenu();
        Notice_Item notice = Row<Notice_Item>("75_menu_notice/List", n => n.is_rank == 0);
        notice.transform.Find("Button").gameObject.SendMessage("OnClick");
        Play.Do("wait 1");
        Assert.Null(GameObject.Find("75_menu_notice/List"));
        // The content panel's first ContentItem must carry the notice's title and some text.
        ContentItem content = Row<ContentItem>("75_menu_notice/Content", c => true);
        Assert.Equal(notice.title.text, content.title.text);
        Assert.NotEqual("", content.content.text);
    }

    [Fact]
    public void AchievementRewardIsCollectedFromTheServer()
    {
        // Task 3 is unfinished at {0, 0}. Task 4 starts at {20000, 1}, and its second value must
        // become 2 once claimed.
        ToMainMenu(u => { u.Tasks[3] = new[] { 0, 0 }; u.Tasks[4] = new[] { 20000, 1 }; });
        int coins = Tourist().Gd;
        Play.Do("send 11_menu_bottom Set_Mission", "wait 1");
        // An unfinished one can't be collected.
        Assert.Contains("is disabled", Play.Do("click 17_menu_wmission/Content 1/UIGrid/3/BtnGet"));
        Play.Do("click 17_menu_wmission/Content 1/UIGrid/4/BtnGet", "wait 1");
        // 长跑达人: 3000 coins.
        Assert.Equal("长跑达人", Label("17_menu_wmission/Content 1/UIGrid/4/m_label_name"));
        Assert.Equal(2, Tourist().Tasks[4][1]);
        // A row's claim marks no weekly section.
        Assert.Equal(0, SaveLoad.instance.Get_WeekInfo(0).check);
        Assert.Equal(coins + 3000, Tourist().Gd);
        Assert.Equal(coins + 3000, GameParms.GetCoin());
        // The top bar must show the new total as a plain number.
        Assert.Equal((coins + 3000).ToString(), Label("10_menu_top/01_top_coin_num"));
        // Opened again, a tab shows its rows.
        Play.Do("send 17_menu_wmission Hide_Mission", "send 11_menu_bottom Set_Mission", "wait 1", "click 17_menu_wmission/Tabs/Mission");
        Assert.Equal("破坏墙壁", Label("17_menu_wmission/Content 2/UIGrid/1/m_label_name"));
    }

    [Fact]
    public void MailboxItemMailAndFriendRequestAreReceived()
    {
        User asker = Other("menu-asker", null);
        ToMainMenu(me => {
            me.Mails.Clear();
            // Three mails arrive: an item mail from "0", a friend request from the asker and a
            // gift from the asker. The two ItId 200 mails add 500 + 100 = 600.
            me.Mails.Add(new Mail { Key = 9001, Fid = "0", Txt = "", ItId = 200, Cnt = 500 });
            me.Mails.Add(new Mail { Key = 9002, Fid = asker.Id, Txt = "请求#邀请你成为好友", FriReq = true });
            me.Mails.Add(new Mail { Key = 9003, Fid = asker.Id, Txt = "送给你金币", ItId = 200, Cnt = 100 });
        });
        try
        {
            int coins = Tourist().Gd;
            Play.Do("send 11_menu_bottom Set_Message", "wait 1");
            item_message[] rows = GameObject.Find("16_menu_message").GetComponentsInChildren<item_message>();
            // The rows are named by their order, from 0 to 2.
            Assert.Equal(new[] { "message_item_0", "message_item_1", "message_item_2" }, Array.ConvertAll(rows, r => r.name));
            foreach (item_message row in rows)
            {
                // Each row's get button is tapped in turn, with a second after each for the
                // server's answer.
                row.m_getbtn.gameObject.SendMessage("OnClick");
                Play.Do("wait 1");
            }
            lock (Play.Server.Lock)
            {
                // Every mail has been taken, the friend request has made the asker a friend, and
                // the Gd value has risen by 600.
                Assert.Empty(Tourist().Mails);
                Assert.Contains(asker.Id, Tourist().Friends);
                Assert.Equal(coins + 600, Tourist().Gd);
            }
            Assert.Equal(coins + 600, GameParms.GetCoin());
        }
        finally
        {
            Tourist(me => { me.Friends.Remove(asker.Id); asker.Friends.Remove(me.Id); });
        }
    }

    [Fact]
    public void InvitingAFriendCountsOnTheServer()
    {
        // Someone not yet invited.
        Other("menu-invitee", null);
        // Removing menu-invitee from Invited leaves at least one player the tourist can invite.
        ToMainMenu(me => me.Invited.Remove("menu-invitee"));
        int count = Tourist().InvCnt;
        Play.Do("send 11_menu_bottom Set_Invate", "wait 1");
        // The first row with an enabled button is used, which need not be menu-invitee, so the
        // later check uses the row's own ID.
        item_invate row = Row<item_invate>("19_menu_invate", r => r.m_sendbtn.isEnabled);
        row.m_sendbtn.gameObject.SendMessage("OnClick");
        Play.Do("wait 0.5", "send 60_menu_popup Set_Yes", "wait 1");
        // The request's signature holds the count, so the server took it.
        Assert.Equal(count + 1, Tourist().InvCnt);
        Assert.Contains(row.m_data.ID, Tourist().Invited);
        // The game's count must follow the server's, and the row's button must then be disabled.
        Assert.Equal(count + 1, Data_NetWork.Instance.invate_cnt);
        Assert.False(row.m_sendbtn.isEnabled);
    }

    [Fact]
    public void GachaDrawSpendsGamePointsOnTheServer()
    {
        ToMainMenu(u => u.Gp = 150);
        Play.Do("send 11_menu_bottom Set_Gacha", "wait 1", "send 67_gacha_page Select_Btn_00", "wait 1");
        User me = Tourist();
        // The draw at Select_Btn_00 costs 100 here, taking 150 down to 50 on both the server and
        // the game.
        Assert.Equal(50, me.Gp);
        Assert.Equal(50, Data_NetWork.Instance.gamepoint);
        Assert.Equal(me.Gd, GameParms.GetCoin());
        Assert.Equal(me.Bl, GameParms.Get_Dragonball());
        // Items 510 to 515 are compared below with menuitem_buy[0] to [5]. An item the server
        // lacks counts as 0 through GetValueOrDefault.
        Assert.Equal(me.Pn, Util_Game.Get_Joomuck());
        for (int id = 510; id <= 515; id++)
            Assert.Equal(me.Items.GetValueOrDefault(id), Data_NetWork.Instance.menuitem_buy[id - 510]);
    }

    // The no-draw question asked again answers once; "go play" opens the world map
    [Fact]
    public void NoDrawQuestionAskedAgainAnswersOnlyOnce()
    {
        ToMainMenu(u => u.Gp = 0);
        // With no Gp the gacha button asks the no-draw question. The first time it is answered No,
        // and the second time Yes, which must open the world map.
        Play.Do("send 11_menu_bottom Set_Gacha", "click UIMessage/Message/No", "send 11_menu_bottom Set_Gacha", "click UIMessage/Message/Yes", "wait 0.5");
        Assert.Equal(GAME_STATE.WORLD_MAP, BaseGame.game_state);
    }

    [Fact]
    public void EnergyRefillsOnePerFiveMinutesOnTheTopBar()
    {
        // Three energy, the next in 300 s.
        ToMainMenu(u => { u.Pn = 3; u.PnNext = 0; });
        // Sprite slots count from 0, so with three energy slots 0 to 2 are lit and slot 3 is off.
        // After one refill to four, slot 3 is lit and slot 4 is off.
        Assert.Equal("com_icon_fist_off", GameObject.Find("10_menu_top/m_Joomuck_3").GetComponent<UISprite>().spriteName);
        // Five minutes on, as the game reads its clock: the time of the next +1 is now.
        Data_NetWork.Instance.joomucktime -= 300;
        // One second lets the top bar see that the next refill is due after joomucktime was moved
        // 300 seconds earlier.
        Play.Do("wait 1");
        Assert.Equal(4, Util_Game.Get_Joomuck());
        Assert.Equal("com_icon_fist", GameObject.Find("10_menu_top/m_Joomuck_3").GetComponent<UISprite>().spriteName);
        Assert.Equal("com_icon_fist_off", GameObject.Find("10_menu_top/m_Joomuck_4").GetComponent<UISprite>().spriteName);
        // The timer restarts at 05:00, and it reads 04:59 if a second has already passed during
        // the wait.
        Assert.Contains(Label("10_menu_top/m_joomuck_plus"), new[] { "05:00", "04:59" });
    }

    [Fact]
    public void AScreenshotIsTakenAndHandedToTheShareSdk()
    {
        Play.ToMainMenu();
        string shown = Play.Do("click CaptureScreenshot/ShareBtn");
        // The expected file name is built with the hash of "screenshot" computed in the same test
        // process.
        string file = Globle.WriteablePath + "/CutImageCache_" + "screenshot".GetHashCode() + ".png";
        Assert.Contains("ShareSDK WeChatTimeline: 功夫小鸟 " + file, shown);
        // The file must start with 137 80 78 71, the first four bytes of the PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, System.IO.File.ReadAllBytes(file)[..4]);
    }
}
