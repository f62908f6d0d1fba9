/*
 * Drives the lobby's team tab through its pages (team setting, level up, star evolution,
 * enhancement and sell) and the card collection, checking both the text each command shows and the
 * player data left in ClientData afterwards. LobbyWith seeds extra owned cards straight into the
 * stored card list before any page opens. ToManageTeam is the shared entry into each team menu.
 * The static properties re-read ClientData on every access, so each assert sees the state left by
 * the latest command. Starter picks out the one card that LobbyWith did not add.
 */
using System.Collections.Generic;
using System.Linq;
using Bank;
using DataStruct;
using UnityEngine;
using Xunit;

/// <summary>Members and teams (the ManageTeam scene) and the card collection, from the lobby's team tab.</summary>
public class TeamTests : GameTest
{
    /// <summary>
    /// Storage key of the owned-card list; LobbyWith reads and rewrites it, and Cards reads it.
    /// </summary>
    const string CardsKey = "player_member_cards/API_Player_DataList_MemberCard";

    static List<DataPlayerMemberCard> Cards => ClientData.GetData<DataAPI.PlayerDataListMemberCard>(CardsKey, true).listData;
    static DataPlayer Player => ClientData.GetData<DataAPI.PlayerDataPlayer>("players/API_Player_Data_Player", true).data;
    static DataPlayerTeam Team(int _index) => ClientData.GetData<DataAPI.PlayerDataListTeam>("player_teams/API_Player_DataList_Team", true).listData[_index];
    /// <summary>
    /// Seeded cards all get ids starting with "p1own", so the first card without that prefix is the
    /// player's own starting card.
    /// </summary>
    static string Starter => Cards.First(c => !c.idPlayerMemberCard.StartsWith("p1own")).idPlayerMemberCard;

    /// <summary>The lobby, with more cards as a draw leaves them in the mock server's store:
    /// catalogue cards at a level and star, unlocked and in no team. Returns their ids.</summary>
    string[] LobbyWith(params (string idMemberCard, int level, int star)[] _cards)
    {
        // The lobby has to load before seeding, so that the owned list exists in ClientData and
        // can be extended.
        ToLobby();
        List<DataMemberCard> catalogue = null;
        // The catalogue is used right after this call, so its callback must already have run by
        // the time the cards are built below.
        ConnectAPI.RequestAPI<DataAPI.DataListMemberCard>("test_member_cards/API_DataList_MemberCard", d => catalogue = d.listData);
        DataAPI.PlayerDataListMemberCard owned = ClientData.GetData<DataAPI.PlayerDataListMemberCard>(CardsKey, true);
        // Ids follow the argument order: three cards give p1own0, p1own1 and p1own2, and each test
        // indexes own[] the same way.
        string[] ids = _cards.Select((c, i) => "p1own" + i).ToArray();
        owned.listData.AddRange(_cards.Select((c, i) => new DataPlayerMemberCard
        {
            idPlayerMemberCard = ids[i], idPlayer = "p1", level = c.level, star = c.star,
            dataMemberCard = catalogue.Single(m => m.idMemberCard == c.idMemberCard)
        }));
        // Writes the extended list back; without this, the pages would read the unseeded data.
        ClientData.SetData(CardsKey, owned, true);
        return ids;
    }

    string ToManageTeam(string _menu)
    {
        // Checks that the team tab really opened PageManageTeam before calling the menu handler,
        // so a failed navigation shows up here and not as a confusing later assert.
        Assert.Contains("page PageManageTeam", Run("call UIBottomBarMenu _OnClickTeam"));
        return Run("call UIPageManageTeam HandleOnClick" + _menu);
    }

