/*
 * Checks the Gacha and Shop scenes by driving their handlers from a fresh lobby and reading both
 * the shown text and the player records ClientData keeps. Draws are checked for when they charge
 * coins, diamonds or tickets, for the diamond collection and its free ticket, for the reveal's NEW
 * marks and for the card limit that also blocks a live. Shop tests cover each tab, coin and
 * diamond buys, a treasure box and paid and unpaid cash purchases.
 */
using System.Collections.Generic;
using System.Linq;
using DataStruct;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The Gacha scene: banners, draws, the card reveal, drop rates and the shop.</summary>
public class GachaTests : GameTest
{
    /// <summary>The player record the mock server keeps.</summary>
    static DataPlayer Player => Bank.ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player").data;

    /// <summary>
    /// Reads the stored record, applies the change to its data and writes the whole record back, so
    /// later reads of Player and scenes opened afterwards see the changed values.
    /// </summary>
    static void SetPlayer(System.Action<DataPlayer> _change)
    {
        DataAPI.PlayerDataPlayer player = Bank.ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player");
        _change(player.data);
        Bank.ClientData.SetData("players/API_Player_Data_Player", player, true);
    }

    /// <summary>
    /// Looked up again on each use; its data holds the cards of the latest draw.
    /// </summary>
    static UIPopUpOpenCard Reveal => Object.FindObjectOfType<UIPopUpOpenCard>();

    /// <summary>
    /// Returns the shown text after the banner is chosen, so callers can check the buttons' prices.
    /// </summary>
    string ToGacha(string _banner)
    {
        ToLobby();
        Run("call BottomBarMenu HandleClickBtnGacha");
        return Run("call UIPageGacha HandleSelectAlbum " + _banner);
    }

    string ToShop(int _tab)
    {
        ToLobby();
        Run("call BottomBarMenu HandleClickBtnShop");
        return Run("call UIPageShop HandleOnMenuClick " + _tab);
    }

    [Fact]
    public void CoinAndDiamondDrawsAreChargedAfterTheConfirm()
    {
        Assert.Contains("txtBtnCashOne: 1,000", ToGacha("g_coin"));
        Assert.Contains("txtPrice: 1,000", Run("call GachaCard OnClickOne"));
        // The confirm popup shows the price, but nothing is charged yet: the balance is still the
        // starting 30,000.
        Assert.Equal(30000, Player.coin);
        Assert.Contains("page PageOpenCard", Run("call UIPopUpConfirmResource HandleOnclickConfirm"));
        // Confirming charges the 1,000 and opens the reveal: 30,000 - 1,000 = 29,000.
        Assert.Equal(29000, Player.coin);
        Assert.Single(Reveal.data.listdataUICardFull);

        Run("call UIPopUpOpenCard OnCLickPress");
        Run("call UIPageGacha HandleSelectAlbum g_dia");
        Assert.Contains("txtPrice: 450", Run("call GachaCard OnClickTen"));
        Run("call UIPopUpConfirmResource HandleOnclickConfirm");
        Assert.Equal(3000 - 450, Player.diamond);
        // The 450 spent also adds 450 to the diamond collection, the counter the free SR ticket
        // test sets to 3,000.
        Assert.Equal(450, Player.diamondCollection);
        Assert.Equal(10, Reveal.data.listdataUICardFull.Count);
    }

    [Fact]
    public void ADrawBeyondTheBalanceIsRefused()
    {
        ToLobby();
        SetPlayer(p => p.coin = 500);
        Run("call BottomBarMenu HandleClickBtnGacha");
        Run("call UIPageGacha HandleSelectAlbum g_coin");
        string shown = Run("call GachaCard OnClickOne");
        Assert.Contains("Your coins is not enough.", shown);
        // The refusal comes before the confirm popup, so no charge is made and the 500 stays.
        Assert.DoesNotContain("PopupConfirmResource", shown);
        Assert.Equal(500, Player.coin);
    }

    [Fact]
    public void TicketsAreDrawnThroughTheTicketPopup()
    {
        ToLobby();
        DataAPI.PlayerDataListItem tickets = null;
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Ticket", "p1", d => tickets = d);
        // Two N tickets, index type 15, are added to the list fetched from the player API and
        // written back under the key this test checks at the end.
        tickets.listData.Add(new DataPlayerItem { dataItem = new DataItem { idItem = "item_ticket_n", indexType = 15 }, amountItem = 2 });
        Bank.ClientData.SetData("player_items/API_Player_DataList_Item_Ticket", tickets, true);
        Run("call BottomBarMenu HandleClickBtnGacha");
        Assert.Contains("txtBtnN: x2", Run("call UIPageGacha HandleSelectAlbum g_tk"));
        Assert.Contains("amountTxt: 1", Run("call ExtraTicket OnClickTwo"));
        // The ticket popup starts at one ticket; the plus raises it to both owned.
        Assert.Contains("amountTxt: 2", Run("call UIPopupTicket HandleOnPlusClick"));
        Assert.Contains("page PageOpenCard", Run("call UIPopupTicket HandleOnConfirmClick"));
        Assert.Equal(2, Reveal.data.listdataUICardFull.Count);
        // Spending both tickets removes the entry rather than leaving it at zero.
        Assert.Empty(Bank.ClientData.GetData<DataAPI.PlayerDataListItem>("player_items/API_Player_DataList_Item_Ticket").listData);
    }

