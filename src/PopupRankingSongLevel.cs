/*
 * Shows a ranking popup in one of two modes, chosen by rankingMode in client data. In "dance" mode
 * it requests the ranking for the stored song level, takes the player's own rank from the response
 * and numbers entries 1, 2, 3 in the order received. In "challenge" mode the rank, challenge id
 * and challenge data come from client data, and entries are sorted by score, highest first, with
 * tied scores sharing a rank. Any other rankingMode sends no request, and the page is not opened.
 */
using static DataAPI;
using DataStruct;
using System.Collections.Generic;
using UnityEngine;

public class PopupRankingSongLevel:PageBase
{
    UI_PageRanking uiPageRanking;
    public UI_PageRanking.Data dataUI;
    DataSongLevel dataSongLevel;
    DataSongPlay dataSongPlay;
    public DataListRankingPlayerSongLevel rankingPlayerSongLevel;
    string idChallenge;
    string rankingMode;
    /// <summary>
    /// Player's own rank shown in the header: taken from the dance response, or read from client
    /// data in challenge mode.
    /// </summary>
    int ranking;
    public List<DataRankingPlayerChallenge> rankingPlayerChallenges;
    DataChallenge challengeData;

    public override void Init()
    {
        base.Init();
        uiPageRanking = uiBase.GetComponent<UI_PageRanking>();
        dataUI = new UI_PageRanking.Data();
        rankingPlayerSongLevel = new DataListRankingPlayerSongLevel();
        dataSongLevel = Bank.ClientData.GetData<DataSongLevel>("songLevel", new DataSongLevel());
        dataSongPlay = Bank.ClientData.GetData<DataSongPlay>("songPlay", new DataSongPlay());
        rankingMode = Bank.ClientData.GetData<string>("rankingMode", "dance");
        if (rankingMode == "dance")
        {
            LoadRankingDance(dataSongLevel.idSongLevel);
        }else if(rankingMode == "challenge")
        {
            idChallenge = Bank.ClientData.GetData<string>("challengeId", "");
            ranking = Bank.ClientData.GetData<int>("rankingChallenge", 0);
            challengeData = Bank.ClientData.GetData<DataChallenge>("challengeData", new DataChallenge());
            LoadRankingChallenge(idChallenge);
        }
    }
    void LoadRankingDance(string _id)
    {
        DR_DataListRankingPlayerSongLevel dr_Rankings = new DR_DataListRankingPlayerSongLevel()
        {
            idSongLevel = dataSongLevel.idSongLevel
        };
        Bank.ConnectAPI.RequestAPIParam<DataListRankingPlayerSongLevel, DR_DataListRankingPlayerSongLevel>("test_player_song_levels/API_DataList_RankingPlayerSongLevel", dr_Rankings, HandleLoadRankingList, HandleFail);
    }

    void HandleLoadRankingList(DataListRankingPlayerSongLevel _dataList)
    {
        rankingPlayerSongLevel = _dataList;
        ranking = rankingPlayerSongLevel.rankingPlayer;
        OnLoadRankingList();
    }

    void LoadRankingChallenge(string _id)
    {
        DR_DataListRankingPlayerChallenge dR_Ranking = new DR_DataListRankingPlayerChallenge()
        {
              idChallenge = _id
        };
        Bank.ConnectAPI.RequestAPIParam<DataListRankingPlayerChallenge, DR_DataListRankingPlayerChallenge>("test_player_challenges/API_DataList_RankingPlayerChallenge", dR_Ranking, HandleLoadRankingList, HandleFail);
    }

    /// <summary>
    /// Overload resolution picks this HandleLoadRankingList for the challenge request, because the
    /// callback's parameter type is DataListRankingPlayerChallenge.
    /// </summary>
    void HandleLoadRankingList(DataListRankingPlayerChallenge _dataList)
    {
        rankingPlayerChallenges = _dataList.listData;
        OnLoadRankingListChallenge();
    }