    [Fact]
    public void TeamSettingPagesThroughTeamsAndPutsSwapsAutoFillsAndClearsMembers()
    {
        string[] own = LobbyWith(("mc01", 1, 1), ("mc08", 1, 1)); // mc08's passive, drop coin, has sprite 8
        Assert.Contains("txtTeamName: team1", ToManageTeam("TeamSetting"));
        // Paging left from team1 wraps round to team5, and paging right from there wraps back to
        // team1.
        Assert.Contains("txtTeamName: team5", Run("call UIPageEditTeam HandleOnclickLeftTeam"));
        Assert.Contains("txtTeamName: team1", Run("call UIPageEditTeam HandleOnclickRightTeam"));
        Assert.Contains("popup PopupMessage", Run("call UIPageEditTeam HandleOnclickClear"));
        // After the clear is confirmed, paging right moves to team2. That is Team(1), since Team
        // takes a zero-based index, and the rename check further down shows team2.
        Run("call PopupMessage OnClickConfirm", "call UIPageEditTeam HandleOnclickRightTeam");

        // An empty slot takes the picked card at once.
        Assert.Contains("popup PopupSelectMember", Run("call UiSelectTeam HandleOclickNonCard"));
        Assert.Contains("txtR: 100", Run("call PopupSelectMember OnClickMemberCard " + own[0]));
        Assert.Equal(new[] { own[0] }, Team(1).listPlayerMemberCard.Select(c => c.idPlayerMemberCard));
        // A filled slot asks to confirm the swap.
        Run("call UIBoxTeam HandleOnclickCard " + own[0]);
        // Opening the filled slot and picking a different card brings up the swap confirmation
        // instead of placing the card directly.
        Assert.Contains("popup PopupSwitchMember", Run("call PopupSelectMember OnClickMemberCard " + own[1]));
        Assert.Contains("txtR: 180", Run("call UIPopUpSwitchMember HandleOnclickConfirm x"));
        Assert.Equal(new[] { own[1] }, Team(1).listPlayerMemberCard.Select(c => c.idPlayerMemberCard));

        Run("call UIBoxTeam HandleOnclickAutoEdit");
        // Auto edit fills the team with all three owned cards. The order is ignored here, but the
        // next assert checks that the card already in slot 0 stays there.
        Assert.Equal(new[] { own[1], own[0], Starter }.OrderBy(id => id), Team(1).listPlayerMemberCard.Select(c => c.idPlayerMemberCard).OrderBy(id => id));
        Assert.Equal(own[1], Team(1).listPlayerMemberCard[0].idPlayerMemberCard);
        Assert.Contains("txtR: 0", Run("call UIBoxTeam HandleOnclickClear"));
        Assert.Empty(Team(1).listPlayerMemberCard);

        // Editing the name opens the input with the current name, team2, before the new name is
        // set and confirmed.
        Assert.Contains("teamNameInput [team2]", Run("call UIBoxTeam HandleOnclickEdit"));
        Assert.Contains("txtTeamName: Stars", Run("call InputField set_text Stars", "call UIPopupEditTeamName HandleClickConfirm"));
        Assert.Equal("Stars", Team(1).nameTeam);
    }

    [Fact]
    public void LevelUpFeedsCardsChargesCoinAndShowsTheNewLevel()
    {
        string[] own = LobbyWith(("mc02", 1, 1), ("mc01", 1, 1));
        // With no target chosen, the level reads "-".
        Assert.Contains("level: -", ToManageTeam("UpgradeLevel"));
        Run("call UIPageUpgradeLevel HandleOnclickNonCard");
        // The starter becomes the upgrade target at level 1 with 0 of 20 exp.
        Assert.Contains("currentExp: 0 / 20", Run("call PopupSelectMember OnClickMemberCard " + Starter));
        // The starter's own character gives double exp: 2 x 10 fills level 1, at 20 x 5 coin.
        string shown = Run("call UIPageUpgradeLevel HandleOnclickCard " + own[0]);
        Assert.Contains("level: 2 / 30", shown);
        Assert.Contains("price: 100", shown);
        // Worked numbers: the coin after the upgrade is the current coin minus the 100 price, so
        // 30,000 − 100 = 29,900.
        Assert.Contains("nextCurrentCoinUp: 29,900", Run("call UIPageUpgradeLevel HandleOnclickUpgrad"));
        Assert.Contains("page PageUpgradeLevelAnim", Run("call UI_PopUpConfirmUpgradeMember HandleOnclickConfirm"));
        // Lets the level-up animation page run for five seconds before it is dismissed.
        Engine.Run(5);
        Assert.Contains("page PageUpgradeLevel", Run("call UIPopUpUpgradeAnim OnClickConfirmBtn"));

        DataPlayerMemberCard up = Cards.Single(c => c.idPlayerMemberCard == Starter);
        Assert.Equal((2, 0), (up.level, up.exp));
        Assert.Equal(29900, Player.coin);
        // The card used as feed is removed from the owned list.
        Assert.DoesNotContain(Cards, c => c.idPlayerMemberCard == own[0]);
    }

