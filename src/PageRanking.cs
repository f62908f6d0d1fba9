/*
 * Shows the ranking for one challenge. Init reads the chosen challenge and the stored rank from
 * client data and requests every player's result. The handler then builds one box per player,
 * sorts the boxes by score, gives tied scores the same rank and opens the page.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DataStruct;
using UnityEngine.SceneManagement;
using static DataAPI;
using Bank;

public class PageRanking : PageBase
{
    private UI_PageRanking uiPageRanking;
    public UI_PageRanking.Data dataUI;
    private DataStruct.DataChallenge challengeData;
    public List<DataStruct.DataRankingPlayerChallenge> rankingPlayerChallenges;
    private int rankingChallenge;

    public override void Init()
    {
        base.Init();

        uiPageRanking = uiBase.GetComponent<UI_PageRanking>();
        dataUI = new UI_PageRanking.Data();
        rankingPlayerChallenges = new List<DataRankingPlayerChallenge>();
        // Both values fall back to a new DataChallenge and 0 when nothing is stored; the request
        // below uses this challenge's id.
        challengeData = Bank.ClientData.GetData<DataChallenge>("challengeData", new DataChallenge(), true);
        rankingChallenge = Bank.ClientData.GetData("rankingChallenge", 0, true);

        DR_DataListRankingPlayerChallenge _data = new DR_DataListRankingPlayerChallenge();
        _data.idChallenge = challengeData.idChallenge;

        Bank.ConnectAPI.RequestAPIParam<DataListRankingPlayerChallenge,DR_DataListRankingPlayerChallenge>("test_player_challenges/API_DataList_RankingPlayerChallenge",_data,HandleLoadRankingList,HandleFail);
    }

    private void HandleLoadRankingList(DataAPI.DataListRankingPlayerChallenge _dataList)
    {
        rankingPlayerChallenges = _dataList.listData;

        OnLoadRankingList();
    }

    private void OnLoadRankingList()
    {
        dataUI = new UI_PageRanking.Data();
        dataUI.strName = challengeData.nameChallenge.Get;
        dataUI.ranking = rankingChallenge;

        foreach (var _data in rankingPlayerChallenges)
        {            
            var _sub = new BoxRanking.Data();
            _sub._name = _data.namePlayer;
            _sub._nameAlbum = _data.dataPlayerChallenge.dataSongPlay.dataSong.nameSong.Get;
            _sub._level = _data.levelPlayer;
            _sub._score = _data.dataPlayerChallenge.scoreChallenge;

            // The icon goes to the box's image handler by callback; a failure is only printed.
            Bank.ConnectTexture2D.LoadTexture2D("iconCardMember", _data.dataMemberCard.loadNameIcon, _sub._imgProfile.HandleTexture2D, HandleLoadImageFail);

            dataUI.listDataBoxRanking.Add(_sub);
        }
        // List.Sort is not stable, so players with equal scores can come out in any order among
        // themselves.
        dataUI.listDataBoxRanking.Sort(SortByScore);

        // Scores 900, 900 and 800 get ranks 1, 1 and 3: a tie copies the rank above, and a new
        // score takes its position i + 1.
        for (int i = 0; i < dataUI.listDataBoxRanking.Count; i++)
        {
            if (i - 1 >= 0)
            {
                if (dataUI.listDataBoxRanking[i]._score == dataUI.listDataBoxRanking[i - 1]._score)
                {
                    dataUI.listDataBoxRanking[i]._ranking = dataUI.listDataBoxRanking[i - 1]._ranking;
                }
                else
                {
                    dataUI.listDataBoxRanking[i]._ranking = i + 1;
                }
            }
            else
            {
                dataUI.listDataBoxRanking[i]._ranking = i + 1;
            }

        }

        dataUI.isPopup = false;
        uiPageRanking.Init(dataUI);

        OpenPage();
    }

    /// <summary>
    /// Comparing card2 to card1 reverses the order, so higher scores come first.
    /// </summary>
    static int SortByScore(BoxRanking.Data card1, BoxRanking.Data card2)
    {
        return card2._score.CompareTo(card1._score);
    }

    private void HandleLoadImageFail(string _fail)
    {
        MonoBehaviour.print("HandleLoadImageFail" + _fail);
    }

    public void HandleFail(string error)
    {
        MonoBehaviour.print(error);
    }

}
