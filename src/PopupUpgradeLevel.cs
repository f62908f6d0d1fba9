/*
 * Confirmation popup for raising a member card's level with a set of selected cards. Init reads
 * the exp amount and the selected card ids from Bank.ClientData, then chains two requests: player
 * data first, then the member card list. Only after both arrive does OnLoadMemberCardData compute
 * the coin cost, collect the selected cards, sort them by level and open the page. OnClickConfirm
 * sends the upgrade action for the card held in cardCurrentEXP, together with the selected ids.
 * The reply closes the popup with its success flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupUpgradeLevel : PageBase
{
    private UI_PopUpConfirmUpgradeMember uiPopupUpgradelevel;
    public UI_PopUpConfirmUpgradeMember.Data dataUI;

    private DataAPI.PlayerDataListMemberCard playerMemberCardLists;
    private DataAPI.PlayerDataPlayer playerData;
    private DataStruct.DataPlayerMemberCard cardCurrentEXP;
    /// <summary>
    /// Read once in Init and used as a multiplier in the cost computed by OnLoadMemberCardData.
    /// </summary>
    private int exp;
    /// <summary>
    /// Ids chosen before this popup opened. They filter the loaded card list and are sent unchanged
    /// in the upgrade request.
    /// </summary>
    private List<string> cardIdList;
    public override void Init()
    {
        base.Init();
        uiPopupUpgradelevel = uiBase.GetComponent<UI_PopUpConfirmUpgradeMember>();

        // These placeholders keep the fields non-null until the requests return; the loaded data
        // replaces each one.
        dataUI = new UI_PopUpConfirmUpgradeMember.Data();
        playerData = new DataAPI.PlayerDataPlayer();
        playerMemberCardLists = new DataAPI.PlayerDataListMemberCard();
        cardCurrentEXP = new DataStruct.DataPlayerMemberCard();

        exp = Bank.ClientData.GetData<int>("exp");
        cardIdList = Bank.ClientData.GetData("cardIdSelectedList", new List<string>());

        AssetLoading.LoadingDefault("Load data player...");

        //player
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData,
            (error, param, data) => HandleFail(error, param, data));
    }

    void HandleLoadPlayerData(DataAPI.PlayerDataPlayer _playerData)
    {
        playerData = _playerData;
        // The second request starts only after player data has arrived, because
        // OnLoadMemberCardData reads playerData.data.coin for the cost display.
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListMemberCard>(
            "test_player_member_cards/API_Player_DataList_MemberCard",
            "p1",
            HandleLoadPLayerMemberCardLists,
            (error, param, data) => HandleFail(error, param, data));
    }
    public void HandleLoadPLayerMemberCardLists(DataAPI.PlayerDataListMemberCard _playerMemberCardLists)
    {
        playerMemberCardLists = _playerMemberCardLists;
        OnLoadMemberCardData();
    }
    private void OnLoadMemberCardData()
    {
        // The card being upgraded is read from ClientData here rather than in Init; its rarity
        // feeds the price.
        cardCurrentEXP = Bank.ClientData.GetData("cardCurrentEXP", new DataStruct.DataPlayerMemberCard());

        // Price = exp × (rarity index + 1) × coinUpgrade. For example, exp 100 and rarity index 2
        // give 100 × 3 × coinUpgrade = 300 × coinUpgrade.
        int _currentPriceCardUp = exp * (cardCurrentEXP.dataMemberCard.GetIndexRarity + 1) * constantValue.coinUpgrade;
        // _nextCurrentCoinUp is the balance after paying and is negative when the price exceeds
        // the coin balance.
        dataUI = new UI_PopUpConfirmUpgradeMember.Data()
        {
            _currentPriceCardUp = _currentPriceCardUp,
            _currentCoinUp = playerData.data.coin,
            _nextCurrentCoinUp = playerData.data.coin - _currentPriceCardUp,
        };

        // Keeps only cards whose id appears in cardIdList, in the loaded list's order. A card is
        // added once per matching entry, so a repeated id adds it twice.
        foreach (var dataCard in playerMemberCardLists.listData)
        {
            foreach (var item in cardIdList)
            {
                if (item == dataCard.idPlayerMemberCard)
                {
                    UICardMember.Data _dataUICard = new UICardMember.Data()
                    {
                        IdCard = dataCard.idPlayerMemberCard,
                        ColorCard = dataCard.dataMemberCard.indexTypeColor,
                        EnchanceCard = dataCard.enhance,
                        isLock = dataCard.isLock,
                        isTeam = dataCard.isTeam,
                        LevelCard = dataCard.level,
                        RareRityCard = dataCard.dataMemberCard.GetIndexRarity,
                        StarCard = dataCard.star,
                    };

                    // The thumbnail goes to the card's ImgCharCard handler; a load error is only
                    // printed through HandleFail.
                    Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", dataCard.dataMemberCard.loadNameThumbnail, _dataUICard.ImgCharCard.HandleTexture2D,
                        (error) => HandleFail(error));

                    dataUI.dataPopUpSelectMember.listDataCard.Add(_dataUICard);
                }
            }
        }

        // The default view shows the highest level first.
        SortitemById("0");
        uiPopupUpgradelevel.Init(dataUI, UI_PopUpConfirmUpgradeMember.TypeDisplay.PopUpConfirmUpgrade);

        AssetLoading.CloseLoading();

        OpenPage();

    }

    public void OnClickConfirm()
    {
        SoundControlScript.PlaySound("pressbtn");

        AssetLoading.LoadingDefault("Upgrade level member..");

        DataAPI.DataActionUpgradeLevelMember _data = new DataAPI.DataActionUpgradeLevelMember();
        // The target is the card from cardCurrentEXP, not one from the selected list.
        _data.idPlayerMemberCardUpgrade = cardCurrentEXP.idPlayerMemberCard;
        // Every selected id is copied into the request in cardIdList order.
        foreach (var item in cardIdList)
        {
            _data.listIdPlayerMemberCard.Add(item);
        }

        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionUpgradeLevelMember>(
                "test_player_member_cards/API_Action_Upgrade_Level_Member",
                "p1",
                _data,
                HandleUpgrade,
                (error, param, data) => HandleFail(error, param, data));
    }

    private void HandleUpgrade(bool _success)
    {
        // Loading is closed in both branches, and the success flag is passed straight to
        // ClosePopup.
        AssetLoading.CloseLoading();
        if (_success)
        {
            ClosePopup(true, 0.4f);
        }
        else
        {
            ClosePopup(false, 0.4f);
        }
    }

    public void OnClickCancel()
    {
        SoundControlScript.PlaySound("pressbtn");
        // Cancel closes with false, the same result as a failed upgrade.
        ClosePopup(false, 0.4f);
    }

    /// <summary>
    /// Sort keys: "0" sorts by level, "1" by rarity and "2" by star, each in descending order. Any
    /// other id keeps the current order. The UI is re-initialised in every case, so the shown list
    /// matches the data.
    /// </summary>
    public void SortitemById(string sortId)
    {
        switch (sortId)
        {
            case "0":
                dataUI.dataPopUpSelectMember.listDataCard.Sort(SortByLevel);
                break;

            case "1":
                dataUI.dataPopUpSelectMember.listDataCard.Sort(SortByRarity);
                break;

            case "2":
                dataUI.dataPopUpSelectMember.listDataCard.Sort(SortByStar);
                break;

            default:
                break;
        }

        uiPopupUpgradelevel.Init(dataUI, UI_PopUpConfirmUpgradeMember.TypeDisplay.PopUpConfirmUpgrade);
    }

    /// <summary>
    /// The arguments are compared in reverse so that higher values come first: levels 5 and 3 give
    /// 5 before 3. List.Sort is not stable, so cards with equal levels may swap places.
    /// </summary>
    private static int SortByLevel(UICardMember.Data card1, UICardMember.Data card2)
    {
        return card2.LevelCard.CompareTo(card1.LevelCard);
    }

    /// <summary>
    /// Descending by rarity index, using the same reversed comparison as SortByLevel.
    /// </summary>
    private static int SortByRarity(UICardMember.Data card1, UICardMember.Data card2)
    {
        return card2.RareRityCard.CompareTo(card1.RareRityCard);
    }

    private static int SortByStar(UICardMember.Data card1, UICardMember.Data card2)
    {
        // Descending by star count, using the same reversed comparison.
        return card2.StarCard.CompareTo(card1.StarCard);
    }

    /// <summary>
    /// One-argument form used by the texture loads; it only prints the message.
    /// </summary>
    public void HandleFail(string error)
    {
        print(error);
    }
}