    [Fact]
    public void AnUpgradeWithoutALevelUpKeepsTheTargetAndPreviewsTheNextFeederFromItsNewExp()
    {
        string[] own = LobbyWith(("mc01", 1, 1), ("mc03", 1, 1));
        ToManageTeam("UpgradeLevel");
        Run("call UIPageUpgradeLevel HandleOnclickNonCard", "call PopupSelectMember OnClickMemberCard " + Starter);
        Run("call UIPageUpgradeLevel HandleOnclickCard " + own[0], "call UIPageUpgradeLevel HandleOnclickUpgrad");
        // 10 of the 20 exp of level 1: the page reloads with the target still picked.
        Assert.Contains("currentExp: 10 / 20", Run("call UI_PopUpConfirmUpgradeMember HandleOnclickConfirm"));
        // The next feeder's preview starts from the stored 10 exp, so adding own[1] already
        // reaches level 2.
        string shown = Run("call UIPageUpgradeLevel HandleOnclickCard " + own[1]);
        Assert.Contains("level: 2 / 30", shown);
        Assert.Contains("nextPower: 110", shown);
    }

    [Fact]
    public void StarEvolutionIsRefusedWithoutItemsAndSpendsThemWhenHeld()
    {
        // The card is already level 10, so the only thing blocking the star upgrade is the missing
        // items.
        string[] own = LobbyWith(("mc01", 10, 1));
        ToManageTeam("UpgradeStar");
        Run("call UIPageMemberEvolution HandleOnclickNonCard");
        string shown = Run("call PopupSelectMember OnClickMemberCard " + own[0]);
        Assert.Contains("tUpgradeGuide: Not enough item", shown);
        Assert.Contains("tNeedItem: 3", shown);
        // Without items, tapping upgrade opens no popup at all.
        Assert.DoesNotContain("popup", Run("call UIPageMemberEvolution _OnClickUpgradeStar"));

        // The gifts hold three of the first star's item (PageGift's claim).
        DataAPI.DataActionGiftGetItem gifts = new DataAPI.DataActionGiftGetItem();
        gifts.listIdPlayerGift.AddRange(new[] { "p1gift1", "p1gift2" });
        bool? claimed = null;
        // The claim goes through the mock server's gift action for player p1; claimed stays null
        // if the callback never ran, which also fails the assert.
        ConnectAPI.RequestAPIAction("test_player_gifts/API_Action_Gift_GetItem", "p1", gifts, ok => claimed = ok);
        Assert.True(claimed);
        // Going back and reopening the page reloads the item count; the page open before the claim
        // still shows the old count.
        Run("call UIPageMemberEvolution _OnClickBack");
        Run("call UIPageManageTeam HandleOnClickUpgradeStar");
        Run("call UIPageMemberEvolution HandleOnclickNonCard");
        shown = Run("call PopupSelectMember OnClickMemberCard " + own[0]);
        Assert.True(shown.Contains("tCurrentItem: 3"), shown);
        Assert.DoesNotContain("tUpgradeGuide", shown);
        // Worked numbers: 30,000 − 29,000 shows that the star upgrade costs 1,000 coin.
        Assert.Contains("tLeftMoney: 29,000", Run("call UIPageMemberEvolution _OnClickUpgradeStar"));
        Assert.Contains("page PageUpgradeStarAnim", Run("call UIPopupUpgradeStar _HandleOnClickConfirm"));

        Assert.Equal(2, Cards.Single(c => c.idPlayerMemberCard == own[0]).star);
        Assert.Equal(29000, Player.coin);
        // All three evolution items are used up, leaving the list empty.
        Assert.Empty(ClientData.GetData<DataAPI.PlayerDataListItem>("player_items/API_Player_DataList_Item_Evolution", true).listData);
    }

