/*
 * Shows three daily quests and a main quest with their rewards and lets the player collect them.
 * Loading asks the server for the player's daily quest record, builds the four reward views from
 * it and opens the page. Each collected reward is stored in client data and shown in a get-item
 * popup, and closing that popup reloads the record. When the main quest has enough points but its
 * reward is not yet collected, the collect request is sent automatically during loading. In test
 * mode the page also draws three one-shot developer buttons for saving and clearing data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Page daily quest
/// </summary>
public class PageDailyQuest : PageBase
{
    // =======================================================================
    // ================================ Public ===============================
    // =======================================================================

    // ================================ Data ================================

    // ================================ UI ================================
    private UIPageDailyQuest uiDailyQuest;

    /// <summary>UI main</summary>
    public UIPageDailyQuest.Data dataUi;

    /// <summary>player daily quest</summary>
    public DataStruct.DataPlayerDailyQuest playerDailyQ;

    /// <summary>data player item reward</summary>
    public List<DataStruct.DataPlayerItem> listDataPlayer;

    /// <summary>save item collect</summary>
    public List<DataStruct.DataItemReward> listItemRewards;

    // ==============================================================
    // ========================= Unity ===========================
    // ==============================================================

    // develop ============================
    private bool isSave, isClear, isClearAsset;

    /// <summary>
    /// call gui button for develop
    /// </summary>
    private void OnGUI()
    {
        // Developer buttons draw only when the server path is in test mode; each flag is set in
        // Init and cleared once its button is pressed, so each button works once per page open.
        if (!Bank.PathServer.IsTest) return;

        if (isSave)
        {
            if (GUI.Button(new Rect(Screen.width - 200, 0, 200, 200), "SAVE"))
            {
                GenerateMockupDataStruck.SaveDataPlayer(MemoryData.IDUser);
                isSave = false;
            }
        }
        if (isClear)
        {
            if (GUI.Button(new Rect(Screen.width - 200, 225, 200, 100), "CLEAR SAVE"))
            {
                GenerateMockupDataStruck.ClearDataPlayer(MemoryData.IDUser);
                isClear = false;
            }
        }
        if (isClearAsset)
        {
            if (GUI.Button(new Rect(Screen.width - 200, 350, 200, 100), "CLEAR CACHE ASSET"))
            {
                // Wipes every PlayerPrefs key, the data cleared by GenerateMockupDataStruck, and
                // Unity's downloaded asset cache, not just this page's data.
                PlayerPrefs.DeleteAll();
                GenerateMockupDataStruck.ClearDataGame();
                GenerateMockupDataStruck.ClearDataPlayer(MemoryData.IDUser);
                Caching.ClearCache();
                isClearAsset = false;
            }
        }
    }

    ///override
    public override void ClosePage(OrderPages.EPage _page = OrderPages.EPage.None, OrderPages.EScene _scene = OrderPages.EScene.None, float _timeSwitchUI = 0.4F, bool _isUpdateBack = false)
    {
        // Clearing the flags stops the buttons from drawing after the page closes.
        isSave = false;
        isClear = false;
        isClearAsset = false;
        // _isUpdateBack is always passed as false, whatever the caller gives.
        base.ClosePage(_page, _scene, _timeSwitchUI, false);
    }

    ///<summary>
    /// Init page
    ///</summary>
    public override void Init()
    {
        base.Init();

        //develop ================================
        isSave = true;
        isClear = true;
        isClearAsset = true;

        uiDailyQuest = uiBase.GetComponent<UIPageDailyQuest>();

        LoadDataDailyQuest();
    }

    // load daily quest
    private void LoadDataDailyQuest()
    {
        AssetLoading.LoadingDefault("Load daily quest...");
        Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataDailyQuest>
        (
            "test_player_daily_quests/API_Player_Data_DailyQuest", "p1", HandleLoadDataDaily, HandleFail<DataAPI.PlayerDataDailyQuest>
        );
    }
    // daily questdata
    private void HandleLoadDataDaily(DataAPI.PlayerDataDailyQuest _data)
    {
        playerDailyQ = _data.data;
        // A fresh list on each load, so the popup shows only rewards collected since this load.
        listItemRewards = new List<DataStruct.DataItemReward>();

        // finish main quest
        if (playerDailyQ.pointMainQuest >= 3 && !playerDailyQ.isGetItemMainQuest)
        {
            // The main quest reward is collected automatically once pointMainQuest reaches 3 and
            // isGetItemMainQuest is false; the result goes through the same HandleColletRequest as
            // a manual collect.
            AssetLoading.LoadingDefault("Checking main quest...");
            DataAPI.DR_ActionCollectDailyQuest _data2 = new DataAPI.DR_ActionCollectDailyQuest()
            {
                idPlayerDailyQuest = playerDailyQ.idPlayerDailyQuest,
                idQuest = playerDailyQ.dataQuest.idQuest
            };
            Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.DataItemReward, DataAPI.DR_ActionCollectDailyQuest>
            ("test_player_daily_quests/API_Player_Action_Collect_DailyQuest", "p1", _data2, HandleColletRequest, HandleFail<DataAPI.DataItemReward>);

        }

        // LoadData is called right after the request is sent, not from its callback, so the page
        // is built from the record as loaded.
        LoadData();
    }

    private void LoadData()
    {
        // Each load replaces the UI data. Indices 0 to 2 are read from listQuest, listPointQuest
        // and listIsGetItemQuest, so each list needs at least three entries or this throws
        // ArgumentOutOfRangeException.
        dataUi = new UIPageDailyQuest.Data();
        // day 1
        BoxQuest.Data _box = new BoxQuest.Data()
        {
            _idQuest = playerDailyQ.listQuest[0].idQuest,
            _questName = playerDailyQ.listQuest[0].nameQuest.Get,
            _maxQuest = playerDailyQ.listQuest[0].pointQuest,
            _currentQuest = playerDailyQ.listPointQuest[0],
            _detailQuest = playerDailyQ.listQuest[0].detailQuest.Get,
            IsCollect = playerDailyQ.listIsGetItemQuest[0],
        };
        _box.dataItemPrefab.amount = playerDailyQ.listQuest[0].dataItemReward.amount;
        Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", playerDailyQ.listQuest[0].dataItemReward.dataItem.loadNameThumbnail, _box.dataItemPrefab.itemTexture.HandleTexture2D, HandleFail);
        dataUi._dataBoxQuest1 = _box;
        // day 2
        BoxQuest.Data _box2 = new BoxQuest.Data()
        {
            _idQuest = playerDailyQ.listQuest[1].idQuest,
            _questName = playerDailyQ.listQuest[1].nameQuest.Get,
            _maxQuest = playerDailyQ.listQuest[1].pointQuest,
            _currentQuest = playerDailyQ.listPointQuest[1],
            _detailQuest = playerDailyQ.listQuest[1].detailQuest.Get,
            IsCollect = playerDailyQ.listIsGetItemQuest[1],
        };
        _box2.dataItemPrefab.amount = playerDailyQ.listQuest[1].dataItemReward.amount;
        Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", playerDailyQ.listQuest[1].dataItemReward.dataItem.loadNameThumbnail, _box2.dataItemPrefab.itemTexture.HandleTexture2D, HandleFail);
        dataUi._dataBoxQuest2 = _box2;
        // day 3
        BoxQuest.Data _box3 = new BoxQuest.Data()
        {
            _idQuest = playerDailyQ.listQuest[2].idQuest,
            _questName = playerDailyQ.listQuest[2].nameQuest.Get,
            _maxQuest = playerDailyQ.listQuest[2].pointQuest,
            _currentQuest = playerDailyQ.listPointQuest[2],
            _detailQuest = playerDailyQ.listQuest[2].detailQuest.Get,
            IsCollect = playerDailyQ.listIsGetItemQuest[2],
        };
        _box3.dataItemPrefab.amount = playerDailyQ.listQuest[2].dataItemReward.amount;
        Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", playerDailyQ.listQuest[2].dataItemReward.dataItem.loadNameThumbnail, _box3.dataItemPrefab.itemTexture.HandleTexture2D, HandleFail);
        dataUi._dataBoxQuest3 = _box3;
        // day 4
        dataUi.dataItemPrefab.amount = playerDailyQ.dataQuest.dataItemReward.amount;
        // The fourth view is the main quest: its reward, its point target and the points gathered
        // so far.
        Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", playerDailyQ.dataQuest.dataItemReward.dataItem.loadNameThumbnail, dataUi.dataItemPrefab.itemTexture.HandleTexture2D, HandleFail);
        dataUi._maxQuest = playerDailyQ.dataQuest.pointQuest;
        dataUi._currentQuest = playerDailyQ.pointMainQuest;


        // The UI is set up, loading closed and the page opened at the end of every load, including
        // the reload after a popup.
        uiDailyQuest.Init(dataUi);
        AssetLoading.CloseLoading();
        OpenPage();
    }

    // collect item
    public void HandleOnClickCollect(string _id)
    {
        AssetLoading.LoadingDefault("Collect item reward...");
        // The quest id comes from the clicked box; the record id is the one from the last load.
        DataAPI.DR_ActionCollectDailyQuest _data = new DataAPI.DR_ActionCollectDailyQuest()
        {
            idPlayerDailyQuest = playerDailyQ.idPlayerDailyQuest,
            idQuest = _id
        };

        Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.DataItemReward, DataAPI.DR_ActionCollectDailyQuest>
            ("test_player_daily_quests/API_Player_Action_Collect_DailyQuest", "p1", _data, HandleColletRequest, HandleFail<DataAPI.DataItemReward>);
    }

    // collect daily quest result
    private void HandleColletRequest(DataAPI.DataItemReward _data)
    {
        AssetLoading.CloseLoading();
        // Rewards accumulate in listItemRewards until the next load recreates it, and the whole
        // list is stored for the popup.
        listItemRewards.Add(_data.data);
        Bank.ClientData.SetData<List<DataStruct.DataItemReward>>("rewardItemList", listItemRewards, true);

        // sound
        SoundControlScript.PlaySound("pressbtn");

        CallPopupPage(OrderPages.EPage.PopupGetItem, HandleClosePopUp);
    }

    private void HandleClosePopUp(bool _isConfirm)
    {
        // Reloads whether or not the popup was confirmed, so collected flags and points are read
        // again from the server.
        LoadDataDailyQuest();
    }

    /// <summary>
    /// Failures are dropped without a log.
    /// </summary>
    private void HandleFail(string _error)
    {
    }
}
