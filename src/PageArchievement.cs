/*
 * Loads the achievement definitions and then the player's progress, merges them into box data for
 * UIPageArchievement, and opens the page. The two requests are chained, so the player request only
 * starts after the definitions arrive, and LoadData always sees both lists. Collecting a reward
 * posts a request with the player's achievement id. It stores the returned items, shows the reward
 * popup, and reloads player progress when that popup closes, which rebuilds and reopens the page.
 * The loading overlay opens before each player or collect request and closes when its result is
 * handled.
 */
using System.Collections.Generic;
using Bank;
using static DataAPI;
using DataStruct;
using UnityEngine;

public class PageArchievement : PageBase
{
    /// <summary>
    /// Fetched from uiBase in Init; LoadData passes it the merged data.
    /// </summary>
    private UIPageArchievement uiPageArchievement;

    public UIPageArchievement.Data dataUi;
    public List<DataStruct.DataAchievement> listAchievement;
    public List<DataStruct.DataPlayerAchievement> listAchievePlayer;
    public List<DataStruct.DataItemReward> listItemRewards;

    public override void Init()
    {
        base.Init();
        this.uiPageArchievement = this.uiBase.GetComponent<UIPageArchievement>();

        this.LoadDataListAchievement();
    }

    private void LoadDataListAchievement()
    {
        Bank.ConnectAPI.RequestAPI<DataListAchievement>("test_achievements/API_DataList_Achievement",
        this.HandleLoadDataAchievementSystem, this.HandleFail<DataListAchievement>);
    }
    private void HandleLoadDataAchievementSystem(DataListAchievement _data)
    {
        this.listAchievement = _data.listData;
        // Sorted ascending by indexTypeAchievement before merging, so rows follow that order,
        // apart from the ones moved to the front.
        this.listAchievement.Sort(SortByIndex);
        this.LoadPlayerDataListAchievement();
    }

    private void LoadPlayerDataListAchievement()
    {
        AssetLoading.LoadingDefault("Load data achievement...");

        // The player id "p1" is passed to the API as it stands.
        Bank.ConnectAPI.RequestAPIPlayer<PlayerDataListAchievement>("test_player_achievements/API_Player_DataList_Achievement", "p1"
        , this.HandleLoadDataAchievementPlayer, this.HandleFail<PlayerDataListAchievement>);
    }

    private void HandleLoadDataAchievementPlayer(PlayerDataListAchievement _data)
    {
        this.listAchievePlayer = _data.listData;
        this.LoadData();
    }

    public int SortByIndex(DataAchievement _data1, DataAchievement _data2)
    {
        return _data1.indexTypeAchievement.CompareTo(_data2.indexTypeAchievement);
    }

    private void LoadData()
    {
        this.dataUi = new UIPageArchievement.Data();
        // Each definition starts at zero progress and uncollected; a matching player record then
        // overrides both values.
        for (int i = 0; i < this.listAchievement.Count; i++)
        {            
            BoxArchivement.Data dataBoxAvie = new BoxArchivement.Data()
            {
                _idArchievement = this.listAchievement[i].idAchievement,
                _archievementEng = this.listAchievement[i].nameAchievement.Get,
                _archievementThai = this.listAchievement[i].detailAchievement.Get,
                _currentArchivemrnt = 0,
                _maxtArchivemrnt = this.listAchievement[i].pointAchievement,
                IsCollect = false,
            };
            
            bool isNoticeCollect = false;
            foreach (DataPlayerAchievement _playerAchievement in this.listAchievePlayer)
            {
                if (this.listAchievement[i].idAchievement == _playerAchievement.idAchievement)
                {
                    dataBoxAvie._currentArchivemrnt = _playerAchievement.pointAchievement;
                    dataBoxAvie.IsCollect = _playerAchievement.isGetItemAchievement;
                    // A row is flagged when its reward is unclaimed and progress has reached the
                    // maximum, for example 10 of 10.
                    if(!_playerAchievement.isGetItemAchievement
                    && dataBoxAvie._currentArchivemrnt >= dataBoxAvie._maxtArchivemrnt)   isNoticeCollect = true;

                    break;
                }
            }
            if (isNoticeCollect)
            {
                // Ready rows are inserted at index 0, so among them the one found last ends up on
                // top.
                this.dataUi.listDataBoxArchivement.Insert(0, dataBoxAvie);
            }
            else
            {
                this.dataUi.listDataBoxArchivement.Add(dataBoxAvie);
            }
        }

        this.uiPageArchievement.Init(this.dataUi);
        AssetLoading.CloseLoading();
        this.OpenPage();
    }

    /// <summary>
    /// The click sound plays even when no player record exists; in that case the id is empty and no
    /// request is sent.
    /// </summary>
    public void HandleClickCollect(string _id)
    {
        SoundControlScript.PlaySound("pressbtn", false);

        string idPlayer = CheckIDPlayerAchievement(_id);
        if (!string.IsNullOrEmpty(idPlayer))
        {
            AssetLoading.LoadingDefault("Collect reward...");

            DR_ActionCollectAchievement data = new DR_ActionCollectAchievement();
            data.idPlayerAchievement = idPlayer;
            Bank.ConnectAPI.RequestAPIParamPlayer<DataListItemReward,
            DR_ActionCollectAchievement>("test_player_achievements/API_Player_Action_Collect_Achievement",
                "p1", data, this.HandleCollectRequest, this.HandleFail<DataListItemReward>);
        }
    }

    /// <summary>
    /// Linear search that returns the first matching player record's id, or an empty string when
    /// the player has no record.
    /// </summary>
    private string CheckIDPlayerAchievement(string _id)
    {
        for (int i = 0; i < this.listAchievePlayer.Count; i++)
        {
            if (this.listAchievePlayer[i].idAchievement == _id)
            {
                return this.listAchievePlayer[i].idPlayerAchievement;
            }
        }
        return "";
    }

    private void HandleCollectRequest(DataListItemReward _data)
    {
        AssetLoading.CloseLoading();

        // An empty reward list only closes the loading overlay; no popup is shown and progress is
        // not reloaded.
        if (_data.listData.Count > 0)
        {
            this.listItemRewards = _data.listData;

            // The rewards are stored in ClientData under "rewardItemList" before PopupGetItem is
            // opened.
            ClientData.SetData("rewardItemList", this.listItemRewards);
            this.CallPopupPage(OrderPages.EPage.PopupGetItem, this.HandleClosePopUp);
        }
    }

    /// <summary>
    /// The confirm flag is not used; any close reloads progress, and LoadData then opens the page
    /// again.
    /// </summary>
    private void HandleClosePopUp(bool _isConfirm)
    {
        this.LoadPlayerDataListAchievement();
    }

    /// <summary>
    /// Failures are only logged; the loading overlay is not closed here.
    /// </summary>
    private void HandleFail(string _error)
    {
        Debug.Log("FailLoad : " + _error);
    }
}
