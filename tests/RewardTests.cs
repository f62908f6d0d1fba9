/*
 * Drives the reward pages through the same calls a player's taps make, then checks what the host
 * shows and the player's data, mostly to prove each reward is paid once. Tap gives frames after
 * each command so pages and popups settle before anything is read. Lobby takes the first day's
 * login reward and closes its popups, so most tests start from a quiet lobby. Play posts
 * daily-quest points straight to the test API, as a finished play would. Set-up is done by editing
 * ClientData or calling the test API directly, and the pages are then reopened so they pick the
 * change up.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Challenges and rewards: daily quests, gifts, inbox, achievements, login reward,
/// crafting, codes and the challenge pages.</summary>
public class RewardTests : GameTest
{
    /// <summary>
    /// Player and Evolution read through ClientData under the keys the pages use, not through a
    /// test API request, so they follow whatever the pages last stored.
    /// </summary>
    static DataStruct.DataPlayer Player => Bank.ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", true).data;
    static List<DataStruct.DataPlayerItem> Evolution => Bank.ClientData.GetData<DataAPI.PlayerDataListItem>("player_items/API_Player_DataList_Item_Evolution", true).listData;

    /// <summary>Each tap with two seconds of frames after it, checking the tap found its target;
    /// returns what is shown at the end.</summary>
    string Tap(params string[] _commands)
    {
        // Starts empty, so a call with no commands returns an empty string.
        string shown = "";
        foreach (string command in _commands)
        {
            Command(command);
            // Two seconds of frames let popups open and requests answer before the screen is read;
            // only the screen after the last command is returned.
            Engine.Run(2);
            shown = host.Show();
        }
        return shown;
    }

    /// <summary>The lobby once the first day's login reward is taken and the popups closed.</summary>
    string Lobby()
    {
        ToLobby(true);
        // The order matters because each call closes the topmost layer: first the day's item
        // popup, then the login reward page, then the message box left behind it.
        Tap("call UIGetItem HandleOnClickOK", "call UIPageLoginReward HandleOnBackClick");
        return Tap("call UIPopupMessageBox HandleOnclickConfirm");
    }

    /// <summary>What the result page sends for a play: the quest points.</summary>
    static void Play(params DataStruct.DataQuest[] _quests)
    {
        bool? done = null;
        DataAPI.DataActionAddPointDailyQuest points = new DataAPI.DataActionAddPointDailyQuest();
        // Each quest's own pointQuest is copied, so passing quests as the server listed them
        // credits them with that many points; in the daily quest test this makes all of them
        // collectable.
        points.listData.AddRange(_quests.Select(q => new DataStruct.DataPointDailyQuest { idQuest = q.idQuest, pointQuest = q.pointQuest }));
        Bank.ConnectAPI.RequestAPIAction("test_player_daily_quests/API_Action_Add_Point_DailyQuest", "p1", points, ok => done = ok);
        // done stays null if no answer comes, so this fails both on a refused action and on a
        // missing reply.
        Assert.True(done);
    }

    [Fact]
    public void LoginRewardIsPaidOnceADayOnTheWeeksPage()
    {
        // With true, the start shows the login reward and pays the day's item at once: the popup
        // reads X 1,000 and the coins are already 31,000.
        string shown = ToLobby(true);
        Assert.Contains("popup PageLoginReward", shown);
        Assert.Contains("txtWeek: 1 / 2", shown);
        Assert.Contains("dayTxt: Day 7", shown);
        Assert.Contains("popup PopupGetItem\n  amountTxt: X 1,000", shown);
        Assert.Equal(31000, Player.coin);
        Tap("call UIGetItem HandleOnClickOK", "call UIPageLoginReward HandleOnBackClick", "call UIPopupMessageBox HandleOnclickConfirm");

        // Reopening the page shows no item popup and the coins stay at 31,000, so a second opening
        // on the same day pays nothing.
        shown = Tap("call PageLobby ClosePage PageLoginReward");
        Assert.Contains("page PageLoginReward", shown);
        Assert.DoesNotContain("PopupGetItem", shown);
        Assert.Equal(31000, Player.coin);
        Assert.True(Object.FindObjectOfType<PageLoginReward>().dataUi.listDataItem[0].isComplete);
        // The page holds two weeks: right shows week 2 ending on Day 14, and left goes back to
        // week 1.
        shown = Tap("call UIPageLoginReward HandleRightClick");
        Assert.Contains("txtWeek: 2 / 2", shown);
        Assert.Contains("dayTxt: Day 14", shown);
        Assert.Contains("txtWeek: 1 / 2", Tap("call UIPageLoginReward HandleLeftClick"));
    }

    [Fact]
    public void DailyQuestsPayOnceAndTheMainQuestFollowsTheThree()
    {
        Lobby();
        string shown = Tap("call PageLobby OnClickQuest");
        // Four counters start at zero: the three daily quests plus the main quest, whose target
        // reads /3.
        Assert.Equal(4, shown.Split('\n').Count(l => l.Contains("currentQuest: 0")));
        Assert.Contains("maxQuest: /3", shown);
        DataStruct.DataPlayerDailyQuest quests = Object.FindObjectOfType<PageDailyQuest>().playerDailyQ;

        Play(quests.listQuest.ToArray());
        // Going back and reopening makes the page fetch the points Play just added.
        Tap("call BackPage HandleBackPage", "call PageLobby OnClickQuest");
        int diamond = Player.diamond;
        foreach (DataStruct.DataQuest quest in quests.listQuest)
        {
            Assert.Contains("popup PopupGetItem", Tap("call UIPageDailyQuest HandleOnClickCollect " + quest.idQuest));
            Tap("call UIGetItem HandleOnClickOK");
        }
        // Collecting the last daily quest also pays the main quest, whose 50 diamonds are the
        // popup still on screen.
        Assert.Contains("popup PopupGetItem\n  amountTxt: X 50", host.Show());
        Assert.True(Bank.ClientData.GetData<DataAPI.PlayerDataDailyQuest>("player_daily_quests/API_Player_Data_DailyQuest", true).data.isGetItemMainQuest);
        // Expected diamonds are the main quest's 50 plus the daily rewards that are diamonds;
        // rewards of other items are not counted.
        Assert.Equal(diamond + 50 + quests.listQuest.Sum(q => q.dataItemReward.dataItem.idItem == "diamond" ? q.dataItemReward.amount : 0), Player.diamond);

        Tap("call UIGetItem HandleOnClickOK", "call UIPageDailyQuest HandleOnClickCollect " + quests.listQuest[0].idQuest);
        // A second collect of a paid quest answers with an empty reward id, so nothing is paid
        // twice.
        Assert.True(string.IsNullOrEmpty(Bank.ClientData.GetData<DataAPI.DataItemReward>("player_daily_quests/API_Player_Action_Collect_DailyQuest", true).data.idRewardItem));
    }

    [Fact]
    public void SaveToolKeepsThePlayersDataForTheNextStartAndClearDropsIt()
    {
        Lobby();
        // Collecting every gift and opening the quest page leaves state worth saving before the
        // restart.
        Tap("call PageLobby OnClickGift", "call UIPageGift HandleclickCollectAll", "call UIGetItem HandleOnClickOK",
            "call BackPage HandleBackPage", "call PageLobby OnClickQuest");
        Command("gui SAVE");
        Engine.Run(0.1f);
        // SAVE writes the player's API data as JSON under persistentDataPath/p1.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "p1/player_gifts/API_Player_DataList_Gift.json")));

        // After the restart the game loads the saved data, so the day's login reward counts as
        // taken and the collected gifts stay gone.
        host.Boot();
        Tap("call UIPageLogin HandleClickToStart", "call PopupMessage OnClickConfirm");
        Engine.Run(4);
        string shown = Tap("call UIPageLoginReward HandleOnBackClick");
        Assert.DoesNotContain("PopupGetItem", shown);
        Assert.Equal(31000, Player.coin);
        Assert.DoesNotContain("rewardNameTxt", Tap("call PageLobby OnClickGift"));
        Tap("call BackPage HandleBackPage");

        Tap("call PageLobby OnClickQuest");
        Command("gui CLEAR SAVE");
        Engine.Run(0.1f);
        // CLEAR SAVE removes the player's whole folder.
        Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "p1")));
    }

    [Fact]
    public void GiftsAreCollectedOneByOneOrAll()
    {
        Lobby();
        Assert.Contains("rewardNameTxt: Bronze Badge", Tap("call PageLobby OnClickGift"));
        int diamond = Player.diamond;
        // One gift pays 50 diamonds alone and then leaves the list.
        Assert.Contains("popup PopupGetItem\n  amountTxt: X 50", Tap("call UIPageGift HandleClickCollect p1gift1"));
        Assert.Equal(diamond + 50, Player.diamond);
        string shown = Tap("call UIGetItem HandleOnClickOK");
        Assert.DoesNotContain("rewardNameTxt: Diamond", shown);

        Assert.Contains("popup PopupGetItem", Tap("call UIPageGift HandleclickCollectAll"));
        Assert.DoesNotContain("rewardNameTxt", Tap("call UIGetItem HandleOnClickOK"));
        // Collect all hands out the rest; the badge count is summed over every stack of item_ev1,
        // which comes to 3.
        Assert.Equal(3, Evolution.Where(i => i.dataItem.idItem == "item_ev1").Sum(i => i.amountItem));
    }

    [Fact]
    public void InboxMessageIsReadItsRewardPaidOnceAndReadOnesDeleted()
    {
        Lobby();
        Assert.Contains("inboxSubjectTxt: Summer Festival", Tap("call PageLobby OnClickInbox"));
        int diamond = Player.diamond;
        string shown = Tap("call UIPageInbox HandleOnButtonViewClick msg1");
        Assert.Contains("dateTimeTxt: 01/01/2026 09:00", shown);
        Assert.Contains("buttonTxt: Collect", shown);
        Assert.Contains("popup PopupGetItem", Tap("call UIPopupBoxMessage HandleOnCollectClick"));
        Tap("call UIGetItem HandleOnClickOK");
        Assert.Equal(diamond + 100, Player.diamond);

        // Once the reward is collected, the same message shows Close, and its button opens no
        // popup and pays nothing more.
        Assert.Contains("buttonTxt: Close", Tap("call UIPageInbox HandleOnButtonViewClick msg1"));
        Assert.DoesNotContain("popup", Tap("call UIPopupBoxMessage HandleOnCollectClick"));
        Assert.Equal(diamond + 100, Player.diamond);

        shown = Tap("call UIPageInbox HandleOnButtonViewClick msg2", "call UIPopupBoxMessage HandleOnBackClick",
            "call UIPageInbox HandleOnButtonDeleteAllClick");
        Assert.DoesNotContain("Welcome, producer!", shown);
        Assert.Contains("inboxSubjectTxt: Summer Festival", shown);
    }

    [Fact]
    public void CollectableAchievementsComeFirstAndPayOnce()
    {
        Lobby();
        string shown = Tap("call PageLobby ClosePage PageArchievement");
        // Before any collect, the list order is Star Hunter, then First Steps, then Collector.
        Assert.True(shown.IndexOf("Star Hunter") < shown.IndexOf("First Steps") && shown.IndexOf("First Steps") < shown.IndexOf("Collector"));
        int diamond = Player.diamond;
        Assert.Contains("popup PopupGetItem", Tap("call UIPageArchievement HandleOnClickCollect ach3"));
        shown = Tap("call UIGetItem HandleOnClickOK");
        // After ach3 is collected, Collector moves ahead of Star Hunter, and a second collect
        // opens nothing and pays nothing.
        Assert.True(shown.IndexOf("Collector") < shown.IndexOf("Star Hunter"));
        Assert.DoesNotContain("popup", Tap("call UIPageArchievement HandleOnClickCollect ach3"));
        Assert.Equal(diamond + 100, Player.diamond);
    }

    [Fact]
    public void CraftingSpendsItemsAndCoinForTheTargetAndRefusesWithoutCoin()
    {
        Lobby();
        // Sixteen Bronze Badges in the player's items, as gifts and rewards leave them.
        DataAPI.DataListItem catalogue = null;
        DataAPI.PlayerDataListItem owned = null;
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItem>("test_items/API_DataList_Item_Evolution", d => catalogue = d);
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Evolution", "p1", d => owned = d);
        // Sixteen badges are added to the player's items and saved under the key the craft page
        // reads.
        owned.listData.Add(new DataStruct.DataPlayerItem { idPlayerItem = "p1ev1", idPlayer = "p1", dataItem = catalogue.listData.Single(i => i.idItem == "item_ev1"), amountItem = 16 });
        Bank.ClientData.SetData("player_items/API_Player_DataList_Item_Evolution", owned, true);
        // Choosing none first opens the page without a target, so the item count can be read on
        // its own.
        Tap("call PageLobby ClosePage PageCraftItem", "call UIPageCaftItem HandleClickChooseItem", "call UI_PopUpItemCraft HandleClickChooseItem none");
        Assert.Contains("txtItemCount: x 16", Tap("call UIPageCaftItem HandleClickItem p1ev1"));

        Tap("call UIPageCaftItem HandleClickChooseItem", "call UI_PopUpItemCraft HandleClickChooseItem item_ev2");
        // Each tap adds one badge, so sixteen taps put all sixteen toward the second item.
        for (int i = 0; i < 16; i++) Command("call UIPageCaftItem HandleClickItem p1ev1");
        Assert.Contains("txtMoney: 400", host.Show());
        // That craft costs 400 coins, so 31,000 becomes the 30,600 shown before confirming.
        Assert.Contains("txtPlayerMoneyAfter: 30,600", Tap("call UIPageCaftItem OnClickCraftBtn"));
        Assert.Contains("popup PopupGetItem", Tap("call UI_PopUpCraftItem OnClickCraftBtn"));
        Assert.Equal(30600, Player.coin);
        // Single proves the sixteen badges are used up and the crafted item_ev2 is the only
        // evolution item left.
        DataStruct.DataPlayerItem silver = Evolution.Single();
        Assert.Equal("item_ev2", silver.dataItem.idItem);

        DataAPI.PlayerDataPlayer player = Bank.ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", true);
        // With the coins set to zero, crafting back down is refused and the one crafted item
        // stays.
        player.data.coin = 0;
        Bank.ClientData.SetData("players/API_Player_Data_Player", player);
        Tap("call UIGetItem HandleOnClickOK", "call UIPageCaftItem HandleClickChooseItem",
            "call UI_PopUpItemCraft HandleClickChooseItem item_ev1", "call UIPageCaftItem HandleClickItem " + silver.idPlayerItem);
        Assert.Contains("txtMessageBox: Not enough coins.", Tap("call UIPageCaftItem OnClickCraftBtn"));
        Assert.Equal(1, Evolution.Single().amountItem);
    }

    [Fact]
    public void AGoodCodePaysOncePerPlayerAndABadOneIsRefused()
    {
        Lobby();
        Tap("call PageLobby ClosePage PageClaimCode");
        int diamond = Player.diamond;
        // The input turns welcome into WELCOME, so codes are matched in upper case.
        Assert.Contains("codeInput [WELCOME]", Tap("call InputField set_text welcome"));
        Assert.Contains("popup PopupGetItem", Tap("call UIPageClaimCode HandleOnButtonOkClick"));
        Assert.Equal(diamond + 100, Player.diamond);

        Tap("call UIGetItem HandleOnClickOK", "call InputField set_text WELCOME");
        // A used code and an unknown code get the same refusal, and the diamonds stay at the one
        // payment of 100.
        Assert.Contains("You cannot use this code.", Tap("call UIPageClaimCode HandleOnButtonOkClick"));
        Tap("call UIPopupMessageBox HandleOnclickConfirm", "call InputField set_text NOPE");
        Assert.Contains("You cannot use this code.", Tap("call UIPageClaimCode HandleOnButtonOkClick"));
        Assert.Equal(diamond + 100, Player.diamond);
    }

    [Fact]
    public void ChallengeListShowsItsConditionAndASongPickIsKeptForTheTeam()
    {
        Lobby();
        string shown = Tap("call PageLobby HandleOnClickChallenge");
        Assert.Contains("page PageSelectChallenge", shown);
        Assert.Contains("txtNameEvent: Red Festival", shown);
        shown = Tap("call UIPageEvent HandleSelectAlbum ch2");
        Assert.Contains("txtDetailEvent: Only N cards may enter", shown);
        Assert.Contains("TxtNameMusic: Quiet Harbor", shown);

        // Level index 1 of song sp2 is picked; the mode, the challenge condition and the song
        // level are stored in ClientData for the team page.
        Tap("call UIPageEvent HandleSelectSong 1 sp2");
        Assert.Equal("challenge", Bank.ClientData.GetData("mode", ""));
        Assert.Equal("cc4", Bank.ClientData.GetData<DataStruct.DataConditionChallenge>("conditionData", true).idConditionChallenge);
        Assert.Equal(1, Bank.ClientData.GetData<DataStruct.DataSongLevel>("songLevel", true).indexLevel);
    }
}
