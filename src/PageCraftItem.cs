/*
 * Lets the player turn owned items into a chosen craft target. Loading runs as a chain: player
 * data first, then the player's item list, then LoadData, which rebuilds the right-hand inventory
 * box and resets every selection. After a target is picked in a popup, each clicked inventory item
 * moves one unit into the bottom box and adds its points to allSp. Every full SpTarget in allSp
 * raises the craftable count and the coin cost. Crafting stores the selection in client data for a
 * confirm popup, sends it to the server and shows the reward; confirming that restarts the loading
 * chain.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Craft Item
/// </summary>
public class PageCraftItem : PageBase
{
    // =======================================================================
    // ================================ Public ===============================
    // =======================================================================

    // ================================ Data ================================

    // ================================ UI ================================
    private UIPageCaftItem uiPageCaftitem;

    /// <summary>UI main</summary>
    public UIPageCaftItem.Data dataUi;

    /// <summary>data player</summary>
    public DataStruct.DataPlayer dataPlayer;

    /// <summary>list item player</summary>
    public List<DataStruct.DataPlayerItem> listItemEvolution;

    /// <summary>select item</summary>
    public List<DataStruct.DataPlayerItem> listDataItemSelect;

    /// <summary>list amount item</summary>
    private List<int> listAmountItem;

    /// <summary>data item select craft</summary>
    public DataStruct.DataItem dataItemSelect;

    /// <summary>list item select</summary>
    public List<UIItem.Data> listItemSelect;

    /// <summary>use item for show in popup</summary>
    private List<DataStruct.DataItemReward> listRewards;

    /// <summary>Cost craft</summary>
    public int allCost;

    /// <summary>check is ready for craft</summary>
    public bool isSelectItem;

    // exp craft
    private int countSp;
    /// <summary>
    /// Running point total of all units now in the bottom box; CalSpItemAdd and CalSpItemDown
    /// compare it with SpTarget to set ItemCount.
    /// </summary>
    private int allSp;
    /// <summary>
    /// Points of the item last added, which CalSpItemAdd adds onto SpCurrent.
    /// </summary>
    private int ExpUp;
    private int ExpDisUp;
    /// <summary>
    /// Points still to take off in CalSpItemDown; its outer loop keeps going until they are spent.
    /// </summary>
    private int ExpDown;
    /// <summary>
    /// Part of ExpDown covered by SpCurrent in one pass of CalSpItemDown's fallback branch.
    /// </summary>
    private int ExpDisDown;

    // ==============================================================
    // ========================= Unity ===========================
    // ==============================================================
    ///<summary>
    /// Init page
    ///</summary>
    public override void Init()
    {
        base.Init();

        // Cached because every later refresh (Init, InitBoxBot, InitSpItem) goes through this
        // component, and LoadData needs it set before it runs.
        uiPageCaftitem = uiBase.GetComponent<UIPageCaftItem>();

        // Item clicks are ignored until a craft target has been chosen in the popup.
        isSelectItem = false;

        // The page is opened only at the end of the loading chain, in LoadData, not here.
        LoadDataPlayer();
    }

    // load data player
    private void LoadDataPlayer()
    {
        AssetLoading.LoadingDefault("Load data player...");
        // The item list is requested only from this call's success handler, so dataPlayer is set
        // before LoadData runs.
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>
        (
            "test_players/API_Player_Data_Player", "p1", HandleLoadDataPlayer, HandleFail<DataAPI.PlayerDataPlayer>
        );
    }
    // data player, then load list item player
    private void HandleLoadDataPlayer(DataAPI.PlayerDataPlayer _playerData)
    {
        dataPlayer = _playerData.data;
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>
        (
            "test_player_items/API_Player_DataList_Item_Evolution", "p1", HandleLoadDataItem, HandleFail<DataAPI.PlayerDataListItem>
        );
    }

    // list data item player
    private void HandleLoadDataItem(DataAPI.PlayerDataListItem _item)
    {
        // Holds the owned amount per item and stays unchanged while selecting; HandleUnClickItem
        // compares against its amountItem to cap returns.
        listItemEvolution = _item.listData;
        LoadData();
    }

    // load data
    private void LoadData()
    {
        // Fresh data objects drop the previous target, SP bar and bottom box, so every call here
        // is a full reset of the selection.
        dataUi = new UIPageCaftItem.Data();
        dataItemSelect = new DataStruct.DataItem();
        listItemSelect = new List<UIItem.Data>();

        // Because of this reset, HandleClosePopUp must set isSelectItem again after calling
        // LoadData, and a Clear leaves the page without a target.
        isSelectItem = false;
        countSp = 0;
        allSp = 0;

        for (int i = 0; i < listItemEvolution.Count; i++)
        {
            // Each inventory entry starts with the full owned amount; clicks move units between
            // this count and the bottom box.
            UIItem.Data _itemData = new UIItem.Data()
            {
                idItem = listItemEvolution[i].idPlayerItem,
                itemCount = listItemEvolution[i].amountItem,
            };
            // The thumbnail is handed to the entry's image through HandleTexture2D rather than
            // returned here.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listItemEvolution[i].dataItem.loadNameThumbnail, _itemData.ImgItem.HandleTexture2D, HandleFail);
            dataUi.dataBoxRight.dataBoxItem.listdataItem.Add(_itemData); // inventory item
        }
        uiPageCaftitem.Init(dataUi.dataBoxRight);
        uiPageCaftitem.InitBoxBot(dataUi.dataBoxBot);
        uiPageCaftitem.InitSpItem(dataUi.dataSpCraft);

        // Loading is closed and the page opened at the end of every load, including reloads after
        // a craft or a clear.
        AssetLoading.CloseLoading();

        OpenPage();
    }

    // handle click item fot select
    public void HandleOnClickItem(string _idItem)
    {
        // Clicks before a target is chosen return at once, without a sound.
        if (!isSelectItem) return;

        SoundControlScript.PlaySound("selectsetting");

        // select icon  in inventory
        for (int i = 0; i < listItemEvolution.Count; i++)
        {
            if (listItemEvolution[i].idPlayerItem == _idItem)
            {
                // count item in inventory
                for (int j = 0; j < dataUi.dataBoxRight.dataBoxItem.listdataItem.Count; j++)
                {
                    if (dataUi.dataBoxRight.dataBoxItem.listdataItem[j].idItem == _idItem)
                    {
                        // A unit moves only while the inventory count is above zero; at zero the
                        // click only redraws the box.
                        if (dataUi.dataBoxRight.dataBoxItem.listdataItem[j].itemCount > 0)
                        {
                            dataUi.dataBoxRight.dataBoxItem.listdataItem[j].itemCount--;
                            // Points are added before the unit is placed in the bottom box, once
                            // per accepted click.
                            CalSpItemAdd(listItemEvolution[i].dataItem.pointItem);

                            SelectItemPlayer(_idItem);
                        }

                        break;
                    }
                }

                break;
            }
        }
        uiPageCaftitem.Init(dataUi.dataBoxRight);
    }

    // if click icon select exp up
    private void CalSpItemAdd(int _spCard)
    {
        // get sp pass
        ExpUp = _spCard;
        // Each whole SpTarget in allSp adds one craftable unit, and Money becomes pointItem ×
        // coinCraft × ItemCount. Example: pointItem 10 gives SpTarget 40; two 25-point items make
        // allSp 50, which passes 40 once, so ItemCount is 1 and Money 10 × coinCraft; a third
        // (allSp 75) stays below 80.
        allSp += _spCard;

        while (allSp >= dataUi.dataSpCraft.SpTarget * (dataUi.dataSpCraft.ItemCount + 1))
        {
            dataUi.dataSpCraft.ItemCount += 1;
            dataUi.dataSpCraft.Money = dataItemSelect.pointItem * (constantValue.coinCraft * dataUi.dataSpCraft.ItemCount);
        }
        // SpCurrent grows by the added points and is not wrapped at SpTarget, so after two
        // 25-point items it reads 50.
        dataUi.dataSpCraft.SpCurrent += ExpUp;

        uiPageCaftitem.InitSpItem(dataUi.dataSpCraft);
    }

    // if click un-select icon  exp down
    private void CalSpItemDown(int _spCard)
    {
        // get sp pass
        ExpDown = _spCard;
        // allSp is lowered first, then the inner loop drops ItemCount until allSp again covers
        // SpTarget × ItemCount. Example continued: allSp 50 and ItemCount 1; removing a 25-point
        // item leaves allSp 25, below 40, so ItemCount falls to 0, Money to 0, and SpCurrent goes
        // from 50 to 25.
        allSp -= _spCard;

        while (ExpDown >= 0)
        {
            // The ItemCount > 0 check stops at zero, since allSp < SpTarget × 0 would hold for any
            // negative allSp.
            while (allSp < dataUi.dataSpCraft.SpTarget * dataUi.dataSpCraft.ItemCount && dataUi.dataSpCraft.ItemCount > 0)
            {
                dataUi.dataSpCraft.ItemCount -= 1;
                dataUi.dataSpCraft.Money = dataItemSelect.pointItem * (constantValue.coinCraft * dataUi.dataSpCraft.ItemCount);
            }
            // sp current can calculate
            if (ExpDown <= dataUi.dataSpCraft.SpCurrent)
            {
                // An item worth 0 points changes nothing and leaves the outer loop at once.
                if (ExpDown == 0) break;

                dataUi.dataSpCraft.SpCurrent -= ExpDown;

                // Usual exit: SpCurrent holds the points added so far, so it covers the removal in
                // one pass.
                return;
            }
            // sp current can not calculate
            ExpDisDown = (int)dataUi.dataSpCraft.SpCurrent;
            dataUi.dataSpCraft.Money -= constantValue.coinCraft;
            ExpDown -= ExpDisDown;
            // sp exp negative  exp down - exp current > 0
            if (ExpDown == 0)
            {
                dataUi.dataSpCraft.SpCurrent = dataUi.dataSpCraft.SpTarget - ExpDisDown;
            }
            // sp exp less than negative exp down - exp current = 0 , more sp current = sp target
            else
            {
                // With points still left to remove, the bar is refilled to a full SpTarget so the
                // next pass can take them from it.
                dataUi.dataSpCraft.SpCurrent = dataUi.dataSpCraft.SpTarget;
            }
        }
    }

    /// <summary>
    /// select item for craft
    /// </summary>
    /// <param name="_Item"> id item </param>
    private void SelectItemPlayer(string _Item)
    {
        // Stays true unless the id is already in listItemSelect, in which case only that entry's
        // count rises.
        bool isCreate = true;
        for (int i = 0; i < listItemEvolution.Count; i++)
        {
            if (listItemEvolution[i].idPlayerItem == _Item)
            {
                if (listItemSelect.Count != 0)
                {
                    foreach (UIItem.Data _item in listItemSelect)
                    {
                        if (_item.idItem == _Item)
                        {
                            _item.itemCount += 1;
                            isCreate = false;
                            break;
                        }
                    }
                }

                if (isCreate)
                {
                    UIItem.Data _itemData = new UIItem.Data()
                    {
                        idItem = listItemEvolution[i].idPlayerItem,
                        itemCount = 1,
                    };
                    Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listItemEvolution[i].dataItem.loadNameThumbnail, _itemData.ImgItem.HandleTexture2D, HandleFail);
                    // The same object goes into listItemSelect and the bottom box list, so later
                    // count changes made through listItemSelect show in the bottom box as well.
                    listItemSelect.Add(_itemData); // select item by data show in craft
                    dataUi.dataBoxBot.dataBoxItem.listdataItem.Add(_itemData); // item in bottom box
                    break;
                }
            }
        }
        // The bottom box is redrawn on each call, whether an entry was added or only counted up.
        uiPageCaftitem.InitBoxBot(dataUi.dataBoxBot);
    }

    // handle click item for  un-select
    public void HandleUnClickItem(string _idItem)
    {
        SoundControlScript.PlaySound("selectsetting");

        //unselect card icon
        for (int i = 0; i < listItemEvolution.Count; i++)
        {
            if (listItemEvolution[i].idPlayerItem == _idItem)
            {
                for (int j = 0; j < dataUi.dataBoxRight.dataBoxItem.listdataItem.Count; j++)
                {
                    if (dataUi.dataBoxRight.dataBoxItem.listdataItem[j].idItem == _idItem)
                    {

                        // A unit can go back only while the inventory count is below the owned
                        // amount, that is, while at least one unit of this item is out of the
                        // inventory.
                        if (dataUi.dataBoxRight.dataBoxItem.listdataItem[j].itemCount < listItemEvolution[i].amountItem)
                        {
                            dataUi.dataBoxRight.dataBoxItem.listdataItem[j].itemCount += 1;
                            CalSpItemDown(listItemEvolution[i].dataItem.pointItem);
                        }

                        break;
                    }
                }
            }
        }
        uiPageCaftitem.Init(dataUi.dataBoxRight);
        // UnSelectItem then lowers the matching bottom-box count and redraws the SP bar and the
        // bottom box.
        UnSelectItem(_idItem);
    }

    // unselect item fro craft
    private void UnSelectItem(string _idItem)
    {
        // remove data in list
        for (int i = 0; i < listItemEvolution.Count; i++)
        {
            if (listItemEvolution[i].idPlayerItem == _idItem)
            {
                foreach (UIItem.Data _item in listItemSelect)
                {
                    if (_item.idItem == _idItem)
                    {
                        _item.itemCount -= 1;
                        if (_item.itemCount <= 0)
                        {
                            // The break right after this removal is needed, since going on with
                            // the foreach after the list changed would throw.
                            listItemSelect.Remove(_item);
                            // The same entry is dropped from the bottom box by id.
                            RemoveSelectItemImg(_idItem);
                        }

                        break;
                    }
                }
                break;
            }
        }
        // not get item exp reset
        if (listItemSelect.Count <= 0)
        {
            // With nothing left selected, the SP bar's money, count and points go back to zero.
            dataUi.dataSpCraft.Money = 0;
            dataUi.dataSpCraft.ItemCount = 0;
            dataUi.dataSpCraft.SpCurrent = 0;
        }

        uiPageCaftitem.InitSpItem(dataUi.dataSpCraft); // exp reset
        uiPageCaftitem.InitBoxBot(dataUi.dataBoxBot); // show data after un-select
    }

    // remove select item img
    private void RemoveSelectItemImg(string _idName)
    {
        // Only the first entry with the id is removed; SelectItemPlayer keeps at most one entry
        // per id.
        for (int i = 0; i < dataUi.dataBoxBot.dataBoxItem.listdataItem.Count; i++)
        {
            if (dataUi.dataBoxBot.dataBoxItem.listdataItem[i].idItem == _idName)
            {
                dataUi.dataBoxBot.dataBoxItem.listdataItem.RemoveAt(i);
                break;
            }
        }
    }

    // ========================================================================
    // ================================ OnClick ==============================
    // ========================================================================
    // open craft item
    public void HandleOnClickChoose()
    {
        // sound
        SoundControlScript.PlaySound("pressbtn");

        // HandleClosePopUp runs when the selection popup closes.
        CallPopupPage(OrderPages.EPage.PopUpSelectItemCraft, HandleClosePopUp);
    }

    // select item for craft
    private void HandleClosePopUp(bool _isConfirm)
    {
        // LoadData comes first because it resets dataItemSelect and isSelectItem; reading the
        // target after it keeps the new choice.
        LoadData();
        // close select data
        listItemSelect.Clear();
        // select result
        dataItemSelect = Bank.ClientData.GetData<DataStruct.DataItem>("ItemCraft", new DataStruct.DataItem(), true);
        // The popup result is used whether the choice was confirmed or not. The target comes from
        // the "ItemCraft" client data, or an empty item if none is stored. Items can be chosen only
        // for a target worth points, since a target of 0 points would make CalSpItemAdd loop for
        // ever.
        isSelectItem = dataItemSelect.pointItem > 0;

        // Must follow the assignment above, since SpTarget is derived from
        // dataItemSelect.pointItem.
        LoadSpCraft();
    }

    // load sp craft
    private void LoadSpCraft()
    {
        // Four times the target's points is the SP needed per crafted unit; with pointItem 10 the
        // target is 40.
        dataUi.dataSpCraft.SpTarget = dataItemSelect.pointItem * 4;
        dataUi.dataSpCraft.NameItem = dataItemSelect.nameItem.Get;
        Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", dataItemSelect.loadNameThumbnail, dataUi.dataSpCraft.ImgItem.HandleTexture2D, HandleFail);
        uiPageCaftitem.InitSpItem(dataUi.dataSpCraft);
    }

    // clear unselect all items
    public void HandleOnClickClear()
    {
        SoundControlScript.PlaySound("pressbtn");

        // LoadData wipes the selection and the chosen target and reopens the page, so a target
        // must be picked again before items can be clicked.
        LoadData();
        listItemSelect.Clear();
    }

    // craft item
    public void HandleOnClickCraft()
    {
        CraftItem();
    }

    private void CraftItem()
    {
        // Nothing happens, not even a sound, until the selection is worth at least one unit.
        if (dataUi.dataSpCraft.ItemCount <= 0) return;

        SoundControlScript.PlaySound("pressbtn");

        // not enough money
        if (dataPlayer.coin < dataUi.dataSpCraft.Money)
        {
            // A short coin balance stops here with a message popup; the selection stays as it is.
            Bank.ClientData.SetData<string>("strMessage", "Not enough coins.", true);
            Bank.ClientData.SetData<int>("indexTypeMessage", 1, true);
            CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopUpEnoughCoins);
            return;
        }

        if (isSelectItem)
        {
            listDataItemSelect = new List<DataStruct.DataPlayerItem>();
            listAmountItem = new List<int>();
            // allCost is taken from Money at this moment and is what goes to the confirm popup.
            allCost = dataUi.dataSpCraft.Money;

            // from id item take data item back
            for (int i = 0; i < listItemSelect.Count; i++)
            {
                // Each selected id is mapped back to its owned item; every id in listItemSelect
                // came from listItemEvolution, so each finds a match.
                foreach (DataStruct.DataPlayerItem _item in listItemEvolution)
                {
                    if (_item.idPlayerItem == listItemSelect[i].idItem)
                    {
                        listDataItemSelect.Add(_item);
                        break;
                    }
                }
            }
            // add count item selected
            for (int i = 0; i < listDataItemSelect.Count; i++)
            {
                // Reading listItemSelect[i] by the same index keeps amounts in step with
                // listDataItemSelect, which was filled in the same order.
                listAmountItem.Add(listItemSelect[i].itemCount);
            }

            // set popup
            Bank.ClientData.SetData<List<DataStruct.DataPlayerItem>>("DataListitemSelectCraft", listDataItemSelect, true); // data item select
            Bank.ClientData.SetData<List<int>>("listAmountCraftItem", listAmountItem, true); // amount item select
            Bank.ClientData.SetData<int>("PlayerMoney", dataPlayer.coin, true); // money player
            Bank.ClientData.SetData<int>("CostCraft", allCost, true); // cost craft

            // The values above are stored before the confirm popup opens; HandleClosePopUpCraft
            // sends the request only if it is confirmed.
            CallPopupPage(OrderPages.EPage.PopUpConfrimCraft, HandleClosePopUpCraft);
        }
    }

    /// <summary>
    /// Closing the coin message needs no follow-up, so the handler is empty.
    /// </summary>
    private void HandleClosePopUpEnoughCoins(bool _isConfirm)
    {

    }

    // craft conrim
    private void HandleClosePopUpCraft(bool _isConfrim)
    {
        if (_isConfrim)
        {
            DataAPI.DR_ActionCraftItem _data = new DataAPI.DR_ActionCraftItem();
            // The request names the craft target and, per selected item, how many units are spent;
            // counts come from listItemSelect, not from the inventory box.
            _data.idItemSelect = dataItemSelect.idItem;
            _data.listItemCraft = new List<DataAPI.DR_ActionCraftItem.DataItemCraft>();

            for (int i = 0; i < listItemSelect.Count; i++)
            {
                DataAPI.DR_ActionCraftItem.DataItemCraft _item = new DataAPI.DR_ActionCraftItem.DataItemCraft()
                {
                    idPlayerItem = listItemSelect[i].idItem,
                    amount = listItemSelect[i].itemCount,
                };
                _data.listItemCraft.Add(_item);
            }

            Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.DataPlayerItem, DataAPI.DR_ActionCraftItem>
            (
                "test_player_items/API_Player_Action_Craft_Item", "p1", _data, HandleParamCraftItem, HandleFail<DataAPI.DataPlayerItem>
            );
            // This loading view is closed in HandleParamCraftItem once the result arrives.
            AssetLoading.LoadingDefault("Crafting item...");
        }
    }

    // craft result
    private void HandleParamCraftItem(DataAPI.DataPlayerItem _data)
    {
        // The returned item becomes a single reward entry, stored under rewardItemList for the
        // get-item popup.
        listRewards = new List<DataStruct.DataItemReward>();

        DataStruct.DataItemReward _reward = new DataStruct.DataItemReward()
        {
            idRewardItem = _data.data.dataItem.idItem,
            amount = _data.data.amountItem,
            nameReward = _data.data.dataItem.nameItem,
            dataItem = _data.data.dataItem,
        };
        listRewards.Add(_reward);

        AssetLoading.CloseLoading();
        Bank.ClientData.SetData<List<DataStruct.DataItemReward>>("rewardItemList", listRewards, true);
        CallPopupPage(OrderPages.EPage.PopupGetItem, HnaldeClosePopupGetItem);
    }

    private void HnaldeClosePopupGetItem(bool _isConfrim)
    {
        if (_isConfrim)
        {
            // Confirming restarts the whole chain, reloading coins and owned amounts; LoadData at
            // its end clears the selection and the target.
            LoadDataPlayer();
        }
    }

    /// <summary>
    /// Only logs; texture load failures on this page use this overload.
    /// </summary>
    private void HandleFail(string _error)
    {
        Debug.Log("FailLoad : " + _error);
    }
}
