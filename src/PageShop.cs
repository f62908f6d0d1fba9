/*
 * Runs the in-game shop page: it loads the player's balances and six catalogs (diamond, coin,
 * energy and coupon deals, packs and treasure boxes) through Bank.ConnectAPI, and once all seven
 * replies have arrived it sets up Unity IAP, or reuses it, to price the cash products before
 * showing the remembered tab. Each tab is drawn by rebuilding UIPageShop.Data and handing it to
 * uiPageShop. A purchase branches on the entry's price type: cash goes through the store
 * controller and ProcessPurchase, while coin or diamond prices go through a confirm popup and a
 * server action. Treasure boxes and packs end by storing rewards in Bank.ClientData and closing to
 * the gacha page. Fields such as selectedIndex, selectedID and the catalog lists carry state
 * between these steps, so a buy click only works against the tab currently shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;

public class PageShop : PageBase, IStoreListener
{
    /// <summary>
    /// View component taken from uiBase in Init; every tab render passes the freshly built dataUI
    /// to its Init.
    /// </summary>
    private UIPageShop uiPageShop;
    /// <summary>
    /// Rebuilt from scratch on each tab switch, so entries from the previous tab never carry over
    /// into the next render.
    /// </summary>
    public UIPageShop.Data dataUI;

    private List<DataStruct.DataItemDeal> coinDealList;
    private List<DataStruct.DataItemDeal> couponDealList;
    public List<DataStruct.DataItemDeal> diamondDealList;
    private List<DataStruct.DataItemDeal> energyDealList;
    public List<DataStruct.DataTreasureBox> treasureBoxList;
    public List<DataStruct.DataPackItem> packList;
    public List<DataStruct.DataPlayerItem> listDataPlayerItem;
    /// <summary>
    /// Deal list last shown by LoadShopItemList; OnClickBuyItem looks ids up only here, so it stays
    /// null until one of tabs 0 to 3 has been drawn.
    /// </summary>
    private List<DataStruct.DataItemDeal> dataListSelected;

    /// <summary>
    /// Id of the last clicked entry, read later by the confirm handler and ActionByTreasureBox
    /// after the popup answers.
    /// </summary>
    private string selectedID;
    /// <summary>
    /// Item type of the chosen treasure box (set to 0 for packs); CheckLoadDataPlayerItem uses it
    /// to decide whether owned items are fetched before buying.
    /// </summary>
    private int indexSelectTypeItem;

    private DataAPI.PlayerDataPlayer playerData;

    /// <summary>
    /// Current tab, 0 to 5; saved in ClientData on every switch so the page reopens on it.
    /// </summary>
    private int selectedIndex;

    /// <summary>
    /// Number of successful data replies so far; CheckHandleData acts on the seventh and on every
    /// later one.
    /// </summary>
    private int countHandle;

    /// <summary>
    /// Null until OnInitialized runs; IsInitPurchase needs both store fields set.
    /// </summary>
    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtensionProvider;

    public override void Init()
    {
        base.Init();

        uiPageShop = uiBase.GetComponent<UIPageShop>();
        dataUI = new UIPageShop.Data();
        coinDealList = new List<DataStruct.DataItemDeal>();
        couponDealList = new List<DataStruct.DataItemDeal>();
        diamondDealList = new List<DataStruct.DataItemDeal>();
        energyDealList = new List<DataStruct.DataItemDeal>();
        treasureBoxList = new List<DataStruct.DataTreasureBox>();
        packList = new List<DataStruct.DataPackItem>();

        playerData = new DataAPI.PlayerDataPlayer();

        //---Selected---
        selectedID = "";
        indexSelectTypeItem = 0;
        // Defaults to 0, so a first visit opens the diamond tab; OnClickMenu writes the value
        // back.
        selectedIndex = Bank.ClientData.GetData<int>("selectedIndex", 0);
        countHandle = 0;

        AssetLoading.LoadingDefault("Load data shop...");
        // Nothing is drawn here; the page is built only after the requests below have answered.
        RefreshAPI();
    }

    /// <summary>
    /// Sends seven requests; each success handler stores its data and calls CheckHandleData, so the
    /// order of replies does not matter.
    /// </summary>
    void RefreshAPI()
    {
        //----Test------
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<DataAPI.PlayerDataPlayer>);

        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItemDeal>("test_item_deals/API_DataList_ItemDeal_Coin", HandleLoadCoin, HandleFail<DataAPI.DataListItemDeal>);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItemDeal>("test_item_deals/API_DataList_ItemDeal_Coupon", HandleLoadCoupon, HandleFail<DataAPI.DataListItemDeal>);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItemDeal>("test_item_deals/API_DataList_ItemDeal_Diamond", HandleLoadDiamond, HandleFail<DataAPI.DataListItemDeal>);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListItemDeal>("test_item_deals/API_DataList_ItemDeal_Energy", HandleLoadEnergy, HandleFail<DataAPI.DataListItemDeal>);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListTreasureBox>("test_treasure_boxes/API_DataList_TreasureBox", HandleLoadTreasureBox, HandleFail<DataAPI.DataListTreasureBox>);
        Bank.ConnectAPI.RequestAPI<DataAPI.DataListPackItem>("test_pack_items/API_DataList_PackItem", HandleLoadPackItem, HandleFail<DataAPI.DataListPackItem>);
    }

    /// <summary>
    /// Also the callback that reloads balances after a server purchase; that reply pushes
    /// countHandle past seven and re-runs pricing and the tab render with the new balances.
    /// </summary>
    void HandleLoadPlayerData(DataAPI.PlayerDataPlayer _playerData)
    {
        playerData = _playerData;
        CheckHandleData();
    }

    void HandleLoadCoin(DataAPI.DataListItemDeal _dataList)
    {
        // Replaces the list wholesale; the empty lists made in Init only matter until the replies
        // arrive.
        coinDealList = _dataList.listData;
        CheckHandleData();
    }

    void HandleLoadCoupon(DataAPI.DataListItemDeal _dataList)
    {
        couponDealList = _dataList.listData;
        CheckHandleData();
    }

    void HandleLoadDiamond(DataAPI.DataListItemDeal _dataList)
    {
        diamondDealList = _dataList.listData;
        CheckHandleData();
    }

    void HandleLoadEnergy(DataAPI.DataListItemDeal _dataList)
    {
        energyDealList = _dataList.listData;
        CheckHandleData();
    }

    void HandleLoadTreasureBox (DataAPI.DataListTreasureBox _dataList)
    {
        treasureBoxList = _dataList.listData;
        CheckHandleData();
    }

    void HandleLoadPackItem (DataAPI.DataListPackItem _dataList)
    {
        packList = _dataList.listData;
        CheckHandleData();
    }

    /// <summary>
    /// Replies one to six only count. On the seventh, the store is initialized the first time; if
    /// it is already ready, cash prices are applied and the tab is drawn at once. A later player
    /// reload (count 8) takes the AddDataPurchase path again.
    /// </summary>
    void CheckHandleData ()
    {
        countHandle += 1;
        if (countHandle >= 7)
        {
            if (IsInitPurchase())
            {
                AddDataPurchase();
            }
            else
            {
                InitPurchase();
            }
        }
    }

    /// <summary>
    /// Reached once the store has either initialized or failed; OnClickMenu then builds the real
    /// dataUI and draws the remembered tab.
    /// </summary>
    void OnLoadDataUI ()
    {
        dataUI = new UIPageShop.Data()
        {
            dataAllItem = new BoxShop.Data()
            {
                listDataItem = new List<ShopItemBar.Data>(),
                listDataItemBox = new List<BoxPackage.Data>()
            },
            selectIndex = selectedIndex
        };
        OnClickMenu(selectedIndex);
    }

    /// <summary>
    /// Maps each deal to a ShopItemBar entry and starts its thumbnail load; the texture arrives
    /// later through the entry's HandleTexture2D callback, and failures are only printed.
    /// </summary>
    void LoadShopItemList(List<DataStruct.DataItemDeal> _dataList)
    {
        dataListSelected = _dataList;
        foreach (DataStruct.DataItemDeal data in _dataList)
        {
            ShopItemBar.Data dataI = new ShopItemBar.Data
            {
                id = data.idItemDeal,
                productName = data.nameDeal.Get,
                productDetail = data.detailDeal.Get,
                indexType = data.GetIndexTypePrice,
                price = data.GetPrice,
                strCurrency = data.strCurrency
            };
            // Amount goes on the nested dataItem, which the object initializer above does not
            // reach.
            dataI.dataItem.amount = data.amount;
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", data.GetLoadNameThumbnail, dataI.dataItem.itemTexture.HandleTexture2D, HandleLoadImageFail);
            dataUI.dataAllItem.listDataItem.Add(dataI);
        }

        // The view is initialized once after the loop with the whole list, then the page is
        // opened.
        uiPageShop.Init(dataUI, UIPageShop.eTypeBox.Item);
        OpenPage();
    }

    /// <summary>
    /// Treasure boxes show amountReceive as their count and only the English name; no currency
    /// string is set for them.
    /// </summary>
    void LoadShopTreasureBoxList(List<DataStruct.DataTreasureBox> _dataList)
    {
        foreach (DataStruct.DataTreasureBox data in _dataList)
        {
            BoxPackage.Data dataI = new BoxPackage.Data
            {
                id = data.idTreasureBox,
                indexType = data.GetIndexTypePrice,
                packagePrice = data.GetPrice,
                amountGet = data.amountReceive,
                nameGacha = data.nameTreasureBox.en
            };
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailTreasureBox", data.loadNameThumbnail, dataI.itemTexture.HandleTexture2D, HandleLoadImageFail);
            dataUI.dataAllItem.listDataItemBox.Add(dataI);
        }

        uiPageShop.Init(dataUI, UIPageShop.eTypeBox.Pack);
        OpenPage();
    }

    /// <summary>
    /// A pack's count is the number of deals it contains, so a pack holding 3 deals shows 3.
    /// </summary>
    void LoadShopPackList(List<DataStruct.DataPackItem> _dataList)
    {
        foreach (DataStruct.DataPackItem data in _dataList)
        {
            BoxPackage.Data dataI = new BoxPackage.Data
            {
                id = data.idPackItem,
                indexType = data.GetIndexTypePrice,
                packagePrice = data.GetPrice,
                strCurrency = data.strCurrency,
                amountGet = data.listItemDeal.Count,
                nameGacha = data.namePackItem.en
            };
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailPackItem", data.loadNameThumbnail, dataI.itemTexture.HandleTexture2D, HandleLoadImageFail);
            dataUI.dataAllItem.listDataItemBox.Add(dataI);
        }

        uiPageShop.Init(dataUI, UIPageShop.eTypeBox.Pack);
        OpenPage();
    }

    /// <summary>
    /// The chained assignment updates both the field and the view's selectIndex. Tabs map as 0
    /// diamond, 1 coin, 2 energy, 3 coupon, 4 pack, 5 treasure box; an index outside 0 to 5 draws
    /// nothing but still plays the sound and saves the index.
    /// </summary>
    public void OnClickMenu(int _index)
    {
        dataUI = new UIPageShop.Data()
        {
            dataAllItem = new BoxShop.Data()
            {
                listDataItem = new List<ShopItemBar.Data>(),
                listDataItemBox = new List<BoxPackage.Data>()
            },
            selectIndex = selectedIndex = _index
        };
        switch (_index)
        {
            case 0:
                LoadShopItemList(diamondDealList);
                break;
            case 1:
                LoadShopItemList(coinDealList);
                break;
            case 2:
                LoadShopItemList(energyDealList);
                break;
            case 3:
                LoadShopItemList(couponDealList);
                break;
            case 4:
                LoadShopPackList(packList);
                break;
            case 5:
                LoadShopTreasureBoxList(treasureBoxList);
                break;
        }

        SoundControlScript.PlaySound("pressbtn");
        // Saved so that Init reopens this tab on the next visit.
        Bank.ClientData.SetData("selectedIndex", selectedIndex);
    }

    /// <summary>
    /// Stops at the first deal whose id matches. Example: with a price of 150 coins and a balance
    /// of 100, the coin warning popup opens; with a balance of 200, the confirm popup gets credit
    /// 200, type 1 and price 150. Price types outside 0 to 2 do nothing.
    /// </summary>
    public void OnClickBuyItem (string _id)
    {
        SoundControlScript.PlaySound("pressbtn");

        selectedID = _id;
        foreach (DataStruct.DataItemDeal data in dataListSelected)
        {
            if (data.idItemDeal == _id)
            {
                switch (data.GetIndexTypePrice)
                {
                    default:
                        break;
                    case 0: //---Pay By Cash---
                        BuyProductID(data.GetIDPurchase);
                        break;
                    case 1: //---Pay By Coin---
                        if (data.GetPrice > playerData.data.coin) //---Check Coin Full---
                        {
                            CallPopupMessage(0);
                        }
                        else
                        {
                            // The price is compared as-is but passed to the popup cast to int,
                            // which drops any fraction.
                            CheckTypeItem(playerData.data.coin, 1, (int)data.GetPrice);
                        }
                        break;
                    case 2: //---Pay By Diamond---
                        if (data.GetPrice > playerData.data.diamond)
                        {
                            CallPopupMessage(1);
                        }
                        else
                        {
                            CheckTypeItem(playerData.data.diamond, 2, (int)data.GetPrice);
                        }
                        break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Which catalog is searched depends on selectedIndex: tab 4 searches packs, tab 5 searches
    /// treasure boxes, and any other tab ignores the click.
    /// </summary>
    public void OnClickBuyPackage(string _id)
    {
        SoundControlScript.PlaySound("pressbtn");

        selectedID = _id;
        if (selectedIndex == 4)
        {
            foreach (DataStruct.DataPackItem data in packList)
            {
                if (data.idPackItem == _id)
                {
                    // Reset so a type left over from an earlier treasure-box click cannot steer
                    // CheckLoadDataPlayerItem.
                    indexSelectTypeItem = 0;
                    switch (data.GetIndexTypePrice)
                    {
                        default:
                            break;
                        case 0: //---Pay By Cash---
                            BuyProductID(data.GetIDPurchase);
                            break;
                        case 1: //---Pay By Coin---
                            if (data.GetPrice > playerData.data.coin) //---Check Coin Full---
                            {
                                CallPopupMessage(0);
                            }
                            else
                            {
                                CheckTypeItem(playerData.data.coin,1, (int)data.GetPrice);
                            }
                            break;
                        case 2: //---Pay By Diamond---
                            if (data.GetPrice > playerData.data.diamond)
                            {
                                CallPopupMessage(1);
                            }
                            else
                            {
                                CheckTypeItem(playerData.data.diamond, 2, (int)data.GetPrice);
                            }
                            break;
                    }
                    break;
                }
            }
        }
        else if (selectedIndex == 5)
        {
            foreach (DataStruct.DataTreasureBox data in treasureBoxList)
            {
                if (data.idTreasureBox == _id)
                {
                    indexSelectTypeItem = data.GetIndexTypeItem;
                    switch (data.GetIndexTypePrice)
                    {
                        default:
                            break;
                        // Free boxes skip the confirm popup and go straight into the same handler
                        // a confirmed purchase uses.
                        case 0: //---Pay By Free---
                            HandleOnClickConfirmUseResource(true);
                            break;
                        case 1: //---Pay By Coin---
                            if (data.GetPrice > playerData.data.coin) //---Check Coin Full---
                            {
                                CallPopupMessage(0);
                            }
                            else
                            {
                                CheckTypeItem(playerData.data.coin, 1, data.GetPrice);
                            }
                            break;
                        case 2: //---Pay By Diamond---
                            if (data.GetPrice > playerData.data.diamond)
                            {
                                CallPopupMessage(1);
                            }
                            else
                            {
                                CheckTypeItem(playerData.data.diamond, 2, data.GetPrice);
                            }
                            break;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Any _type other than 0 shows the diamond message; the text and message type reach the popup
    /// through ClientData.
    /// </summary>
    void CallPopupMessage (int _type)
    {
        if (_type == 0)
        {
            Bank.ClientData.SetData("strMessage", langCoin.Get);
        }
        else
        {
            Bank.ClientData.SetData("strMessage", langDiamond.Get);
        }

        Bank.ClientData.SetData("indexTypeMessage", 1);

        CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleConfirmMessageBox);
    }

    /// <summary>
    /// Confirming the warning redraws the current tab.
    /// </summary>
    void HandleConfirmMessageBox (bool confirm)
    {
        if (confirm)
        {
            OnClickMenu(selectedIndex);
        }
    }

    /// <summary>
    /// Passes credit, resource type (1 coin, 2 diamond) and price to the confirm popup through
    /// ClientData; the popup's answer comes back in HandleOnClickConfirmUseResource.
    /// </summary>
    void CheckTypeItem (int _credit, int _index, int _price)
    {
        Bank.ClientData.SetData("credit", _credit);
        Bank.ClientData.SetData("indexTypeResource", _index);
        Bank.ClientData.SetData("price", _price);
        CallPopupPage(OrderPages.EPage.PopupConfirmResource, HandleOnClickConfirmUseResource);
    }

    /// <summary>
    /// The endpoint is chosen by the current tab, not by the currency paid: tab 1 buys coin, 2
    /// energy, 3 coupon, and tab 5 enters the treasure-box flow. Only these four tabs have a case.
    /// </summary>
    void HandleOnClickConfirmUseResource(bool confirm)
    {
        if (confirm)
        {
            AssetLoading.LoadingDefault("Checking data payment...");
            switch (selectedIndex)
            {
                case 1: //---coin---
                    {
                        DataAPI.DataActionBuyItem data = new DataAPI.DataActionBuyItem
                        {
                            idItemDeal = selectedID
                        };
                        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionBuyItem>("test_item_deals/API_Action_Buy_Coin", "p1", data, HandleOnFinishLoadResource, HandleFail<DataAPI.DataActionBuyItem>);
                        break;
                    }
                
                case 2: //---energy---
                    {
                        DataAPI.DataActionBuyItem data = new DataAPI.DataActionBuyItem
                        {
                            idItemDeal = selectedID
                        };
                        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionBuyItem>("test_item_deals/API_Action_Buy_Energy", "p1", data, HandleOnFinishLoadResource, HandleFail<DataAPI.DataActionBuyItem>);
                        break;
                    }
                
                case 3: //---coupon---
                    {
                        DataAPI.DataActionBuyItem data = new DataAPI.DataActionBuyItem
                        {
                            idItemDeal = selectedID
                        };
                        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionBuyItem>("test_item_deals/API_Action_Buy_Coupon", "p1", data, HandleOnFinishLoadResource, HandleFail<DataAPI.DataActionBuyItem>);
                        break;
                    }
                
                case 5:
                    {
                        CheckLoadDataPlayerItem(indexSelectTypeItem);
                        break;
                    }
                    
            }
        }
    }

    /// <summary>
    /// On success the top bar is refreshed and the player data reloaded; that reply goes through
    /// CheckHandleData and redraws the tab. A failure is only logged after the overlay closes.
    /// </summary>
    void HandleOnFinishLoadResource(bool confirm)
    {
        AssetLoading.CloseLoading();
        if (confirm)
        {
            RefreshTopBarMenu();
            Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1", HandleLoadPlayerData, HandleFail<DataAPI.PlayerDataPlayer>);
        }
        else
        {
            Debug.Log("PAYMENT FAIL");
        }
    }

    /// <summary>
    /// The type is saved for later readers under "indexTypeItemGacha"; types 8, 9, 11 and 13 fetch
    /// the player's owned list before buying, every other type buys directly.
    /// </summary>
    void CheckLoadDataPlayerItem (int _indexTypeItem)
    {
        Bank.ClientData.SetData("indexTypeItemGacha", _indexTypeItem);
        if (_indexTypeItem == 8 || _indexTypeItem == 9 || _indexTypeItem == 11 || _indexTypeItem == 13)
        {
            CheckNewItem(_indexTypeItem);
        }
        else
        {
            ActionByTreasureBox();
        }
    }

    /// <summary>
    /// The default case gives the same outcome as an unlisted type if this is called with any other
    /// value.
    /// </summary>
    void CheckNewItem (int _indexType)
    {
        //---Check New Item player and Center Greeting---
        switch (_indexType)
        {
            case 8:
                LoadPlayerItemVoice();
                break;
            case 9:
                LoadPlayerItemEmotion();
                break;
            case 11:
                LoadPlayerCenterGreeting();
                break;
            case 13:
                LoadPlayerItemVictoryPose();
                break;
            default:
                ActionByTreasureBox();
                break;
        }
    }

    /// <summary>
    /// Requests the owned voice items with an empty character id; HandlePlayerDataListItem stores
    /// the reply and then places the treasure-box order.
    /// </summary>
    void LoadPlayerItemVoice()
    {
        //---Result item from treasure box---
        DataAPI.DR_PlayerDataListItemVoiceMember data = new DataAPI.DR_PlayerDataListItemVoiceMember
        {
            idCharacter = ""
        };
        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListItem, DataAPI.DR_PlayerDataListItemVoiceMember>("test_player_items/API_Player_DataList_Item_Voice_Member", "p1", data, HandlePlayerDataListItem, HandleFail<DataAPI.PlayerDataListItem>);
    }

    void LoadPlayerItemEmotion()
    {
        //---Result item from treasure box---
        DataAPI.DR_PlayerDataListItemEmotionMember data = new DataAPI.DR_PlayerDataListItemEmotionMember
        {
            idCharacter = ""
        };
        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListItem, DataAPI.DR_PlayerDataListItemEmotionMember>("test_player_items/API_Player_DataList_Item_Emotion_Member", "p1", data, HandlePlayerDataListItem, HandleFail<DataAPI.PlayerDataListItem>);
    }

    /// <summary>
    /// Center greetings use their own list type and handler, but also end in ActionByTreasureBox.
    /// </summary>
    void LoadPlayerCenterGreeting()
    {
        //---Result item from treasure box---
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListCenterGreeting>("test_player_items/API_Player_DataList_CenterGreeting", "p1", HandlePlayerDataListCenterGreeting, HandleFail<DataAPI.PlayerDataListCenterGreeting>);
    }

    void LoadPlayerItemVictoryPose()
    {
        //---Result item from treasure box---
        DataAPI.DR_PlayerDataListItemVictoryPoseMember data = new DataAPI.DR_PlayerDataListItemVictoryPoseMember
        {
            idCharacter = ""
        };
        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataListItem, DataAPI.DR_PlayerDataListItemVictoryPoseMember>("test_player_items/API_Player_DataList_Item_VictoryPose_Member", "p1", data, HandlePlayerDataListItem, HandleFail<DataAPI.PlayerDataListItem>);
    }

    /// <summary>
    /// The owned list is stored in ClientData before the purchase request goes out, so it is in
    /// place by the time the gacha page opens.
    /// </summary>
    void HandlePlayerDataListItem(DataAPI.PlayerDataListItem _dataList)
    {
        listDataPlayerItem = new List<DataStruct.DataPlayerItem>();
        listDataPlayerItem = _dataList.listData;

        Bank.ClientData.SetData("listDataPlayerItem", listDataPlayerItem);
        ActionByTreasureBox();
    }

    void HandlePlayerDataListCenterGreeting(DataAPI.PlayerDataListCenterGreeting _dataList)
    {
        Bank.ClientData.SetData("listDataPlayerCenterGreeting", _dataList.listData);
        ActionByTreasureBox();
    }

    /// <summary>
    /// Uses selectedID as the box id; the reply is a list of reward deals handled by
    /// HandleOnFinishLoadPack.
    /// </summary>
    void ActionByTreasureBox ()
    {
        DataAPI.DR_ActionBuyTreasureBox data = new DataAPI.DR_ActionBuyTreasureBox
        {
            idTreasureBox = selectedID
        };
        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.DataListItemDeal, DataAPI.DR_ActionBuyTreasureBox>("test_treasure_boxes/API_Player_Action_Buy_TreasureBox", "p1", data, HandleOnFinishLoadPack, HandleFail<DataAPI.DataListItemDeal>);
    }

    /// <summary>
    /// Shared by treasure-box and pack purchases. Each returned deal becomes a reward carrying its
    /// id, item, amount and name; an empty reply stores an empty reward list and still opens the
    /// gacha page.
    /// </summary>
    void HandleOnFinishLoadPack(DataAPI.DataListItemDeal _dataListItem)
    {
        List<DataStruct.DataItemReward> list = new List<DataStruct.DataItemReward>();

        foreach (DataStruct.DataItemDeal data in _dataListItem.listData)
        {
            DataStruct.DataItemReward dataI = new DataStruct.DataItemReward
            {
                idRewardItem = data.idItemDeal,
                dataItem = data.dataItem,
                amount = data.amount,
                nameReward = data.nameDeal
            };
            // The thumbnail name is copied onto the item so the reward entry has its image name.
            dataI.dataItem.loadNameThumbnail = data.GetLoadNameThumbnail;
            list.Add(dataI);
        }

        Bank.ClientData.SetData("rewardItemList", list);
        GotoGachaItem();
    }

    /// <summary>
    /// Closes the overlay and leaves the shop for the gacha page.
    /// </summary>
    void GotoGachaItem ()
    {
        AssetLoading.CloseLoading();
        ClosePage(OrderPages.EPage.PageGachaItem);
    }

    void HandleLoadImageFail(string _fail)
    {
        print("HandleLoadImageFail" + _fail);
    }

    bool IsInitPurchase()
    {
        return (m_StoreController != null && m_StoreExtensionProvider != null);
    }

    /// <summary>
    /// Only diamond deals and packs are registered, all as consumables, and entries with an empty
    /// purchase id are skipped. The result arrives in OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitPurchase()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (int i = 0; i < diamondDealList.Count; i++)
        {
            if (!string.IsNullOrEmpty(diamondDealList[i].GetIDPurchase))
                builder.AddProduct(diamondDealList[i].GetIDPurchase, ProductType.Consumable);
        }

        for (int j = 0; j < packList.Count; j++)
        {
            if(!string.IsNullOrEmpty(packList[j].GetIDPurchase))
                builder.AddProduct(packList[j].GetIDPurchase, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Keeps the controller for pricing and buying, then prices the lists and draws the tab.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        AddDataPurchase();
    }

    /// <summary>
    /// Walks backwards so RemoveAt never shifts an entry that has not been checked yet: in a list
    /// of 3, removing index 2 leaves indices 0 and 1 where they were. A deal or pack with no store
    /// price found (cash 0) is dropped from the shop. Only the amount is copied, not the currency
    /// string.
    /// </summary>
    void AddDataPurchase()
    {
        for (int i = diamondDealList.Count - 1; i >= 0; i--)
        {
            DataCash dataCash = new DataCash();
            dataCash = CheckDataPurchase(diamondDealList[i].GetIDPurchase);
            if (dataCash.cash != 0)
                diamondDealList[i].cash = dataCash.cash;
            else
                diamondDealList.RemoveAt(i);

        }

        for (int j = packList.Count - 1; j >= 0; j--)
        {
            DataCash dataCash = new DataCash();
            dataCash = CheckDataPurchase(packList[j].GetIDPurchase);
            if (dataCash.cash != 0)
                packList[j].priceCash = dataCash.cash;
            else
                packList.RemoveAt(j);
        }

        OnLoadDataUI();
    }

    /// <summary>
    /// Linear search over the store's products; a missing id returns cash 0 and an empty currency.
    /// The decimal localizedPrice is cast to float, so 0.99 becomes 0.99f.
    /// </summary>
    DataCash CheckDataPurchase(string _id)
    {
        DataCash data = new DataCash
        {
            cash = 0,
            strCurrency = ""

        };
        for (int i = 0; i < m_StoreController.products.all.Length; i++)
        {
            if (m_StoreController.products.all[i].definition.id == _id)
            {
                data.cash = (float)m_StoreController.products.all[i].metadata.localizedPrice;
                data.strCurrency = m_StoreController.products.all[i].metadata.isoCurrencyCode;
                return data;
            }
        }

        return data;
    }

    /// <summary>
    /// The shop is still drawn, with the diamond and pack lists unpriced and unpruned; cash buys
    /// then only log that the store is not initialized.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed");
        OnLoadDataUI();
    }

    /// <summary>
    /// An empty id returns silently. A purchase starts only when the store is ready and the product
    /// is known and available; its outcome comes back in ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (string.IsNullOrEmpty(productId))
        {
            return;
        }
        // If Purchasing has been initialized ...
        if (IsInitPurchase())
        {
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                AssetLoading.LoadingDefault("Checking data payment...");
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Matches the store product id against diamond deals first (index 1), then packs (index 2),
    /// and asks the server to grant the match. The store is told Complete in every case, without
    /// waiting for the server reply. An unmatched id only closes the overlay.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool checkCanPurchase = false;
        int index = 0;
        string id = "";
        for (int i = 0; i < diamondDealList.Count; i++)
        {
            if (args.purchasedProduct.definition.id == diamondDealList[i].GetIDPurchase)
            {
                index = 1;
                id = diamondDealList[i].idItemDeal;
                checkCanPurchase = true;
                break;
            }
        }

        if (!checkCanPurchase)
        {
            for (int i = 0; i < packList.Count; i++)
            {
                if (args.purchasedProduct.definition.id == packList[i].GetIDPurchase)
                {
                    index = 2;
                    id = packList[i].idPackItem;
                    checkCanPurchase = true;
                    break;
                }
            }
        }


        if (checkCanPurchase)
        {
            if (index == 1)
            {
                ActionReceiveDiamond(id);
            }
            else if (index == 2)
            {
                ActionReceivePack(id);
            }
        }

        // For a match the overlay stays open until the grant's handler closes it.
        if (!checkCanPurchase)
            AssetLoading.CloseLoading();

        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// The grant reply goes to HandleOnFinishLoadResource, which reloads the player's balances.
    /// </summary>
    void ActionReceiveDiamond(string _id)
    {
        DataAPI.DataActionBuyItem data = new DataAPI.DataActionBuyItem
        {
            idItemDeal = _id
        };
        Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionBuyItem>("test_item_deals/API_Action_Buy_Diamond", "p1", data, HandleOnFinishLoadResource, HandleFail<DataAPI.DataActionBuyItem>);
    }

    /// <summary>
    /// The pack reply is a reward deal list, so it goes to HandleOnFinishLoadPack and on to the
    /// gacha page.
    /// </summary>
    void ActionReceivePack(string _id)
    {
        DataAPI.DR_ActionBuyPackItem data = new DataAPI.DR_ActionBuyPackItem
        {
            idPackItem = _id
        };
        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.DataListItemDeal, DataAPI.DR_ActionBuyPackItem>("test_players/API_Player_Action_Buy_PackItem", "p1", data, HandleOnFinishLoadPack, HandleFail<DataAPI.DataListItemDeal>);
    }

    /// <summary>
    /// Only closes the overlay opened by BuyProductID; the shop state is unchanged.
    /// </summary>
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
    {
        AssetLoading.CloseLoading();
    }

    /// <summary>
    /// Text shown by CallPopupMessage(0) when coins fall short, read through Get.
    /// </summary>
    private DataStruct.DataLanguage langCoin = new DataStruct.DataLanguage
    {
        en = "Your coins is not enough.",
        th = "เหรียญของคุณไม่เพียงพอ"
    };

    /// <summary>
    /// Text for any other CallPopupMessage type, used when diamonds fall short.
    /// </summary>
    private DataStruct.DataLanguage langDiamond = new DataStruct.DataLanguage
    {
        en = "Your diamonds is not enough.",
        th = "เพชรของคุณไม่เพียงพอ"
    };

    /// <summary>
    /// Store price and currency code for one product; cash 0 means no store product was found.
    /// </summary>
    public struct DataCash
    {
        public float cash;
        public string strCurrency;
    }
}
