/*
 * Shows the result popup for received items, reading the rewards, selectedIndex and item type from
 * Bank.ClientData at Init. For types 8, 9 and 13 (voice, emotion, victory pose) and 11 (center
 * greeting), a reward is marked NEW only when it is neither earlier in this result nor in the
 * player's owned list. Otherwise it shows the coin value it converts to. Other types show the
 * reward amount instead. selectedIndex 4 and 5 set the popup's indexType before it opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PageGachaItem : PageBase
{
    private UIPopUpGachaItem uiPageGacha;
    private UIPopUpGachaItem.Data dataUI;
    public List<DataStruct.DataItemReward> rewardItemList;
    public List<DataStruct.DataVoice> listVoices;
    public List<DataStruct.DataPlayerItem> listPlayerItem;
    public List<DataStruct.DataCenterGreeting> listItemCenterPlayer;
    private string gachaItem;
    /// <summary>
    /// Read from "selectedIndex"; only 4 and 5 change dataUI.indexType.
    /// </summary>
    private int selectedIndex;
    /// <summary>
    /// Read from "indexTypeItemGacha"; it selects which owned list is loaded and which branch
    /// OnLoadUI takes.
    /// </summary>
    private int indexTypeItem;

    public override void Init()
    {
        base.Init();
        uiPageGacha = uiBase.GetComponent<UIPopUpGachaItem>();
        //Get
        dataUI = new UIPopUpGachaItem.Data();
        listVoices = new List<DataStruct.DataVoice>();
        listPlayerItem = new List<DataStruct.DataPlayerItem>();
        listItemCenterPlayer = new List<DataStruct.DataCenterGreeting>();
        rewardItemList = Bank.ClientData.GetData("rewardItemList", new List<DataStruct.DataItemReward>());
        selectedIndex = Bank.ClientData.GetData("selectedIndex", 0);
        indexTypeItem = Bank.ClientData.GetData("indexTypeItemGacha", 0);
        // Only these types need the player's owned items, which are compared by item id.
        if (indexTypeItem == 8 || indexTypeItem == 9 ||indexTypeItem == 13)
        {
            listPlayerItem = Bank.ClientData.GetData("listDataPlayerItem", new List<DataStruct.DataPlayerItem>());
            // indexTypeItem 8 = Voice  , 9 = emotion, 13 = VictoryPose
        }
        else if (indexTypeItem == 11)
        {
            // Center greetings come from a separate owned list, compared against idLink in
            // OnLoadUI.
            listItemCenterPlayer = Bank.ClientData.GetData("listDataPlayerCenterGreeting", new List<DataStruct.DataCenterGreeting>());
        }
        OnLoadUI();
    }

    private void OnLoadUI()
    {
        if (indexTypeItem == 8 || indexTypeItem == 9 || indexTypeItem == 13)
        {  // Voice
            foreach (DataStruct.DataItemReward _item in rewardItemList)
            {
                ItemPrefab.Data _itemData = new ItemPrefab.Data();
                bool isNew = true;
                // A repeat within this result counts as owned, so two copies of an unowned voice
                // show NEW first and a coin value second.
                for (int j = 0; j < dataUI.listItemdata.Count; j++)
                {
                    if (dataUI.listItemdata[j].id == _item.dataItem.idItem)
                    {
                        isNew = false;
                        break;
                    }
                }
                if (isNew)
                {
                    // The owned list is searched only when the item was not already seen in this
                    // result.
                    isNew = CheckNewItemGacha(_item.dataItem.idItem);
                }
                if (isNew)
                {
                    _itemData.id = _item.dataItem.idItem;
                    _itemData.strName = langUnlock; // New Item
                    Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", _item.dataItem.loadNameThumbnail,
                        _itemData.itemTexture.HandleTexture2D, HandleLoadImageFail);
                    dataUI.listItemdata.Add(_itemData);
                    dataUI.listDetailItem.Add(_item.GetNameReward);
                    _itemData.isNewItem = true;
                    _itemData.pointItem = _item.dataItem.pointItem; //NSR
                }
                else
                {
                    _itemData.id = _item.dataItem.idItem;
                    _itemData.strName = ("");
                    // Owned or repeated items show the coin value for their type instead of the
                    // NEW label.
                    _itemData.coin = CheckReturnCoin(_item.dataItem.indexType);
                    Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", _item.dataItem.loadNameThumbnail,
                        _itemData.itemTexture.HandleTexture2D, HandleLoadImageFail);
                    dataUI.listItemdata.Add(_itemData);
                    dataUI.listDetailItem.Add(_item.GetNameReward);
                }
            }
        } 
        else if (indexTypeItem == 11)
        {
            foreach (DataStruct.DataItemReward _item in rewardItemList)
            {
               
                ItemPrefab.Data _itemData = new ItemPrefab.Data();
                // Center greetings are matched on idLink against the greeting id, not on the item
                // id.
                // A repeat already shown in this result is a duplicate, as for the other types.
                bool isNew = !dataUI.listItemdata.Exists(d => d.id == _item.dataItem.idItem) && CheckCenterGreeting(_item.dataItem.idLink);
                if (isNew)
                {
                    _itemData.id = _item.dataItem.idItem;
                    _itemData.strName = langUnlock; // New Item
                    Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", _item.dataItem.loadNameThumbnail,
                        _itemData.itemTexture.HandleTexture2D, HandleLoadImageFail);
                    dataUI.listItemdata.Add(_itemData);
                    dataUI.listDetailItem.Add(_item.GetNameReward);
                    _itemData.isNewItem = true;
                    _itemData.pointItem = _item.dataItem.pointItem; //NSR
                }
                else
                {
                    _itemData.id = _item.dataItem.idItem;
                    _itemData.strName = ("");
                    _itemData.coin = CheckReturnCoin(_item.dataItem.indexType);
                    Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", _item.dataItem.loadNameThumbnail,
                        _itemData.itemTexture.HandleTexture2D, HandleLoadImageFail);
                    dataUI.listItemdata.Add(_itemData);
                    dataUI.listDetailItem.Add(_item.GetNameReward);
                }
            }
        }
        else
        {
            // Other types skip the ownership check and show the reward amount.
            foreach (DataStruct.DataItemReward _item in rewardItemList)
            {
                ItemPrefab.Data _itemData = new ItemPrefab.Data();
                _itemData.id = _item.dataItem.idItem;
                _itemData.amount = _item.amount;
                Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", _item.dataItem.loadNameThumbnail,
                    _itemData.itemTexture.HandleTexture2D, HandleLoadImageFail);
                dataUI.listItemdata.Add(_itemData);
                dataUI.listDetailItem.Add(_item.GetNameReward);
            }
        }
        // 4 sets indexType 1 and 5 sets 0; any other index leaves the data's default.
        if (selectedIndex == 4)
        { // Free SR
            dataUI.indexType = 1;
        }
        else if (selectedIndex == 5)
        { // Free R
            dataUI.indexType = 0;
        }
        uiPageGacha.Init(dataUI);
        OpenPage();
    }

    /// <summary>
    /// Linear search by item id; an empty owned list makes every item new.
    /// </summary>
    private bool CheckNewItemGacha(string _idItemGacha)
    {
        bool isNew = true;
        foreach (DataStruct.DataPlayerItem _playerData in listPlayerItem)
        {
            if (_idItemGacha == _playerData.dataItem.idItem)
            {
                isNew = false;
                break ;
            }
        }
        return isNew;
    }

    /// <summary>
    /// Compares a reward's idLink with each owned idCenterGreeting; an empty list makes every
    /// greeting new.
    /// </summary>
    private bool CheckCenterGreeting(string _idLinkItem)
    {
        bool isNew = true;
        foreach (DataStruct.DataCenterGreeting _playerData in listItemCenterPlayer)
        {
            if (_idLinkItem == _playerData.idCenterGreeting)
            {
                isNew = false;
                break;
            }
        }
        return isNew;
    }


    /// <summary>
    /// Maps an item type to its constant coin value; any type other than 8, 9, 11 and 13 gives 0.
    /// </summary>
    private int CheckReturnCoin(int _indexType)
    {
        int _coin = 0;
        switch (_indexType)
        {
            case 8:
                _coin = constantValue.voiceConvertCoin; // Convert Voice to Coin
                break;

            case 9:
                _coin = constantValue.emotionConvertCoin; // Convert Emotion to Coin
                break;

            case 11:
                _coin = constantValue.centerGreetingConvertCoin; // Convert CenterGreeting to Coin
                break;

            case 13:
                _coin = constantValue.victoryPoseConvertCoin; // Convert VictoryPose to Coin
                break;
        }
        return _coin;
    }

    /// <summary>
    /// Closes this popup with PageShop as the target.
    /// </summary>
    public void OnClickConfirm()
    {
        ClosePage(OrderPages.EPage.PageShop);
    }

    private void HandleLoadImageFail(string _fail)
    {
        print("HandleLoadImageFail" + _fail);
    }

    /// <summary>
    /// Label shown on rewards the player did not own before.
    /// </summary>
    private const string langUnlock = "NEW";
    /// <summary>
    /// Every reward whose id matches is dispatched by its type, so an id appearing twice in the
    /// result dispatches twice; types without a case do nothing.
    /// </summary>
    public void OnClickItemGacha(string _idItem)
    {
        for (int i = 0; i< rewardItemList.Count; i++)
        {
            if (rewardItemList[i].dataItem.idItem == _idItem)
            {
                switch (rewardItemList[i].dataItem.indexType)
                {
                    case 8:
                        ClickItemVoice();
                        break;

                    case 9:
                        ClickItemEmotion();
                        break;

                    case 11:
                        CLickItemCenterGreeting();
                        break;

                    case 13:
                        ClickItemVictoryPose();
                        break;
                }
            }
        }
    }
    private void ClickItemVoice()
    {
        Debug.Log("Voice Na ");
    }
    private void ClickItemEmotion()
    {
        Debug.Log("Emotion Na ");
    }
    private void CLickItemCenterGreeting()
    {
    }
    private void ClickItemVictoryPose()
    {
        Debug.Log("VictoryPose Na ");
    }

    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
}