    [Fact]
    public void EnhanceUsesACopyOfTheCardAndChargesCoin()
    {
        string[] own = LobbyWith(("mc02", 1, 1), ("mc01", 1, 1));
        ToManageTeam("Enchancement");
        Run("call UIPageEnhancement HandleOnclickNonCard");
        Run("call PopupSelectMember OnClickMemberCard " + Starter);
        // Only the copy is offered; an equal enhance gives a full chance.
        Assert.Contains("txtCountCard: 1", host.Show());
        Assert.Contains("chance: 100", Run("call UIPageEnhancement HandleOnclickCard " + own[0]));
        Assert.Contains("tConfirmRate: Confirm (100%)", Run("call UIPageEnhancement HandleOnclickEnhance"));
        Assert.Contains("page PageEnhanceAnim", Run("call UIPopupEnchance _HandleOnClickConfirm"));
        // Lets the enhancement animation play for six seconds before its confirm button is
        // pressed.
        Engine.Run(6);
        Assert.Contains("page PageEnhance", Run("call UIPopUpEnchanceAnim OnClickConfirmBtn"));

        Assert.Equal(1, Cards.Single(c => c.idPlayerMemberCard == Starter).enhance);
        // The enhancement also costs 1,000 coin, and the copy is consumed.
        Assert.Equal(29000, Player.coin);
        Assert.DoesNotContain(Cards, c => c.idPlayerMemberCard == own[0]);
    }

    [Fact]
    public void SellSkipsLockedTeamCardsAndPaysTheRarityPrices()
    {
        string[] own = LobbyWith(("mc01", 1, 1), ("mc06", 1, 1), ("mc02", 1, 1));
        // Four cards: the starter plus the three seeded ones.
        Assert.Contains("txtCountCard: 4", ToManageTeam("SellMember"));
        // The starter is in a team, so this tap selects nothing; the price shown after the next
        // two taps covers only own[0] and own[1].
        Run("call UIPageSellMember HandleOnclickCard " + Starter);
        Run("call UIPageSellMember HandleOnclickCard " + own[0]);
        Assert.Contains("txtCoinPrice: 400", Run("call UIPageSellMember HandleOnclickCard " + own[1]));
        // Worked numbers: 30,000 + 400 = 30,400.
        Assert.Contains("nextCurrentCoinSell: 30,400", Run("call UIPageSellMember HandleOnclickSell"));
        string shown = Run("call UI_PopUpConfirmUpgradeMember HandleOnclickConfirm");
        // After the sale the grid holds two cards and the selection total resets to 0.
        Assert.Contains("txtCountCard: 2", shown);
        Assert.Contains("txtCoinPrice: 0", shown);

        Assert.Equal(30400, Player.coin);
        // Only the unsold starter and own[2] remain, in their original order.
        Assert.Equal(new[] { Starter, own[2] }, Cards.Select(c => c.idPlayerMemberCard));
    }

