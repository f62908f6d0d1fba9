/*
 * Shows the items just received as rewards. Init reads the reward list from shared client data.
 * OnLoadItem turns each reward into an item model with an id, an amount and a thumbnail request,
 * then opens the page. OK closes as confirmed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupGetItem : PageBase
{
    private UIGetItem uiGetItem;
    public UIGetItem.Data dataUI;

    private List<DataStruct.DataItemReward> rewardItemList;

    public override void Init()
    {
        base.Init();

        uiGetItem = uiBase.GetComponent<UIGetItem>();
        
        // Replaced by the instance built in OnLoadItem.
        dataUI = new UIGetItem.Data();

        rewardItemList = Bank.ClientData.GetData<List<DataStruct.DataItemReward>>("rewardItemList", new List<DataStruct.DataItemReward>(), true);

        OnLoadItem();
    }

    #region Layout

    private void OnLoadItem()
    {
        dataUI = new UIGetItem.Data
        {
            listDataItem = new List<ItemPrefab.Data>()
        };

        // An empty reward list still opens the popup, with no items.
        foreach (DataStruct.DataItemReward data in rewardItemList)
        {
            ItemPrefab.Data packReward = new ItemPrefab.Data
            {
                id = data.dataItem.idItem,
                amount = data.amount,
            };

            // Thumbnails load asynchronously; a failure is only logged and the item stays in the
            // list.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", data.dataItem.loadNameThumbnail, packReward.itemTexture.HandleTexture2D, HandleLoadImageFail);

            dataUI.listDataItem.Add(packReward);
        }

        uiGetItem.Init(dataUI);

        OpenPage();
    }
    #endregion
    #region Buttons

    public void OnClickOK()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(true, 0.4f);
    }
    #endregion

    private void HandleLoadImageFail(string _fail)
    {
        Debug.Log("HandleLoadImageFail" + _fail);
    }
}
