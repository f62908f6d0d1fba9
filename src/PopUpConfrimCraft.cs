/*
 * Displays the items and coin cost of a pending craft and returns the player's choice. Init pulls
 * the selected items, their amounts, the player's money and the craft cost from shared client
 * data. LoadData turns them into item models with thumbnails. The two buttons close the popup as
 * confirmed or cancelled without sending any request themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopUpConfrimCraft : PageBase
{
    private UI_PopUpCraftItem uiPopUpCraftItem;

    public UI_PopUpCraftItem.Data dataUi;

    private List<DataStruct.DataPlayerItem> listDataItemSelect;
    private List<int> listAmountItem;

    private int playerMoney;
    private int moneyCost;

    public override void Init()
    {
        base.Init();

        uiPopUpCraftItem = uiBase.GetComponent<UI_PopUpCraftItem>();

        listDataItemSelect = Bank.ClientData.GetData<List<DataStruct.DataPlayerItem>>("DataListitemSelectCraft", new List<DataStruct.DataPlayerItem>(), true);
        listAmountItem = Bank.ClientData.GetData<List<int>>("listAmountCraftItem", new List<int>(), true);

        // Passing the field as the default keeps 0 when nothing is stored.
        playerMoney = Bank.ClientData.GetData<int>("PlayerMoney", playerMoney, true);
        moneyCost = Bank.ClientData.GetData<int>("CostCraft", moneyCost, true);

        LoadData();
    }

    #region Load

    private void LoadData()
    {
        dataUi = new UI_PopUpCraftItem.Data();

        // The two lists are read as parallel: entry i of the amount list belongs to entry i of the
        // item list, so the amount list must be at least as long or indexing throws.
        for (int i = 0; i < listDataItemSelect.Count; i++)
        {
            UIItem.Data dataItemCraft = new UIItem.Data()
            {
                idItem = listDataItemSelect[i].idPlayerItem,
                itemCount = listAmountItem[i]
            };

            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listDataItemSelect[i].dataItem.loadNameThumbnail, dataItemCraft.ImgItem.HandleTexture2D, HandleFail);

            dataUi.dataBoxItem.listdataItem.Add(dataItemCraft);
        }

        dataUi.CraftCost = moneyCost;
        dataUi.PlayerMoney = playerMoney;

        uiPopUpCraftItem.Init(dataUi);

        OpenPage();
    }
    #endregion

    #region Button
    public void HandleClickCraft()
    {
        SoundControlScript.PlaySound("pay");

        ClosePopup(true, 0.4f);
    }

    public void HandleClcikClear()
    {
        SoundControlScript.PlaySound("pressbtn");

        ClosePopup(false, 0.4f);
    }
    #endregion

    private void HandleFail(string _error)
    {
        Debug.Log("ErrorLoadImg : " + _error);
    }
}
