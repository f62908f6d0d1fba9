/*
 * Drives the challenge-selection page as a chain of asynchronous requests, where each success
 * callback starts the next step. Player data and energy load first. Only on that first load does
 * the chain go on to the challenge list, the player's challenge records, the chosen challenge's
 * ranking, its finish check and its song list, ending with the music panel and OpenPage. Every
 * step writes into the shared dataUI and into the selection fields challengeData and
 * playerChallengeData, so later steps read what earlier ones chose. Button handlers rerun parts of
 * the chain: an energy refill reloads only player data, and a collected reward restarts at the
 * challenge list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using static DataAPI;

public class PageSelectChallenge : PageBase
{
	UIPageEvent uiPageSelectChallenge;
	public UIPageEvent.Data dataUI;

	List<DataStruct.DataPlayerChallenge> playerChallengesDataList;
	DataStruct.DataPlayerChallenge playerChallengeData;

	DataAPI.PlayerDataPlayer playerData;

	public List<DataStruct.DataChallenge> challengesDataList;
	DataStruct.DataChallenge challengeData;

	DataStruct.DataSongPlay songPlayData;
	DataStruct.DataSongLevel songLevelData;

	int indexSpeed;
	int ranking;

	bool isInit;
	bool isFinish;

	public override void Init()
	{
		base.Init();
		SoundControlScript.PlaySoundMusic("bgMusic2");
		uiPageSelectChallenge = uiBase.GetComponent<UIPageEvent>();
		dataUI = new UIPageEvent.Data();

		challengesDataList = new List<DataStruct.DataChallenge>();
		challengeData = new DataStruct.DataChallenge();

		playerChallengesDataList = new List<DataStruct.DataPlayerChallenge>();
		playerChallengeData = new DataStruct.DataPlayerChallenge();

		songPlayData = new DataStruct.DataSongPlay();
		songLevelData = new DataStruct.DataSongLevel();

		// Speed index is read from "speed", defaulting to 1; it is written back only when a song
		// is launched in OnSelectMusic.
		indexSpeed = Bank.ClientData.GetData("speed",1,true);
		// Cleared so the first SetUIEnergy goes on to load challenges; later player reloads, such
		// as after the energy popup, only refresh energy and speed.
		isInit = false;
		LoadDataPlayer();
	}

	void LoadDataPlayer()
	{
		AssetLoading.LoadingDefault("Load data player...");
		Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataPlayer>("test_players/API_Player_Data_Player", "p1",
		HandleLoadPlayerData, HandleFail<DataAPI.PlayerDataPlayer>);
	}

	void HandleLoadPlayerData(DataAPI.PlayerDataPlayer _playerData)
	{
		playerData = _playerData;
		SetUIEnergy();
	}

	void SetUIEnergy()
	{
		// Replaces dataUI with a fresh object that, at this point, holds only the energy values
		// set below.
		dataUI = new UIPageEvent.Data();
		dataUI.dataSelectSpeed.EnergyCurrent = playerData.data.currentEnergy;
		dataUI.dataSelectSpeed.EnergyMax = playerData.data.maxEnergy;
		dataUI.dataSelectSpeed.EnergyTimeCurrent = playerData.data.secTime;
		dataUI.dataSelectSpeed.energyTimeDefault = constantValue.timeEnergy;
		uiPageSelectChallenge.InitEnergy(dataUI.dataSelectSpeed);
		uiPageSelectChallenge.SetSpeed(indexSpeed);
		AssetLoading.CloseLoading();
		if (!isInit)
		{
			isInit= true;
			LoadDataChallenge();
		}
	}

	void LoadDataChallenge()
	{
		AssetLoading.LoadingDefault("Load data challenge...");
		Bank.ConnectAPI.RequestAPI<DataAPI.DataListChallenge>("test_challenges/API_DataList_Challenge",
		HandleLoadChallenge, HandleFail<DataAPI.DataListChallenge>);
	}

	void HandleLoadChallenge(DataAPI.DataListChallenge _dataList)
	{
		// The player's challenge records are requested only after the challenge list arrives, so
		// OnLoadDataUI sees both lists.
		challengesDataList = _dataList.listData;
		Bank.ConnectAPI.RequestAPIPlayer<DataAPI.PlayerDataListChallenge>("test_player_challenges/API_Player_DataList_Challenge", "p1", HandleLoadPlayerChallange, HandleFail<DataAPI.PlayerDataListChallenge>);
	}

	void HandleLoadPlayerChallange(DataAPI.PlayerDataListChallenge _dataList)
	{
		playerChallengesDataList = _dataList.listData;
		OnLoadDataUI();
	}

	void OnLoadDataUI()
	{
		dataUI = new UIPageEvent.Data();

		// One unlocked, non-special album per challenge; each thumbnail loads asynchronously into
		// its album's texture and may arrive after the list is handed to the UI.
		foreach (DataStruct.DataChallenge data in challengesDataList)
		{
			UI_Album.Data _albumData = new UI_Album.Data();
			_albumData.Id = data.idChallenge;
			_albumData.isLock = false;
			_albumData.isSpecial = false;
			Bank.ConnectTexture2D.LoadTexture2D("thumbnailChallenge", data.loadNameThumbnail, _albumData.TextureAlbum.HandleTexture2D, HandleLoadImageFail);

			dataUI.dataSelectAlbum.listDataAlbum.Add(_albumData);
		}

		uiPageSelectChallenge.Init(dataUI.dataSelectAlbum);

		if (challengesDataList.Count > 0)
		{
			// Reopens the challenge last chosen, stored under "challengeId", or the first
			// challenge when nothing is stored.
			OnSelectAlbum(Bank.ClientData.GetData("challengeId",challengesDataList[0].idChallenge,true));
		}
		else
		{
			// With no challenges, empty detail and music panels are shown and the page opens at
			// once, skipping ranking, finish check and song loading.
			UIEventDetail.Data dataDetailEvent = new UIEventDetail.Data();
			uiPageSelectChallenge.InitEventDetail(dataDetailEvent);
			UISelectSongEvent.Data dataSelectMusicEvent = new UISelectSongEvent.Data();
			uiPageSelectChallenge.InitSelectMusic(dataSelectMusicEvent);
			AssetLoading.CloseLoading();
			OpenPage();
		}
	}

	/// <summary>
	/// The list must be non-empty here, because an unknown id falls back to challengesDataList[0].
	/// The player record and the ranking are then those of the challenge actually chosen.
	/// </summary>
	public void OnSelectAlbum(string _idChallenge)
	{
		SoundControlScript.PlaySound("switchalbum");
		// Reset so that a failed search leaves an empty id rather than the previous selection,
		// which the check below depends on.
		challengeData = new DataStruct.DataChallenge();
		foreach (DataStruct.DataChallenge data in challengesDataList)
		{
			if (data.idChallenge == _idChallenge)
			{
				challengeData = data;
				break;
			}
		}
		if (string.IsNullOrEmpty(challengeData.idChallenge))
		{
			challengeData = challengesDataList[0];
		}
		Bank.ClientData.SetData<string>("challengeId",challengeData.idChallenge,true);
        
		// Reset for the same reason: a challenge the player has no record for gets an empty
		// idPlayerChallenge, which SetUIMusic and ActionGetRewardChallenge test.
		playerChallengeData = new DataStruct.DataPlayerChallenge();
		foreach (DataStruct.DataPlayerChallenge data in playerChallengesDataList)
		{
			if (data.idChallenge == challengeData.idChallenge)
			{
				playerChallengeData = data;
				break;
			}
		}
		// Reset on each selection so a ranking from the previous challenge never carries over. The
		// ranking request is made only when the player has any challenge record; otherwise 0 is
		// shown and "rankingChallenge" is not written.
		ranking = 0;
		if (playerChallengesDataList.Count > 0)
		{
			PlayerActionGetRankingChallenge(challengeData.idChallenge);
		}
		else
		{
			SetUIDetailChallenge();
		}
	}

	void PlayerActionGetRankingChallenge(string _id)
	{
		AssetLoading.LoadingDefault("Get Ranking player...");
		DataAPI.DR_PlayerGetRankingChallenge dataReq = new DataAPI.DR_PlayerGetRankingChallenge();
		dataReq.idChallenge = _id;

		Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerGetRankingChallenge, DataAPI.DR_PlayerGetRankingChallenge>("test_player_challenges/API_Player_Get_Ranking_Challenge", "p1", dataReq,
		HandleParamPlayerGetRanking, HandleFail<DataAPI.PlayerGetRankingChallenge>);

	}

	void HandleParamPlayerGetRanking(DataAPI.PlayerGetRankingChallenge _data)
	{
		if (_data.data.isRanking)
		{
			// When the player is not ranked, the 0 set in OnSelectAlbum stays and is the value
			// stored.
			ranking = _data.data.ranking;
		}
		Bank.ClientData.SetData<int>("rankingChallenge",ranking,true);
		SetUIDetailChallenge();
	}

	void SetUIDetailChallenge()
	{
		dataUI.dataEventDetail = new UIEventDetail.Data();
		dataUI.dataEventDetail.NameEvent = challengeData.nameChallenge.Get;
		dataUI.dataEventDetail.DetailEvent = challengeData.detailChallenge.Get;
		// RoundtripKind keeps the Kind given by the string, so a trailing Z gives a UTC value; a
		// string Parse cannot read throws FormatException.
		dataUI.dataEventDetail.Date = DateTime.Parse(challengeData.endTime, null, DateTimeStyles.RoundtripKind);
		dataUI.dataEventDetail.Ranking = ranking;
		dataUI.dataEventDetail.Score = playerChallengeData.scoreChallenge;
		uiPageSelectChallenge.InitEventDetail(dataUI.dataEventDetail);

		// The finish check runs after every album selection, so the music panel is rebuilt for the
		// selected challenge each time.
		CheckFinishChallenge();
	}

	void CheckFinishChallenge()
	{
		AssetLoading.LoadingDefault("Check finish challenge...");
		DataAPI.DataActionCheckFinishChallenge dataAct = new DataAPI.DataActionCheckFinishChallenge();
		dataAct.idChallenge = challengeData.idChallenge;
		Bank.ConnectAPI.RequestAPIAction<DataAPI.DataActionCheckFinishChallenge>("test_challenges/API_Action_Check_Player_FinishChallenge","p1",dataAct,
		HandleActionCheckFinishChallenge,HandleFail<DataAPI.DataActionCheckFinishChallenge>);
	}

	void HandleActionCheckFinishChallenge(bool _isFinish)
	{
		isFinish = _isFinish;
		// A finished challenge skips the song request and builds the music panel from whatever
		// listSongPlay the challenge data already holds.
		if (_isFinish)
		{
			SetUIMusic();
		}
		else
		{
			LoadDataSongPlayChallenge(challengeData.idChallenge);
		}
	}

	void LoadDataSongPlayChallenge(string _id)
	{
		AssetLoading.LoadingDefault("Load data song challenge...");
		DataAPI.DR_DataListSongPlayChallenge dataReq = new DataAPI.DR_DataListSongPlayChallenge();
		dataReq.idChallenge = _id;
		Bank.ConnectAPI.RequestAPIParam<DataAPI.DataListSongPlay, DataAPI.DR_DataListSongPlayChallenge>("test_song_plays/API_DataList_SongPlay_Challenge", dataReq,
		HandleDataListSongPlayChallenge, HandleFail<DataAPI.DataListSongPlay>);
	}

	void HandleDataListSongPlayChallenge(DataAPI.DataListSongPlay _dataList)
	{
		// Stored on challengeData so OnSelectMusic and the copy saved under "challengeData" carry
		// these songs.
		challengeData.listSongPlay = _dataList.listData;
		SetUIMusic();
	}

	void SetUIMusic()
	{
		dataUI.dataSelectMusic.listdataMusic = new List<UIMusicEvent.Data>();
		// One UI entry per song and level pair: two songs with three levels each give six entries,
		// and each entry shares its song's id and name.
		foreach (DataStruct.DataSongPlay songData in challengeData.listSongPlay)
		{
			foreach (DataStruct.DataSongLevel songLevel in songData.listSongLevel)
			{
				UIMusicEvent.Data musicData = new UIMusicEvent.Data();
				musicData.IdMusic = songData.idSongPlay;
				musicData.NameMusic = songData.dataSong.nameSong.Get;
				musicData.Red = songLevel.redBonus;
				musicData.Blue = songLevel.blueBonus;
				musicData.Green = songLevel.greenBonus;
				musicData.MaxNote = songLevel.GetMaxColorScore;
				musicData.LevelSelect = songLevel.indexLevel;
				musicData.EnergyUse = songLevel.energyLevel;

				foreach (DataStruct.DataItemReward rewardData in songLevel.listItemReward)
				{
					ItemPrefab.Data itemData = new ItemPrefab.Data();
					Bank.ConnectTexture2D.LoadTexture2D("thumbnailItem", rewardData.dataItem.loadNameThumbnail, itemData.itemTexture.HandleTexture2D, HandleLoadImageFail);
					musicData.listSpItemDrop.Add(itemData);
				}
				dataUI.dataSelectMusic.listdataMusic.Add(musicData);
			}
		}
		dataUI.dataSelectMusic.isFinish = isFinish;
		bool _isGetReward = false;
		// No player record gives true; otherwise the record's own isGetReward value is used.
		if (string.IsNullOrEmpty(playerChallengeData.idPlayerChallenge))
		{
			_isGetReward = true;
		}
		else
		{
			_isGetReward = playerChallengeData.isGetReward;
		}
		dataUI.dataSelectMusic.isGetRewards = _isGetReward;

		uiPageSelectChallenge.InitSelectMusic(dataUI.dataSelectMusic);
		AssetLoading.CloseLoading();
		OpenPage();
	}

	public void OnSelectSpeed(int _speed)
	{
		SoundControlScript.PlaySound("selectsetting");
		indexSpeed = _speed;
		uiPageSelectChallenge.SetSpeed(indexSpeed);
	}

	public void OnSelectMusic(int _index,string _musicId)
	{
		SoundControlScript.PlaySound("pressbtn");
        
		// Finds the song by id and then its level by index, the same pair that SetUIMusic put into
		// each entry.
		foreach (DataStruct.DataSongPlay songData in challengeData.listSongPlay)
		{
			if (songData.idSongPlay == _musicId)
			{
				songPlayData = songData;
				break;
			}
		}
		foreach (DataStruct.DataSongLevel songLevel in songPlayData.listSongLevel)
		{
			if (songLevel.indexLevel == _index)
			{
				songLevelData = songLevel;
				break;
			}
		}
        
		// Uses the energy from the last player load. For example, 5 energy against a level cost of
		// 3 launches the song, while 2 against 3 opens the refill popup.
		if (playerData.data.currentEnergy >= songLevelData.energyLevel)
		{
			// Stores the whole selection, with mode set to "challenge", before closing toward the
			// team-dance page.
			Bank.ClientData.SetData<DataStruct.DataChallenge>("challengeData", challengeData, true);
			Bank.ClientData.SetData<int>("speed", indexSpeed, true);
			Bank.ClientData.SetData<DataStruct.DataSongLevel>("songLevel", songLevelData, true);
			Bank.ClientData.SetData<DataStruct.DataSongPlay>("songPlay", songPlayData, true);
			Bank.ClientData.SetData<string>("loadNameImage", challengeData.loadNameThumbnail, true);
			Bank.ClientData.SetData<DataStruct.DataConditionChallenge>("conditionData", challengeData.dataConditionChallenge, true);
			Bank.ClientData.SetData<string>("mode", "challenge", true);
			ClosePage(OrderPages.EPage.PageSelectTeamDance, OrderPages.EScene.None, 0.4f, true);
		}
		else
		{
			CallPopupPage(OrderPages.EPage.PopupUseBottleEnergy, HandleClosePopupUseEnergy);
		}	
	}
	public void HandleOnClickGetRewards()
	{
		ActionGetRewardChallenge();
	}

	void ActionGetRewardChallenge()
	{
		// Does nothing for a challenge the player has no record of, since the request needs
		// idPlayerChallenge.
		if (!string.IsNullOrEmpty(playerChallengeData.idPlayerChallenge))
		{
			AssetLoading.LoadingDefault("Get reward challenge...");
			DataAPI.DR_ActionGetRewardChallenge data = new DataAPI.DR_ActionGetRewardChallenge();
			data.idPlayerChallenge = playerChallengeData.idPlayerChallenge;
			Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.DataListItemReward,DataAPI.DR_ActionGetRewardChallenge>("test_player_challenges/API_Player_Action_Get_RewardChallenge","p1",data,
			HandleActionGetRewardChallenge,HandleFail<DataAPI.DataListItemReward>);
		}
	}

	void HandleActionGetRewardChallenge(DataAPI.DataListItemReward _dataList)
	{
		AssetLoading.CloseLoading();
		// The item popup opens only when at least one item came back; an empty list just closes
		// the loading screen.
		if (_dataList.listData.Count > 0)
		{
			Bank.ClientData.SetData<List<DataStruct.DataItemReward>>("rewardItemList",_dataList.listData,true);
			CallPopupPage(OrderPages.EPage.PopupGetItem, HandleClosePopupGetItem);
		}
	}

	void HandleClosePopupGetItem(bool _isGet)
	{
		// Reloads the challenge list and records so that scores and the reward flag are rebuilt;
		// player energy is not reloaded.
		LoadDataChallenge();
	}
	public void OnClickPlusEnergy()
	{
		SoundControlScript.PlaySound("pressbtn");
		CallPopupPage(OrderPages.EPage.PopupUseBottleEnergy, HandleClosePopupUseEnergy);
	}
	void HandleClosePopupUseEnergy(bool confirm)
	{
		// On confirm, player data is reloaded; isInit is already set, so only energy and speed are
		// refreshed.
		if (confirm)
		{
			LoadDataPlayer();
		}
	}

	public void OnClickRanking()
	{
		SoundControlScript.PlaySound("pressbtn");
		// Both navigation buttons do nothing until a challenge is selected, and they pass it on
		// under "challengeData".
		if (!string.IsNullOrEmpty(challengeData.idChallenge))
		{
			Bank.ClientData.SetData<DataStruct.DataChallenge>("challengeData",challengeData,true);
			ClosePage(OrderPages.EPage.PageRanking,OrderPages.EScene.None,0.4f,false);
		}
	}

	public void OnClickReward()
	{
		SoundControlScript.PlaySound("pressbtn");
		if (!string.IsNullOrEmpty(challengeData.idChallenge))
		{
			Bank.ClientData.SetData<DataStruct.DataChallenge>("challengeData",challengeData,true);
			ClosePage(OrderPages.EPage.PageRewardChallenge,OrderPages.EScene.None,0.4f,false);
		}
	}

	void HandleLoadImageFail(string _fail)
	{
		print("HandleLoadImageFail"+_fail);
	}
	public void HandleFail(string error)
	{
		print(error);
	}
}
