/*
 * Shows one song level's score, combo and clear achievement tiers with the rewards already
 * claimed, then asks the server for rewards the player has newly unlocked. Init reads the song
 * level, song play and player song level from the client data store and builds and opens the page
 * through OnLoadSongAchievementData. OpenFinish then sends the reward check. When rewards come
 * back, they are stored under "rewardItemList" for the get-item popup. Confirming that popup
 * refetches the player's song level, which rebuilds and reopens the page.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageSkillReward : PageBase
{
	UIPageSkillReward uiPageSkillReward;
	public UIPageSkillReward.Data dataUI;
	DataStruct.DataSongPlay dataSongPlay;
	public DataStruct.DataSongLevel dataSongLevel;
	DataStruct.DataPlayerSongLevel dataPlayerSongLevel;
	public List<DataStruct.DataItemReward> listItemRewards;
	/// <summary>
	/// Becomes true only after a reward popup is confirmed, and is reset by Init; OnClickOk passes
	/// it to ClosePopup.
	/// </summary>
	bool isUpdate = false;

	#region Init

	public override void Init()
	{
		base.Init();
		uiPageSkillReward = uiBase.GetComponent<UIPageSkillReward>();
		dataUI = new UIPageSkillReward.Data();

		dataSongLevel = Bank.ClientData.GetData<DataStruct.DataSongLevel>("songLevel", new DataStruct.DataSongLevel());
		dataSongPlay = Bank.ClientData.GetData<DataStruct.DataSongPlay>("songPlay", new DataStruct.DataSongPlay());
		dataPlayerSongLevel = Bank.ClientData.GetData<DataStruct.DataPlayerSongLevel>("playerSongLevel", new DataStruct.DataPlayerSongLevel());

		isUpdate = false;

		//load
		OnLoadSongAchievementData();
	}

	protected override void OpenFinish()
	{
		base.OpenFinish();
		// The check runs after the page has finished opening, using the same song level id that
		// Init read.
		ActionCheckItemRewardSkillPlay(dataSongLevel.idSongLevel);
	}

	#endregion

	#region API
	private void ActionCheckItemRewardSkillPlay(string _id)
	{
		//Load Loading
		AssetLoading.LoadingDefault("Checking unlock reward...");
		//Send
		DataAPI.DR_ActionCheckItemRewardSkillPlay dr = new DataAPI.DR_ActionCheckItemRewardSkillPlay();
		dr.idSongLevel = _id;
		//Receiv
		Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.DataListItemReward, DataAPI.DR_ActionCheckItemRewardSkillPlay>("test_player_items/API_Player_Action_Check_Item_Reward_SkillPlay", "p1", dr, HandleParamPlayerCheckSkill, HandleFail);
	}

	private void HandleParamPlayerCheckSkill(DataAPI.DataListItemReward _data)
	{
		//Close Loading
		AssetLoading.CloseLoading();

		//data
		listItemRewards = _data.listData;
		// An empty list opens no popup; the loading indicator has already been closed above.
		if(listItemRewards.Count > 0)
		{
			//check item + item popup get item
			Bank.ClientData.SetData<List<DataStruct.DataItemReward>>("rewardItemList", listItemRewards);
			// The popup's result goes to HandleClosePopUp, which decides whether the data must be
			// reloaded.
			CallPopupPage(OrderPages.EPage.PopupGetItem, HandleClosePopUp, false);
		}
	}
	

	#endregion

	#region Data

	private void LoadPlayerDataSongLevel(string _id)
	{
		//Load Loading
		AssetLoading.LoadingDefault("Update data achievement song...");
		//Send
		DataAPI.DR_PlayerDataSongLevel dr_PlayerDataSongLevel = new DataAPI.DR_PlayerDataSongLevel();
		dr_PlayerDataSongLevel.idSongLevel = _id;
		//Receiv
		Bank.ConnectAPI.RequestAPIParamPlayer<DataAPI.PlayerDataSongLevel, DataAPI.DR_PlayerDataSongLevel>("test_player_song_levels/API_Player_Data_SongLevel", "p1", dr_PlayerDataSongLevel, HandleLoadPlayerDataSongLevel, HandleFail);
	}

	private void HandleLoadPlayerDataSongLevel(DataAPI.PlayerDataSongLevel _data)
	{
		//Close Loading
		AssetLoading.CloseLoading();

		// Replaces the cached player progress so the rebuilt tiers show the claim state reported
		// by the server.
		dataPlayerSongLevel = _data.data;

		OnLoadSongAchievementData();
	}

	public void OnLoadSongAchievementData()
	{
		BoxScoreAchievement.Data score = new BoxScoreAchievement.Data();
		score.typeBox = BoxScoreAchievement.ETypeBox.SCORE;
		score.high = dataPlayerSongLevel.heightScore;

		// Each box uses its own claimed index from the player's data: score, combo and clear are
		// tracked separately.
		int indexSelect = dataPlayerSongLevel.indexGetItemScore;
		// Tiers are added in fixed rank order C, B, A, S as indexes 0 to 3, which CreateDataItemUI
		// compares against the claimed index.
		score.listData.Add(CreateDataItemUI(0,dataSongLevel.dataAchievementSong.scoreC, indexSelect));
		score.listData.Add(CreateDataItemUI(1,dataSongLevel.dataAchievementSong.scoreB, indexSelect));
		score.listData.Add(CreateDataItemUI(2,dataSongLevel.dataAchievementSong.scoreA, indexSelect));
		score.listData.Add(CreateDataItemUI(3,dataSongLevel.dataAchievementSong.scoreS, indexSelect));

		BoxScoreAchievement.Data combo = new BoxScoreAchievement.Data();
		combo.typeBox = BoxScoreAchievement.ETypeBox.COMBO;
		combo.high = dataPlayerSongLevel.heightCombo;

		indexSelect = dataPlayerSongLevel.indexGetItemCombo;
		combo.listData.Add(CreateDataItemUI(0,dataSongLevel.dataAchievementSong.comboC, indexSelect));
		combo.listData.Add(CreateDataItemUI(1,dataSongLevel.dataAchievementSong.comboB, indexSelect));
		combo.listData.Add(CreateDataItemUI(2,dataSongLevel.dataAchievementSong.comboA, indexSelect));
		combo.listData.Add(CreateDataItemUI(3,dataSongLevel.dataAchievementSong.comboS, indexSelect));

		BoxScoreAchievement.Data clear = new BoxScoreAchievement.Data();
		clear.typeBox = BoxScoreAchievement.ETypeBox.CLEAR;
		clear.high = dataPlayerSongLevel.heightClear;

		indexSelect = dataPlayerSongLevel.indexGetItemClear;
		clear.listData.Add(CreateDataItemUI(0,dataSongLevel.dataAchievementSong.clearC, indexSelect));
		clear.listData.Add(CreateDataItemUI(1,dataSongLevel.dataAchievementSong.clearB, indexSelect));
		clear.listData.Add(CreateDataItemUI(2,dataSongLevel.dataAchievementSong.clearA, indexSelect));
		clear.listData.Add(CreateDataItemUI(3,dataSongLevel.dataAchievementSong.clearS, indexSelect));

		//create to ui page
        dataUI = new UIPageSkillReward.Data();
		dataUI.indexLevel = dataSongLevel.indexLevel;
        dataUI.nameSong = dataSongPlay.dataSong.nameSong.Get;
		dataUI.dataScore = score;
		dataUI.dataCombo = combo;
		dataUI.dataClear = clear;
        uiPageSkillReward.Init(dataUI);
        // Runs from Init and again after each reload, so the page is opened again with the new
        // data.
        OpenPage();
	}

	ItemScoreAchievement.Data CreateDataItemUI(int _indexRank, int _score, int _indexGetItem)
	{
		ItemScoreAchievement.Data data = new ItemScoreAchievement.Data();

		data.indexRank = _indexRank;
		data.score = _score;
		// A tier counts as claimed when the player's index is past its rank. For example, index 2
		// marks C (0) and B (1) as claimed but not A or S; 0 marks none and 4 marks all.
		data.isGetItem = _indexGetItem > _indexRank;

		return data;
	}

	#endregion

	#region Event
	public void OnClickOk(string nothing)
    {
		SoundControlScript.PlaySound("pressbtn");
        ClosePopup(isUpdate);
    }

	public void HandleFail(string error)
	{
		print(error);
	}

	void HandleClosePopUp(bool _isConfrim)
	{
		if (_isConfrim)
		{
			//check state for save popup
			isUpdate = true;

			//get playerdatasonglevel 
			LoadPlayerDataSongLevel(dataSongLevel.idSongLevel);
		}
	}


	#endregion
}
