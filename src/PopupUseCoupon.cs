/*
 * Popup for choosing coupon items of two kinds: an exp coupon (pointItem 1) and a coin coupon
 * (pointItem 2). Init restores both selection flags from Bank.ClientData and requests the coupon
 * items. The handler builds one bar per item, then SetUseCoupon marks the chosen items and opens
 * the page. Toggling an item updates its button and clears the other items of the same kind. It
 * also writes the choice and both flags back to ClientData.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupUseCoupon : PageBase
{
    private UIPopupUseItemCoupon uiPopupUseCoupon;
    private UIPopupUseItemCoupon.Data dataUI;

    public List<DataStruct.DataPlayerItem> playerDataListItem;

    /// <summary>
    /// Selection flags restored from ClientData in Init and written back on every toggle.
    /// </summary>
    private bool isExpSelect;
    private bool isCoinsSelect;

    private string idItemCouponExp;
    private string idItemCouponCoin;

    public override void Init()
    {
        base.Init();
        uiPopupUseCoupon = uiBase.GetComponent<UIPopupUseItemCoupon>();
        dataUI = new UIPopupUseItemCoupon.Data();

        playerDataListItem = new List<DataStruct.DataPlayerItem>();

        isExpSelect = Bank.ClientData.GetData<bool>("isExpSelect");
        isCoinsSelect = Bank.ClientData.GetData<bool>("isCoinsSelect");

        idItemCouponExp = Bank.ClientData.GetData("dataItemCouponExp", new DataStruct.DataItem()).idItem;
        idItemCouponCoin = Bank.ClientData.GetData("dataItemCouponCoin", new DataStruct.DataItem()).idItem;

        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Coupon", "p1",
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
        dataUI = new UIPopupUseItemCoupon.Data()
        {
            listDataItem = new List<ItemBarCouponPrefab.Data>()
        };

        foreach (var data in playerDataListItem)
        {
            // Bars are keyed by idPlayerItem, which SetUseButton and OnClickUseCoupon also use.
            // Coupon matching instead uses dataItem.idItem.
            ItemBarCouponPrefab.Data _dataItem = new ItemBarCouponPrefab.Data()
            {
                id = data.idPlayerItem,
                itemName = data.dataItem.nameItem.Get,
                itemDetail = data.dataItem.detailItem.Get,
                amount = data.amountItem,
            };

            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem",
                data.dataItem.loadNameThumbnail,
                _dataItem.itemTexture.HandleTexture2D,
                (error) => HandleFail(error));

            dataUI.listDataItem.Add(_dataItem);
        }

        uiPopupUseCoupon.Init(dataUI);
        SetUseCoupon();
    }

    private void SetUseCoupon()
    {
        // Every button is turned off first, so only items matching a stored choice end up on.
        for (int i = 0; i < playerDataListItem.Count; i++)
        {
            uiPopupUseCoupon.SetUseButton(playerDataListItem[i].idPlayerItem, false);
        }

        foreach (var item in playerDataListItem)
        {
            // Exp is checked first; an item whose idItem matches the stored exp coupon shows
            // isExpSelect. An item matching neither stored coupon keeps its button off.
            if (item.dataItem.idItem == Bank.ClientData.GetData("dataItemCouponExp", new DataStruct.DataItem()).idItem)
            {
                uiPopupUseCoupon.SetUseButton(item.idPlayerItem, isExpSelect);
            }
            else if (item.dataItem.idItem == Bank.ClientData.GetData("dataItemCouponCoin", new DataStruct.DataItem()).idItem)
            {
                uiPopupUseCoupon.SetUseButton(item.idPlayerItem, isCoinsSelect);
            }
        }
        OpenPage();
    }
    #region Button
    /// <summary>
    /// isSelect is the button's current state, so the item toggles to !isSelect. Example: selecting
    /// an unselected exp coupon (isSelect false, pointItem 1) turns off every other pointItem 1
    /// item, stores it as the exp coupon and turns its button on.
    /// </summary>
    public void OnClickUseCoupon(string _itemId, bool isSelect)
    {
        SoundControlScript.PlaySound("pressbtn");

        foreach (var data in playerDataListItem)
        {
            if (data.idPlayerItem == _itemId)
            {
                // Only a selection clears the others, leaving a single selected button for that
                // kind; deselecting touches nothing else.
                if (!isSelect && (data.dataItem.pointItem == 1 || data.dataItem.pointItem == 2))
                {
                    foreach (var other in playerDataListItem)
                    {
                        if (other.idPlayerItem != _itemId && other.dataItem.pointItem == data.dataItem.pointItem)
                            uiPopupUseCoupon.SetUseButton(other.idPlayerItem, false);
                    }
                }
                OnLoadConfirmUseCoupon(data, !isSelect);
                uiPopupUseCoupon.SetUseButton(_itemId, !isSelect);
                break;
            }
        }
    }

    /// <summary>
    /// A pointItem other than 1 or 2 changes neither flag, but both flags are still written back.
    /// </summary>
    private void OnLoadConfirmUseCoupon(DataStruct.DataPlayerItem item, bool isSelect)
    {
        switch (item.dataItem.pointItem)
        {
            case 1:
                {
                    isExpSelect = isSelect;

                    // Deselecting stores a new default DataItem under the key in place of the
                    // coupon.
                    if (isExpSelect)
                        Bank.ClientData.SetData("dataItemCouponExp", item.dataItem);
                    else
                        Bank.ClientData.SetData("dataItemCouponExp", new DataStruct.DataItem());
                }
                break;
            case 2:
                {
                    isCoinsSelect = isSelect;

                    if (isCoinsSelect)
                        Bank.ClientData.SetData("dataItemCouponCoin", item.dataItem);
                    else
                        Bank.ClientData.SetData("dataItemCouponCoin", new DataStruct.DataItem());
                }
                break;
        }

        Bank.ClientData.SetData("isExpSelect", isExpSelect);
        Bank.ClientData.SetData("isCoinsSelect", isCoinsSelect);
    }

    public void OnClickBack()
    {
        SoundControlScript.PlaySound("pressbtn");
        // Back closes with true even if nothing changed, because every toggle has already been
        // saved to ClientData.
        ClosePopup(true, 0.4f);
    }

    #endregion

    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
}
