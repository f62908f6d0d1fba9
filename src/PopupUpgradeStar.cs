/*
 * Confirmation popup for raising a member card's star. Init reads the selected card and the
 * player's item list from Bank.ClientData and requests player data. The handler then computes the
 * cost, builds one item entry per stored item and opens the page. OnClickConfirm sends the
 * evolution action for the selected card, and the reply closes the popup with its success flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupUpgradeStar : PageBase
{
    private UIPopupUpgradeStar uiPopupUpgradeStar;
    public UIPopupUpgradeStar.Data dataUI;

    private DataAPI.PlayerDataPlayer playerData;

    private DataStruct.DataPlayerMemberCard dataPlayerCardMember;
    private List<DataStruct.DataPlayerItem> playerItemDataList;


    public override void Init()
    {
        base.Init();
        uiPopupUpgradeStar = uiBase.GetComponent<UIPopupUpgradeStar>();

        dataUI = new UIPopupUpgradeStar.Data();

        // The card to upgrade; its star count and rarity set the price.
        dataPlayerCardMember = Bank.ClientData.GetData("playerMemberCardSelected", new DataStruct.DataPlayerMemberCard());
        // The items shown in the popup come from ClientData, not from a request.
        playerItemDataList = Bank.ClientData.GetData("playerItemDataList", new List<DataStruct.DataPlayerItem>());

        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>(
                "test_players/API_Player_Data_Player",
                "p1",
                HandleLoadPlayerData,
                (error, param, data) => HandleFail(error, param, data));

    }

    void HandleLoadPlayerData(DataAPI.PlayerDataPlayer _playerData)
    {
        playerData = _playerData;
        OnLoadItem();
    }

    private void OnLoadItem()
    {
        // Cost = (star + 1) × (rarity index + 1) × coinEvolution. A 2-star card with rarity index
        // 1 costs 3 × 2 × coinEvolution = 6 × coinEvolution.
        int currentUpgradeCost = (dataPlayerCardMember.star + 1) * (dataPlayerCardMember.dataMemberCard.GetIndexRarity + 1) * constantValue.coinEvolution;

        // LeftMoney is negative when the cost exceeds the coin balance.
        dataUI = new UIPopupUpgradeStar.Data()
        {
            UpgradePrice = currentUpgradeCost,
            CurrentMoney = playerData.data.coin,
            LeftMoney = playerData.data.coin - currentUpgradeCost,
        };

        // One entry per stored item, in list order; an empty list shows no items.
        foreach (var data in playerItemDataList)
        {
            ItemPrefab.Data _dataItem = new ItemPrefab.Data()
            {
                amount = data.amountItem,
                id = data.dataItem.idItem,
            };

            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem",
                data.dataItem.loadNameThumbnail,
                _dataItem.itemTexture.HandleTexture2D,
                (error) => HandleFail(error));

            dataUI.listDataItem.Add(_dataItem);
        }

        uiPopupUpgradeStar._Init(dataUI);
        OpenPage();
    }

    #region Button
    public void OnClickConfirm()
    {
        SoundControlScript.PlaySound("pressbtn");

        AssetLoading.LoadingDefault("Upgrade star member..");
        // The local playerData balance is set to LeftMoney before the request is sent, whatever
        // the request's outcome.
        playerData.data.coin = dataUI.LeftMoney;

        DataAPI.DataActionEvolutionMember _data = new DataAPI.DataActionEvolutionMember();
        // Only the card id is sent; the cost is not part of the request.
        _data.idPlayerMemberCardEvolution = dataPlayerCardMember.idPlayerMemberCard;

        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionEvolutionMember>(
            "test_player_member_cards/API_Action_Evolution_Member",
            "p1",
            _data,
            HandleUpgrade,
            (error, param, data) => HandleFail(error, param, data));
    }

    private void HandleUpgrade(bool _success)
    {
        // Closes the loading indicator opened in OnClickConfirm before closing the popup, in both
        // branches.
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
        ClosePopup(false, 0.4f);
    }

    #endregion
    public void HandleFail(string error)
    {
        print(error);
    }
}
