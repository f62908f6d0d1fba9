/*
 * Shows the rewards of the stored challenge: it asks the server for the challenge's reward set and
 * builds the UI data from the response before opening the page. One box holds the clear rewards
 * and one box per rank band holds that band's items, with each item's thumbnail loaded into its
 * own texture holder.
 */
using static DataAPI;
using DataStruct;
using System.Collections.Generic;
using UnityEngine;

public class PageRewardChallenge : PageBase
{
    // Data
    private UIPageRewardChallenge uiPageRewardChallenge;
    public UIPageRewardChallenge.Data dataUI;

    public DataChallenge challengeData;

    public DataStruct.DataRewardChallenge dataRewardChallenge;

    public override void Init()
    {
        base.Init();

        uiPageRewardChallenge = uiBase.GetComponent<UIPageRewardChallenge>();
        dataUI = new UIPageRewardChallenge.Data();

        // Only the reward id of the stored challenge is sent; a fresh empty challenge is used if
        // none is stored.
        challengeData = Bank.ClientData.GetData("challengeData", new DataChallenge(), true);
        DR_DataRewardChallenge data = new DR_DataRewardChallenge();
        data.idRewardChallenge = challengeData.idRewardChallenge;
        Bank.ConnectAPI.RequestAPIParam<DataAPI.DataRewardChallenge, DR_DataRewardChallenge>("test_reward_challenges/API_Data_RewardChallenge", data, HandleLoadRewardList, HandleFail);
    }

    private void HandleLoadRewardList(DataAPI.DataRewardChallenge _dataRewardChallenge)
    {
        dataRewardChallenge = _dataRewardChallenge.data;

        OnLoadRewardChallenge();
    }

    private void OnLoadRewardChallenge()
    {
        // The clear box uses rank number and length 0, which sets it apart from the rank boxes
        // filled below.
        dataUI = new UIPageRewardChallenge.Data()
        {
            _nameTop = challengeData.nameChallenge.Get,

            dataBoxRankClear = new BoxRank.Data()
            {
                listDataBoxItem = new List<ItemPrefab.Data>(),
                _numRank = 0,
                _lengthRank = 0
            },

            listDataBoxRank = new List<BoxRank.Data>(),
        };

        foreach (var item in dataRewardChallenge.listItemReward)
        {
            var genItem = new ItemPrefab.Data()
            {
                amount = item.amount
            };
            // The thumbnail is delivered to this item's handler, so the item is listed at once and
            // gets its image when loading finishes.
            Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", item.dataItem.loadNameThumbnail,
                    genItem.itemTexture.HandleTexture2D, HandleFail);
            dataUI.dataBoxRankClear.listDataBoxItem.Add(genItem);
        }

        // Rank boxes keep the server's order, and each gets its rank number, band length and
        // items.
        foreach (var item in dataRewardChallenge.listRankReward)
        {
            var genBoxRank = new BoxRank.Data()
            {
                listDataBoxItem = new List<ItemPrefab.Data>(),
                _lengthRank = item.rankLength,
                _numRank = item.rankNumber,
            };

            foreach (var rewardListItem in item.listItemReward)
            {
                var genItem = new ItemPrefab.Data()
                {
                    amount = rewardListItem.amount
                };
                Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", rewardListItem.dataItem.loadNameThumbnail,
                    genItem.itemTexture.HandleTexture2D, HandleFail);
                genBoxRank.listDataBoxItem.Add(genItem);
            }

            dataUI.listDataBoxRank.Add(genBoxRank);
        }

        // The page opens only after all boxes are built.
        uiPageRewardChallenge.Init(dataUI);

        OpenPage();
    }

    public void HandleFail(string error)
    {
        Debug.Log(error);
    }
}
