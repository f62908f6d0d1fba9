/*
 * Lets the player pick an evolution item for crafting. It loads the evolution item list and shows
 * each item with pointItem below 32 as a one-count entry with its thumbnail. A click stores the
 * matching item under ItemCraft in client data and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using static DataAPI;
using DataStruct;


public class PopupSelectItemCraft:PageBase
{
    UI_PopUpItemCraft uiPopUpItemCraft;
    public UI_PopUpItemCraft.Data dataUi;
    public List<DataItem> listItemEvolution;

    public override void Init()
    {
        base.Init();
        uiPopUpItemCraft = uiBase.GetComponent<UI_PopUpItemCraft>();
        Bank.ConnectAPI.RequestAPI<DataListItem>("test_items/API_DataList_Item_Evolution", HandleLoadListItemCraft, HandleFail);
    }

    void HandleLoadListItemCraft(DataListItem _item)
    {
        listItemEvolution = _item.listData;
        LoadDataItemCraft();
    }

    void LoadDataItemCraft()
    {
        dataUi = new UI_PopUpItemCraft.Data();
        for (int i = 0; i < listItemEvolution.Count; i++)
        {
            // Items with pointItem 32 or more are left out; for example, 31 is listed and 32 is
            // not.
            if (listItemEvolution[i].pointItem < 32)
            {
                UIItem.Data item = new UIItem.Data()
                {
                    idItem = listItemEvolution[i].idItem,
                    itemCount = 1
                };
                Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", listItemEvolution[i].loadNameThumbnail, item.ImgItem.HandleTexture2D, HandleFail);

                dataUi.dataBoxItem.listdataItem.Add(item);
            }
        }

        dataUi.CurrentItem = 10;
        dataUi.MaxItem = 10;
        uiPopUpItemCraft.Init(dataUi);
        OpenPage();
    }

    public void HandleOnClickItem(string _item)
    {
        SoundControlScript.PlaySound("selectitemcraft");
        foreach (DataItem itemdata in listItemEvolution)
        {
            if (itemdata.idItem == _item)
            {
                // Only the first item with a matching id is stored. If none matches, nothing is
                // stored, but the popup still closes with a false result.
                Bank.ClientData.SetData<DataItem>("ItemCraft",itemdata,true);
                break;
            }
        }
        ClosePopup(false, 0.4f);
    }

    void HandleFail(string _error)
    {
        Debug.Log("Fail : " + _error);
    }

}
