/*
 * Lists dub members that can be bought with diamonds, lets the player unlock one and choose which
 * dub is active. LoadData fires three requests at once (player, deal list, owned dub items); each
 * handler stores its result and bumps a shared counter, and SetUI runs only after all three have
 * answered. Buying checks diamonds, stores price data for a confirmation popup, and on
 * confirmation posts the purchase and reloads everything. Selecting a different dub stores its id
 * in client data and closes as changed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class PopupDubGameplay : PageBase
{
    private UIPopupDubGamePlay uiPopupDubGamePlay;
    private UIPopupDubGamePlay.Data dataUI;

    private DataStruct.DataPlayer dataPlayer;
    public List<DataStruct.DataItemDeal> listItemDeal;
    public List<DataStruct.DataPlayerItem> listItemPlayer;

    public string idDubTheater;

    private int countDataHandle;

    private DataStruct.DataItemDeal dealConfirmPurchase;
    private int diamondConfirmPurchase;

    public override void Init()
    {
        base.Init();

        uiPopupDubGamePlay = uiBase.GetComponent<UIPopupDubGamePlay>();

        // Defaults to "dub_chp" when no selection is stored.
        idDubTheater = Bank.ClientData.GetData<string>("idDubTheater", "dub_chp", true);

        LoadData();
    }

    private void LoadData()
    {
        // Resetting here lets a reload after purchase count the three new answers from zero. A
        // failed request never reaches the counter, so the page then stays unopened.
        countDataHandle = 0;
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandlePlayerDataPlayer, HandleFail);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItemDeal>("test_item_deals/API_DataList_ItemDeal_Dub", HandleDataListItemDeal, HandleFail);
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Dub", "p1", HandleDataListItemPlayer, HandleFail);
    }

    #region HandleData
    private void HandlePlayerDataPlayer(DataAPI.PlayerDataPlayer _data)
    {
        dataPlayer = _data.data;

        CheckDataHandleConfirm();
    }

    private void HandleDataListItemDeal(DataAPI.DataListItemDeal _dataList)
    {
        listItemDeal = _dataList.listData;

        CheckDataHandleConfirm();
    }

    private void HandleDataListItemPlayer(DataAPI.PlayerDataListItem _dataList)
    {
        listItemPlayer = _dataList.listData;

        CheckDataHandleConfirm();
    }
    private void HandleFail(string _error)
    {
        Debug.Log(_error);
    }

    private void CheckDataHandleConfirm()
    {
        countDataHandle++;

        // Example: player data, deals and owned items arrive in any order, and the third arrival
        // makes the count 3 and builds the UI.
        if (countDataHandle >= 3)
        {
            SetUI();
        }
    }
    #endregion

    private void SetUI()
    {
        dataUI = new UIPopupDubGamePlay.Data();

        dataUI.idSelect = idDubTheater;

        for (int i = 0; i < listItemDeal.Count; i++)
        {
            DubMemberSlot.Data packSlotData = new DubMemberSlot.Data();

            packSlotData.idMember = listItemDeal[i].dataItem.idLink;
            packSlotData.memberName = listItemDeal[i].dataItem.nameItem.Get;
            packSlotData.unlockPrice = listItemDeal[i].GetPriceDiamond;
            packSlotData.LockOn = CheckLockDub(listItemDeal[i].dataItem.idItem);

            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listItemDeal[i].dataItem.loadNameThumbnail, packSlotData.helperTexture2D.HandleTexture2D, HandleFail);

            dataUI.listDataDubMemberSlot.Add(packSlotData);
        }

        uiPopupDubGamePlay._Init(dataUI);

        OpenPage();
    }

    /// <summary>
    /// A deal is locked unless the player owns an item whose idItem equals the deal item's idItem,
    /// so an empty owned list locks every slot.
    /// </summary>
    private bool CheckLockDub(string _idItem)
    {
        for (int i = 0; i < listItemPlayer.Count; i++)
        {
            if (listItemPlayer[i].dataItem.idItem == _idItem)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Matches deals by idLink, the same value SetUI gives each slot as idMember. With no match, an
    /// empty deal is returned instead of null.
    /// </summary>
    private DataStruct.DataItemDeal CheckDeal(string _id)
    {
        for (int i = 0; i < listItemDeal.Count; i++)
        {
            if (listItemDeal[i].dataItem.idLink == _id)
            {
                return listItemDeal[i];
            }
        }

        return new DataStruct.DataItemDeal();
    }

    #region Button
    public void HandleBuyDub(string _id)
    {
        SoundControlScript.PlaySound("pressbtn");

        dealConfirmPurchase = CheckDeal(_id);
        diamondConfirmPurchase = dataPlayer.diamond;

        // Example: with 50 diamonds and a price of 80, the method ends after the click sound and
        // no popup opens.
        if (diamondConfirmPurchase >= dealConfirmPurchase.GetPriceDiamond)
        {
            Bank.ClientData.SetData<int>("indexTypeResource", 2, true);
            Bank.ClientData.SetData<int>("credit", diamondConfirmPurchase, true);
            Bank.ClientData.SetData<int>("price", dealConfirmPurchase.GetPriceDiamond, true);
            CallPopupPage(OrderPages.EPage.PopupConfirmResource, HandleCloseConfirmPurchase);
        }
    }

    /// <summary>
    /// Relies on dealConfirmPurchase having been set by HandleBuyDub before the confirmation popup
    /// was opened.
    /// </summary>
    private void HandleCloseConfirmPurchase(bool _isConfirm)
    {
        if (_isConfirm)
        {
            DataAPI.DataActionBuyItem dataActionBuyItem = new DataAPI.DataActionBuyItem();
            dataActionBuyItem.idItemDeal = dealConfirmPurchase.idItemDeal;

            Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionBuyItem>("test_item_deals/API_Action_Buy_Dub", "p1", dataActionBuyItem, HandleActionBuyItem, HandleFail);
        }
    }

    private void HandleActionBuyItem (bool _isConfirm)
    {
        if (_isConfirm)
        {
            // Reloading refetches all three sources, so the bought slot shows as unlocked and the
            // diamond count is current.
            LoadData();
        }
    }

    private void HandleFailPurchase(string _error)
    {
        Debug.Log(_error);
    }

    public void HandleSelectDub(string _id)
    {
        SoundControlScript.PlaySound("clickcard");

        // Picking the dub that is already active closes with false and leaves client data
        // unchanged.
        if (idDubTheater != _id)
        {
            Bank.ClientData.SetData<string>("idDubTheater", _id, true);
            ClosePopup(true, 0.4f);
        } else
        {
            ClosePopup(false, 0.4f);
        }
    }

    public void HandleInfo()
    {

    }

    public void HandleBack()
    {
        SoundControlScript.PlaySound("pressbtn");

        ClosePopup(false, 0.4f);
    }
    #endregion
}
