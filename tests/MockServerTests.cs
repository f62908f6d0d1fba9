/*
 * Exercises the mock server by making the same ConnectAPI requests the game pages make, then
 * checking balances, cards, items and points. The constructor gives each test a new persistent
 * data folder, resets the engine and client data and fixes Unity's random seed. Each request
 * helper stores the callback's value in a local and asserts it was set, which works only because
 * the answer arrives inside the call. Most tests begin with Login or Start; Start calls Login
 * first, and the draw, upgrade, enhance, evolution and sell tests rely on Start for a player
 * holding one card.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bank;
using DataStruct;
using UnityEngine;
using Xunit;

/// <summary>
/// The mock server's jobs, asked through Bank.ConnectAPI in test mode with the names, request
/// records and player id the pages use; each answer arrives inside the call.
/// </summary>
public class MockServerTests
{
    public MockServerTests()
    {
        // A folder named by a fresh GUID under the temp path; xUnit builds a new instance per
        // test, so saved data from one test does not carry into the next.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "mock-" + Guid.NewGuid().ToString("N")));
        Engine.Reset();
        ClientData.ClearData();
        // Seed 7 keeps any UnityEngine.Random outcome the same from run to run.
        UnityEngine.Random.InitState(7);
    }

    // ---- calls as the pages make them ----

    static T Table<T>(string api) where T : class
    {
        // Table, Get, Ask and Act differ only in the ConnectAPI entry they use: no player, player
        // p1, p1 with a request record, or an action whose callback reports success. The result
        // stays null if the callback never ran, and the assert turns that into a failure naming
        // the api.
        T got = null;
        ConnectAPI.RequestAPI<T>(api, d => got = d);
        Assert.True(got != null, api + " not answered");
        return got;
    }

    static T Get<T>(string api) where T : class
    {
        T got = null;
        ConnectAPI.RequestAPIPlayer<T>(api, "p1", d => got = d);
        Assert.True(got != null, api + " not answered");
        return got;
    }

    static T Ask<T, S>(string api, S request) where T : class
    {
        T got = null;
        ConnectAPI.RequestAPIParamPlayer<T, S>(api, "p1", request, d => got = d);
        Assert.True(got != null, api + " not answered");
        return got;
    }

    static bool Act<T>(string api, T action)
    {
        // A nullable bool tells an unanswered call apart from an answer of false; the server's
        // verdict is returned for the caller to assert.
        bool? done = null;
        ConnectAPI.RequestAPIAction<T>(api, "p1", action, ok => done = ok);
        Assert.True(done.HasValue, api + " not answered");
        return done.Value;
    }

    /// <summary>
    /// These properties send a new request on each read, so a test reads them before and after an
    /// action to compare the two states.
    /// </summary>
    static DataPlayer Player => Get<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player").data;
    static List<DataPlayerMemberCard> Cards => Get<DataAPI.PlayerDataListMemberCard>("test_player_member_cards/API_Player_DataList_MemberCard").listData;
    static DataStruct.DataConstantValue Constants => Table<DataAPI.DataConstantValue>("test_constant_values/API_Data_ConstantValue").data;

    /// <summary>PageLogin's guest sign-in: load the saved game, log in, keep the login.</summary>
    static DataStruct.DataLogin Login()
    {
        GenerateMockupDataStruck.LoadDataGame();
        DataAPI.DataLogin got = null;
        // The device identifier is sent as both imeiCode and idAuthen.
        ConnectAPI.RequestAPIParam<DataAPI.DataLogin, DataAPI.DR_Login>("test_user_informations/API_Login", new DataAPI.DR_Login
        {
            userType = "guest", imeiCode = SystemInfo.deviceUniqueIdentifier,
            idAuthen = SystemInfo.deviceUniqueIdentifier, platform = Application.platform.ToString()
        }, d => got = d);
        // With got?. a missing answer fails here as an empty token instead of a null reference.
        Assert.False(string.IsNullOrEmpty(got?.data.idToken));
        // The login is kept in client data and its user id in MemoryData.IDUser before any later
        // request.
        ClientData.SetData("dataLogin", got.data, true);
        MemoryData.IDUser = got.data.userId;
        return got.data;
    }

    /// <summary>Login, then the first card PageSelectStartMember offers, confirmed as PopUpConfirmSelectMember does.</summary>
    static DataPlayerMemberCard Start()
    {
        Login();
        // The select action must succeed before Cards is read; Single then requires the new player
        // to own exactly that one card.
        DataMemberCard first = Table<DataAPI.DataListStartMemberCard>("test_member_cards/API_DataList_Start_MemberCard").listData[0];
        Assert.True(Act("test_player_member_cards/API_Action_Select_Start_Member", new DataAPI.DataActionSelectStartMember { idMemberCard = first.idMemberCard }));
        return Cards.Single();
    }

    /// <summary>
    /// tickets goes into amountGacha and stays 0 for the currency banners; only the ticket draw
    /// passes a count.
    /// </summary>
    static List<DataPlayerMemberCard> Roll(DataGacha gacha, DataChoiceItemGacha choice, int tickets = 0)
    {
        return Ask<DataAPI.PlayerDataListCardGacha, DataAPI.DR_ActionGachaCardMember>("test_gachas/API_Player_Action_Gacha_Card_Member",
            new DataAPI.DR_ActionGachaCardMember { idGacha = gacha.idGacha, idChoiceItemGacha = choice.idChoiceItemGacha, amountGacha = tickets }).listData;
    }

    static List<DataGacha> Gachas => Table<DataAPI.DataListGacha>("test_gachas/API_DataList_Gacha").listData;

    /// <summary>The coin banner's ten draw (PageGacha.OnOpenGachaCashTen).</summary>
    static List<DataPlayerMemberCard> RollCoinTen()
    {
        // Type 0 is taken as the coin banner and choice [1] as its ten draw; Single fails if any
        // other banner has type 0.
        DataGacha coin = Gachas.Single(g => g.indexGachaType == 0);
        return Roll(coin, coin.listChoiceItemGacha[1]);
    }

    /// <summary>
    /// Single by id fails if the card is gone, so it is used only for cards expected to remain.
    /// </summary>
    static DataPlayerMemberCard Card(string id) => Cards.Single(c => c.idPlayerMemberCard == id);

    // ---- jobs ----

    [Fact]
    public void LoginCreatesThePlayerAndItsTokenFindsItAgain()
    {
        DataStruct.DataLogin login = Login();

        DataPlayer player = Player;
        // The login's userId must equal the player's id.
        Assert.Equal(login.userId, player.idPlayer);
        // PageLoadAsset sends a player with no name and no character on to name creation.
        Assert.True(string.IsNullOrEmpty(player.namePlayer) && string.IsNullOrEmpty(player.idCharacter));

        DataAPI.DataLogin again = null;
        ConnectAPI.RequestAPIParam<DataAPI.DataLogin, DataAPI.DR_LoginToken>("test_user_informations/API_Login_Token",
            new DataAPI.DR_LoginToken { idToken = login.idToken }, d => again = d);
        // Logging in again with the saved token must resolve to the same player.
        Assert.Equal(login.idPlayer, again.data.idPlayer);
    }

    [Fact]
    public void StartingMemberGrantsTheCardTheTeamsAndTheCurrencies()
    {
        DataPlayerMemberCard card = Start();

        DataPlayer player = Player;
        DataStruct.DataConstantValue c = Constants;
        // Starting balances are read from the constant table, so changing those constants needs no
        // change here.
        Assert.Equal(c.coinStartPlayer, player.coin);
        Assert.Equal(c.diamondStartPlayer, player.diamond);
        Assert.Equal(card.GetDataCharacter.idCharacter, player.idCharacter);
        // The starting card must be the only collected card.
        Assert.Equal(new[] { card.dataMemberCard.idMemberCard }, player.listIdCollectionCard);
        Assert.True(card.isLock && card.isTeam);

        List<DataPlayerTeam> teams = Get<DataAPI.PlayerDataListTeam>("test_player_teams/API_Player_DataList_Team").listData;
        // Five teams are made, the first holding only the starting card and the other four empty.
        Assert.Equal(5, teams.Count);
        Assert.Equal(new[] { card.idPlayerMemberCard }, teams[0].listPlayerMemberCard.Select(m => m.idPlayerMemberCard));
        Assert.All(teams.Skip(1), t => Assert.Empty(t.listPlayerMemberCard));
    }

    [Fact]
    public void GachaDrawsByTheBannerRatesAndChargesItsPrice()
    {
        Start();
        List<DataGacha> gachas = Gachas;

        // Coin banner, ten draw: coin paid, receive + bonus cards, each from the banner's rates.
        DataGacha coinGacha = gachas.Single(g => g.indexGachaType == 0);
        DataChoiceItemGacha ten = coinGacha.listChoiceItemGacha[1];
        int coin = Player.coin;
        List<DataPlayerMemberCard> drawn = Roll(coinGacha, ten);
        Assert.Equal(ten.receiveGacha + ten.bonusGacha, drawn.Count);
        // The balance must drop by exactly the choice's amount, read before the draw.
        Assert.Equal(coin - ten.amount, Player.coin);
        AssertDrawnByRates(coinGacha.dataRateCardsGacha, drawn);

        // Promotion banner: its choices come from the promotion (PageGacha.LoadDataPromotionGacha);
        // ten draws until the diamonds run out, the last one with exactly enough.
        DataGacha promo = gachas.Single(g => !string.IsNullOrEmpty(g.idPromotionGacha));
        DataStruct.DataPromotionGacha promotion = null;
        ConnectAPI.RequestAPIParam<DataAPI.DataPromotionGacha, DataAPI.DR_DataPromotionGacha>("test_promotion_gachas/API_Data_Promotion_Gacha",
            new DataAPI.DR_DataPromotionGacha { idPromotionGacha = promo.idPromotionGacha }, d => promotion = d.data);
        DataChoiceItemGacha promoTen = promotion.listChoiceItemGacha[1];
        // rolls is the integer quotient: 3000 diamonds at 1000 a draw gives 3 rolls, while 2500
        // gives 2 and leaves 500, the remainder the later assert expects.
        int diamond = Player.diamond, rolls = diamond / promoTen.amount;
        var promoDrawn = new List<DataPlayerMemberCard>();
        for (int i = 0; i < rolls; i++)
        {
            Assert.True(Player.diamond >= promoTen.amount);   // what PageGacha checks
            List<DataPlayerMemberCard> got = Roll(promo, promoTen);
            // Each promotion ten draw must give receive plus bonus cards.
            Assert.Equal(promoTen.receiveGacha + promoTen.bonusGacha, got.Count);
            promoDrawn.AddRange(got);
        }
        Assert.Equal(diamond - rolls * promoTen.amount, Player.diamond);
        AssertDrawnByRates(promotion.dataRateCardsGacha, promoDrawn);
        // Per card, the heaviest weight comes well over the lightest (at least half their ratio).
        List<int> weights = promotion.dataRateCardsGacha.listAmountCard;
        // perCard(w) counts drawn cards whose weight is w and divides by how many cards share that
        // weight. It runs after AssertDrawnByRates, so IndexOf never returns -1 here.
        Func<int, double> perCard = w => promoDrawn.Count(d => weights[promotion.dataRateCardsGacha.listIdMemberCard.IndexOf(d.dataMemberCard.idMemberCard)] == w)
            / (double)weights.Count(x => x == w);
        // Rearranged, the heavy card's per-card count over the light card's must exceed half of
        // max/min: with weights 1 and 10, heavy cards must come up more than five times as often
        // per card.
        Assert.True(perCard(weights.Max()) * weights.Min() * 2 > perCard(weights.Min()) * weights.Max());

        // The spent diamonds fill the gate; PageGacha.OnClickFreeSR takes the free ticket, and the
        // ticket banner draws one card per ticket used and takes the tickets.
        Assert.True(Player.diamondCollection >= Constants.collectionDiamond);
        // The reward record is not inspected; Get still asserts the request was answered.
        Get<DataAPI.PlayerDataItemReward>("test_player_items/API_Player_Receive_Free_Ticket_CollectionDiamond");
        DataGacha ticketGacha = gachas.Single(g => g.indexGachaType == 2);
        List<DataPlayerItem> tickets = Get<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Ticket").listData;
        // Single picks the one ticket choice whose item the player now holds, and fails if the
        // player's tickets match no choice or more than one.
        DataChoiceItemGacha byTicket = ticketGacha.listChoiceItemGacha.Single(ch => tickets.Any(t => t.dataItem.idItem == ch.dataItem.idItem));
        int held = tickets.Single(t => t.dataItem.idItem == byTicket.dataItem.idItem).amountItem;
        List<DataPlayerMemberCard> ticketDrawn = Roll(ticketGacha, byTicket, held);
        // With the held count passed as amountGacha, the draw gives one card per ticket and no
        // bonus.
        Assert.Equal(held, ticketDrawn.Count);
        AssertDrawnByRates(ticketGacha.dataRateCardsGacha, ticketDrawn);
        // Using every ticket held must leave the ticket list empty, not list a zero count.
        Assert.Empty(Get<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Ticket").listData);

        // Every drawn card is owned and collected.
        List<DataPlayerMemberCard> all = drawn.Concat(promoDrawn).Concat(ticketDrawn).ToList();
        // The 1 counts the starting card.
        Assert.Equal(1 + all.Count, Cards.Count);
        // Except keeps the drawn ids missing from the collection, which must be none.
        Assert.Empty(all.Select(d => d.dataMemberCard.idMemberCard).Except(Player.listIdCollectionCard));
    }

    static void AssertDrawnByRates(DataRateCardsGacha rates, List<DataPlayerMemberCard> drawn)
    {
        // A card on the rate table with weight 0 fails just as a card that is not listed.
        Assert.All(drawn, d =>
        {
            int i = rates.listIdMemberCard.IndexOf(d.dataMemberCard.idMemberCard);
            Assert.True(i >= 0 && rates.listAmountCard[i] > 0, d.dataMemberCard.idMemberCard + " is not on " + rates.idRateCardsGacha);
        });
    }

    [Fact]
    public void BuyingADealChargesItsPriceAndGrantsItsGoods()
    {
        Start();
        // Only the first coin deal is bought, plus every energy deal.
        List<DataItemDeal> deals = Table<DataAPI.DataListItemDeal>("test_item_deals/API_DataList_ItemDeal_Coin").listData.Take(1)
            .Concat(Table<DataAPI.DataListItemDeal>("test_item_deals/API_DataList_ItemDeal_Energy").listData).ToList();
        DataPlayer before = Player;
        int coin = before.coin, diamond = before.diamond;
        var items = new Dictionary<string, int>();
        foreach (DataItemDeal deal in deals)
        {
            bool isCoin = deal.dataItem.indexType == (int)EnumManager.TYPE_ITEM.Coin;
            Assert.True(Act(isCoin ? "test_item_deals/API_Action_Buy_Coin" : "test_item_deals/API_Action_Buy_Energy", new DataAPI.DataActionBuyItem { idItemDeal = deal.idItemDeal }));
            // A coin deal adds its amount to coin; every deal subtracts its coin and diamond
            // prices. With a 100-coin deal priced at 10 diamonds, coin rises by 100 and diamond
            // falls by 10.
            coin += (isCoin ? deal.amount : 0) - deal.GetPriceCoin;
            diamond -= deal.GetPriceDiamond;
            // Amounts are summed per item, so two deals selling the same item add up.
            if (!isCoin) items[deal.dataItem.idItem] = items.GetValueOrDefault(deal.dataItem.idItem) + deal.amount;
        }
        Assert.Equal((coin, diamond), (Player.coin, Player.diamond));
        // Both sides are sorted by item id so list order does not matter; any held energy item
        // that was never bought fails the match.
        Assert.Equal(items.OrderBy(i => i.Key), Get<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Energy").listData
            .Select(i => new KeyValuePair<string, int>(i.dataItem.idItem, i.amountItem)).OrderBy(i => i.Key));
    }

    [Fact]
    public void LevelUpAddsTheFeedExpAndChargesAsPageUpgradeLevelCounts()
    {
        DataPlayerMemberCard target = Start();
        List<DataPlayerMemberCard> drawn = RollCoinTen();
        string character = target.GetDataCharacter.idCharacter;
        // One feeder of the target's character and one of another; First throws if the ten draw
        // has none of either.
        DataPlayerMemberCard[] feed = { drawn.First(d => d.GetDataCharacter.idCharacter == character), drawn.First(d => d.GetDataCharacter.idCharacter != character) };
        DataStruct.DataConstantValue c = Constants;
        // PageUpgradeLevel: a feeder gives GetExpToUpgrade(expUpgrade), twice that when it is of
        // the target's character; the price is (rarity + 1) x exp x coinUpgrade.
        int exp = feed.Sum(f => f.GetExpToUpgrade(c.expUpgrade) * (f.GetDataCharacter.idCharacter == character ? 2 : 1));
        int coin = Player.coin, rarity = target.dataMemberCard.GetIndexRarity;

        Assert.True(Act("test_player_member_cards/API_Action_Upgrade_Level_Member", new DataAPI.DataActionUpgradeLevelMember
        {
            idPlayerMemberCardUpgrade = target.idPlayerMemberCard, listIdPlayerMemberCard = feed.Select(f => f.idPlayerMemberCard).ToList()
        }));

        // PageUpgradeLevel.CalExp: level L needs (rarity + 1) x L x expCard, the rest carries over.
        int level = target.level, rest = target.exp + exp;
        // Trace with rarity 0, expCard 100, level 1 and rest 250: level 1 needs 100, leaving 150
        // at level 2, which needs 200, so the loop stops at level 2 with 150.
        for (int need; level < target.GetMaxLevel && rest >= (need = (rarity + 1) * level * c.expCard); level++) rest -= need;
        DataPlayerMemberCard up = Card(target.idPlayerMemberCard);
        // At max level the leftover exp is expected to be 0.
        Assert.Equal((level, level < target.GetMaxLevel ? rest : 0), (up.level, up.exp));
        Assert.DoesNotContain(Cards, m => feed.Any(f => f.idPlayerMemberCard == m.idPlayerMemberCard));
        // Rarity 1, 150 exp and coinUpgrade 2 cost 2 × 150 × 2 = 600 coin.
        Assert.Equal(coin - (rarity + 1) * exp * c.coinUpgrade, Player.coin);
    }

    [Fact]
    public void EnhanceAtFullChanceRaisesTheTargetAndChargesAsPageEnhanceCounts()
    {
        DataPlayerMemberCard target = Start();
        DataPlayerMemberCard feeder = RollCoinTen()[0];
        int coin = Player.coin;
        // PageEnhance: chance 2^feeder / 2^target enhance (here 100%); price
        // (target enhance + 1) x (target rarity + 1) x coinEnhance.
        Assert.True(Act("test_player_member_cards/API_Action_Enhance_Member", new DataAPI.DataActionEnhanceMember
        {
            idPlayerMemberCardEnhance = target.idPlayerMemberCard, idCardEnhanceUse = feeder.idPlayerMemberCard
        }));
        Assert.Equal(target.enhance + 1, Card(target.idPlayerMemberCard).enhance);
        // The feeder card is consumed.
        Assert.DoesNotContain(Cards, m => m.idPlayerMemberCard == feeder.idPlayerMemberCard);
        // The price uses the target's enhance from before the action: enhance 0, rarity 2 and
        // coinEnhance 100 cost 1 × 3 × 100 = 300.
        Assert.Equal(coin - (target.enhance + 1) * (target.dataMemberCard.GetIndexRarity + 1) * Constants.coinEnhance, Player.coin);
    }

    [Fact]
    public void EvolutionAtMaxLevelSpendsItsItemsRaisesTheStarAndChargesAsPopupUpgradeStarCounts()
    {
        Start();
        // First throws if the ten draw holds no card of rarity 0.
        DataPlayerMemberCard card = RollCoinTen().First(d => d.dataMemberCard.GetIndexRarity == 0);
        // To its max level as the leader of an empty team after an expert play with the coupon
        // (PageTeamSetting, PageResultExpTeam), then the items from the gifts (PageGift).
        string team = Get<DataAPI.PlayerDataListTeam>("test_player_teams/API_Player_DataList_Team").listData[1].idPlayerTeam;
        // Team [1] is empty after Start, so the card goes in with an empty idMemberInTeam.
        Assert.True(Act("test_player_teams/API_Action_Switch_Member_Team", new DataAPI.DataActionSwitchMemberTeam { idTeamSwitch = team, idMemberInTeam = "", idMemberInStore = card.idPlayerMemberCard }));
        // Level index 3 is taken as the expert level of the first song of the first album.
        string expert = Table<DataAPI.DataListAlbumPlay>("test_album_plays/API_DataList_AlbumPlay").listData[0].listSongPlay[0].listSongLevel.First(l => l.indexLevel == 3).idSongLevel;
        Assert.True(Act("test_player_teams/API_Action_Update_Exp_Player_MemberCard", new DataAPI.DataActionUpdateExpPlayerMemberCard { idPlayerTeam = team, idSongLevel = expert, isUseCoupon = true }));
        var gifts = new DataAPI.DataActionGiftGetItem();
        // Every gift listed is claimed in one action.
        gifts.listIdPlayerGift.AddRange(Get<DataAPI.PlayerDataListGift>("test_player_gifts/API_Player_DataList_Gift").listData.Select(g => g.idPlayerGift));
        Assert.True(Act("test_player_gifts/API_Action_Gift_GetItem", gifts));

        card = Card(card.idPlayerMemberCard);
        DataItemsEvolution needs = card.GetDataItemsEvolution;
        Func<Dictionary<string, int>> owned = () => Get<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Evolution").listData
            .ToDictionary(i => i.dataItem.idItem, i => i.amountItem);
        // left starts as what is held and loses each needed amount; a needed item that is not held
        // goes negative and fails the check below.
        Dictionary<string, int> left = owned();
        foreach (DataItem item in needs.listItem) left[item.idItem] = left.GetValueOrDefault(item.idItem) - needs.GetAmountItem(item.idItem);
        // PageMemberEvolution lets it evolve only at max level with every item at hand.
        Assert.True(card.level >= card.GetMaxLevel && left.Values.All(v => v >= 0));
        int coin = Player.coin;

        Assert.True(Act("test_player_member_cards/API_Action_Evolution_Member", new DataAPI.DataActionEvolutionMember { idPlayerMemberCardEvolution = card.idPlayerMemberCard }));
        Assert.Equal(card.star + 1, Card(card.idPlayerMemberCard).star);
        // Items used up to zero are expected to drop from the list, so only positive leftovers are
        // compared.
        Assert.Equal(left.Where(i => i.Value > 0).OrderBy(i => i.Key), owned().OrderBy(i => i.Key));
        // The price uses the star from before the evolution, plus 1.
        Assert.Equal(coin - (card.star + 1) * (card.dataMemberCard.GetIndexRarity + 1) * Constants.coinEvolution, Player.coin);
    }

    [Fact]
    public void SellingCardsRemovesThemAndPaysTheirRarityPrices()
    {
        Start();
        List<DataPlayerMemberCard> sold = RollCoinTen().Take(3).ToList();
        int coin = Player.coin, count = Cards.Count;
        var sell = new DataAPI.DataActionSellMember();
        sell.listIdPlayerMemberCard.AddRange(sold.Select(s => s.idPlayerMemberCard));
        Assert.True(Act("test_player_member_cards/API_Action_Sell_Member", sell));
        // Each sold card pays its rarity's price.
        Assert.Equal(coin + sold.Sum(s => s.dataMemberCard.dataCardRarity.price), Player.coin);
        Assert.Equal(count - sold.Count, Cards.Count);
    }

    [Fact]
    public void ScoreAddsEachConditionStarOnceOverReplays()
    {
        Start();
        DataPlayerCheckUnlockAlbumPlay unlock = Get<DataAPI.PlayerDataCheckUnlockAlbumPlay>("test_player_album_plays/API_Player_Check_Unlock_AlbumPlay").data;
        Assert.True(unlock.isUnlock);
        string idPlayerAlbum = Get<DataAPI.PlayerDataListAlbumPlay>("test_player_album_plays/API_Player_DataList_AlbumPlay").listData.Single().idPlayerAlbumPlay;
        DataSongPlay song = unlock.dataAlbumPlay.listSongPlay[0];
        DataSongLevel level = song.listSongLevel.First(l => l.conditionClear == 1);
        // Stars build up on the player, and each call returns the running total, so the asserts
        // below read totals, not gains.
        Func<int, int, int> play = (score, combo) =>
        {
            Assert.True(Act("test_player_song_plays/API_Action_Add_ScorePlay", new DataAPI.DataActionAddScorePlay
            {
                idPlayerAlbumPlay = idPlayerAlbum, idSongPlay = song.idSongPlay, idSongLevel = level.idSongLevel, score = score, combo = combo
            }));
            return Player.star;
        };

        Assert.Equal(2, play(level.conditionScore, 0));     // the score goal and the first clear
        Assert.Equal(2, play(level.conditionScore, 0));     // the same goals again add nothing
        Assert.Equal(3, play(0, level.conditionCombo));     // the combo goal
    }

    [Fact]
    public void DailyQuestPointsStopAtTheQuestCap()
    {
        Login();
        List<DataQuest> quests = Get<DataAPI.PlayerDataDailyQuest>("test_player_daily_quests/API_Player_Data_DailyQuest").data.listQuest;
        // add sends one point entry per quest, valued by the given function, then returns the
        // stored points in quest order.
        Func<Func<DataQuest, int>, IEnumerable<int>> add = points =>
        {
            var action = new DataAPI.DataActionAddPointDailyQuest();
            action.listData.AddRange(quests.Select(q => new DataPointDailyQuest { idQuest = q.idQuest, pointQuest = points(q) }));
            Assert.True(Act("test_player_daily_quests/API_Action_Add_Point_DailyQuest", action));
            return Get<DataAPI.PlayerDataDailyQuest>("test_player_daily_quests/API_Player_Data_DailyQuest").data.listPointQuest;
        };

        // Points one below each cap are stored as sent.
        Assert.Equal(quests.Select(q => q.pointQuest - 1), add(q => q.pointQuest - 1));
        // Adding 2 to cap - 1 would reach cap + 1, so each quest must stop at its cap.
        Assert.Equal(quests.Select(q => q.pointQuest), add(q => 2));
    }

    [Fact]
    public void ClaimCodePaysOncePerPlayer()
    {
        Login();
        Func<string, List<DataItemReward>> claim = code => Ask<DataAPI.DataListItemReward, DataAPI.DR_ActionClaimCode>(
            "test_players/API_Player_Action_ClaimCode", new DataAPI.DR_ActionClaimCode { codeClaim = code }).listData;

        List<DataItemReward> paid = claim("WELCOME");
        Assert.NotEmpty(paid);
        Func<int, int> sum = type => paid.Where(r => r.dataItem.indexType == type).Sum(r => r.amount);
        // The balances must equal the reward sums, so a player only logged in is taken to start
        // with no coin and no diamond.
        Assert.Equal((sum((int)EnumManager.TYPE_ITEM.Coin), sum((int)EnumManager.TYPE_ITEM.Diamond)), (Player.coin, Player.diamond));

        // A second claim returns an empty list, not a failed call.
        Assert.Empty(claim("WELCOME"));
        Assert.Empty(claim("HELLO2026"));   // another code of the same reward
        // Balances are unchanged by the refused claims.
        Assert.Equal((sum((int)EnumManager.TYPE_ITEM.Coin), sum((int)EnumManager.TYPE_ITEM.Diamond)), (Player.coin, Player.diamond));
    }
}