    [Fact]
    public void AFullDiamondCollectionGivesAFreeSRTicketThatDrawsAnSRCard()
    {
        ToLobby();
        SetPlayer(p => p.diamondCollection = 3000);
        Run("call BottomBarMenu HandleClickBtnGacha");
        Assert.Contains("popup PopupGetItem", Run("call GateSpacialBonus OnClickFree"));
        Run("call UIGetItem HandleOnClickOK");
        Assert.Equal(0, Player.diamondCollection);
        Assert.Contains("txtBtnSR: x1", Run("call UIPageGacha HandleSelectAlbum g_tk"));
        Run("call ExtraTicket OnClickTwelve");
        Assert.Contains("page PageOpenCard", Run("call UIPopupTicket HandleOnConfirmClick"));
        // Single requires exactly one card from the SR ticket, with RareRityCard 2.
        Assert.Equal(2, Reveal.data.listdataUICardFull.Single().RareRityCard);
        Assert.Empty(Bank.ClientData.GetData<DataAPI.PlayerDataListItem>("player_items/API_Player_DataList_Item_Ticket").listData);
    }

    [Fact]
    public void TheRevealShowsTheCardsMarksNewOnesAndReturns()
    {
        ToGacha("g_dia");
        // Card ids owned before the draw; a card counts as new when its id is absent from this
        // list.
        List<string> owned = new List<string>(Player.listIdCollectionCard);
        Run("call GachaCard OnClickTen", "call UIPopUpConfirmResource HandleOnclickConfirm");
        // Skipped within 0.3 s of the skip button showing, before the first card turns.
        Command("call UIPopUpOpenCard OnClickToGetCard");
        Engine.Run(0.6f);
        // Errors from the reveal's start are dropped so the assertion below covers only the skip.
        Engine.Errors.Clear();
        string shown = Run("call UIPopUpOpenCard OnClickSkipBtn");
        Assert.Empty(Engine.Errors);
        Assert.True(Reveal.btnContinue.gameObject.activeSelf);
        foreach (UI_CardFull card in Reveal.listUiCardFull)
        {
            Assert.True(card.gameObject.activeSelf);
            Assert.Equal(!owned.Contains(card.data.IdCard), card.newPic.activeSelf);
            // Adding each id as it is checked means a card drawn twice in the same ten is NEW only
            // the first time: for ids A, B, A the newPic flags run true, true, false.
            owned.Add(card.data.IdCard);
        }
        // The shown text must carry one "new: NEW" line per card whose newPic is active.
        Assert.Equal(Reveal.listUiCardFull.Count(c => c.newPic.activeSelf), shown.Split('\n').Count(l => l.Contains("new: NEW")));
        Run("call UIPopUpOpenCard OnCLickPress");
        // The first press leaves one card in the reveal's data; the second returns to the Gacha
        // page.
        Assert.Single(Reveal.data.listdataUICardFull);
        Assert.Contains("page PageGacha", Run("call UIPopUpOpenCard OnCLickPress"));
    }

