/*
 * Shows the login-reward calendar one seven-day week at a time and hands out the reward that is
 * due. Loading is chained: the player's reward progress is fetched, then the reward table it
 * points to, and then the visible week is built and the page opened. Once open, the page asks the
 * server whether a reward was received and, if so, shows it in a get-item popup; closing that
 * popup reruns the whole chain. The left and right buttons change weeks by rebuilding the UI from
 * the cached data.
 */
using Bank;
using System.Collections.Generic;
using UnityEngine;

public class PageLoginReward : PageBase
{
    private UIPageLoginReward uiPageLoginReward;
    public UIPageLoginReward.Data dataUi;
    public DataStruct.DataPlayerLoginReward dataPlayerlogin;
    public DataStruct.DataLoginReward dataLoginReward;
    public DataStruct.DataPlayerCheckLoginReward checkLoginReward;
    public List<DataStruct.DataItemReward> listitemLoginReward;

    /// <summary>
    /// Days per page, so each page of the calendar is one week.
    /// </summary>
    int dayWeek = 7;
    private int GetRewardPlayer = 0;

    int maxPage;
    int currentPage;

    public override void Init()
    {
        base.Init();
        uiPageLoginReward = uiBase.GetComponent<UIPageLoginReward>();
        checkLoginReward = new DataStruct.DataPlayerCheckLoginReward();

        // The back animation object is shown only when the page is opened as a popup.
        if (isPopup)
        {
            uiPageLoginReward.backAnim.gameObject.SetActive(true);
        }
        else
        {
            uiPageLoginReward.backAnim.gameObject.SetActive(false);
        }

        LoadDataPlayer();
    }

    /// <summary>
    /// Start of the load chain; it also runs again after the get-item popup closes.
    /// </summary>
    private void LoadDataPlayer()
    {
        AssetLoading.LoadingDefault("Load data player...");
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataLoginReward>("test_player_login_rewards/API_Player_Data_Login_Reward", "p1", HandleLoadDataPlayer, HandleFail<DataAPI.PlayerDataLoginReward>);
    }

    private void HandleLoadDataPlayer(DataAPI.PlayerDataLoginReward _playerData)
    {
        dataPlayerlogin = _playerData.data;
        DataAPI.DR_DataLoginReward requestModel = new DataAPI.DR_DataLoginReward();
        // The reward table depends on the player's idLoginReward, so it can only be requested
        // after the player data arrives.
        requestModel.idLoginReward = dataPlayerlogin.idLoginReward;
        ConnectAPI.RequestAPIParam<DataAPI.DataLoginReward, DataAPI.DR_DataLoginReward>("test_login_rewards/API_Data_Login_Reward", requestModel, HandleLoadLoginData, HandleFail<DataAPI.DataLoginReward>);
    }

    private void HandleLoadLoginData(DataAPI.DataLoginReward _dataReward)
    {
        dataLoginReward = _dataReward.data;
        CheckPage();
        SetUI();
    }

    /// <summary>
    /// Turns counts into 1-based week numbers. For example, 30 rewards give maxPage ceil(30/7) = 5;
    /// indexGetReward 8 gives currentPage 2, 7 gives 1, and 0 gives 0, which is raised to 1 below,
    /// as is the 0 maxPage of an empty table.
    /// </summary>
    private void CheckPage()
    {
        maxPage = Mathf.CeilToInt((float)dataLoginReward.listItemReward.Count / dayWeek);
        currentPage = Mathf.CeilToInt((float)dataPlayerlogin.indexGetReward / dayWeek);
        if (maxPage == 0) maxPage = 1;
        if (currentPage == 0) currentPage = 1;
    }

