/*
 * Runs the gacha page by chaining four requests: the player's album plays, the gacha list, player
 * data and the player's ticket items. Each handler starts the next one, so the UI is built only
 * after all four have answered. The gacha list is filtered against the album plays, sorted and
 * shown as tiles. Selecting a banner either uses its own name, detail and choice list, or first
 * fetches promotion data. Purchase handlers check balances or ticket counts, write values such as
 * price and credit into Bank.ClientData for the popups, and set choice; the confirmed draw then
 * reads choice to pick its option.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Globalization;
using DataStruct;
using static DataAPI;
using DataPromotionGacha = DataAPI.DataPromotionGacha;
using DataPlayerItem = DataStruct.DataPlayerItem;
using DataItemReward = DataStruct.DataItemReward;

public class PageGacha : PageBase
{
    private UIPageGacha uiPageGacha;
    public List<DataGacha> gachaDataList;
    /// <summary>
    /// Restored from client data under "gachaSelectedData" and written back each time a banner is
    /// shown, so the last viewed banner is reselected on the next Init; an empty idGacha means
    /// nothing was saved.
    /// </summary>
    private DataGacha gachaSelectedData;
    private string gachaName, gachaDetail;
    /// <summary>
    /// Options of the selected banner. For cash types, entry 0 is the single draw and entry 1 is
    /// the ten draw; for the ticket type, entries 0 to 2 are the N, R and SR tickets.
    /// </summary>
    private List<DataChoiceItemGacha> dataChoiceItemGachaList;
    private DataPlayer playerData;
    private PlayerDataListAlbumPlay playerAlbumPlayDataList;
    public List<DataPlayerItem> playerDataListItem;
    /// <summary>
    /// Index into dataChoiceItemGachaList set by the last click handler and read when the draw
    /// request is built after a popup confirms.
    /// </summary>
    private int choice;
    /// <summary>
    /// Counts finished card thumbnail loads against listGachaCount, the number of cards returned by
    /// a draw.
    /// </summary>
    public int countImageCard;
    private int listGachaCount;
    /// <summary>
    /// Set in SetUISelectGacha from indexGachaType; OnOpenGachaCashOne and OnOpenGachaCashTen use
    /// it to decide whether coins or diamonds are checked.
    /// </summary>
    private GachaUi.TypeGacha typeGacha;

    public override void Init()
    {
        base.Init();
        uiPageGacha = uiBase.GetComponent<UIPageGacha>();
        //Get
        gachaSelectedData = Bank.ClientData.GetData("gachaSelectedData", new DataGacha());
        gachaName = "";
        gachaDetail = "";
        dataChoiceItemGachaList = new List<DataChoiceItemGacha>();
        playerData = new DataPlayer();
        playerAlbumPlayDataList = new PlayerDataListAlbumPlay();
        playerDataListItem = new List<DataPlayerItem>();
        choice = 0;
        countImageCard = 0;
        listGachaCount = 0;
        typeGacha = GachaUi.TypeGacha.Coin;
        // Starts the request chain; the page itself is opened only at the end of SetUISelectGacha.
        LoadPlayerDataListAlbumPlay();
    }

    public void HandleClickBtnRateGacha()
    {
        CallPopupPage(OrderPages.EPage.PopupRateGacha, null, false);
    }

    #region API

    void LoadPlayerDataListAlbumPlay()
    {
        // Cleared at the start of the chain because HandleDataListGacha appends to it.
        gachaDataList = new List<DataGacha>();
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListAlbumPlay>("test_player_album_plays/API_Player_DataList_AlbumPlay", "p1",
            HandleLoadPlayerAlbumList, HandleFail<PlayerDataListAlbumPlay>);
    }

    void HandleLoadPlayerAlbumList(PlayerDataListAlbumPlay _dataList)
    {
        playerAlbumPlayDataList = _dataList;
        LoadDataListGacha();
    }

    void LoadDataListGacha()
    {
        Bank.ConnectAPI.RequestAPI<DataListGacha>("test_gachas/API_DataList_Gacha", HandleDataListGacha, HandleFail<DataListGacha>);
    }

    void HandleDataListGacha(DataListGacha _dataList)
    {
        // A gacha tied to an album play is kept only when the player's album-play list contains
        // that idAlbumPlay; a gacha with no idAlbumPlay is always kept.
        foreach (DataGacha _dataGacha in _dataList.listData)
        {
            if (!string.IsNullOrEmpty(_dataGacha.idAlbumPlay))
            {
                foreach (DataPlayerAlbumPlay _dataPlayerAlbumPlay in playerAlbumPlayDataList.listData)
                {
                    if (_dataPlayerAlbumPlay.idAlbumPlay == _dataGacha.idAlbumPlay)
                    {
                        gachaDataList.Add(_dataGacha);
                    }
                }
            }
            else
            {
                gachaDataList.Add(_dataGacha);
            }
        }
        // Sort descending by name
        gachaDataList.Sort(SortByName);
        LoadDataPlayer();
    }

    /// <summary>
    /// The arguments are swapped in CompareTo, so the English names sort descending, e.g. "Beta"
    /// before "Alpha".
    /// </summary>
    public int SortByName(DataGacha data1, DataGacha data2)
    {
        return data2.nameGacha.en.CompareTo(data1.nameGacha.en);
    }

    void LoadDataPlayer()
    {
        // The loading indicator opened here is closed in SetUISelectGacha once a banner has been
        // shown; this also runs again after a free SR reward.
        AssetLoading.LoadingDefault("Load data player...");
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1",
            HandleLoadPlayerData, HandleFail<PlayerDataPlayer>);
    }

    void HandleLoadPlayerData(PlayerDataPlayer _playerData)
    {
        playerData = _playerData.data;
        LoadPlayerItemTicket();
    }

    void LoadPlayerItemTicket()
    {
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListItem>("test_player_items/API_Player_DataList_Item_Ticket", "p1",
            HandleLoadPlayerItem, HandleFail<PlayerDataListItem>);
    }

    void HandleLoadPlayerItem(PlayerDataListItem _dataList)
    {
        // Kept for CheckItemPlayer, which looks up ticket counts by item id.
        playerDataListItem = _dataList.listData;
        SetUI();
    }

    #endregion API
     
    /// <summary>
    /// Builds one unlocked album tile per gacha, marks promotion gachas as special and starts
    /// thumbnail loads whose callbacks fill each tile's texture later. If no banner was saved, the
    /// first entry of the sorted list is used, so the list must not be empty here.
    /// </summary>
    private void SetUI()
    {
        UI_SelectAlbum.Data data = new UI_SelectAlbum.Data();
        data.listDataAlbum = new List<UI_Album.Data>();
        foreach (DataGacha _dataGacha in gachaDataList)
        {
            UI_Album.Data _albumData = new UI_Album.Data();
            _albumData.Id = _dataGacha.idGacha;
            _albumData.isLock = false;
            if (!string.IsNullOrEmpty(_dataGacha.idPromotionGacha))
            {
                _albumData.isSpecial = true;
            }
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailGacha", _dataGacha.loadNameThumbnail,
                _albumData.TextureAlbum.HandleTexture2D, HandleFail);
            data.listDataAlbum.Add(_albumData);
        }
        if (string.IsNullOrEmpty(gachaSelectedData.idGacha))
        {
            gachaSelectedData = gachaDataList[0];
        }
        uiPageGacha.Init(data);
        SetGateBar();
        // Selecting the banner ends in SetUISelectGacha, which closes the loading indicator and
        // opens the page.
        OnSelectAlbum(gachaSelectedData.idGacha);
    }

    private void SetGateBar()
    {
        GateSpacialBonus.Data data = new GateSpacialBonus.Data();
        // Shows diamondCollection progress against constantValue.collectionDiamond, the same
        // threshold OnClickFreeSR requires.
        data.SpBonusCurrent = playerData.diamondCollection;
        data.SpBonusMax = constantValue.collectionDiamond;
        uiPageGacha.InitGate(data);
    }

    /// <summary>
    /// Clears the text and choices first. If the id matches no gacha, the previous selection stays.
    /// Promotion banners take their text and options from a separate request; other banners use
    /// their own fields straight away.
    /// </summary>
    public void OnSelectAlbum(string _idGacha)
    {
        gachaName = "";
        gachaDetail = "";
        dataChoiceItemGachaList = new List<DataStruct.DataChoiceItemGacha>();
        SoundControlScript.PlaySound("switchalbum", false);
        foreach (DataGacha _dataGacha in gachaDataList)
        {
            if (_dataGacha.idGacha == _idGacha)
            {
                gachaSelectedData = _dataGacha;
                break;
            }
        }
        if (!string.IsNullOrEmpty(gachaSelectedData.idPromotionGacha))
        {
            LoadDataPromotionGacha(gachaSelectedData.idPromotionGacha);
        }
        else
        {
            gachaName = gachaSelectedData.nameGacha.Get;
            gachaDetail = gachaSelectedData.detailGacha.Get;
            dataChoiceItemGachaList = gachaSelectedData.listChoiceItemGacha;
            SetUISelectGacha();
        }
    }

    private void LoadDataPromotionGacha(string _id)
    {
        DR_DataPromotionGacha dr_dataPromotionGacha = new DR_DataPromotionGacha();
        dr_dataPromotionGacha.idPromotionGacha = _id;
        // The captured id lets the callback drop a reply once another banner has been selected;
        // without it a late reply would overwrite the newer banner's display and saved selection.
        string _requestedIdGacha = gachaSelectedData.idGacha;
        Bank.ConnectAPI.RequestAPIParam<DataPromotionGacha, DR_DataPromotionGacha>("test_promotion_gachas/API_Data_Promotion_Gacha",
            dr_dataPromotionGacha, _data =>
            {
                // Responses for a banner that is no longer selected are ignored.
                if (_requestedIdGacha == gachaSelectedData.idGacha)
                {
                    HandleDataPromotionGacha(_data);
                }
            }, HandleFail<DataPromotionGacha>);
    }

    private void HandleDataPromotionGacha(DataPromotionGacha _data)
    {
        // Stores the promotion on the selected gacha, so SetUISelectGacha can tell a promotion
        // from a plain diamond banner by dataPromotionGacha.idPromotionGacha.
        gachaSelectedData.dataPromotionGacha = _data.data;
        gachaName = gachaSelectedData.dataPromotionGacha.namePromotion.Get;
        gachaDetail = gachaSelectedData.dataPromotionGacha.detailPromotion.Get;
        dataChoiceItemGachaList = gachaSelectedData.dataPromotionGacha.listChoiceItemGacha;
        SetUISelectGacha();
    }

    private void SetUISelectGacha()
    {
        Bank.ClientData.SetData("gachaSelectedData", gachaSelectedData);
        GachaUi.Data data = new GachaUi.Data();
        typeGacha = GachaUi.TypeGacha.Coin;
        // indexGachaType 0 is coin, 1 is diamond or special, and 2 is ticket. Any other value
        // leaves typeGacha as Coin with no card data. Both cash branches read entries 0 and 1, so
        // those banners need at least two options.
        switch (gachaSelectedData.indexGachaType)
        {
            case 0:
                typeGacha = GachaUi.TypeGacha.Coin;
                data.dataGachaCash = new GachaCard.Data()
                {
                    NameAlbum = gachaName,
                    DetailGacha = gachaDetail,
                    CashGachaOne = dataChoiceItemGachaList[0].amount,
                    CashGachaTen = dataChoiceItemGachaList[1].amount,
                    amountBonus = dataChoiceItemGachaList[1].bonusGacha,
                };
                break;

            case 1:
                // Special is chosen only when promotion data with an id has been loaded onto this
                // gacha.
                if (string.IsNullOrEmpty(gachaSelectedData.dataPromotionGacha.idPromotionGacha))
                {
                    typeGacha = GachaUi.TypeGacha.Diamond;
                    data.dataGachaCash = new GachaCard.Data()
                    {
                        NameAlbum = gachaName,
                        DetailGacha = gachaDetail,
                        CashGachaOne = dataChoiceItemGachaList[0].amount,
                        CashGachaTen = dataChoiceItemGachaList[1].amount,
                        amountBonus = dataChoiceItemGachaList[1].bonusGacha,
                    };
                }
                else
                {
                    typeGacha = GachaUi.TypeGacha.Special;
                    data.dataGachaSpecial = new GachaSpacial.Data()
                    {
                        NameAlbum = gachaName,
                        DetailGacha = gachaDetail,
                        ExpireDate = DateTime.Parse(gachaSelectedData.dataPromotionGacha.endTime, null, DateTimeStyles.RoundtripKind),
                        CashGachaOne = dataChoiceItemGachaList[0].amount,
                        CashGachaTen = dataChoiceItemGachaList[1].amount,
                    };
                }
                break;

            case 2:
                typeGacha = GachaUi.TypeGacha.Ticket;
                // dataChoiceItemGachaList >> 3 Type Ticket NSR
                data.dataExtraTicket = new ExtraTicket.Data();
                data.dataExtraTicket.DetailGacha = gachaDetail;
                // Positions 0, 1 and 2 map to the N, R and SR counts; entries past the third are
                // ignored. Each CheckItemPlayer call also overwrites "ticketAmount".
                for (int i = 0; i < dataChoiceItemGachaList.Count; i++) {
                    int _ticketCount = CheckItemPlayer(dataChoiceItemGachaList[i].dataItem.idItem);
                    if (i == 0) {
                        data.dataExtraTicket.NumTicketN = _ticketCount;
                    } else if (i == 1) {
                        data.dataExtraTicket.NumTicketR = _ticketCount;
                    } else if (i == 2) {
                        data.dataExtraTicket.NumTicketSR = _ticketCount;
                    }
                }
                break;
        }
        uiPageGacha.InitGacha(data, typeGacha);
        AssetLoading.CloseLoading();
        OpenPage();
    }

    /// <summary>
    /// Linear search by item id that returns the first match's amountItem and stores it under
    /// "ticketAmount", which HandleCallPopupTicket later sends as amountGacha. An item the player
    /// does not own returns 0 and leaves "ticketAmount" unchanged.
    /// </summary>
    public int CheckItemPlayer(string _id)
    {
        foreach (DataStruct.DataPlayerItem playerItem in playerDataListItem)
        {
            if (playerItem.dataItem.idItem == _id)
            {
                Bank.ClientData.SetData("ticketAmount", playerItem.amountItem);
                return playerItem.amountItem;
            }
        }
        return 0;
    }

    public void OnOpenGachaTicketN()
    {
        SoundControlScript.PlaySound("pressbtn", false);
        // Calling CheckItemPlayer here refreshes "ticketAmount" for this ticket just before the
        // draw; with no ticket the click does nothing and shows no message.
        if (CheckItemPlayer(dataChoiceItemGachaList[0].dataItem.idItem) >= 1)
        {
            choice = 0;
            OnClickConfirmUseGachaTicket();
        }
    }

    public void OnOpenGachaTicketR()
    {
        SoundControlScript.PlaySound("pressbtn", false);
        if (CheckItemPlayer(dataChoiceItemGachaList[1].dataItem.idItem) >= 1)
        {
            choice = 1;
            OnClickConfirmUseGachaTicket();
        }
    }

    public void OnOpenGachaTicketSR()
    {
        SoundControlScript.PlaySound("pressbtn", false);
        if (CheckItemPlayer(dataChoiceItemGachaList[2].dataItem.idItem) >= 1)
        {
            choice = 2;
            OnClickConfirmUseGachaTicket();
        }
    }

    /// <summary>
    /// Compares the single-draw price in entry 0 with coins or diamonds; Special banners pay in
    /// diamonds. For example, a price of 300 against 250 coins shows the message box. Otherwise it
    /// stores credit, resource type (1 coin, 2 diamond) and price for the confirm popup.
    /// </summary>
    public void OnOpenGachaCashOne()
    {
        int _indexCash = 0;
        SoundControlScript.PlaySound("pressbtn", false);
        switch (typeGacha)
        {
            case GachaUi.TypeGacha.Coin:
                if (dataChoiceItemGachaList[0].amount > playerData.coin)
                {
                    Bank.ClientData.SetData("strMessage", langCoin.Get); // ส่งข้อความ
                    CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleConfirmMessageBox, false);
                    return;
                }
                _indexCash = 1; // Type : Coin
                Bank.ClientData.SetData("credit", playerData.coin); // ส่ง จำนวน Coin
                break;

            case GachaUi.TypeGacha.Diamond:
            case GachaUi.TypeGacha.Special:
                if (dataChoiceItemGachaList[0].amount > playerData.diamond)
                {
                    Bank.ClientData.SetData("strMessage", langDiamond.Get); // ส่งข้อความ
                    CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleConfirmMessageBox, false);
                    return;
                }
                _indexCash = 2; // Type : Diamond
                Bank.ClientData.SetData("credit", playerData.diamond); // ส่ง จำนวน Diamond
                break;
        }
        choice = 0;
        Bank.ClientData.SetData("indexTypeResource", _indexCash); // ส่ง Type Resource
        Bank.ClientData.SetData("price", dataChoiceItemGachaList[0].amount);  // ส่ง จำนวนราคา
        OnClickConfirmUseGachaItem();
    }

    /// <summary>
    /// Same as OnOpenGachaCashOne but with the ten-draw price in entry 1 and choice 1.
    /// </summary>
    public void OnOpenGachaCashTen()
    {
        int _indexCash = 0;
        SoundControlScript.PlaySound("pressbtn", false);
        switch (typeGacha)
        {
            case GachaUi.TypeGacha.Coin:
                if (dataChoiceItemGachaList[1].amount > playerData.coin)
                {
                    Bank.ClientData.SetData("strMessage", langCoin.Get); // ส่งข้อความ
                    CallPopupPage(OrderPages.EPage.PopupMessageBox,HandleConfirmMessageBox, false);
                    return;
                }
                _indexCash = 1; // Type : Coin
                Bank.ClientData.SetData("credit", playerData.coin); // ส่ง จำนวน Coin
                break;

            case GachaUi.TypeGacha.Diamond:
            case GachaUi.TypeGacha.Special:
                if (dataChoiceItemGachaList[1].amount > playerData.diamond)
                {
                    Bank.ClientData.SetData("strMessage", langDiamond.Get); // ส่งข้อความ
                    CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleConfirmMessageBox, false);
                    return;
                }
                _indexCash = 2; // Type : Diamond
                Bank.ClientData.SetData("credit", playerData.diamond); // ส่ง จำนวน Diamond
                break;
        }
        choice = 1;
        Bank.ClientData.SetData("indexTypeResource", _indexCash); // ส่ง Type Resource
        Bank.ClientData.SetData("price", dataChoiceItemGachaList[1].amount);  // ส่ง จำนวนราคา
        OnClickConfirmUseGachaItem();
    }
    /// <summary>
    /// Confirming the not-enough message closes this page with PageShop as the target.
    /// </summary>
    void HandleConfirmMessageBox(bool confirm)
    {
        if (confirm)
        {
            ClosePage(OrderPages.EPage.PageShop);
        }
    }

    public void OnClickFreeSR()
    {
        SoundControlScript.PlaySound("clickupgrade", false);
        // The request is sent only when the collection reaches the threshold, e.g. 100 of 100;
        // below that the click does nothing.
        if (playerData.diamondCollection >= constantValue.collectionDiamond)
        {
            Bank.ConnectAPI.RequestAPIPlayer<PlayerDataItemReward>("test_player_items/API_Player_Receive_Free_Ticket_CollectionDiamond", "p1", 
                HandleReiveFreeTicket, HandleFail<PlayerDataItemReward>);
        }
    }

    void HandleReiveFreeTicket(PlayerDataItemReward playerItemReward)
    {
        // An empty idRewardItem is treated as no reward, and no popup opens.
        if (!string.IsNullOrEmpty(playerItemReward.data.idRewardItem))
        {
            List<DataItemReward> _itemList = new List<DataItemReward>();
            _itemList.Add(playerItemReward.data);
            Bank.ClientData.SetData("rewardItemList", _itemList);
            // PopupGetItem reads the single reward from "rewardItemList" written above.
            CallPopupPage(OrderPages.EPage.PopupGetItem, HandleOnClickFreeSR, false);
        }
    }

    void HandleOnClickFreeSR(bool confirm)
    {
        // Whatever the popup returns, player data and tickets are reloaded and the UI is rebuilt,
        // so the gate bar and ticket counts update.
        LoadDataPlayer();
    }

    /// <summary>
    /// Returns true and shows a warning when currentCard exceeds limitCard; equal counts pass. For
    /// example, 50 of 50 may draw, but 51 of 50 is blocked.
    /// </summary>
    private bool CheckLimitCard()
    {
        if (playerData.currentCard > playerData.limitCard)
        {
            Bank.ClientData.SetData("strMessage", langWaningLimitCard.Get);
            Bank.ClientData.SetData("indexTypeMessage", 1);
            CallPopupPage(OrderPages.EPage.PopupMessageBox, HandleClosePopUp, false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Empty so the limit warning just closes with no further action.
    /// </summary>
    private void HandleClosePopUp(bool _isconfirm)
    {
        
    }

    /// <summary>
    /// Message shown when coins fall short; Get picks the English or Thai text.
    /// </summary>
    private DataLanguage langCoin = new DataLanguage
    {
        en = "Your coins is not enough.\nDo you want to go to Shop to add more coins?",
        th = "เหรียญของคุณไม่เพียงพอ\nคุณต้องการไปที่ร้านค้า เพื่อเพิ่มเหรียญหรือไม่?"
    };

    private DataLanguage langDiamond = new DataLanguage
    {
        en = "Your diamonds is not enough.\nDo you want to go to Shop to add more diamonds?",
        th = "เพชรของคุณไม่เพียงพอ\nคุณต้องการไปที่ร้านค้า เพื่อเพิ่มเพชรหรือไม่?"
    };

    private DataLanguage langWaningLimitCard = new DataLanguage
    {
        en = "Players' cards are over limit.",
        th = "การ์ดของผู้เล่นมีจำนวนเกินจำกัด"
    };

    #region POPUP


    public void OnClickConfirmUseGachaTicket()
    {
        SoundControlScript.PlaySound("pressbtn", false);
        if (CheckLimitCard())
        {
            return;
        }
        // The ticket popup receives the pointItem of the option picked by choice.
        Bank.ClientData.SetData("indexTypeTicket", dataChoiceItemGachaList[choice].dataItem.pointItem);
        CallPopupPage(OrderPages.EPage.PopupTicket, HandleCallPopupTicket, false);
    }

    /// <summary>
    /// amountGacha comes from "ticketAmount", last written by CheckItemPlayer for the chosen
    /// ticket; it defaults to 0 if never stored.
    /// </summary>
    void HandleCallPopupTicket(bool confirm)
    {
        if (confirm)
        {
            AssetLoading.LoadingDefault("Getting card...");
            Bank.ClientData.SetData("listIdCollection", playerData.listIdCollectionCard);
            DR_ActionGachaCardMember dr_actionGachaCardMember = new DR_ActionGachaCardMember
            {
                idGacha = gachaSelectedData.idGacha,
                amountGacha = Bank.ClientData.GetData("ticketAmount", 0),
                idChoiceItemGacha = dataChoiceItemGachaList[choice].idChoiceItemGacha
            };
            Bank.ConnectAPI.RequestAPIParamPlayer<PlayerDataListCardGacha, DR_ActionGachaCardMember>("test_gachas/API_Player_Action_Gacha_Card_Member", "p1",
                dr_actionGachaCardMember, HandleLoadCardList, HandleFail<PlayerDataListCardGacha>);
        }
    }

    public void OnClickConfirmUseGachaItem()
    {
        SoundControlScript.PlaySound("pressbtn", false);
        if (CheckLimitCard())
        {
            return;
        }
        CallPopupPage(OrderPages.EPage.PopupConfirmResource,
            HandleOnClickConfirmUseResource, false);
    }

    void HandleOnClickConfirmUseResource(bool confirm)
    {
        if (confirm)
        {
            AssetLoading.LoadingDefault("Getting card...");
            Bank.ClientData.SetData("listIdCollection", playerData.listIdCollectionCard);
            DR_ActionGachaCardMember dr_actionGachaCardMember = new DR_ActionGachaCardMember
            {
                idGacha = gachaSelectedData.idGacha,
                amountGacha = 0,
                idChoiceItemGacha = dataChoiceItemGachaList[choice].idChoiceItemGacha
            };
            Bank.ConnectAPI.RequestAPIParamPlayer<PlayerDataListCardGacha, DR_ActionGachaCardMember>("test_gachas/API_Player_Action_Gacha_Card_Member", "p1",
                dr_actionGachaCardMember, HandleLoadCardList, HandleFail<PlayerDataListCardGacha>);
        }
    }

    /// <summary>
    /// Saves the draw result for the next page and starts one thumbnail load per card; an empty
    /// result only logs.
    /// </summary>
    void HandleLoadCardList(PlayerDataListCardGacha playerDataListCardGacha)
    {
        if (playerDataListCardGacha.listData.Count > 0)
        {
            Bank.ClientData.SetData("playerDataListCardGacha", playerDataListCardGacha);
            listGachaCount = playerDataListCardGacha.listData.Count;
            countImageCard = 0;
            for (int i = 0; i< playerDataListCardGacha.listData.Count; i++)
            {
                Bank.ConnectTexture2D.LoadTexture2D("thumbnailCardMember", playerDataListCardGacha.listData[i].dataMemberCard.loadNameThumbnail,
                 HandleLoadImageCard, HandleLoadCardFail);
            }
        }
        else
        {
            Debug.Log("GACHA NONE CARD");
        }
    }

    /// <summary>
    /// A single failed thumbnail moves on to the card page without waiting for the other loads.
    /// </summary>
    void HandleLoadCardFail(string _error)
    {
        GotoOpenCard();
    }

    /// <summary>
    /// Moves on when successes reach the card count; for example, ten cards move on at the tenth
    /// success.
    /// </summary>
    void HandleLoadImageCard(Texture2D _texture)
    {
        countImageCard++;
        if (countImageCard >= listGachaCount)
        {
            GotoOpenCard();
        }
    }

    /// <summary>
    /// Closes the loading indicator and closes this page with PageOpenCard as the target.
    /// </summary>
    void GotoOpenCard()
    {
        AssetLoading.CloseLoading();
        ClosePage(OrderPages.EPage.PageOpenCard);
    }
    void HandleLoadImageFail(string _fail)
    {
        print("HandleLoadImageFail" + _fail);
    }

    public void HandleFail(string error)
    {
        Debug.Log(error);
    }

    #endregion POPUP
}
