/*
 * Holds the client's fixed names for asset bundles, resource folders and server endpoints, plus
 * the serializable classes exchanged with those endpoints. Each endpoint constant is a folder
 * prefix and an endpoint name joined by '/', written out as a literal. The nested types fall into
 * three groups. Response wrappers keep what they receive in a single data or listData field. DR_
 * request types derive from BaseSendData, and their GetPath builds a '&name=value' query fragment
 * from one id field. DataAction payload classes are made only of public fields. A request object
 * must be filled in before GetPath is read, because the getter builds the fragment from the
 * field's value at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Acts only as a container. Every member is either a const or a nested type, and there is no
/// instance state, so nothing here needs an instance of DataAPI.
/// </summary>
public class DataAPI {
	#region Deffine
	/// <summary>
	/// This and the other constants below are const, so the compiler copies their text into each
	/// place that uses them. After a value changes, every assembly that reads it has to be rebuilt
	/// to see the new text.
	/// </summary>
	public const string nameAssetBundleModel = "asset_mc";

	/// <summary>
	/// These asset group names are camelCase and have no trailing '/', unlike the server folder
	/// names further down.
	/// </summary>
	public const string path_AssetAnimation = "assetAnimation";
	public const string path_AssetModelCharacter = "assetModelCharacter";
	public const string path_AssetModelStage = "assetModelStage";

	public const string path_AssetAudioSong = "assetAudioSong";
	public const string path_AssetAudioVoice = "assetAudioVoice";
	public const string path_AssetAudioDub = "assetAudioDub";
	public const string path_AssetTimeline = "assetTimeline";
	public const string path_AssetImageBackground = "assetImageBackground";

	/// <summary>
	/// Image and thumbnail group names follow the same camelCase, no-slash form as the asset names
	/// above.
	/// </summary>
	public const string path_ImageCoverAlbum = "imageCoverAlbum";
	public const string path_ImageCardMember = "imageCardMember";
	public const string path_ThumbnailCardMember = "thumbnailCardMember";
	public const string path_IconCardMember = "iconCardMember";
	public const string path_ThumbnailCharacter = "thumbnailCharacter";
	public const string path_ThumbnailCostume = "thumbnailCostume";
	public const string path_ThumbnailItem = "thumbnailItem";
	public const string path_ThumbnailGacha = "thumbnailGacha";
	public const string path_ThumbnailChallenge = "thumbnailChallenge";
	public const string path_ThumbnailTreasureBox = "thumbnailTreasureBox";
	public const string path_ThumbnailPackItem = "thumbnailPackItem";
	public const string path_ThumbnailPromotion = "thumbnailPromotion";

	public const string path_JsonSongLevel = "jsonSongLevel";
	public const string path_ImageTutorial = "imageTutorial";
	public const string path_ImageCharacterGuide = "imageCharacterGuide";
	public const string path_ImageBackground = "imageBackground";
	/// <summary>
	/// Server-side folder names, each ending in '/'. They match the prefixes written into the API_
	/// constants below, but those constants repeat the text instead of concatenating these fields.
	/// Renaming a folder here therefore leaves every endpoint path unchanged.
	/// </summary>
	public const string _achievements = "achievements/";
	public const string _achievement_songs = "achievement_songs/";
	public const string _album_plays = "album_plays/";
	public const string _background_lobbys = "background_lobbys/";
	public const string _card_costumes = "card_costumes/";
	public const string _card_models = "card_models/";
	public const string _card_raritys = "card_raritys/";
	public const string _center_greetings = "center_greetings/";
	public const string _center_skills = "center_skills/";
	public const string _challenges = "challenges/";
	public const string _characters = "characters/";
	public const string _choice_item_gachas = "choice_item_gachas/";
	public const string _claim_codes = "claim_codes/";
	public const string _condition_challenges = "condition_challenges/";
	public const string _constant_values = "constant_values/";
	public const string _containers = "containers/";
	public const string _dubs = "dubs/";
	public const string _emotions = "emotions/";
	public const string _evolution_cards = "evolution_cards/";
	public const string _gachas = "gachas/";
	public const string _items = "items/";
	public const string _item_deals = "item_deals/";
	public const string _item_rewards = "item_rewards/";
	public const string _items_evolutions = "items_evolutions/";
	public const string _login_rewards = "login_rewards/";
	public const string _member_cards = "member_cards/";
	public const string _messages = "messages/";
	public const string _pack_items = "pack_items/";
	public const string _passive_skills = "passive_skills/";
	public const string _players = "players/";
	public const string _player_achievements = "player_achievements/";
	public const string _player_album_plays = "player_album_plays/";
	public const string _player_card_collections = "player_card_collections/";
	public const string _player_challenges = "player_challenges/";
	public const string _player_daily_quests = "player_daily_quests/";
	public const string _player_deals = "player_deal/s";
	public const string _player_gifts = "player_gifts/";
	public const string _player_items = "player_items/";
	public const string _player_login_rewards = "player_login_rewards/";
	public const string _player_member_cards = "player_member_cards/";
	public const string _player_messages = "player_messages/";
	public const string _player_song_levels = "player_song_levels/";
	public const string _player_song_plays = "player_song_plays/";
	public const string _player_teams = "player_teams/";
	public const string _promotion_gachas = "promotion_gachas/";
	public const string _quests = "quests/";
	public const string _rank_rewards = "rank_rewards/";
	public const string _rate_cards_gachas = "rate_cards_gachas/";
	public const string _relationship_voices = "relationship_voices/";
	public const string _reward_challenges = "reward_challenges/";
	public const string _songs = "songs/";
	public const string _song_levels = "song_levels/";
	public const string _song_plays = "song_plays/";
	public const string _stage_plays = "stage_plays/";
	public const string _stat_skills = "stat_skills/";
	public const string _treasure_boxes = "treasure_boxes/";
	public const string _user_informations = "user_informations/";
	public const string _victory_poses = "victory_poses/";
	public const string _voices = "voices/";

	/// <summary>
	/// Endpoints for shared game data lists. Each value is a folder plus an endpoint name:
	/// "album_plays/" followed by "API_DataList_AlbumPlay" gives
	/// "album_plays/API_DataList_AlbumPlay". Several item and item-deal endpoints share one folder
	/// and differ only in the suffix. For example, seven item_deals/ list variants follow below.
	/// </summary>
	public const string API_DataList_AlbumPlay = "album_plays/API_DataList_AlbumPlay";
	public const string API_DataList_Character = "characters/API_DataList_Character";
	public const string API_DataList_MemberCard = "member_cards/API_DataList_MemberCard";
	public const string API_DataList_Gacha = "gachas/API_DataList_Gacha";
	public const string API_DataList_Challenge = "challenges/API_DataList_Challenge";
	public const string API_DataList_PromotionGacha = "promotion_gachas/API_DataList_PromotionGacha";
	public const string API_DataList_Item_BackgroundLobby = "items/API_DataList_Item_BackgroundLobby";
	public const string API_DataList_Item_StagePlay = "items/API_DataList_Item_StagePlay";
	public const string API_DataList_Item_Dub = "items/API_DataList_Item_Dub";
	public const string API_DataList_Item_Evolution = "items/API_DataList_Item_Evolution";
	public const string API_DataList_Login_Reward = "login_rewards/API_DataList_Login_Reward";
	public const string API_DataList_Achievement = "achievements/API_DataList_Achievement";
	public const string API_DataList_ItemDeal_Background = "item_deals/API_DataList_ItemDeal_Background";
	public const string API_DataList_ItemDeal_StagePlay = "item_deals/API_DataList_ItemDeal_StagePlay";
	public const string API_DataList_ItemDeal_Dub = "item_deals/API_DataList_ItemDeal_Dub";
	public const string API_DataList_ItemDeal_Diamond = "item_deals/API_DataList_ItemDeal_Diamond";
	public const string API_DataList_ItemDeal_Coin = "item_deals/API_DataList_ItemDeal_Coin";
	public const string API_DataList_ItemDeal_Energy = "item_deals/API_DataList_ItemDeal_Energy";
	public const string API_DataList_ItemDeal_Coupon = "item_deals/API_DataList_ItemDeal_Coupon";
	public const string API_DataList_TreasureBox = "treasure_boxes/API_DataList_TreasureBox";
	public const string API_DataList_PackItem = "pack_items/API_DataList_PackItem";
	/// <summary>
	/// The start-member list reuses the member_cards/ folder. Its wrapper, DataListStartMemberCard,
	/// holds the same DataStruct.DataMemberCard element type as DataListMemberCard.
	/// </summary>
	public const string API_DataList_Start_MemberCard = "member_cards/API_DataList_Start_MemberCard";
	/// <summary>
	/// This is the only endpoint in this group named API_Data_ instead of API_DataList_. Its
	/// wrapper, DataConstantValue, holds one record in data rather than a list.
	/// </summary>
	public const string API_Data_ConstantValue = "constant_values/API_Data_ConstantValue";

	/// <summary>
	/// Player-scoped reads. Names with Data_ sit beside wrappers that hold one record in a data
	/// field, such as PlayerDataPlayer, PlayerDataLoginReward and PlayerDataDailyQuest. Names with
	/// DataList_ sit beside listData wrappers.
	/// </summary>
	public const string API_Player_Data_Player = "players/API_Player_Data_Player";
	public const string API_Player_DataList_AlbumPlay = "player_album_plays/API_Player_DataList_AlbumPlay";
	public const string API_Player_DataList_MemberCard = "player_member_cards/API_Player_DataList_MemberCard";
	public const string API_Player_DataList_Team = "player_teams/API_Player_DataList_Team";
	/// <summary>
	/// This character-lobby list is under players/, not a characters folder. Its wrapper,
	/// PlayerDataListCharacter, has the same DataStruct.DataCharacter element type as the shared
	/// DataListCharacter.
	/// </summary>
	public const string API_Player_DataList_Character_Lobby = "players/API_Player_DataList_Character_Lobby";
	public const string API_Player_DataList_Challenge = "player_challenges/API_Player_DataList_Challenge";
	public const string API_Player_Data_Login_Reward = "player_login_rewards/API_Player_Data_Login_Reward";
	public const string API_Player_Data_DailyQuest = "player_daily_quests/API_Player_Data_DailyQuest";
	public const string API_Player_DataList_Gift = "player_gifts/API_Player_DataList_Gift";
	public const string API_Player_DataList_Message = "player_messages/API_Player_DataList_Message";
	public const string API_Player_DataList_Achievement = "player_achievements/API_Player_DataList_Achievement";
	public const string API_Player_DataList_Item = "player_items/API_Player_DataList_Item";
	public const string API_Player_DataList_Item_Coupon = "player_items/API_Player_DataList_Item_Coupon";
	public const string API_Player_DataList_Item_Energy = "player_items/API_Player_DataList_Item_Energy";
	public const string API_Player_DataList_Item_Ticket = "player_items/API_Player_DataList_Item_Ticket";
	public const string API_Player_DataList_Item_Evolution = "player_items/API_Player_DataList_Item_Evolution";
	public const string API_Player_DataList_Item_Background = "player_items/API_Player_DataList_Item_Background";
	public const string API_Player_DataList_Item_Dub = "player_items/API_Player_DataList_Item_Dub";
	public const string API_Player_DataList_Item_StagePlay = "player_items/API_Player_DataList_Item_StagePlay";
	/// <summary>
	/// Check and receive endpoints. Where a wrapper for them is declared here, it holds one result
	/// record in data, as PlayerDataCheckUnlockAlbumPlay and PlayerDataCheckLoginReward do.
	/// </summary>
	public const string API_Player_Check_Unlock_AlbumPlay = "player_album_plays/API_Player_Check_Unlock_AlbumPlay";
	public const string API_Player_Receive_Free_Ticket_CollectionDiamond = "player_items/API_Player_Receive_Free_Ticket_CollectionDiamond";
	public const string API_Player_Check_Login_Reward = "player_login_rewards/API_Player_Check_Login_Reward";
	public const string API_Player_Check_Drop_Card = "player_member_cards/API_Player_Check_Drop_Card";
	public const string API_Player_DataList_CenterGreeting = "player_items/API_Player_DataList_CenterGreeting";

	/// <summary>
	/// DR_Login and DR_LoginToken, the request classes for these two endpoints, do not override
	/// GetPath. The query fragment they give is therefore the empty string set by BaseSendData.
	/// </summary>
	public const string API_Login = "user_informations/API_Login";
	public const string API_Login_Token = "user_informations/API_Login_Token";
	/// <summary>
	/// Most lookups in this group have a DR_ request class below whose GetPath adds one id as a
	/// '&amp;name=value' fragment. The rank-reward and item-reward lists are different: they take a
	/// List&lt;string&gt; of ids, which GetPath does not include.
	/// </summary>
	public const string API_Data_CardModel = "card_models/API_Data_CardModel";
	/// <summary>
	/// SongPlay lists come in two variants under the same folder. One is by album, through
	/// DR_DataListSongPlay with idAlbumPlay. The other is by challenge, through
	/// DR_DataListSongPlayChallenge with idChallenge.
	/// </summary>
	public const string API_DataList_SongPlay = "song_plays/API_DataList_SongPlay";
	public const string API_DataList_SongPlay_Challenge = "song_plays/API_DataList_SongPlay_Challenge";
	public const string API_DataList_SongLevel = "song_levels/API_DataList_SongLevel";
	public const string API_Data_AchievementSong = "achievement_songs/API_Data_AchievementSong";
	public const string API_Data_CenterSkill = "center_skills/API_Data_CenterSkill";
	public const string API_Data_PassiveSkill = "passive_skills/API_Data_PassiveSkill";
	public const string API_Data_EvolutionCard = "evolution_cards/API_Data_EvolutionCard";
	public const string API_DataList_RankReward = "rank_rewards/API_DataList_RankReward";
	public const string API_Data_Promotion_Gacha = "promotion_gachas/API_Data_Promotion_Gacha";
	public const string API_DataList_ItemReward = "item_rewards/API_DataList_ItemReward";
	public const string API_Data_Login_Reward = "login_rewards/API_Data_Login_Reward";
	public const string API_DataList_Item_Voice_Member = "items/API_DataList_Item_Voice_Member";
	public const string API_DataList_Item_Emotion_Member = "items/API_DataList_Item_Emotion_Member";
	public const string API_DataList_Item_VictoryPose_Member = "items/API_DataList_Item_VictoryPose_Member";
	public const string API_DataList_Costume_Member = "card_costumes/API_DataList_Costume_Member";
	public const string API_Data_RewardChallenge = "reward_challenges/API_Data_RewardChallenge";
	/// <summary>
	/// Ranking lists under player folders. The song-level ranking wrapper also carries an int,
	/// rankingPlayer, next to its list.
	/// </summary>
	public const string API_DataList_RankingPlayerChallenge = "player_challenges/API_DataList_RankingPlayerChallenge";
	public const string API_DataList_RankingPlayerSongLevel = "player_song_levels/API_DataList_RankingPlayerSongLevel";

	/// <summary>
	/// Player-scoped reads keyed by an id passed through GetPath, followed by the Player_Action_
	/// writes.
	/// </summary>
	public const string API_Player_DataList_SongPlay = "player_song_plays/API_Player_DataList_SongPlay";
	public const string API_Player_DataList_SongLevel = "player_song_levels/API_Player_DataList_SongLevel";
	public const string API_Player_Data_SongLevel = "player_song_levels/API_Player_Data_SongLevel";
	public const string API_Player_DataList_Item_Voice_Member = "player_items/API_Player_DataList_Item_Voice_Member";
	public const string API_Player_DataList_Item_Emotion_Member = "player_items/API_Player_DataList_Item_Emotion_Member";
	public const string API_Player_DataList_Item_VictoryPose_Member = "player_items/API_Player_DataList_Item_VictoryPose_Member";
	public const string API_Player_DataList_Costume_Member = "player_member_cards/API_Player_DataList_Costume_Member";
	/// <summary>
	/// The gacha, treasure box and pack item actions use the gachas/, treasure_boxes/ and players/
	/// folders rather than a player_ folder. The folder therefore cannot be derived from the
	/// constant's name.
	/// </summary>
	public const string API_Player_Action_Gacha_Card_Member = "gachas/API_Player_Action_Gacha_Card_Member";
	public const string API_Player_Action_Buy_TreasureBox = "treasure_boxes/API_Player_Action_Buy_TreasureBox";
	public const string API_Player_Action_Buy_PackItem = "players/API_Player_Action_Buy_PackItem";
	public const string API_Player_Action_View_Message = "player_messages/API_Player_Action_View_Message";
	public const string API_Player_Action_Collect_Achievement = "player_achievements/API_Player_Action_Collect_Achievement";
	public const string API_Player_Action_Collect_DailyQuest = "player_daily_quests/API_Player_Action_Collect_DailyQuest";
	public const string API_Player_Action_Drop_Item_Reward = "player_items/API_Player_Action_Drop_Item_Reward";
	public const string API_Player_Action_Check_Item_Reward_SkillPlay = "player_items/API_Player_Action_Check_Item_Reward_SkillPlay";
	public const string API_Player_Get_Ranking_Challenge = "player_challenges/API_Player_Get_Ranking_Challenge";
	public const string API_Player_Action_Craft_Item = "player_items/API_Player_Action_Craft_Item";
	public const string API_Player_Action_ClaimCode = "players/API_Player_Action_ClaimCode";
	public const string API_Player_Action_Get_RewardChallenge = "player_challenges/API_Player_Action_Get_RewardChallenge";
	/// <summary>
	/// The API_Action_ endpoints. The DataAction classes further down sit in regions named after
	/// these endpoints. They do not derive from BaseSendData, so they have no GetPath.
	/// </summary>
	public const string API_Action_Upgrade_Level_Member = "player_member_cards/API_Action_Upgrade_Level_Member";		
	public const string API_Action_Enhance_Member = "player_member_cards/API_Action_Enhance_Member";	
	public const string API_Action_Evolution_Member = "player_member_cards/API_Action_Evolution_Member";	
	public const string API_Action_Sell_Member = "player_member_cards/API_Action_Sell_Member";
	public const string API_Action_Switch_Member_Team = "player_teams/API_Action_Switch_Member_Team";				
	public const string API_Action_Clear_Member_Team = "player_teams/API_Action_Clear_Member_Team";			
	public const string API_Action_Edit_Name_Team = "player_teams/API_Action_Edit_Name_Team";	
	public const string API_Action_Edit_Name_Producer = "players/API_Action_Edit_Name_Producer";						
	/// <summary>
	/// The constant's name speaks of a profile picture, while its value ends in
	/// API_Action_Change_Card_Profile. Callers refer to the name, but the path used is the value.
	/// The payload in the matching region is DataActionChangeCardProfile, with idCardProfileChange.
	/// </summary>
	public const string API_Action_Change_Profile_Picture = "players/API_Action_Change_Card_Profile";
	public const string API_Action_Use_Item_Energy = "player_items/API_Action_Use_Item_Energy";
	public const string API_Action_Use_Item_Coupon = "player_items/API_Action_Use_Item_Coupon";
	public const string API_Action_Gift_GetItem = "player_gifts/API_Action_Gift_GetItem";
	public const string API_Action_Switch_Lock_MemberCard = "player_member_cards/API_Action_Switch_Lock_MemberCard";
	/// <summary>
	/// These seven buy endpoints share the item_deals/ folder. DataActionBuyItem, the one buy
	/// payload declared here, carries only idItemDeal.
	/// </summary>
	public const string API_Action_Buy_Diamond = "item_deals/API_Action_Buy_Diamond";
	public const string API_Action_Buy_Coin = "item_deals/API_Action_Buy_Coin";
	public const string API_Action_Buy_Energy = "item_deals/API_Action_Buy_Energy";
	public const string API_Action_Buy_Coupon = "item_deals/API_Action_Buy_Coupon";
	public const string API_Action_Buy_BackgroundLobby = "item_deals/API_Action_Buy_BackgroundLobby";
	public const string API_Action_Buy_StagePlay = "item_deals/API_Action_Buy_StagePlay";
	public const string API_Action_Buy_Dub = "item_deals/API_Action_Buy_Dub";
	public const string API_Action_Select_Start_Member = "player_member_cards/API_Action_Select_Start_Member";
	public const string API_Action_Change_Character_Lobby = "players/API_Action_Change_Character_Lobby";
	public const string API_Action_Change_Background_Lobby = "players/API_Action_Change_Background_Lobby";
	public const string API_Action_Change_Dub = "players/API_Action_Change_Dub";
	public const string API_Action_Change_StagePlay = "players/API_Action_Change_StagePlay";
	/// <summary>
	/// Score submission goes to two folders: album-play scores under player_song_plays/ and
	/// challenge scores under player_challenges/. The two matching payloads differ only in their
	/// first field, idPlayerAlbumPlay versus idChallenge.
	/// </summary>
	public const string API_Action_Add_ScorePlay = "player_song_plays/API_Action_Add_ScorePlay";
	public const string API_Action_Add_ScoreChallenge = "player_challenges/API_Action_Add_ScoreChallenge";
	public const string API_Action_Auto_Team = "player_teams/API_Action_Auto_Team";
	public const string API_Action_Delete_All_Message = "player_messages/API_Action_Delete_All_Message";
    public const string API_Action_Add_Relationship_Point = "player_member_cards/API_Action_Add_Relationship_Point";
	/// <summary>
	/// The exp and energy payloads below are keyed by idSongLevel. The member-card exp variant adds
	/// idPlayerTeam and isUseCoupon.
	/// </summary>
	public const string API_Action_Update_Exp_Player = "players/API_Action_Update_Exp_Player";
	public const string API_Action_Update_Exp_Player_MemberCard = "player_teams/API_Action_Update_Exp_Player_MemberCard";
	public const string API_Action_Check_Condition_Challenge = "player_teams/API_Action_Check_Condition_Challenge";
	public const string API_Action_Use_Energy_Play = "players/API_Action_Use_Energy_Play";
	public const string API_Action_Add_Point_DailyQuest = "player_daily_quests/API_Action_Add_Point_DailyQuest";
	/// <summary>
	/// The finish check sits under challenges/ even though it is an action. Its payload,
	/// DataActionCheckFinishChallenge, carries only idChallenge.
	/// </summary>
	public const string API_Action_Check_Player_FinishChallenge = "challenges/API_Action_Check_Player_FinishChallenge";
	#endregion
	#region BaseSendData
	/// <summary>
	/// Base for request objects that may contribute a query fragment. Subclasses that take a query
	/// id override GetPath so that it writes path from their own field and then returns it through
	/// base.GetPath.
	/// </summary>
	[System.Serializable]
	public class BaseSendData{
		/// <summary>
		/// Protected, not public. Serializers that read only public fields leave it out of the
		/// payload, so it reaches the outside only through GetPath.
		/// </summary>
		protected string path;
		/// <summary>
		/// Starting path as "" means a subclass without an override returns the empty string from
		/// GetPath, not null.
		/// </summary>
		public BaseSendData(){
			path = "";
		}
		/// <summary>
		/// Each override shown assigns path before calling this getter, so a read returns the
		/// freshly built fragment and never a stale one.
		/// </summary>
		public virtual string GetPath{
			get{ return path; }
		}
	}
	#endregion

	#region API_DataList_AlbumPlay
	/// <summary>
	/// Each response wrapper keeps its payload in one public field named listData or data. A
	/// name-based JSON reader fills that field only when the incoming key has exactly that name.
	/// Otherwise the field keeps its default.
	/// </summary>
	[System.Serializable]
	public class DataListAlbumPlay {
		public List<DataStruct.DataAlbumPlay> listData;
	}
	#endregion
	#region API_DataList_Character
	[System.Serializable]
	public class DataListCharacter {
		public List<DataStruct.DataCharacter> listData;
	}
	#endregion
	#region API_DataList_MemberCard
	/// <summary>
	/// Shared member card catalogue. DataListStartMemberCard further down has the same element
	/// type.
	/// </summary>
	[System.Serializable]
	public class DataListMemberCard {
		public List<DataStruct.DataMemberCard> listData;
	}
	#endregion
	#region API_DataList_Gacha
	[System.Serializable]
	public class DataListGacha {
		public List<DataStruct.DataGacha> listData;
	}
	#endregion
	#region API_DataList_Challenge
	[System.Serializable]
	public class DataListChallenge {
		public List<DataStruct.DataChallenge> listData;
	}
	#endregion
	#region API_DataList_PromotionGacha
	[System.Serializable]
	public class DataListPromotionGacha {
		public List<DataStruct.DataPromotionGacha> listData;
	}
	#endregion
	#region API_DataList_BackgroundLobby
	/// <summary>
	/// The three typed item lists that follow hold background lobby, stage play and dub entries,
	/// each with its own DataStruct element type.
	/// </summary>
	[System.Serializable]
	public class DataListItemBackgroundLobby {
		public List<DataStruct.DataItemBackgroundLobby> listData;
	}
	#endregion
	#region API_DataList_DataListItemStagePlay
	[System.Serializable]
	public class DataListItemStagePlay {
		public List<DataStruct.DataItemStagePlay> listData;
	}
	#endregion
	#region API_DataList_DataListItemDub
	[System.Serializable]
	public class DataListItemDub {
		public List<DataStruct.DataItemDub> listData;
	}
	#endregion
	#region API_DataList_DataItem
	/// <summary>
	/// Holds generic DataStruct.DataItem entries, unlike the three typed item lists above it.
	/// </summary>
	[System.Serializable]
	public class DataListItem{
		public List<DataStruct.DataItem> listData;
	}
	#endregion
	#region API_DataList_LoginReward
	[System.Serializable]
	public class DataListLoginReward{
		public List<DataStruct.DataLoginReward> listData;
	}
	#endregion
	#region API_DataList_Achievement
	[System.Serializable]
	public class DataListAchievement{
		public List<DataStruct.DataAchievement> listData;
	}
	#endregion
	#region API_DataList_ItemDeal
	/// <summary>
	/// One wrapper type for the list responses of all seven item_deals/ list endpoints. Entries are
	/// DataStruct.DataItemDeal whatever the suffix.
	/// </summary>
	[System.Serializable]
	public class DataListItemDeal{
		public List<DataStruct.DataItemDeal> listData;
	}
	#endregion
	#region API_DataList_TreasureBox
	[System.Serializable]
	public class DataListTreasureBox{
		public List<DataStruct.DataTreasureBox> listData;
	}
	#endregion
	#region API_DataList_PackItem
	[System.Serializable]
	public class DataListPackItem{
		public List<DataStruct.DataPackItem> listData;
	}
	#endregion
	#region API_DataList_Start_MemberCard
	/// <summary>
	/// Same element type as DataListMemberCard, so code written for one list works on the other's
	/// entries.
	/// </summary>
	[System.Serializable]
	public class DataListStartMemberCard{
		public List<DataStruct.DataMemberCard> listData;
	}
	#endregion
	#region API_Data_ConstantValue
	/// <summary>
	/// Shares its name with DataStruct.DataConstantValue. Inside DataAPI the bare name means this
	/// wrapper, so the record type must be written with the DataStruct. prefix, as the field does.
	/// </summary>
	[System.Serializable]
	public class DataConstantValue{
		public DataStruct.DataConstantValue data;
	}
	#endregion

	#region API_Player_Data_Player
	/// <summary>
	/// Wraps a single player record in data rather than a list.
	/// </summary>
	[System.Serializable]
	public class PlayerDataPlayer {
		public DataStruct.DataPlayer data;
	}
	#endregion
	#region API_Player_DataList_AlbumPlay
	[System.Serializable]
	public class PlayerDataListAlbumPlay {
		public List<DataStruct.DataPlayerAlbumPlay> listData;
	}
	#endregion
	#region API_Player_PlayerDataListMemberCard
	[System.Serializable]
	public class PlayerDataListMemberCard{
		public List<DataStruct.DataPlayerMemberCard> listData;
	}
	#endregion
	#region API_Player_PlayerDataListTeam
	[System.Serializable]
	public class PlayerDataListTeam{
		public List<DataStruct.DataPlayerTeam> listData;
	}
	#endregion
	#region API_Player_PlayerDataListCharacter
	/// <summary>
	/// Same element type as DataListCharacter, DataStruct.DataCharacter, but kept as a separate
	/// wrapper class.
	/// </summary>
	[System.Serializable]
	public class PlayerDataListCharacter {
		public List<DataStruct.DataCharacter> listData;
	}
	#endregion
	#region API_Player_PlayerDataListChallenge
	[System.Serializable]
	public class PlayerDataListChallenge{
		public List<DataStruct.DataPlayerChallenge> listData;
	}
	#endregion
	#region API_Player_PlayerDataLoginReward
	[System.Serializable]
	public class PlayerDataLoginReward{
		public DataStruct.DataPlayerLoginReward data;
	}
	#endregion
	#region API_Player_PlayerDataDailyQuest
	[System.Serializable]
	public class PlayerDataDailyQuest{
		public DataStruct.DataPlayerDailyQuest data;
	}
	#endregion
	#region API_Player_PlayerDataListGift
	[System.Serializable]
	public class PlayerDataListGift{
		public List<DataStruct.DataPlayerGift> listData;
	}
	#endregion
	#region API_Player_PlayerDataListMessage
	[System.Serializable]
	public class PlayerDataListMessage{
		public List<DataStruct.DataPlayerMessage> listData;
	}
	#endregion
	#region API_Player_PlayerDataListAchievement
	[System.Serializable]
	public class PlayerDataListAchievement{
		public List<DataStruct.DataPlayerAchievement> listData;
	}
	#endregion
	#region API_Player_PlayerDataCheckUnlockAlbumPlay
	/// <summary>
	/// Single-record result wrapper for the album unlock check.
	/// </summary>
	[System.Serializable]
	public class PlayerDataCheckUnlockAlbumPlay{
		public DataStruct.DataPlayerCheckUnlockAlbumPlay data;
	}
	#endregion
	#region API_Player_PlayerDataItemReward
	/// <summary>
	/// Wraps DataStruct.DataItemReward in data, the same shape as DataItemReward further down.
	/// Either type can read the same JSON.
	/// </summary>
	[System.Serializable]
	public class PlayerDataItemReward{
		public DataStruct.DataItemReward data;
	}
	#endregion
	#region API_Player_PlayerDataCheckLoginReward
	[System.Serializable]
	public class PlayerDataCheckLoginReward{
		public DataStruct.DataPlayerCheckLoginReward data;
	}
	#endregion
	#region API_Player_DataList_CenterGreeting
	/// <summary>
	/// List of DataStruct.DataCenterGreeting entries fetched through a player_items/ endpoint.
	/// </summary>
	[System.Serializable]
	public class PlayerDataListCenterGreeting{
		public List<DataStruct.DataCenterGreeting> listData;
	}
	#endregion
	
	#region API_Login
	/// <summary>
	/// Same name as DataStruct.DataLogin. Unqualified inside DataAPI it refers to this wrapper.
	/// </summary>
	[System.Serializable]
	public class DataLogin{
		public DataStruct.DataLogin data;
	}
	/// <summary>
	/// Four string fields and no GetPath override, so GetPath returns "". Every field defaults to
	/// null until the caller sets it.
	/// </summary>
	[System.Serializable]
	public class DR_Login : BaseSendData{
		public string userType;
		public string imeiCode;
		public string idAuthen;
		public string platform;
	}
	#endregion
	#region API_Login_Token
	/// <summary>
	/// One token field and no GetPath override, so GetPath returns "".
	/// </summary>
	[System.Serializable]
	public class DR_LoginToken : BaseSendData{
		public string idToken;
	}
	#endregion
	
	#region API_Data_CardModel
	/// <summary>
	/// Wrapper with the same name as DataStruct.DataCardModel, which it holds in data.
	/// </summary>
	[System.Serializable]
	public class DataCardModel {
		public DataStruct.DataCardModel data;
	}
	/// <summary>
	/// With nameAssetBundle set to "asset_mc", the value of nameAssetBundleModel, GetPath gives
	/// "&amp;nameAssetBundle=asset_mc". The value is concatenated as it stands. A null value gives
	/// "&amp;nameAssetBundle=", because C# concatenation treats null as empty.
	/// </summary>
	[System.Serializable]
	public class DR_DataCardModel : BaseSendData{
		public string nameAssetBundle;
		public override string GetPath{
			// Reading GetPath overwrites the inherited path every time. The result therefore
			// follows the field's current value, not its value at construction, and two reads in a
			// row return the same string.
			get{ path = "&nameAssetBundle=" + nameAssetBundle; return base.GetPath; }
		}
	}
	#endregion

	#region API_DataList_SongPlay
	[System.Serializable]
	public class DataListSongPlay {
		public List<DataStruct.DataSongPlay> listData;
	}
	/// <summary>
	/// With idAlbumPlay "7", GetPath gives "&amp;idAlbumPlay=7". The leading '&amp;' means the
	/// fragment forms a valid query only when appended to a URL that already has a '?' part.
	/// </summary>
	[System.Serializable]
	public class DR_DataListSongPlay : BaseSendData{
		public string idAlbumPlay;
		public override string GetPath{
			get{ path = "&idAlbumPlay=" + idAlbumPlay; return base.GetPath; }
		}
	}
	/// <summary>
	/// Uses the query key idChallenge, the same key as DR_DataListRankingPlayerChallenge and
	/// DR_PlayerGetRankingChallenge.
	/// </summary>
	[System.Serializable]
	public class DR_DataListSongPlayChallenge : BaseSendData{
		public string idChallenge;
		public override string GetPath{
			get{ path = "&idChallenge=" + idChallenge; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_SongLevel
	[System.Serializable]
	public class DataListSongLevel {
		public List<DataStruct.DataSongLevel> listData;
	}
	/// <summary>
	/// With idSongPlay "3", GetPath gives "&amp;idSongPlay=3".
	/// </summary>
	[System.Serializable]
	public class DR_DataListSongLevel : BaseSendData{
		public string idSongPlay;
		public override string GetPath{
			get{ path = "&idSongPlay=" + idSongPlay; return base.GetPath; }
		}
	}
	#endregion
	#region API_Data_AchievementSong
	[System.Serializable]
	public class DataAchievementSong {
		public DataStruct.DataAchievementSong data;
	}
	/// <summary>
	/// Single-id lookup. GetPath gives "&amp;idAchievementSong=" followed by the id as written.
	/// </summary>
	[System.Serializable]
	public class DR_DataAchievementSong : BaseSendData{
		public string idAchievementSong;
		public override string GetPath{
			get{ path = "&idAchievementSong=" + idAchievementSong; return base.GetPath; }
		}
	}
	#endregion
	#region API_Data_CenterSkill
	[System.Serializable]
	public class DataCenterSkill{
		public DataStruct.DataCenterSkill data;
	}
	/// <summary>
	/// Single-id lookup. The query key matches the field name, idCenterSkill.
	/// </summary>
	[System.Serializable]
	public class DR_DataCenterSkill : BaseSendData{
		public string idCenterSkill;
		public override string GetPath{
			get{ path = "&idCenterSkill=" + idCenterSkill; return base.GetPath; }
		}
	}
	#endregion
	#region API_Data_PassiveSkill
	[System.Serializable]
	public class DataPassiveSkill{
		public DataStruct.DataPassiveSkill data;
	}
	/// <summary>
	/// Single-id lookup with the query key idPassiveSkill.
	/// </summary>
	[System.Serializable]
	public class DR_DataPassiveSkill : BaseSendData{
		public string idPassiveSkill;
		public override string GetPath{
			get{ path = "&idPassiveSkill=" + idPassiveSkill; return base.GetPath; }
		}
	}
	#endregion
	#region API_Data_EvolutionCard
	[System.Serializable]
	public class DataEvolutionCard{
		public DataStruct.DataEvolutionCard data;
	}
	/// <summary>
	/// Single-id lookup with the query key idEvolutionCard.
	/// </summary>
	[System.Serializable]
	public class DR_DataEvolutionCard : BaseSendData{
		public string idEvolutionCard;
		public override string GetPath{
			get{ path = "&idEvolutionCard=" + idEvolutionCard; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_RankReward
	[System.Serializable]
	public class DataListRankReward{
		public List<DataStruct.DataRankReward> listData;
	}
	/// <summary>
	/// Has no GetPath override, so GetPath returns "", and the ids are carried only in the public
	/// listIdRankReward field. No constructor creates the list, so a new instance holds null there
	/// until the caller assigns one.
	/// </summary>
	[System.Serializable]
	public class DR_DataListRankReward : BaseSendData{
		public List<string> listIdRankReward;
	}
	#endregion
	#region API_Data_Promotion_Gacha
	[System.Serializable]
	public class DataPromotionGacha{
		public DataStruct.DataPromotionGacha data;
	}
	/// <summary>
	/// Single-id lookup. GetPath gives "&amp;idPromotionGacha=" followed by the id.
	/// </summary>
	[System.Serializable]
	public class DR_DataPromotionGacha : BaseSendData{
		public string idPromotionGacha;
		public override string GetPath{
			get{ path = "&idPromotionGacha=" + idPromotionGacha; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_ItemReward
	[System.Serializable]
	public class DataListItemReward{
		public List<DataStruct.DataItemReward> listData;
	}
	/// <summary>
	/// Same pattern as DR_DataListRankReward: GetPath returns "", and listIdItemReward is null on a
	/// new instance until it is assigned.
	/// </summary>
	[System.Serializable]
	public class DR_DataListItemReward : BaseSendData{
		public List<string> listIdItemReward;
	}
	#endregion
	#region API_Data_Login_Reward
	[System.Serializable]
	public class DataLoginReward {
		public DataStruct.DataLoginReward data;
	}
	/// <summary>
	/// Single-id lookup with the query key idLoginReward.
	/// </summary>
	[System.Serializable]
	public class DR_DataLoginReward : BaseSendData{
		public string idLoginReward;
		public override string GetPath{
			get{ path = "&idLoginReward=" + idLoginReward; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_Item_Voice_Member
	[System.Serializable]
	public class DataListItemVoiceMember{
		public List<DataStruct.DataItemVoiceMember> listData;
	}
	/// <summary>
	/// This and the three request classes after it all build "&amp;idCharacter=" plus the id; with
	/// idCharacter "12" each gives "&amp;idCharacter=12". The fragment is the same whatever the
	/// type, so the caller pairs each object with its matching API_ constant.
	/// </summary>
	[System.Serializable]
	public class DR_DataListItemVoiceMember : BaseSendData{
		public string idCharacter;
		public override string GetPath{
			get{ path = "&idCharacter=" + idCharacter; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_Item_Emotion_Member
	[System.Serializable]
	public class DataListItemEmotionMember{
		public List<DataStruct.DataItemEmotionMember> listData;
	}
	[System.Serializable]
	public class DR_DataListItemEmotionMember : BaseSendData{
		public string idCharacter;
		public override string GetPath{
			get{ path = "&idCharacter=" + idCharacter; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_Item_VictoryPose_Member
	[System.Serializable]
	public class DataListItemVictoryPoseMember{
		public List<DataStruct.DataItemVictoryPoseMember> listData;
	}
	[System.Serializable]
	public class DR_DataListItemVictoryPoseMember : BaseSendData{
		public string idCharacter;
		public override string GetPath{
			get{ path = "&idCharacter=" + idCharacter; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_CostumeMember
	/// <summary>
	/// Holds DataStruct.DataCardCostume entries, the same element type as
	/// PlayerDataListCostumeMember.
	/// </summary>
	[System.Serializable]
	public class DataListCostumeMember{
		public List<DataStruct.DataCardCostume> listData;
	}
	[System.Serializable]
	public class DR_DataListCostumeMember : BaseSendData{
		public string idCharacter;
		public override string GetPath{
			get{ path = "&idCharacter=" + idCharacter; return base.GetPath; }
		}
	}
	#endregion
	#region API_Data_RewardChallenge
	[System.Serializable]
	public class DataRewardChallenge {
		public DataStruct.DataRewardChallenge data;
	}
	[System.Serializable]
	public class DR_DataRewardChallenge : BaseSendData{
		public string idRewardChallenge;
		public override string GetPath{
			get{ path = "&idRewardChallenge=" + idRewardChallenge; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_RankingPlayerChallenge
	[System.Serializable]
	public class DataListRankingPlayerChallenge{
		public List<DataStruct.DataRankingPlayerChallenge> listData;
	}
	/// <summary>
	/// The query key is idChallenge, the same as the song-play-by-challenge request.
	/// </summary>
	[System.Serializable]
	public class DR_DataListRankingPlayerChallenge : BaseSendData{
		public string idChallenge;
		public override string GetPath{
			get{ path = "&idChallenge=" + idChallenge; return base.GetPath; }
		}
	}
	#endregion
	#region API_DataList_RankingPlayerSongLevel
	/// <summary>
	/// The constructor creates an empty list, so a new instance has Count 0 rather than a null
	/// list. rankingPlayer stays 0 until it is set.
	/// </summary>
	[System.Serializable]
	public class DataListRankingPlayerSongLevel{
		public List<DataStruct.DataRankingPlayerSongLevel> listData;
		public int rankingPlayer;
		public DataListRankingPlayerSongLevel(){
			listData = new List<DataStruct.DataRankingPlayerSongLevel>();
		}
	}
	/// <summary>
	/// Uses the query key idSongLevel, the same key as DR_PlayerDataSongLevel.
	/// </summary>
	[System.Serializable]
	public class DR_DataListRankingPlayerSongLevel : BaseSendData{
		public string idSongLevel;
		public override string GetPath{
			get{ path = "&idSongLevel=" + idSongLevel; return base.GetPath; }
		}
	}
	#endregion

	#region API_Player_DataList_SongPlay
	[System.Serializable]
	public class PlayerDataListSongPlay {
		public List<DataStruct.DataPlayerSongPlay> listData;
	}
	/// <summary>
	/// With idPlayerAlbumPlay "p5", GetPath gives "&amp;idPlayerAlbumPlay=p5".
	/// </summary>
	[System.Serializable]
	public class DR_PlayerDataListSongPlay : BaseSendData{
		public string idPlayerAlbumPlay;
		public override string GetPath{
			get{ path = "&idPlayerAlbumPlay=" + idPlayerAlbumPlay; return base.GetPath; }
		}
	}
	#endregion
	#region API_Player_DataList_SongLevel
	[System.Serializable]
	public class PlayerDataListSongLevel {
		public List<DataStruct.DataPlayerSongLevel> listData;
	}
	/// <summary>
	/// Query key idPlayerSongPlay, one level below the album-play request above.
	/// </summary>
	[System.Serializable]
	public class DR_PlayerDataListSongLevel : BaseSendData{
		public string idPlayerSongPlay;
		public override string GetPath{
			get{ path = "&idPlayerSongPlay=" + idPlayerSongPlay; return base.GetPath; }
		}
	}
	#endregion
	#region API_Player_Data_SongLevel
	[System.Serializable]
	public class PlayerDataSongLevel {
		public DataStruct.DataPlayerSongLevel data;
	}
	/// <summary>
	/// Fetches one player song level. The result wrapper holds a single record in data.
	/// </summary>
	[System.Serializable]
	public class DR_PlayerDataSongLevel : BaseSendData{
		public string idSongLevel;
		public override string GetPath{
			get{ path = "&idSongLevel=" + idSongLevel; return base.GetPath; }
		}
	}
	#endregion
	#region API_Player_DataList_Item_Voice_Member
	/// <summary>
	/// Sits in the voice region but is the only wrapper here for lists of
	/// DataStruct.DataPlayerItem. The emotion and victory pose regions that follow declare request
	/// types only.
	/// </summary>
	[System.Serializable]
	public class PlayerDataListItem {
		public List<DataStruct.DataPlayerItem> listData;
	}
	[System.Serializable]
	public class DR_PlayerDataListItemVoiceMember : BaseSendData{
		public string idCharacter;
		public override string GetPath{
			get{ path = "&idCharacter=" + idCharacter; return base.GetPath; }
		}
	}
	#endregion
	#region API_Player_DataList_Item_Emotion_Member
	/// <summary>
	/// Builds "&amp;idCharacter=" plus the id, the same fragment as the voice request.
	/// </summary>
	[System.Serializable]
	public class DR_PlayerDataListItemEmotionMember : BaseSendData{
		public string idCharacter;
		public override string GetPath{
			get{ path = "&idCharacter=" + idCharacter; return base.GetPath; }
		}
	}
	#endregion
	#region API_Player_DataList_Item_VictoryPose_Member
	/// <summary>
	/// Same fragment shape as the two requests above, keyed by idCharacter.
	/// </summary>
	[System.Serializable]
	public class DR_PlayerDataListItemVictoryPoseMember : BaseSendData{
		public string idCharacter;
		public override string GetPath{
			get{ path = "&idCharacter=" + idCharacter; return base.GetPath; }
		}
	}
	#endregion
	#region API_Player_DataList_Costume_Member
	/// <summary>
	/// Same DataStruct.DataCardCostume element type as the shared DataListCostumeMember.
	/// </summary>
	[System.Serializable]
	public class PlayerDataListCostumeMember{
		public List<DataStruct.DataCardCostume> listData;
	}
	[System.Serializable]
	public class DR_PlayerDataListCostumeMember : BaseSendData{
		public string idCharacter;
		public override string GetPath{
			get{ path = "&idCharacter=" + idCharacter; return base.GetPath; }
		}
	}
	#endregion
	#region API_Player_Action_Gacha_Card_Member
	/// <summary>
	/// Holds DataStruct.DataPlayerMemberCard entries, the same element type as
	/// PlayerDataListMemberCard.
	/// </summary>
	[System.Serializable]
	public class PlayerDataListCardGacha{
		public List<DataStruct.DataPlayerMemberCard> listData;
	}
	/// <summary>
	/// No GetPath override, so GetPath returns "", and every value is carried in public fields.
	/// amountGacha defaults to 0 and both ids default to null until they are set.
	/// </summary>
	[System.Serializable]
	public class DR_ActionGachaCardMember : BaseSendData{
		public string idGacha;
		public string idChoiceItemGacha;
		public int amountGacha;
	}
	#endregion
	#region API_Player_Action_Buy_TreasureBox
	/// <summary>
	/// This and the next three action requests each carry one id in a public field. None overrides
	/// GetPath, so each returns "".
	/// </summary>
	[System.Serializable]
	public class DR_ActionBuyTreasureBox : BaseSendData{
		public string idTreasureBox;
	}
	#endregion
	#region API_Player_Action_Buy_PackItem
	[System.Serializable]
	public class DR_ActionBuyPackItem : BaseSendData{
		public string idPackItem;
	}
	#endregion
	#region API_Player_Action_View_Message
	[System.Serializable]
	public class DR_ActionViewMessage : BaseSendData{
		public string idPlayerMessage;
	}
	#endregion
	#region API_Player_Action_Collect_Achievement
	[System.Serializable]
	public class DR_ActionCollectAchievement : BaseSendData{
		public string idPlayerAchievement;
	}
	#endregion
	#region API_Player_Action_Collect_DailyQuest
	/// <summary>
	/// Same shape as PlayerDataItemReward. Unqualified inside DataAPI, the name means this wrapper,
	/// not DataStruct.DataItemReward.
	/// </summary>
	[System.Serializable]
	public class DataItemReward {
		public DataStruct.DataItemReward data;
	}
	/// <summary>
	/// Carries two ids at once, the player's daily quest entry and the quest itself. GetPath
	/// returns "".
	/// </summary>
	[System.Serializable]
	public class DR_ActionCollectDailyQuest : BaseSendData{
		public string idPlayerDailyQuest;
		public string idQuest;
	}
	#endregion
	#region API_Player_Action_Drop_Item_Reward
	/// <summary>
	/// No GetPath override. isUseCoupon defaults to false, and coinBonus and missNote default to 0
	/// unless they are assigned.
	/// </summary>
	[System.Serializable]
	public class DR_ActionDropItemReward : BaseSendData{
		public string idSongLevel;
		public bool isUseCoupon;
		public int coinBonus;
		public int missNote;
	}
	#endregion
	#region API_Player_Action_Check_Item_Reward_SkillPlay
	/// <summary>
	/// Carries only idSongLevel, in a public field. GetPath returns "".
	/// </summary>
	[System.Serializable]
	public class DR_ActionCheckItemRewardSkillPlay : BaseSendData{
		public string idSongLevel;
	}
	#endregion
	#region API_Player_Get_Ranking_Challenge
	[System.Serializable]
	public class PlayerGetRankingChallenge{
		public DataStruct.DataGetPlayerRanking data;
	}
	/// <summary>
	/// With idChallenge "c1", GetPath gives "&amp;idChallenge=c1". The result wrapper
	/// PlayerGetRankingChallenge holds one record in data.
	/// </summary>
	[System.Serializable]
	public class DR_PlayerGetRankingChallenge : BaseSendData{
		public string idChallenge;
		public override string GetPath{
			get{ path = "&idChallenge=" + idChallenge; return base.GetPath; }
		}
	}
	#endregion
	#region API_Player_Action_Craft_Item
	/// <summary>
	/// Wrapper named like DataStruct.DataPlayerItem, holding one such record in data.
	/// </summary>
	[System.Serializable]
	public class DataPlayerItem {
		public DataStruct.DataPlayerItem data;
	}
	/// <summary>
	/// No GetPath override, so GetPath returns "", and the selection is carried in idItemSelect and
	/// listItemCraft.
	/// </summary>
	[System.Serializable]
	public class DR_ActionCraftItem : BaseSendData{
		/// <summary>
		/// The nested type needs its own [System.Serializable] so that field-based serializers
		/// include the list's entries. Each entry pairs one idPlayerItem with an int amount.
		/// </summary>
		[System.Serializable]
		public class DataItemCraft{
			public string idPlayerItem;
			public int amount;
		}
		public string idItemSelect;
		public List<DataItemCraft> listItemCraft;
		/// <summary>
		/// Starts listItemCraft as an empty list, so entries can be added straight away. Two
		/// entries such as ("a", 3) and ("b", 1) give Count 2.
		/// </summary>
		public DR_ActionCraftItem(){
			listItemCraft = new List<DataItemCraft>();
		}
	}
	#endregion
	#region API_Player_Action_ClaimCode
	/// <summary>
	/// Carries the typed code in codeClaim. GetPath returns "".
	/// </summary>
	[System.Serializable]
	public class DR_ActionClaimCode : BaseSendData{
		public string codeClaim;
	}
	#endregion
	#region API_Player_Action_Get_RewardChallenge
	[System.Serializable]
	public class DR_ActionGetRewardChallenge : BaseSendData{
		public string idPlayerChallenge;
	}
	#endregion
	#region API_Action_Upgrade_Level_Member
	/// <summary>
	/// Plain payload with no GetPath. The constructor leaves listIdPlayerMemberCard empty rather
	/// than null. One id names the card being upgraded, and the list holds the other card ids sent
	/// with it.
	/// </summary>
	[System.Serializable]
	public class DataActionUpgradeLevelMember {
		public string idPlayerMemberCardUpgrade;
		public List<string> listIdPlayerMemberCard;
		public DataActionUpgradeLevelMember(){
			listIdPlayerMemberCard = new List<string>();
		}
	}
	#endregion
	#region API_Action_Enhance_Member
	/// <summary>
	/// Two ids, the card being enhanced and the card used for it, both null until they are set.
	/// </summary>
	[System.Serializable]
	public class DataActionEnhanceMember {
		public string idPlayerMemberCardEnhance;
		public string idCardEnhanceUse;
	}
	#endregion
	#region API_Action_Evolution_Member
	[System.Serializable]
	public class DataActionEvolutionMember {
		public string idPlayerMemberCardEvolution;
	}
	#endregion
	#region API_Action_Sell_Member
	/// <summary>
	/// The constructor creates an empty id list, so a sell request built without additions sends an
	/// empty list, not null.
	/// </summary>
	[System.Serializable]
	public class DataActionSellMember {
		public List<string> listIdPlayerMemberCard;
		public DataActionSellMember(){
			listIdPlayerMemberCard = new List<string>();
		}
	}
	#endregion
	#region API_Action_Switch_Member_Team
	/// <summary>
	/// Three ids describe the swap: the team, the member currently in it and the member taken from
	/// storage.
	/// </summary>
	[System.Serializable]
	public class DataActionSwitchMemberTeam {
		public string idTeamSwitch;
		public string idMemberInTeam;
		public string idMemberInStore;
	}
	#endregion
	#region API_Action_Clear_Member_Team
	[System.Serializable]
	public class DataActionClearMemberTeam {
		public string idTeamClear;
	}
	#endregion
	#region API_Action_Edit_Name_Team
	/// <summary>
	/// Carries the team id with the new name text, as entered.
	/// </summary>
	[System.Serializable]
	public class DataActionEditNameTeam {
		public string idTeamEdit;
		public string strNameEdit;
	}
	#endregion
	#region API_Action_Edit_Name_Producer
	[System.Serializable]
	public class DataActionEditNameProducer {
		public string strNameEdit;
	}
	#endregion
	#region API_Action_Change_Card_Profile
	/// <summary>
	/// Holds idCardProfileChange for the endpoint whose path ends in
	/// API_Action_Change_Card_Profile.
	/// </summary>
	[System.Serializable]
	public class DataActionChangeCardProfile {
		public string idCardProfileChange;
	}
	#endregion
	#region API_Action_Use_Item_Energy
	[System.Serializable]
	public class DataActionUseItemEnergy {
		public string idPlayerItem;
	}
	#endregion
	#region API_Action_Use_Item_Coupon
	/// <summary>
	/// Both coupon ids travel in one payload. A null field means that coupon was not set by the
	/// caller.
	/// </summary>
	[System.Serializable]
	public class DataActionUseItemCoupon {
		public string idItemCouponExp;
		public string idItemCouponCoin;
	}
	#endregion
	#region API_Action_Gift_GetItem
	/// <summary>
	/// The constructor initializes listIdPlayerGift, so several gift ids can be added before
	/// sending.
	/// </summary>
	[System.Serializable]
	public class DataActionGiftGetItem {
		public List<string> listIdPlayerGift;
		public DataActionGiftGetItem(){
			listIdPlayerGift = new List<string>();
		}
	}
	#endregion
	#region API_Action_Switch_Lock_MemberCard
	/// <summary>
	/// isLock defaults to false. The caller sets it explicitly to choose lock or unlock.
	/// </summary>
	[System.Serializable]
	public class DataActionSwitchLockMemberCard {
		public string idPlayerMemberCard;
		public bool isLock;
	}
	#endregion
	#region API_Action_Buy_Item
	/// <summary>
	/// Sits in a region of its own (API_Action_Buy_Item) and carries only idItemDeal.
	/// </summary>
	[System.Serializable]
	public class DataActionBuyItem {
		public string idItemDeal;
	}
	#endregion
	#region API_Action_Select_Start_Member
	[System.Serializable]
	public class DataActionSelectStartMember {
		public string idMemberCard;
	}
	#endregion
    #region API_Action_Change_Character_Lobby
	/// <summary>
	/// Pairs the lobby character with a costume id in one payload.
	/// </summary>
	[System.Serializable]
	public class DataActionChangeCharacterLobby {
		public string idCharacter;
        public string idCardCostume;
	}
	#endregion
	#region API_Action_Change_Background_Lobby
	[System.Serializable]
	public class DataActionChangeBackgroundLobby {
		public string idBackgroundLobby;
	}
	#endregion
	#region API_Action_Change_Dub
	[System.Serializable]
	public class DataActionChangeDub {
		public string idDub;
	}
	#endregion
	#region API_Action_Change_StagePlay
	[System.Serializable]
	public class DataActionChangeStagePlay {
		public string idStagePlay;
	}
	#endregion
	#region API_Action_Add_ScorePlay
	/// <summary>
	/// Score payload for album play. score and combo are plain ints with no range check here.
	/// </summary>
	[System.Serializable]
	public class DataActionAddScorePlay {
		public string idPlayerAlbumPlay;
		public string idSongPlay;
		public string idSongLevel;
		public int score;
		public int combo;
	}
	#endregion
	#region API_Action_Add_ScoreChallenge
	/// <summary>
	/// Same fields as DataActionAddScorePlay except that idChallenge replaces idPlayerAlbumPlay.
	/// </summary>
	[System.Serializable]
	public class DataActionAddScoreChallenge {
		public string idChallenge;
		public string idSongPlay;
		public string idSongLevel;
		public int score;
		public int combo;
	}
	#endregion
	#region API_Action_Auto_Team
	/// <summary>
	/// indexAutoTeam is an int that defaults to 0, so an unset index is sent as 0.
	/// </summary>
	[System.Serializable]
	public class DataActionAutoTeam {
		public int indexAutoTeam;
		public string idPlayerTeam;
		public string idLinkEvent;
	}
	#endregion
	#region API_Action_Add_Relationship_Point
	/// <summary>
	/// The constructor gives an empty id list ready for additions.
	/// </summary>
	[System.Serializable]
	public class DataActionAddRelationshipPoint {
		public List<string> listIdPlayerMemberCard;
		public DataActionAddRelationshipPoint(){
			listIdPlayerMemberCard = new List<string>();
		}
	}
	#endregion
	#region API_Action_Update_Exp_Player
	[System.Serializable]
	public class DataActionUpdateExpPlayer {
		public string idSongLevel;
	}
	#endregion
	#region API_Action_API_Action_Update_Exp_Player_MemberCard
	/// <summary>
	/// Extends the song-level exp payload with a team id and a coupon flag that defaults to false.
	/// </summary>
	[System.Serializable]
	public class DataActionUpdateExpPlayerMemberCard {
		public string idSongLevel;
		public string idPlayerTeam;
		public bool isUseCoupon;
	}
	#endregion
	#region API_Action_Check_Condition_Challenge
	/// <summary>
	/// Pairs a condition id with the team it is checked against.
	/// </summary>
	[System.Serializable]
	public class DataActionCheckConditionChallenge {
		public string idConditionChallenge;
		public string idPlayerTeam;
	}
	#endregion
	#region API_Action_Use_Energy_Play
	[System.Serializable]
	public class DataActionUseEnergyPlay {
		public string idSongLevel;
	}
	#endregion
	#region API_Action_Add_Point_DailyQuest
	/// <summary>
	/// The constructor creates an empty list of DataStruct.DataPointDailyQuest entries, so points
	/// can be appended one by one.
	/// </summary>
	[System.Serializable]
	public class DataActionAddPointDailyQuest {
		public List<DataStruct.DataPointDailyQuest> listData;
		public DataActionAddPointDailyQuest(){
			listData = new List<DataStruct.DataPointDailyQuest>();
		}
	}
	#endregion
	#region API_Action_Check_Player_FinishChallenge
	[System.Serializable]
	public class DataActionCheckFinishChallenge {
		public string idChallenge;
	}
	#endregion

	#region API_Player_GetScoreAchievement
	/// <summary>
	/// Holds a list of full DataStruct.DataPlayer records, unlike PlayerDataPlayer's single record.
	/// </summary>
	[System.Serializable]
	public class DataListPlayer {
		public List<DataStruct.DataPlayer> listData;
	}
	#endregion
	#region API_Player_GetScoreChallenge
	/// <summary>
	/// Same element type as PlayerDataListChallenge, DataStruct.DataPlayerChallenge, in a separate
	/// wrapper.
	/// </summary>
	[System.Serializable]
	public class DataListPlayerChallenge {
		public List<DataStruct.DataPlayerChallenge> listData;
	}
	#endregion
	#region API_DataList_ClaimCode
	/// <summary>
	/// Wraps a list of DataStruct.DataClaimCode entries in listData.
	/// </summary>
	[System.Serializable]
	public class DataListClaimCode {
		public List<DataStruct.DataClaimCode> listData;
	}
	#endregion
}
