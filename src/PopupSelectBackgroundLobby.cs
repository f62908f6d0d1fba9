/*
 * Shows the lobby background picker and handles buying backgrounds with diamonds. LoadData sends
 * three requests: player data, background deals and the player's background items. Whichever
 * handler arrives third builds the slots: a default slot using spTmbBg first, then one slot per
 * deal, locked unless the player owns the deal's item. Buying compares the player's diamonds with
 * the deal price, stores both in client data and opens a confirmation popup. A confirmed buy that
 * succeeds runs LoadData again to rebuild the list.
 */
using DataStruct;
using System.Collections.Generic;
using UnityEngine;

public class PopupSelectBackgroundLobby : PageBase
{
    UIPopupSelectBackGround uiPopupSelectBackground;
    public UIPopupSelectBackGround.Data dataUI;
   /// <summary>
   /// Texture source for the default slot, handed straight to its texture helper instead of being
   /// loaded.
   /// </summary>
   public Sprite spTmbBg;
    DataPlayer dataPlayer;
    public List<DataItemDeal> listItemDeal;
    public List<DataPlayerItem> listItemPlayer;
    public string idBackgroundLobby;
    /// <summary>
    /// Reset to 0 in LoadData and incremented by each of the three handlers; SetUI runs once it
    /// reaches 3.
    /// </summary>
    int countDataHandle;
    DataItemDeal dealConfirmPurchase;
    /// <summary>
    /// The player's diamond balance when buying starts, stored in client data for the confirmation
    /// popup.
    /// </summary>
    int diamondConfirmPurchase;

    public override void Init()
    {
        base.Init();
        uiPopupSelectBackground = uiBase.GetComponent<UIPopupSelectBackGround>();
        idBackgroundLobby = Bank.ClientData.GetData<string>("idBackgroundLobby", "");
        LoadData();
    }

    void LoadData()
    {
        countDataHandle = 0;
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandlePlayerDataPlayer, HandleFail);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItemDeal>("test_item_deals/API_DataList_ItemDeal_Background", HandleDataListItemDeal, HandleFail);
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Background", "p1", HandleDataListItemPlayer, HandleFail);
    }

    void HandlePlayerDataPlayer(DataAPI.PlayerDataPlayer _data)
    {
        dataPlayer = _data.data;
        CheckDataHandleConfirm();
    }

    void HandleDataListItemDeal(DataAPI.DataListItemDeal _dataList)
    {
        listItemDeal = _dataList.listData;
        CheckDataHandleConfirm();
    }

    void HandleDataListItemPlayer(DataAPI.PlayerDataListItem _dataList)
    {
        listItemPlayer = _dataList.listData;
        CheckDataHandleConfirm();
    }

    void HandleFail(string _error)
    {
        Debug.Log(_error);
    }

    void CheckDataHandleConfirm()
    {
        countDataHandle++;
        if (countDataHandle >= 3)
        {
            SetUI();
        }
    }

    void SetUI()
    {
        dataUI = new UIPopupSelectBackGround.Data();
        dataUI.idSelect = idBackgroundLobby;
        // The default slot always comes first and is never locked.
        dataUI.listdataBackGroundSlot.Add(CreateItemDefault("", "classic", spTmbBg.texture));
        for (int i = 0; i < listItemDeal.Count; i++)
        {
            BackGroundSlot.Data data = new BackGroundSlot.Data();
            // Slots are keyed by the item's idLink, while the lock check uses idItem; CheckDeal
            // maps a clicked idLink back to its deal.
            data.idBG = listItemDeal[i].dataItem.idLink;
            data.bgName = listItemDeal[i].dataItem.nameItem.Get;
            data.unLockPrice = listItemDeal[i].GetPriceDiamond;
            // Locked when no owned background item has this deal's idItem.
            data.LockOn = CheckLockBackground(listItemDeal[i].dataItem.idItem);
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listItemDeal[i].GetLoadNameThumbnail, data.helperTexture2D.HandleTexture2D, HandleFail);
            dataUI.listdataBackGroundSlot.Add(data);
        }
        uiPopupSelectBackground._Init(dataUI);
        OpenPage();
    }

    BackGroundSlot.Data CreateItemDefault(string _id, string _name, Texture2D _texture)
    {
        BackGroundSlot.Data _data = new BackGroundSlot.Data()
        {
            idBG = _id,
            bgName = _name,
            LockOn = false,
        };
        _data.helperTexture2D.HandleTexture2D(_texture);
        return _data;
    }

    bool CheckLockBackground(string _idItem)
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
    /// Returns the first deal whose idLink matches, or a new empty DataItemDeal when none does.
    /// </summary>
    DataItemDeal CheckDeal(string _id)
    {
        for (int i = 0; i < listItemDeal.Count; i++)
        {
            if(listItemDeal[i].dataItem.idLink == _id)
            {
                return listItemDeal[i];
            }
        }
        return new DataItemDeal();
    }

    public void HandleBuyBackground(string _id)
    {
        SoundControlScript.PlaySound("pressbtn");
        dealConfirmPurchase = CheckDeal(_id);
        diamondConfirmPurchase = dataPlayer.diamond;
        // When the balance is below the price nothing happens: no popup opens and no client data
        // is written.
        if (diamondConfirmPurchase >= dealConfirmPurchase.GetPriceDiamond)
        {
            Bank.ClientData.SetData<DataItemDeal>("dealConfirmPurchase", dealConfirmPurchase,true);
            Bank.ClientData.SetData<int>("diamondConfirmPurchase", diamondConfirmPurchase, true);
            CallPopupPage(OrderPages.EPage.PopupConfirmPurchase, HandleCloseConfirmPurchase, false);
        }
    }

    void HandleCloseConfirmPurchase(bool _isConfirm)
    {
        if (_isConfirm)
        {
            DataAPI.DataActionBuyItem action = new DataAPI.DataActionBuyItem();
            action.idItemDeal = dealConfirmPurchase.idItemDeal;
            // Buys the deal that HandleBuyBackground stored in dealConfirmPurchase, so that field
            // must still hold it when the confirmation closes.
            Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionBuyItem>("test_item_deals/API_Action_Buy_BackgroundLobby", "p1", action, HandleActionBuyItem, HandleFail);
        }
    }

    void HandleActionBuyItem(bool _isConfirm)
    {
        if (_isConfirm)
        {
            // Re-running LoadData resets the counter and fetches all three lists again, so the
            // slots are rebuilt with the new ownership and balance.
            LoadData();
        }
    }

    void HandleFailPurchase(string _error)
    {
        Debug.Log(_error);
    }

    public void HandleSelectBackground(string _id)
    {
        SoundControlScript.PlaySound("clickcard");
        // Choosing the background that is already selected closes without confirming and leaves
        // client data unchanged.
        if (_id != dataUI.idSelect)
        {
            Bank.ClientData.SetData<string>("idBackgroundLobby", _id, true);
            ClosePopup(true, 0.4f);
        }
        else
        {
            ClosePopup(false, 0.4f);
        }
    }

    public void HandleBack()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(false, 0.4f);
    }
}