    /// <summary>
    /// Builds boxes for the current week only. For page 2, first = 7 and last = 14, so list indices
    /// 7 to 13 appear as days 8 to 14. A box is complete when its index is below indexGetReward;
    /// for example, 9 marks days 1 to 9. Each box starts its own thumbnail load.
    /// </summary>
    private void SetUI()
    {
        dataUi = new UIPageLoginReward.Data();
        dataUi.maxWeek = maxPage;
        dataUi.currentWeek = currentPage;

        int first = (currentPage - 1) * dayWeek;
        int last = first + dayWeek;
        for (int i = 0; i < dataLoginReward.listItemReward.Count; i++)
        {
            if (i >= first && i < last)
            {
                ItemRewardBox.Data dataBox = new ItemRewardBox.Data()
                {
                    id = dataLoginReward.listItemReward[i].idRewardItem,
                    amount = dataLoginReward.listItemReward[i].amount,
                    dayWeek = i + 1,
                    isComplete = false
                };

                ConnectTexture2D.LoadTexture2D("thumbnailItem", dataLoginReward.listItemReward[i].dataItem.loadNameThumbnail, dataBox.itemTexture.HandleTexture2D, HandleFail);

                if (i < dataPlayerlogin.indexGetReward)
                {
                    dataBox.isComplete = true;
                }

                dataUi.listDataItem.Add(dataBox);
            }
        }
        uiPageLoginReward.Init(dataUi);

        AssetLoading.CloseLoading();

        // OpenPage is called at the end of every SetUI, including the rebuilds from the week
        // buttons.
        OpenPage();
    }

    /// <summary>
    /// The reward check starts only once the page has finished opening.
    /// </summary>
    protected override void OpenFinish()
    {
        base.OpenFinish();
        CheckitemGet();
    }

    private void CheckitemGet()
    {
        AssetLoading.LoadingDefault("Checking login reward...");
        ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataCheckLoginReward>("test_player_login_rewards/API_Player_Check_Login_Reward", "p1", HandleCheckLoginReward, HandleFail<DataAPI.PlayerDataCheckLoginReward>);
    }

    /// <summary>
    /// A received reward is wrapped in a one-item list under rewardItemList for the get-item popup.
    /// Item types 1 and 2 refresh the top bar first and open the popup from its callback, while any
    /// other type opens it at once. With no reward, only the overlay is closed.
    /// </summary>
    private void HandleCheckLoginReward(DataAPI.PlayerDataCheckLoginReward _data)
    {
        checkLoginReward = _data.data;

        if (checkLoginReward.isReceiveItem)
        {
            listitemLoginReward = new List<DataStruct.DataItemReward>();
            listitemLoginReward.Add(checkLoginReward.dataItemReward);
            ClientData.SetData("rewardItemList", listitemLoginReward, true);
            if (checkLoginReward.dataItemReward.dataItem.indexType == 1 || checkLoginReward.dataItemReward.dataItem.indexType == 2)
            {
                RefreshTopBarMenu(HandleUpdateTopBar);
            }
            else
            {
                HandleUpdateTopBar();
            }
        }
        else
        {
            AssetLoading.CloseLoading();
        }
    }

    private void HandleUpdateTopBar()
    {
        AssetLoading.CloseLoading();
        CallPopupPage(OrderPages.EPage.PopupGetItem, HandleClosePopUpGetItem);
    }

    /// <summary>
    /// Reloads from the player data so the calendar is rebuilt with the latest indexGetReward.
    /// </summary>
    private void HandleClosePopUpGetItem(bool _isConfirm)
    {
        LoadDataPlayer();
    }

    public void OnClikBack()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(true);
    }

    /// <summary>
    /// Week 1 is the lower bound. Pending texture requests are cancelled before SetUI starts the
    /// loads for the new week.
    /// </summary>
    public void HandleOnClickLeft()
    {
        if (currentPage > 1)
        {
            SoundControlScript.PlaySound("selectlevelsong");
            ConnectTexture2D.CancelAssetRequest();
            currentPage--;
            SetUI();
        }
    }

    /// <summary>
    /// maxPage is the upper bound; requests are cancelled as for the left button.
    /// </summary>
    public void HandleOnClickRight()
    {
        if (currentPage < maxPage)
        {
            SoundControlScript.PlaySound("selectlevelsong");
            ConnectTexture2D.CancelAssetRequest();
            currentPage++;
            SetUI();
        }
    }

    private void HandleFail(string _error)
    {
        Debug.Log("Error : " + _error);
    }
}