    void OnLoadRankingList()
    {
        dataUI = new UI_PageRanking.Data();
        // Title is the song name followed by the level in parentheses.
        dataUI.strName = dataSongPlay.dataSong.nameSong.Get + " ( " + dataSongLevel.GetStrLevel + " )";
        dataUI.ranking = ranking;
        for (int i = 0; i < rankingPlayerSongLevel.listData.Count; i++)
        {
            // The album line shows each entry's max combo and clear values. The rank is the list
            // position plus one, so the order from the server is the order shown.
            BoxRanking.Data playerRanking = new BoxRanking.Data()
            {
                _name = rankingPlayerSongLevel.listData[i].namePlayer,
                _nameAlbum = "MAX COMBO : " + rankingPlayerSongLevel.listData[i].dataPlayerSongLevel.heightCombo + "          CLEAR : " + rankingPlayerSongLevel.listData[i].dataPlayerSongLevel.heightClear,
                _level = rankingPlayerSongLevel.listData[i].levelPlayer,
                _score = rankingPlayerSongLevel.listData[i].dataPlayerSongLevel.heightScore,
                _ranking = i + 1,
            };
            // The icon loads asynchronously into the box's image helper; a failed load is only
            // printed.
            Bank.ConnectTexture2D.LoadTexture2D("iconCardMember", rankingPlayerSongLevel.listData[i].dataMemberCard.loadNameIcon, playerRanking._imgProfile.HandleTexture2D, HandleLoadImageFail);
            dataUI.listDataBoxRanking.Add(playerRanking);
        }
        dataUI.isPopup = true;
        uiPageRanking.Init(dataUI);
        OpenPage();
    }

    void OnLoadRankingListChallenge()
    {
        dataUI = new UI_PageRanking.Data();
        dataUI.strName = challengeData.nameChallenge.Get;
        dataUI.ranking = ranking;
        foreach (DataRankingPlayerChallenge rankingPlayer in rankingPlayerChallenges)
        {
            BoxRanking.Data playerRanking = new BoxRanking.Data()
            {
                _name = rankingPlayer.namePlayer,
                _nameAlbum = rankingPlayer.dataPlayerChallenge.dataSongPlay.dataSong.nameSong.Get,
                _level = rankingPlayer.levelPlayer,
                _score = rankingPlayer.dataPlayerChallenge.scoreChallenge,
            };
            Bank.ConnectTexture2D.LoadTexture2D("iconCardMember", rankingPlayer.dataMemberCard.loadNameIcon, playerRanking._imgProfile.HandleTexture2D, HandleLoadImageFail);
            dataUI.listDataBoxRanking.Add(playerRanking);
        }
        // Ranks are assigned after sorting, so they follow score order rather than the order
        // received.
        dataUI.listDataBoxRanking.Sort(SortByScore);
        // Competition ranking: a score equal to the previous one copies its rank, otherwise the
        // rank is the position plus one. For example, scores 900, 900, 800 get ranks 1, 1, 3.
        for (int i=0;i< dataUI.listDataBoxRanking.Count; i++)
        {
            if (i - 1 >= 0)
            {
                if (dataUI.listDataBoxRanking[i]._score == dataUI.listDataBoxRanking[i - 1]._score)
                {
                    dataUI.listDataBoxRanking[i]._ranking = dataUI.listDataBoxRanking[i - 1]._ranking;
                }
                else
                {
                    dataUI.listDataBoxRanking[i]._ranking = i+1;
                }
            }
            else
            {
                dataUI.listDataBoxRanking[i]._ranking = i+1;
            }
        }
        dataUI.isPopup = true;
        uiPageRanking.Init(dataUI);
        OpenPage();
    }

    static int SortByScore(BoxRanking.Data card1, BoxRanking.Data card2)
    {
        // Compares card2 to card1, the reverse of ascending order, so higher scores come first.
        return card2._score.CompareTo(card1._score);
    }

    public void HandleBack()
    {
        SoundControlScript.PlaySound("pressbtn");
        ClosePopup(true, 0.4f);
    }

    void HandleLoadImageFail(string _fail)
    {
        print("HandleLoadImageFail" + _fail);
    }

    public void HandleFail(string error)
    {
        print(error);
    }

}