    [Fact]
    public void OverTheCardLimitADrawAndALiveAreRefusedUntilCardsAreSold()
    {
        ToGacha("g_coin");
        for (int i = 0; i < 3; i++)     // 33 cards and the starter against 30 slots
        {
            // Each pass draws ten with coins, then presses twice to leave the reveal.
            Run("call GachaCard OnClickTen", "call UIPopUpConfirmResource HandleOnclickConfirm");
            Run("call UIPopUpOpenCard OnCLickPress");
            Run("call UIPopUpOpenCard OnCLickPress");
        }
        Assert.Contains("txtMessageBox: Players' cards are over limit.", Run("call GachaCard OnClickOne"));
        Run("call UIPopupMessageBox HandleOnclickConfirm", "call BottomBarMenu HandleClickBtnLobby");
        Run("call PageLobby HandleOnClickLetDance", "call PopupMessage OnClickConfirm");
        Run("call PageDance SetSelectMusic 0 sp1");
        // The same limit stops the live button, not only the Gacha.
        Assert.Contains("txtMessageBox: Players' cards are over limit.", Run("call UIPage_SelectTeamDance HandleOnclickLiveBtn"));

        Run("call UIPopupMessageBox HandleOnclickConfirm", "call BackPage HandleBackPage");
        Run("call BackPage HandleBackPage");
        Run("call UIBottomBarMenu _OnClickTeam");
        Run("call UIPageManageTeam HandleOnClickSellMember");
        // Four cards outside the team are chosen for sale: 34 owned minus 4 leaves the 30 the
        // limit allows.
        foreach (DataPlayerMemberCard card in Bank.ClientData.GetData<DataAPI.PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard").listData.Where(c => !c.isTeam).Take(4))
            Command("call UIPageSellMember HandleOnclickCard " + card.idPlayerMemberCard);
        Run("call UIPageSellMember HandleOnclickSell");
        Run("call UI_PopUpConfirmUpgradeMember HandleOnclickConfirm");
        Assert.Equal(30, Player.currentCard);
        Run("call BottomBarMenu HandleClickBtnGacha");
        // At exactly 30 cards a draw reaches the confirm popup again.
        Assert.Contains("popup PopupConfirmResource", Run("call UIPageGacha HandleSelectAlbum g_coin", "call GachaCard OnClickOne"));
    }

    [Fact]
    public void DropRatesListTheBannersCards()
    {
        ToGacha("g_dia");
        string shown = Run("call UIPageGacha HandleBtnRateGacha");
        // One rate line per card of the diamond banner: 14 entries.
        Assert.Equal(14, shown.Split('\n').Count(l => l.Contains("txtRate:")));
        Assert.Contains("txtRate: 12.121", shown);
        Assert.Contains("txtRate: 1.010", shown);
        Assert.DoesNotContain("popup PopupRateGacha", Run("call UIPopupRateGacha HandleBack"));
    }

    [Fact]
    public void EachShopTabListsItsDeals()
    {
        Assert.Contains("amountTxt: X 700", ToShop(0));
        Assert.Contains("amountTxt: X 13,000", Run("call UIPageShop HandleOnMenuClick 1"));
        Assert.Contains("priceTxt: 500", Run("call UIPageShop HandleOnMenuClick 2"));
        Assert.Contains("priceTxt: 2,000", Run("call UIPageShop HandleOnMenuClick 3"));
        Assert.Contains("txtName: Starter Pack", Run("call UIPageShop HandleOnMenuClick 4"));
        Assert.Contains("txtName: Emotion Box", Run("call UIPageShop HandleOnMenuClick 5"));
    }

    [Fact]
    public void CoinAndDiamondBuysChargeAndGrantUnlessShort()
    {
        ToLobby();
        SetPlayer(p => p.diamond = 30);
        Run("call BottomBarMenu HandleClickBtnShop");
        Run("call UIPageShop HandleOnMenuClick 1");
        // The message replaces the confirm popup: d_coin2 is not affordable with the 30 diamonds
        // set above.
        Assert.Contains("Your diamonds is not enough.", Run("call UIPageShop HandleOnButtonItemClick d_coin2"));
        Run("call PopupMessage OnClickCancel");
        Assert.Contains("txtPrice: 10", Run("call UIPageShop HandleOnButtonItemClick d_coin1"));
        // Confirming the 10-diamond deal raises coins from 30,000 to 31,000 and leaves 30 - 10 =
        // 20 diamonds.
        Assert.Contains("tMoney: 31,000", Run("call UIPopUpConfirmResource HandleOnclickConfirm"));
        Assert.Equal(20, Player.diamond);
    }

    [Fact]
    public void ATreasureBoxShowsWhatItGaveOnPageGachaItem()
    {
        ToShop(5);
        Run("call UIPageShop HandleOnButtonPackageClick tb1", "call UIPopUpConfirmResource HandleOnclickConfirm");
        Engine.Run(6);
        string shown = host.Show();
        Assert.Contains("page PageGachaItem", shown);
        Assert.Contains("listTxtDetailItem0: Voice", shown);
        // The box cost 30 of the starting 3,000 diamonds.
        Assert.Equal(2970, Player.diamond);
        Assert.Contains("page PageShop", Run("call UIPopUpGachaItem OnClickConfirmBtn"));
    }

    [Fact]
    public void ACashBuyTheStoreLeavesUnpaidGrantsNothing()
    {
        ToShop(0);
        // Called without Run's two seconds of frames, so the loading cover is checked at once.
        host.Call("UIPageShop", "HandleOnButtonItemClick", "d_dia1");
        Assert.NotNull(Object.FindObjectOfType<BGLoading>());
        // Run with no commands only passes two seconds; the store leaves the buy unpaid, the cover
        // goes and the balance stays 3,000.
        Assert.Contains("page PageShop", Run());
        Assert.Null(Object.FindObjectOfType<BGLoading>());
        Assert.Equal(3000, Player.diamond);
    }

    [Fact]
    public void APackTheStorePaysIsGrantedAndShown()
    {
        ToShop(4);
        StandInStore.PayNextPurchase = true;
        Run("call UIPageShop HandleOnButtonPackageClick pk1");
        Engine.Run(8);
        string shown = host.Show();
        Assert.Contains("page PageGachaItem", shown);
        Assert.Contains("amountTxt: X 5,000", shown);
        // The pack's 5,000 coins on top of the starting 30,000.
        Assert.Equal(35000, Player.coin);
    }
}
