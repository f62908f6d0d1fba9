/*
 * Serves mock game data without a server: the first access to GetInstance loads every table asset
 * from Resources into protected list fields. It also writes client data to JSON files under
 * Application.persistentDataPath and reads them back. Save and Load use the same name strings,
 * which act both as the key in Bank.ClientData and as the file path under a per-user directory.
 * "DataGame" stands in for the user id of the shared game lists. The CheckGenerate family strips a
 * "test_" prefix and routes the bare API name to table-backed generators; any other name gets
 * default(T) or false.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using DataStruct;
using static DataAPI;
using DataAchievementSong = DataStruct.DataAchievementSong;
using DataCardModel = DataStruct.DataCardModel;
using DataCenterSkill = DataStruct.DataCenterSkill;
using DataConstantValue = DataStruct.DataConstantValue;
using DataEvolutionCard = DataStruct.DataEvolutionCard;
using DataItemReward = DataStruct.DataItemReward;
using DataLoginReward = DataStruct.DataLoginReward;
using DataPassiveSkill = DataStruct.DataPassiveSkill;
using DataPlayerItem = DataStruct.DataPlayerItem;
using DataPromotionGacha = DataStruct.DataPromotionGacha;
using DataRewardChallenge = DataStruct.DataRewardChallenge;

public partial class GenerateMockupDataStruck
{
	#region === PROPERTY ===

	/// <summary>
	/// Set once by GetInstance and reused by every public static entry point, so all tables are
	/// loaded a single time per run.
	/// </summary>
	protected static GenerateMockupDataStruck _instance;
	/// <summary>
	/// Every static wrapper goes through this getter, so calling any of them first triggers the
	/// full table load before the requested work runs.
	/// </summary>
	protected static GenerateMockupDataStruck GetInstance
	{
		get
		{
			// The null check makes loading lazy: the instance is created and all table fields
			// filled only on the first read; later reads return the same object.
			if (_instance == null)
			{
				_instance = new GenerateMockupDataStruck();

				// Each asset path is a folder constant plus "/" plus the asset name, e.g.
				// "ScriptableData/TableDataPlayer/TableDataPlayer". Only the asset's .data member
				// is kept in the field.
				string foldeDataPlayer = "ScriptableData/TableDataPlayer";

				// == PLAYER 
				_instance.tableDataPlayer = Resources.Load<TableDataPlayer>(foldeDataPlayer +"/TableDataPlayer").data;
				_instance.tableDataPlayerAlbumPlay = Resources.Load<TableDataPlayerAlbumPlay>(foldeDataPlayer +"/TableDataPlayerAlbumPlay").data;
				_instance.tableDataPlayerSongPlay = Resources.Load<TableDataPlayerSongPlay>(foldeDataPlayer +"/TableDataPlayerSongPlay").data;
				_instance.tableDataPlayerSongLevel = Resources.Load<TableDataPlayerSongLevel>(foldeDataPlayer +"/TableDataPlayerSongLevel").data;
				_instance.tableDataPlayerMemberCard = Resources.Load<TableDataPlayerMemberCard>(foldeDataPlayer +"/TableDataPlayerMemberCard").data;
				_instance.tableDataPlayerTeam = Resources.Load<TableDataPlayerTeam>(foldeDataPlayer +"/TableDataPlayerTeam").data;
				_instance.tableDataPlayerItem = Resources.Load<TableDataPlayerItem>(foldeDataPlayer +"/TableDataPlayerItem").data;
				_instance.tableDataPlayerDeal = Resources.Load<TableDataPlayerDeal>(foldeDataPlayer +"/TableDataPlayerDeal").data;
				_instance.tableDataPlayerChallenge = Resources.Load<TableDataPlayerChallenge>(foldeDataPlayer +"/TableDataPlayerChallenge").data;
				_instance.tableDataPlayerLoginReward = Resources.Load<TableDataPlayerLoginReward>(foldeDataPlayer +"/TableDataPlayerLoginReward").data;
				_instance.tableDataPlayerGift = Resources.Load<TableDataPlayerGift>(foldeDataPlayer +"/TableDataPlayerGift").data;
				_instance.tableDataPlayerDailyQuest = Resources.Load<TableDataPlayerDailyQuest>(foldeDataPlayer +"/TableDataPlayerDailyQuest").data;
				_instance.tableDataPlayeMessage = Resources.Load<TableDataPlayerMessage>(foldeDataPlayer +"/TableDataPlayerMessage").data;
				_instance.tableDataPlayerAchievement = Resources.Load<TableDataPlayerAchievement>(foldeDataPlayer +"/TableDataPlayerAchievement").data;



				// Album table fields use the dataTable* prefix while the others use tableData*;
				// the asset types here are the *Scripable classes.
				string foldeDataAlbum = "ScriptableData/TableDataAlbum";
				_instance.dataTableAlbumPlay = Resources.Load<DataAlbumPlayScripable>(foldeDataAlbum +"/DataTableAlbumPlay").data;
				_instance.dataTableSongPlay = Resources.Load<DataSongPlayScripable>(foldeDataAlbum +"/DataTableSongPlay").data;
				_instance.dataTableSongLevel = Resources.Load<DataSongLevelScripable>(foldeDataAlbum +"/DataTableSongLevel").data;
				_instance.dataTableSong = Resources.Load<DataSongScripable>(foldeDataAlbum +"/DataTableSong").data;
				_instance.tableDataAchievementSong = Resources.Load<TableDataAchievementSong>(foldeDataAlbum +"/TableDataAchievementSong").data;



				// Card tables: member cards and their costume, rarity, model, skill, voice and
				// evolution data.
				string foldeDataCard = "ScriptableData/TableDataCard";
				_instance.tableDataMemberCard = Resources.Load<TableDataMemberCard>(foldeDataCard +"/TableDataMemberCard").data;
				_instance.tableDataCardCostume = Resources.Load<TableDataCardCostume>(foldeDataCard +"/TableDataCardCostume").data;
				_instance.tableDataCardRarity = Resources.Load<TableDataCardRarity>(foldeDataCard +"/TableDataCardRarity").data;
				_instance.tableDataCardModel = Resources.Load<TableDataCardModel>(foldeDataCard +"/TableDataCardModel").data;
				_instance.tableDataCenterSkill = Resources.Load<TableDataCenterSkill>(foldeDataCard +"/TableDataCenterSkill").data;
				_instance.tableDataPassiveSkill = Resources.Load<TableDataPassiveSkill>(foldeDataCard +"/TableDataPassiveSkill").data;
				_instance.tableDataStatSkill = Resources.Load<TableDataStatSkill>(foldeDataCard +"/TableDataStatSkill").data;
				_instance.tableDataRelationshipVoice = Resources.Load<TableDataRelationshipVoice>(foldeDataCard +"/TableDataRelationshipVoice").data;
				_instance.tableDataEvolutionCard = Resources.Load<TableDataEvolutionCard>(foldeDataCard +"/TableDataEvolutionCard").data;
				_instance.tableDataItemsEvolution = Resources.Load<TableDataItemsEvolution>(foldeDataCard +"/TableDataItemsEvolution").data;



				// These character tables fill tableDataCharacter, which _SaveDataPlayer and
				// _LoadDataPlayer later walk to build per-character file names.
				string foldeDataCharacter = "ScriptableData/TableDataCharacter";
				_instance.tableDataCharacter = Resources.Load<TableDataCharacter>(foldeDataCharacter +"/TableDataCharacter").data;
				_instance.tableDataCenterGreeting = Resources.Load<TableDataCenterGreeting>(foldeDataCharacter +"/TableDataCenterGreeting").data;
				_instance.tableDataEmotion = Resources.Load<TableDataEmotion>(foldeDataCharacter +"/TableDataEmotion").data;
				_instance.tableDataVictoryPose = Resources.Load<TableDataVictoryPose>(foldeDataCharacter +"/TableDataVictoryPose").data;
				_instance.tableDataVoice = Resources.Load<TableDataVoice>(foldeDataCharacter +"/TableDataVoice").data;



				string foldeDataItem = "ScriptableData/TableDataItem";
				_instance.tableDataItem = Resources.Load<TableDataItem>(foldeDataItem +"/TableDataItem").data;
				_instance.tableDataBackgroundLobby = Resources.Load<TableDataBackgroundLobby>(foldeDataItem +"/TableDataBackgroundLobby").data;
				_instance.tableDataItemDeal = Resources.Load<TableDataItemDeal>(foldeDataItem +"/TableDataItemDeal").data;
				_instance.tableDataItemReward = Resources.Load<TableDataItemReward>(foldeDataItem +"/TableDataItemReward").data;
				_instance.tableDataPackItem = Resources.Load<TableDataPackItem>(foldeDataItem +"/TableDataPackItem").data;
				_instance.tableDataStagePlay = Resources.Load<TableDataStagePlay>(foldeDataItem +"/TableDataStagePlay").data;
				_instance.tableDataTreasureBox = Resources.Load<TableDataTreasureBox>(foldeDataItem +"/TableDataTreasureBox").data;
				_instance.tableDataDub = Resources.Load<TableDataDub>(foldeDataItem +"/TableDataDub").data;



				string foldeDataGacha = "ScriptableData/TableDataGacha";
				_instance.tableDataGacha = Resources.Load<TableDataGacha>(foldeDataGacha +"/TableDataGacha").data;
				_instance.tableDataPromotionGacha = Resources.Load<TableDataPromotionGacha>(foldeDataGacha +"/TableDataPromotionGacha").data;
				_instance.tableDataChoiceItemGacha = Resources.Load<TableDataChoiceItemGacha>(foldeDataGacha +"/TableDataChoiceItemGacha").data;
				_instance.tableDataRateCardsGacha = Resources.Load<TableDataRateCardsGacha>(foldeDataGacha +"/TableDataRateCardsGacha").data;



				string foldeDataChallenge = "ScriptableData/TableDataChallenge";
				_instance.tableDataChallenge = Resources.Load<TableDataChallenge>(foldeDataChallenge +"/TableDataChallenge").data;
				_instance.tableDataConditionChallenge = Resources.Load<TableDataConditionChallenge>(foldeDataChallenge +"/TableDataConditionChallenge").data;
				_instance.tableDataRewardChallenge = Resources.Load<TableDataRewardChallenge>(foldeDataChallenge +"/TableDataRewardChallenge").data;
				_instance.tableDataRankReward = Resources.Load<TableDataRankReward>(foldeDataChallenge +"/TableDataRankReward").data;

				
				// tableDataConstantValue takes a single DataConstantValue object from its asset,
				// not a list like the other fields.
				string foldeDataOther = "ScriptableData/TableDataOther";
				_instance.tableDataLoginReward = Resources.Load<TableDataLoginReward>(foldeDataOther +"/TableDataLoginReward").data;
				_instance.tableDataQuest = Resources.Load<TableDataQuest>(foldeDataOther +"/TableDataQuest").data;
				_instance.tableDataMessage = Resources.Load<TableDataMessage>(foldeDataOther +"/TableDataMessage").data;
				_instance.tableDataAchievement = Resources.Load<TableDataAchievement>(foldeDataOther +"/TableDataAchievement").data;
				_instance.tableDataClaimCode = Resources.Load<TableDataClaimCode>(foldeDataOther +"/TableDataClaimCode").data;
				_instance.tableDataConstantValue = Resources.Load<TableDataConstantValue>(foldeDataOther +"/TableDataConstantValue").data;
			}

			// Returns the same instance whether it was just built or already existed.
			return _instance;
		}
	}

	#endregion


	#region === TABLE DATA ===

	// == PLAYER 
	protected List<DataPlayer> tableDataPlayer;
	protected List<DataPlayerAlbumPlay> tableDataPlayerAlbumPlay;
	protected List<DataPlayerSongPlay> tableDataPlayerSongPlay;
	protected List<DataPlayerSongLevel> tableDataPlayerSongLevel;
	protected List<DataPlayerMemberCard> tableDataPlayerMemberCard;
	protected List<DataPlayerTeam> tableDataPlayerTeam;
	protected List<DataPlayerItem> tableDataPlayerItem;
	protected List<DataPlayerDeal> tableDataPlayerDeal;
	protected List<DataPlayerChallenge> tableDataPlayerChallenge;
	protected List<DataPlayerLoginReward> tableDataPlayerLoginReward;
	protected List<DataPlayerGift> tableDataPlayerGift;
	protected List<DataPlayerDailyQuest> tableDataPlayerDailyQuest;
	protected List<DataPlayerMessage> tableDataPlayeMessage;
	protected List<DataPlayerAchievement> tableDataPlayerAchievement;

	// == ALBUM 
	protected List<DataAlbumPlay> dataTableAlbumPlay;
	protected List<DataSongPlay> dataTableSongPlay;
	protected List<DataSongLevel> dataTableSongLevel;
	protected List<DataSong> dataTableSong;
	protected List<DataAchievementSong> tableDataAchievementSong;

	// == CARD 
	protected List<DataMemberCard> tableDataMemberCard;
	protected List<DataCardCostume> tableDataCardCostume;
	protected List<DataCardRarity> tableDataCardRarity;
	protected List<DataCardModel> tableDataCardModel;
	protected List<DataCenterSkill> tableDataCenterSkill;
	protected List<DataPassiveSkill> tableDataPassiveSkill;
	protected List<DataStatSkill> tableDataStatSkill;
	protected List<DataRelationshipVoice> tableDataRelationshipVoice;
	protected List<DataEvolutionCard> tableDataEvolutionCard;
	protected List<DataItemsEvolution> tableDataItemsEvolution;

	// == CHARACTER
	protected List<DataCharacter> tableDataCharacter;
	protected List<DataCenterGreeting> tableDataCenterGreeting;
	protected List<DataEmotion> tableDataEmotion;
	protected List<DataVictoryPose> tableDataVictoryPose;
	protected List<DataVoice> tableDataVoice;
	
	// == ITEM 
	protected List<DataItem> tableDataItem;
	protected List<DataBackgroundLobby> tableDataBackgroundLobby;
	protected List<DataItemDeal> tableDataItemDeal;
	protected List<DataItemReward> tableDataItemReward;
	protected List<DataPackItem> tableDataPackItem;
	protected List<DataStagePlay> tableDataStagePlay;
	protected List<DataTreasureBox> tableDataTreasureBox;
	protected List<DataDub> tableDataDub;
	
	// == GACHA 
	protected List<DataGacha> tableDataGacha;
	protected List<DataPromotionGacha> tableDataPromotionGacha;
	protected List<DataChoiceItemGacha> tableDataChoiceItemGacha;
	protected List<DataRateCardsGacha> tableDataRateCardsGacha;

	// == CHALLENGE 
	protected List<DataChallenge> tableDataChallenge;
	protected List<DataConditionChallenge> tableDataConditionChallenge;
	protected List<DataRewardChallenge> tableDataRewardChallenge;
	protected List<DataRankReward> tableDataRankReward;

	// == OTHER 
	protected List<DataLoginReward> tableDataLoginReward;
	protected List<DataQuest> tableDataQuest;
	protected List<DataMessage> tableDataMessage;
	protected List<DataAchievement> tableDataAchievement;
	protected List<DataClaimCode> tableDataClaimCode;
	/// <summary>
	/// The one table field that is not a List; it holds the whole constant-value record.
	/// </summary>
	protected DataConstantValue tableDataConstantValue;

	#endregion


	#region === SAVE & LOAD DATA ===

	// == SET CLIENT DATA

	protected T SetDataClient<T>(string _nameAPI, T _data)
	{
		// Stores _data in the client data store under _nameAPI, the same key SaveData later reads
		// with GetData. The boolean argument is passed through as true, as in SaveData's GetData
		// call.
		return Bank.ClientData.SetData<T>(_nameAPI, _data, true);
	}

	/// <summary>
	/// Static entry point; it goes through GetInstance so the tables, above all tableDataCharacter,
	/// are loaded before the per-character file names are built.
	/// </summary>
	public static void SaveDataPlayer(string _idUser) 
	{ GetInstance._SaveDataPlayer(_idUser); }

	protected void _SaveDataPlayer(string _idUser)
	{
		// The shared game lists are written under the literal id "DataGame", so they land in
		// persistentDataPath/DataGame and are handled by _LoadDataGame and _ClearDataGame, not the
		// per-user methods.
		SaveData<DataListPlayer>("DataGame", "GetDataListPlayer");
		SaveData<DataListPlayerChallenge>("DataGame", "GetDataListPlayerChallenge");
        SaveData<DataListClaimCode>("DataGame", "GetDataListClaimCode");

		SaveData<PlayerDataPlayer>(_idUser, "players/API_Player_Data_Player");
        SaveData<PlayerDataListAlbumPlay>(_idUser, "player_album_plays/API_Player_DataList_AlbumPlay");
        SaveData<PlayerDataListMemberCard>(_idUser, "player_member_cards/API_Player_DataList_MemberCard");
        SaveData<PlayerDataLoginReward>(_idUser, "player_login_rewards/API_Player_Data_Login_Reward");
        SaveData<PlayerDataDailyQuest>(_idUser, "player_daily_quests/API_Player_Data_DailyQuest");
        SaveData<PlayerDataListGift>(_idUser, "player_gifts/API_Player_DataList_Gift");
        SaveData<PlayerDataListMessage>(_idUser, "player_messages/API_Player_DataList_Message");
		SaveData<PlayerDataListAchievement>(_idUser, "player_achievements/API_Player_DataList_Achievement");
		// Seven item categories share the PlayerDataListItem type; only the suffix of the name
		// tells them apart, so each gets its own key and file.
		SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Coupon");
		SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Energy");
		SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Ticket");
		SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Evolution");
		SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Background");
		SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_StagePlay");
		SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Dub");
		SaveData<PlayerDataListTeam>(_idUser, "player_teams/API_Player_DataList_Team");

		// Three files per character, named by appending idCharacter; with idCharacter 3 the first
		// becomes "player_items/API_Player_DataList_Item_Emotion_Member3". The file count grows
		// with the table size.
		for(int i = 0; i < tableDataCharacter.Count; i++)
		{
			SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Emotion_Member"+ tableDataCharacter[i].idCharacter);
			SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Voice_Member"+ tableDataCharacter[i].idCharacter);
			SaveData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_VictoryPose_Member"+ tableDataCharacter[i].idCharacter);
		}
	}

	/// <summary>
	/// Writes one client-data entry to disk as JSON. Nothing is written when the store has no entry
	/// under _nameFile or the user id is null or empty, so unset entries leave any older file in
	/// place.
	/// </summary>
	private void SaveData<T>(string _idUser, string _nameFile) 
	{
		if(Bank.ClientData.IsData(_nameFile) == false || string.IsNullOrEmpty(_idUser))
			return;

		// The value is read by the same _nameFile key that SetDataClient uses when loading, so a
		// saved file restores to the same key.
		T dataReference = Bank.ClientData.GetData<T>(_nameFile, true);

        // Per-user root directory; created on demand so the first save for a new user succeeds.
        string directory = Application.persistentDataPath +"/"+ _idUser;

		if(!System.IO.Directory.Exists(directory))
			System.IO.Directory.CreateDirectory(directory);

		Debug.Log("Directory SAVE DATA >>> "+ (Application.persistentDataPath +"/"+ _idUser));

		string[] nameFile = _nameFile.Split('/');
		string folder = directory +"/"+ nameFile[0];

		if(!System.IO.Directory.Exists(folder))
			System.IO.Directory.CreateDirectory(folder);


		// The full path keeps the slash from _nameFile, so "player_teams/API_Player_DataList_Team"
		// becomes <directory>/player_teams/API_Player_DataList_Team.json inside the folder made
		// above.
		string path = directory +"/"+ (_nameFile + ".json");

        if(System.IO.File.Exists(path))
            System.IO.File.Delete(path);

        Debug.Log("SAVE DATA >>> "+ path);
		// JSON.Create serializes the value; LoadData reverses this with JSON.Load for the same T,
		// so save and load must use matching types per name.
		System.IO.File.WriteAllText(path, JSON.Create<T>(dataReference));
	}


	/// <summary>
	/// Restores only the three shared lists saved under "DataGame"; per-user data needs
	/// LoadDataPlayer.
	/// </summary>
	public static void LoadDataGame() 
	{ GetInstance._LoadDataGame(); }

	protected void _LoadDataGame()
	{
		// Same names and types as the first three SaveData calls in _SaveDataPlayer, so each file
		// maps back to the key it was written from.
		LoadData<DataListPlayer>("DataGame", "GetDataListPlayer");
		LoadData<DataListPlayerChallenge>("DataGame", "GetDataListPlayerChallenge");
        LoadData<DataListClaimCode>("DataGame", "GetDataListClaimCode");
	}


	/// <summary>
	/// Static entry point that builds the instance first, as the per-character loop below needs
	/// tableDataCharacter.
	/// </summary>
	public static void LoadDataPlayer(string _idUser)
	{ GetInstance._LoadDataPlayer(_idUser); }

	protected void _LoadDataPlayer(string _idUser)
	{
		// Mirrors _SaveDataPlayer call for call; a name or type added to one list needs the same
		// entry in the other, or that data is written but never restored, or looked for but never
		// written.
		LoadData<PlayerDataPlayer>(_idUser, "players/API_Player_Data_Player");
		LoadData<PlayerDataListAlbumPlay>(_idUser, "player_album_plays/API_Player_DataList_AlbumPlay");
        LoadData<PlayerDataListMemberCard>(_idUser, "player_member_cards/API_Player_DataList_MemberCard");
        LoadData<PlayerDataLoginReward>(_idUser, "player_login_rewards/API_Player_Data_Login_Reward");
        LoadData<PlayerDataDailyQuest>(_idUser, "player_daily_quests/API_Player_Data_DailyQuest");
        LoadData<PlayerDataListGift>(_idUser, "player_gifts/API_Player_DataList_Gift");
        LoadData<PlayerDataListMessage>(_idUser, "player_messages/API_Player_DataList_Message");
		LoadData<PlayerDataListAchievement>(_idUser, "player_achievements/API_Player_DataList_Achievement");
		LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Coupon");
		LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Energy");
		LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Ticket");
		LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Evolution");
		LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Background");
		LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_StagePlay");
		LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Dub");
		LoadData<PlayerDataListTeam>(_idUser, "player_teams/API_Player_DataList_Team");

		// Builds the same per-character names as the save loop, so both depend on
		// tableDataCharacter holding the same ids at save and load time.
		for(int i = 0; i < tableDataCharacter.Count; i++)
		{
			LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Emotion_Member"+ tableDataCharacter[i].idCharacter);
			LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_Voice_Member"+ tableDataCharacter[i].idCharacter);
			LoadData<PlayerDataListItem>(_idUser, "player_items/API_Player_DataList_Item_VictoryPose_Member"+ tableDataCharacter[i].idCharacter);
		}
	}

	/// <summary>
	/// Reads one JSON file back into the client data store. A missing user directory or missing
	/// file returns quietly and leaves the current client value as it is.
	/// </summary>
	private void LoadData<T>(string _idUser, string _nameFile) 
	{
		if(System.IO.Directory.Exists(Application.persistentDataPath +"/"+ _idUser) == false)
			return;

		string path = (Application.persistentDataPath +"/"+ _idUser +"/"+ _nameFile + ".json");

		if(System.IO.File.Exists(path) == false)
			return;

		string content = System.IO.File.ReadAllText(path);
		
		// JSON.Load<T> turns the text back into T, and SetDataClient stores it under _nameFile,
		// the key SaveData read from.
		this.SetDataClient<T>(_nameFile, JSON.Load<T>(content));
	}


	/// <summary>
	/// Removes every shared list saved under "DataGame" in one step; per-user directories are
	/// untouched.
	/// </summary>
	public static void ClearDataGame() 
	{ GetInstance._ClearDataGame(); }

	protected void _ClearDataGame() 
	{
		// The recursive delete removes the directory with all files and subfolders; the existence
		// check keeps a first run without saved data from failing.
		if(System.IO.Directory.Exists(Application.persistentDataPath +"/"+ "DataGame") == true)
            System.IO.Directory.Delete(Application.persistentDataPath +"/"+ "DataGame", true);
	}


	public static void ClearDataPlayer(string _idUser)
	{ GetInstance._ClearDataPlayer(_idUser); }

	/// <summary>
	/// Deletes the whole saved directory of one user, including every category subfolder.
	/// </summary>
	protected void _ClearDataPlayer(string _idUser) 
	{
		// An empty id would make the path the persistent-data root itself, and the recursive
		// delete would then remove everything stored there, including the DataGame folder.
		if(string.IsNullOrEmpty(_idUser) == true)
			return;

		if(System.IO.Directory.Exists(Application.persistentDataPath +"/"+ _idUser) == true)
            System.IO.Directory.Delete(Application.persistentDataPath +"/"+ _idUser, true);
	}

	#endregion


	#region === GENERATE MOCK UP ===

	/// <summary>
	/// Each static overload forwards to its protected counterpart on the shared instance; the
	/// overloads taking _idPlayer route to the per-player handlers.
	/// </summary>
	public static T CheckGenerate<T>(string _test_nameAPI)
	{ return GetInstance._CheckGenerate<T>(_test_nameAPI); }
	public static T CheckGenerate<T>(string _test_nameAPI, string _idPlayer)
	{ return GetInstance._CheckGenerate<T>(_test_nameAPI, _idPlayer);  }


	/// <summary>
	/// Reports only whether the name carries the test prefix; it does no work and sends no data.
	/// </summary>
	public static bool CheckGenerateAction(string _test_nameAPI)
	{ return GetInstance._CheckGenerateAction(_test_nameAPI); }
	/// <summary>
	/// Hands _dataAction to _SendDataAPI for a test-prefixed name and returns its result.
	/// </summary>
	public static bool GenerateAction<T>(string _test_nameAPI, string _idPlayer, T _dataAction)
	{ return GetInstance._GenerateAction<T>(_test_nameAPI, _idPlayer, _dataAction);  }


	/// <summary>
	/// T is the result type and S the request type; S is passed through to _SendRequestData
	/// unchanged.
	/// </summary>
	public static T CheckGenerateRequest<T, S>(string _test_nameAPI, S _dataAction)
	{ return GetInstance._CheckGenerateRequest<T, S>(_test_nameAPI, _dataAction); }
	public static T CheckGenerateRequest<T, S>(string _test_nameAPI, string _idPlayer, S _dataAction)
	{ return GetInstance._CheckGenerateRequest<T, S>(_test_nameAPI, _idPlayer, _dataAction);  }



	protected T _CheckGenerate<T>(string _test_nameAPI)
	{
		// Split('_')[0] equals "test" when the name starts with "test_" (or is just "test"); the
		// prefix is five characters, so Substring(5, Length - 5) turns "test_GetDataListPlayer"
		// into "GetDataListPlayer".
		if(_test_nameAPI.Split('_')[0] == "test")
		{
			string nameAPI = _test_nameAPI.Substring(5, _test_nameAPI.Length - 5);
			return _GetDataTable<T>(nameAPI);
		}

		// Names without the prefix get default(T): null for reference types, zero or false for
		// value types. Callers use this to tell that no mock data was produced.
		return default(T);
	}

	protected T _CheckGenerate<T>(string _test_nameAPI, string _idPlayer)
	{
		if(_test_nameAPI.Split('_')[0] == "test")
		{
			string nameAPI = _test_nameAPI.Substring(5, _test_nameAPI.Length - 5);
			// Same prefix handling as the overload above, but the bare name and player id go to
			// _GetDataTablePlayer for player-specific tables.
			return _GetDataTablePlayer<T>(nameAPI, _idPlayer);
		}

		return default(T);
	}


	protected bool _CheckGenerateAction(string _test_nameAPI)
	{
		if(_test_nameAPI.Split('_')[0] == "test")
		{
			// The same prefix test as the generators, without stripping the prefix or calling any
			// handler.
			return true;
		}

		return false;
	}

	protected bool _GenerateAction<T>(string _test_nameAPI, string _idPlayer, T _dataAction)
	{
		if(_test_nameAPI.Split('_')[0] == "test")
		{
			string nameAPI = _test_nameAPI.Substring(5, _test_nameAPI.Length - 5);
			// Returns whatever _SendDataAPI reports for the stripped name; names without the
			// prefix return false without calling it.
			return _SendDataAPI<T>(nameAPI, _idPlayer, _dataAction);
		}

		return false;
	}


	protected T _CheckGenerateRequest<T, S>(string _test_nameAPI, S _dataRequest)
	{
		if(_test_nameAPI.Split('_')[0] == "test")
		{
			string nameAPI = _test_nameAPI.Substring(5, _test_nameAPI.Length - 5);
			// A request with data but no player id; _SendRequestData gets the stripped name and
			// the request object.
			return _SendRequestData<T, S>(nameAPI, _dataRequest);
		}

		return default(T);
	}
	
	protected T _CheckGenerateRequest<T, S>(string _test_nameAPI, string _idPlayer, S _dataRequest)
	{
		if(_test_nameAPI.Split('_')[0] == "test")
		{
			string nameAPI = _test_nameAPI.Substring(5, _test_nameAPI.Length - 5);
			// Player-specific request: the stripped name, player id and request object go to
			// _SendRequestDataPlayer, and its T result is returned.
			return _SendRequestDataPlayer<T, S>(nameAPI, _idPlayer, _dataRequest);
		}

		return default(T);
	}

	#endregion

}