    [Fact]
    public void CollectionLocksUnownedCardsAndShowsTheFullCard()
    {
        ToLobby();
        Run("call BottomBarMenu HandleClickBtnOther");
        Assert.Contains("page PageCollection", Run("call UIPageOther HandleOnButtonCollectionClick"));
        List<UI_CardFull> cards = Object.FindObjectsOfType<UI_CardFull>().ToList();
        // The collection lists 14 cards whether or not they are owned.
        Assert.Equal(14, cards.Count);
        // Only an owned card has its button to tap.
        Assert.Equal(new[] { "mc02" }, cards.Where(c => c.btnCard.gameObject.activeInHierarchy).Select(c => c.data.IdCard));
        // Only one button is active, so this click reaches the single owned card and opens its
        // full view.
        Assert.Contains("popup PagePopUpCardFull", Run("call btnCard:Button OnPointerClick"));
        // Handling the full-card click closes the popup again.
        Assert.DoesNotContain("PagePopUpCardFull", Run("call UIPopUpCardFull HandleClickCardFull"));
        // Picking the profile card through this page as a popup: LobbyTests' profile test.
    }

    [Fact]
    public void AChosenSortReordersThePickersAndTheCollection()
    {
        // own[1] has level 5 against level 1 for the others, so it comes first only when sorting
        // by level.
        string[] own = LobbyWith(("mc01", 1, 1), ("mc06", 5, 1));
        // The pickers of team setting, level up (its feed cards) and sell: by name, then by level, highest first.
        foreach (string[] open in new[] { new[] { "TeamSetting", "call UiSelectTeam HandleOclickNonCard" },
            new[] { "UpgradeLevel", "call UIPageUpgradeLevel HandleOnclickNonCard", "call PopupSelectMember OnClickMemberCard " + Starter }, new[] { "SellMember" } })
        {
            ToManageTeam(open[0]);
            foreach (string command in open.Skip(1)) Run(command);
            Run("call sort:Dropdown set_value 1");
            // The last UIPopUpSelectMember found is taken as the open picker. Sort value 1 (name)
            // must not put own[1] first.
            Assert.NotEqual(own[1], Object.FindObjectsOfType<UIPopUpSelectMember>().Last().data.listDataCard[0].IdCard);
            Run("call sort:Dropdown set_value 2");
            Assert.Equal(own[1], Object.FindObjectsOfType<UIPopUpSelectMember>().Last().data.listDataCard[0].IdCard);
            // The team setting picker is a popup, so it has to be closed before backing out of the
            // page.
            if (open[0] == "TeamSetting") Run("call PopupSelectMember OnClickBack");
            Run("call UIBackPage HandleBack");
        }
        // The collection, by name at first, then by rarity, highest first.
        Run("call BottomBarMenu HandleClickBtnOther");
        Run("call UIPageOther HandleOnButtonCollectionClick");
        List<UI_CardFull.Data> cards = Object.FindObjectOfType<UIPopUpCollection>().data.listDataCard;
        // The first collection card is not of the highest rarity before the sort is changed, so
        // the later assert really tests the sort.
        Assert.NotEqual(cards.Max(c => c.RareRityCard), cards[0].RareRityCard);
        Run("call sort:Dropdown set_value 1");
        cards = Object.FindObjectOfType<UIPopUpCollection>().data.listDataCard;
        Assert.Equal(cards.Max(c => c.RareRityCard), cards[0].RareRityCard);
    }

    [Fact]
    public void ACardACodeGivesIsOpenInTheCollection()
    {
        ToLobby();
        // Dismisses the album-unlock message the lobby shows, so the claim and navigation that
        // follow are not blocked.
        Run("call PopupMessage OnClickConfirm"); // the first album's unlock
        // Claiming the code adds card mc09, so two entries are unlocked, listed in id order.
        ClaimCode("LUMI");
        Run("call BottomBarMenu HandleClickBtnOther");
        Run("call UIPageOther HandleOnButtonCollectionClick");
        // Rin's Summer Festival card beside the starter.
        Assert.Equal(new[] { "mc02", "mc09" }, Object.FindObjectsOfType<UI_CardFull>().Where(c => !c.data.isLock).Select(c => c.data.IdCard).OrderBy(id => id));
    }
}
