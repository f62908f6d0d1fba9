/*
 * Popup listing the player's energy-bottle items. Init resets the item list and calls RefreshAPI,
 * which shows a loading indicator and requests the items. The handler stores them, builds one bar
 * entry per item, closes the loading indicator and opens the page. Choosing an item stores it
 * under "energyBottle" in Bank.ClientData and opens a confirmation popup; a positive answer there
 * closes this popup as well.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupUseBottleEnergy : PageBase
{
    private UIPopupUseBottleEnergy uiPopupUseBottle;
    private UIPopupUseBottleEnergy.Data dataUI;

    public List<DataStruct.DataPlayerItem> playerDataListItem;
    public override void Init()
    {
        base.Init();
        uiPopupUseBottle = uiBase.GetComponent<UIPopupUseBottleEnergy>();
        dataUI = new UIPopupUseBottleEnergy.Data();

        // Stays empty until the request returns, so OnClickUseBottle finds no match before then.
        playerDataListItem = new List<DataStruct.DataPlayerItem>();

        RefreshAPI();
    }

    private void RefreshAPI()
    {
        AssetLoading.LoadingDefault("Load data item energy...");

        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Energy", "p1",
            HandleLoadPlayerItemList,
            (error, param, data) => HandleFail(error, param, data));
    }

    private void HandleLoadPlayerItemList(DataAPI.PlayerDataListItem _dataItemList)
    {
        playerDataListItem = _dataItemList.listData;
        OnLoadItem();
    }
    private void OnLoadItem()
    {
        // A fresh Data is built each time, so a repeated load does not append to the previous
        // list.
        dataUI = new UIPopupUseBottleEnergy.Data()
        {
            listDataItem = new List<ItemBarPrefab.Data>()
        };

        foreach (var dataItem in playerDataListItem)
        {
            ItemBarPrefab.Data _dataItem = new ItemBarPrefab.Data()
            {
                id = dataItem.dataItem.idItem,
                itemNameTxt = dataItem.dataItem.nameItem.Get,
                amount = dataItem.amountItem,
                itemDetailTxt = dataItem.dataItem.detailItem.Get,
            };

            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem",
                dataItem.dataItem.loadNameThumbnail,
                _dataItem.itemTexture.HandleTexture2D,
                (error) => HandleFail(error));

            dataUI.listDataItem.Add(_dataItem);
        }
        uiPopupUseBottle.Init(dataUI);
        AssetLoading.CloseLoading();
        OpenPage();
    }

    #region Button
    /// <summary>
    /// Stores the first item whose idItem matches. If none matches, "energyBottle" keeps its
    /// earlier value and the confirmation popup still opens.
    /// </summary>
    public void OnClickUseBottle(string itemId)
    {
        SoundControlScript.PlaySound("pressbtn");

        foreach (var data in playerDataListItem)
        {
            if (data.dataItem.idItem == itemId)
            {
                Bank.ClientData.SetData<DataStruct.DataPlayerItem>("energyBottle", data);
                break;
            }
        }
        CallPopupPage(OrderPages.EPage.PopupConfirmUseBottleEnergy, HandleClosePopupConFirmUseEnergy, false);
    }

    void HandleClosePopupConFirmUseEnergy(bool confirm)
    {
        // A declined confirmation leaves this popup open for another choice.
        if(confirm)
        {
            ClosePopup(true, 0.4f);
        }
    }

    public void OnClickBack()
    {
        SoundControlScript.PlaySound("pressbtn");
        // Back closes with false, unlike the confirmed path, which closes with true.
        ClosePopup(false, 0.4f);
    }
    #endregion

    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
}
