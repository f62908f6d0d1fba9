/*
 * Routes string API names to local handler methods in place of a network call. _SendDataAPI sends
 * a player action to its handler and returns that handler's bool. _SendRequestData and
 * _SendRequestDataPlayer build a response wrapper from a request object, and _GetDataTable builds
 * whole tables that need no request. Each getter puts a Get method's result into a DataAPI
 * container, then returns what SetDataClient gives back for a key, which is usually the bare API
 * name. _GetDataTable and the three per-character item lists check Bank.ClientData first, and a
 * name that no branch matches yields false or default(T).
 */
using UnityEngine;
using LitJson;

// ================================
// Quản lý cấc hàm get và send
// _nameAPI : tên API
// _dataRequest : Data cần để get Data API
// _dataAction : Data gửi lên API
// ================================

public partial class GenerateMockupDataStruck
{
    /// <summary>
    /// Gửi action lên API
    /// </summary>
    /// <returns><c>true</c>, if API was gotten, <c>false</c> otherwise.</returns>
    /// <param name="_nameAPI">Name API.</param>
    /// <param name="_idPlayer">Id player.</param>
    /// <param name="_dataAction">Data action.</param>
    protected bool _SendDataAPI<T>(string _nameAPI, string _idPlayer, T _dataAction)
    {
        // API
        if (_nameAPI == "player_member_cards/API_Action_Upgrade_Level_Member")
        {

            // Each route casts the generic payload through object to the concrete action type,
            // because C# does not convert an unconstrained T to a specific type directly. The cast
            // is checked only at run time. If a caller pairs this name with a payload of another
            // type, the cast throws InvalidCastException instead of returning false. The route
            // name string is the only selector, so it must match exactly, including case and the
            // prefix before the slash.
            return ActionUpgradeLevelMember(_idPlayer, (DataAPI.DataActionUpgradeLevelMember)(object)_dataAction);

        }
        else if (_nameAPI == "player_member_cards/API_Action_Enhance_Member")
        {
            // Like the other action branches, this one returns the handler's bool unchanged. This
            // method does no checking of _idPlayer or of the payload before handing them over.
            return ActionEnhanceMember(_idPlayer, (DataAPI.DataActionEnhanceMember)(object)_dataAction);

        }
        else if (_nameAPI == "player_member_cards/API_Action_Evolution_Member")
        {
            return ActionEvolutionMember(_idPlayer, (DataAPI.DataActionEvolutionMember)(object)_dataAction);

        }
        else if (_nameAPI == "player_member_cards/API_Action_Sell_Member")
        {
            return ActionSellMember(_idPlayer, (DataAPI.DataActionSellMember)(object)_dataAction);

        }
        else if (_nameAPI == "player_teams/API_Action_Switch_Member_Team")
        {
            return ActionSwitchMemberTeam(_idPlayer, (DataAPI.DataActionSwitchMemberTeam)(object)_dataAction);

        }
        else if (_nameAPI == "player_teams/API_Action_Clear_Member_Team")
        {
            return ActionClearMemberTeam(_idPlayer, (DataAPI.DataActionClearMemberTeam)(object)_dataAction);

        }
        else if (_nameAPI == "player_teams/API_Action_Edit_Name_Team")
        {
            return ActionEditNameTeam(_idPlayer, (DataAPI.DataActionEditNameTeam)(object)_dataAction);

        }
        else if (_nameAPI == "players/API_Action_Edit_Name_Producer")
        {
            return ActionEditNameProducer(_idPlayer, (DataAPI.DataActionEditNameProducer)(object)_dataAction);

        }
        else if (_nameAPI == "players/API_Action_Change_Card_Profile")
        {
            return ActionChangeCardProfile(_idPlayer, (DataAPI.DataActionChangeCardProfile)(object)_dataAction);

        }
        else if (_nameAPI == "player_items/API_Action_Use_Item_Coupon")
        {
            return ActionUseItemCoupon(_idPlayer, (DataAPI.DataActionUseItemCoupon)(object)_dataAction);

        }
        else if (_nameAPI == "player_items/API_Action_Use_Item_Energy")
        {
            return ActionUseItemEnergy(_idPlayer, (DataAPI.DataActionUseItemEnergy)(object)_dataAction);

        }
        else if (_nameAPI == "player_gifts/API_Action_Gift_GetItem")
        {
            return ActionGiftGetItem(_idPlayer, (DataAPI.DataActionGiftGetItem)(object)_dataAction);

        }
        else if (_nameAPI == "player_member_cards/API_Action_Switch_Lock_MemberCard")
        {
            return ActionSwitchLockMemberCard(_idPlayer, (DataAPI.DataActionSwitchLockMemberCard)(object)_dataAction);

        }
        else if (_nameAPI == "item_deals/API_Action_Buy_Diamond")
        {
            // Seven shop routes, from Buy_Diamond through Buy_Dub, share DataAPI.DataActionBuyItem
            // as their payload, so the payload alone cannot tell them apart. Only the route name
            // decides which buy handler receives it. A DataActionBuyItem passed under another buy
            // name runs that other handler with no cast error.
            return ActionBuyDiamond(_idPlayer, (DataAPI.DataActionBuyItem)(object)_dataAction);

        }
        else if (_nameAPI == "item_deals/API_Action_Buy_Coin")
        {
            return ActionBuyCoin(_idPlayer, (DataAPI.DataActionBuyItem)(object)_dataAction);

        }
        else if (_nameAPI == "item_deals/API_Action_Buy_Energy")
        {
            return ActionBuyEnergy(_idPlayer, (DataAPI.DataActionBuyItem)(object)_dataAction);

        }
        else if (_nameAPI == "item_deals/API_Action_Buy_Coupon")
        {
            return ActionBuyCupon(_idPlayer, (DataAPI.DataActionBuyItem)(object)_dataAction);

        }
        else if (_nameAPI == "item_deals/API_Action_Buy_BackgroundLobby")
        {
            return ActionBuyBackgroundLobby(_idPlayer, (DataAPI.DataActionBuyItem)(object)_dataAction);

        }
        else if (_nameAPI == "item_deals/API_Action_Buy_StagePlay")
        {
            return ActionBuyStagePlay(_idPlayer, (DataAPI.DataActionBuyItem)(object)_dataAction);

        }
        else if (_nameAPI == "item_deals/API_Action_Buy_Dub")
        {
            return ActionBuyDub(_idPlayer, (DataAPI.DataActionBuyItem)(object)_dataAction);

        }
        else if (_nameAPI == "player_member_cards/API_Action_Select_Start_Member")
        {
            return ActionSelectStartMember(_idPlayer, (DataAPI.DataActionSelectStartMember)(object)_dataAction);

        }
        else if (_nameAPI == "players/API_Action_Change_Character_Lobby")
        {
            return ActionChangeCharacterLobby(_idPlayer, (DataAPI.DataActionChangeCharacterLobby)(object)_dataAction);

        }
        else if (_nameAPI == "players/API_Action_Change_Background_Lobby")
        {
            return ActionChangeBackgroundLobby(_idPlayer, (DataAPI.DataActionChangeBackgroundLobby)(object)_dataAction);

        }
        else if (_nameAPI == "players/API_Action_Change_Dub")
        {
            return ActionChangeDub(_idPlayer, (DataAPI.DataActionChangeDub)(object)_dataAction);

        }
        else if (_nameAPI == "players/API_Action_Change_StagePlay")
        {
            return ActionChangeStagePlay(_idPlayer, (DataAPI.DataActionChangeStagePlay)(object)_dataAction);

        }
        else if (_nameAPI == "player_song_plays/API_Action_Add_ScorePlay")
        {
            // Score posting for normal play and for challenges uses separate payload types. A
            // caller must use the name that matches the payload it built, or the cast throws.
            return ActionAddScorePlay(_idPlayer, (DataAPI.DataActionAddScorePlay)(object)_dataAction);

        }
        else if (_nameAPI == "player_challenges/API_Action_Add_ScoreChallenge")
        {
            return ActionAddScoreChallenge(_idPlayer, (DataAPI.DataActionAddScoreChallenge)(object)_dataAction);

        }
        else if (_nameAPI == "player_teams/API_Action_Auto_Team")
        {
            return ActionAutoTeam(_idPlayer, (DataAPI.DataActionAutoTeam)(object)_dataAction);

        }
        else if (_nameAPI == "player_messages/API_Action_Delete_All_Message")
        {
            // This is the only route that ignores _dataAction. No cast runs, so any payload,
            // including null or default(T), is accepted, and only _idPlayer reaches the handler.
            return ActionDeleteAllMessage(_idPlayer);

        }
        else if (_nameAPI == "player_member_cards/API_Action_Add_Relationship_Point")
        {
            return ActionAddRelationshipPoint(_idPlayer, (DataAPI.DataActionAddRelationshipPoint)(object)_dataAction);

        }
        else if (_nameAPI == "players/API_Action_Update_Exp_Player")
        {
            return ActionUpdateExpPlayer(_idPlayer, (DataAPI.DataActionUpdateExpPlayer)(object)_dataAction);

        }
        else if (_nameAPI == "player_teams/API_Action_Update_Exp_Player_MemberCard")
        {
            // This route sits under the player_teams prefix but takes a
            // DataActionUpdateExpPlayerMemberCard payload. Callers must use the prefix exactly as
            // written here, because matching compares the whole string.
            return ActionUpdateExpPlayerMemberCard(_idPlayer, (DataAPI.DataActionUpdateExpPlayerMemberCard)(object)_dataAction);

        }
        else if (_nameAPI == "player_teams/API_Action_Check_Condition_Challenge")
        {
            return ActionCheckConditionChallenge(_idPlayer, (DataAPI.DataActionCheckConditionChallenge)(object)_dataAction);

        }
        else if (_nameAPI == "players/API_Action_Use_Energy_Play")
        {
            return ActionUseEnergyPlay(_idPlayer, (DataAPI.DataActionUseEnergyPlay)(object)_dataAction);

        }
        else if (_nameAPI == "player_daily_quests/API_Action_Add_Point_DailyQuest")
        {
            return ActionAddPointDailyQuest(_idPlayer, (DataAPI.DataActionAddPointDailyQuest)(object)_dataAction);

        }
        else if (_nameAPI == "challenges/API_Action_Check_Player_FinishChallenge")
        {
            return ActionCheckFinishChallenge(_idPlayer, (DataAPI.DataActionCheckFinishChallenge)(object)_dataAction);

        }

        // A name that matches no branch falls through to false, which the caller cannot tell apart
        // from a handler that returned false. A new action needs its own branch above, with its
        // own payload cast.
        return false;
    }

    // ================================
    // Hàm dùng chung
    // Dùng cho các tham số trùng nhau
    // ================================

    /// <summary>
    /// Lấy data theo yêu cầu request - Data giống nhau ở các trường API
    /// </summary>
    /// <returns>The data request.</returns>
    /// <param name="_nameAPI">Name API.</param>
    /// <param name="_dataRequest">Data request.</param>
    protected T _SendRequestData<T, S>(string _nameAPI, S _dataRequest)
    {
        // API
        // Data user_informations
        if (_nameAPI == "user_informations/API_Login")
        {
            // Each request branch follows the same three steps. It creates the DataAPI wrapper for
            // the response, fills its data or listData field from a Get method given the cast
            // request, and returns what SetDataClient gives back for that wrapper. Unlike
            // _GetDataTable, nothing in this method reads Bank.ClientData first, so every call
            // runs the Get method again.
            var _data = new DataAPI.DataLogin();
            // The request is cast from S through object. A request of any type other than
            // DataAPI.DR_Login throws InvalidCastException here.
            _data.data = GetLogin((DataAPI.DR_Login)(object)_dataRequest);

            // The wrapper is cast to T through object before SetDataClient sees it. T must
            // therefore be DataAPI.DataLogin, or a type it derives from or implements, and any
            // other T throws InvalidCastException. The key is the bare API name, with no part of
            // the request in it.
            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_Login_Token
        else if (_nameAPI == "user_informations/API_Login_Token")
        {
            var _data = new DataAPI.DataLogin();
            // The token login fills the same DataLogin wrapper as the plain login above, so
            // callers of either name receive one type. Only the request type and the Get method
            // differ.
            _data.data = GetLoginToken((DataAPI.DR_LoginToken)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data items
        else if (_nameAPI == "items/API_DataList_Item_Voice_Member")
        {
            var _data = new DataAPI.DataListItemVoiceMember();
            // The three item list routes under items/ each take their own request type and
            // wrapper, one each for voice, emotion and victory pose lists, though the branches are
            // otherwise the same.
            _data.listData = GetDataListItemVoiceMember((DataAPI.DR_DataListItemVoiceMember)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        else if (_nameAPI == "items/API_DataList_Item_Emotion_Member")
        {
            var _data = new DataAPI.DataListItemEmotionMember();
            _data.listData = GetDataListItemEmotionMember((DataAPI.DR_DataListItemEmotionMember)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        else if (_nameAPI == "items/API_DataList_Item_VictoryPose_Member")
        {
            var _data = new DataAPI.DataListItemVictoryPoseMember();
            _data.listData = GetDataListItemVictoryPoseMember((DataAPI.DR_DataListItemVictoryPoseMember)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data card_costumes
        else if (_nameAPI == "card_costumes/API_DataList_Costume_Member")
        {
            var _data = new DataAPI.DataListCostumeMember();
            _data.listData = GetDataListCostumeMember((DataAPI.DR_DataListCostumeMember)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data card_models
        else if (_nameAPI == "card_models/API_Data_CardModel")
        {
            var _data = new DataAPI.DataCardModel();
            // The card model lookup passes the whole request to GetDataCardModelByName. Most of
            // the single-record routes below instead pass just one id field taken from their
            // request.
            _data.data = GetDataCardModelByName((DataAPI.DR_DataCardModel)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data reward_challenges
        else if (_nameAPI == "reward_challenges/API_Data_RewardChallenge")
        {
            var _data = new DataAPI.DataRewardChallenge();
            // Only idRewardChallenge is read from the request, so any other fields on
            // DR_DataRewardChallenge are ignored here. Because the key is the bare API name, calls
            // with id 1 and then id 2 both pass the same key to SetDataClient, each with different
            // data.
            _data.data = GetDataRewardChallenge(((DataAPI.DR_DataRewardChallenge)(object)_dataRequest).idRewardChallenge);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data player_challenges
        else if (_nameAPI == "player_challenges/API_DataList_RankingPlayerChallenge")
        {
            var _data = new DataAPI.DataListRankingPlayerChallenge();
            _data.listData = GetDataListRankingPlayerChallenge((DataAPI.DR_DataListRankingPlayerChallenge)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data player_song_levels
        else if (_nameAPI == "player_song_levels/API_DataList_RankingPlayerSongLevel")
        {
            // Every player's record of the song level, best score first, with the asking player's
            // place in rankingPlayer.
            var _data = GetDataListRankingPlayerSongLevel((DataAPI.DR_DataListRankingPlayerSongLevel)(object)_dataRequest);

            // Here the Get method returns the whole response object rather than a list for a new
            // wrapper. No DataAPI container is created in this branch, and T must match the type
            // that method returns.
            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data login_rewards
        else if (_nameAPI == "login_rewards/API_Data_Login_Reward")
        {
            var _data = new DataAPI.DataLoginReward();
            _data.data = GetDataLoginReward(((DataAPI.DR_DataLoginReward)(object)_dataRequest).idLoginReward);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data song_plays
        else if (_nameAPI == "song_plays/API_DataList_SongPlay")
        {
            var _data = new DataAPI.DataListSongPlay();
            _data.listData = GetDataListSongPlay((DataAPI.DR_DataListSongPlay)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data song_plays
        else if (_nameAPI == "song_plays/API_DataList_SongPlay_Challenge")
        {
            var _data = new DataAPI.DataListSongPlay();
            // Challenge song lists reuse the DataListSongPlay wrapper of the route above, but
            // GetDataListSongPlayChallenge fills them from their own request type. Both names
            // therefore produce the same T.
            _data.listData = GetDataListSongPlayChallenge((DataAPI.DR_DataListSongPlayChallenge)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data song_levels
        else if (_nameAPI == "song_levels/API_DataList_SongLevel")
        {
            var _data = new DataAPI.DataListSongLevel();
            _data.listData = GetDataListSongLevel((DataAPI.DR_DataListSongLevel)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data evolution_cards
        else if (_nameAPI == "evolution_cards/API_Data_EvolutionCard")
        {
            var _data = new DataAPI.DataEvolutionCard();
            _data.data = GetDataEvolutionCard(((DataAPI.DR_DataEvolutionCard)(object)_dataRequest).idEvolutionCard);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data center_skills
        else if (_nameAPI == "center_skills/API_Data_CenterSkill")
        {
            var _data = new DataAPI.DataCenterSkill();
            _data.data = GetDataCenterSkill(((DataAPI.DR_DataCenterSkill)(object)_dataRequest).idCenterSkill);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data passive_skills
        else if (_nameAPI == "passive_skills/API_Data_PassiveSkill")
        {
            var _data = new DataAPI.DataPassiveSkill();
            _data.data = GetDataPassiveSkill(((DataAPI.DR_DataPassiveSkill)(object)_dataRequest).idPassiveSkill);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data promotion_gachas
        else if (_nameAPI == "promotion_gachas/API_Data_Promotion_Gacha")
        {
            var _data = new DataAPI.DataPromotionGacha();
            _data.data = GetDataPromotionGacha(((DataAPI.DR_DataPromotionGacha)(object)_dataRequest).idPromotionGacha);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }

        // An unmatched name returns default(T), which is null when T is a reference type. Callers
        // that dereference the result need a name that one of the branches above handles.
        return default(T);
    }

    // ================================
    // Hàm dùng chung
    // ================================
    /// <summary>
    /// Lấy data theo yêu cầu request của player
    /// </summary>
    /// <returns>The data request.</returns>
    /// <param name="_nameAPI">Name API.</param>
    /// <param name="_dataRequest">Data request.</param>
    protected T _SendRequestDataPlayer<T, S>(string _nameAPI, string _idPlayer, S _dataRequest)
    {
        // API
        // Data player_song_plays
        if (_nameAPI == "player_song_plays/API_Player_DataList_SongPlay")
        {
            // Player branches pass _idPlayer to each Get method alongside the cast request, which
            // the routes in _SendRequestData do not take.
            var _dataRequestSend = (DataAPI.DR_PlayerDataListSongPlay)(object)_dataRequest;
            var _data = new DataAPI.PlayerDataListSongPlay();
            _data.listData = GetPlayerDataListSongPlay(_idPlayer, _dataRequestSend);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data player_song_levels
        else if (_nameAPI == "player_song_levels/API_Player_DataList_SongLevel")
        {
            var _dataRequestSend = (DataAPI.DR_PlayerDataListSongLevel)(object)_dataRequest;
            var _data = new DataAPI.PlayerDataListSongLevel();
            _data.listData = GetPlayerDataListSongLevel(_idPlayer, _dataRequestSend);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_Player_Data_SongLevel
        else if (_nameAPI == "player_song_levels/API_Player_Data_SongLevel")
        {
            var _dataRequestSend = (DataAPI.DR_PlayerDataSongLevel)(object)_dataRequest;
            var _data = new DataAPI.PlayerDataSongLevel();

            // This route returns one song level record in data, while the route above returns
            // listData. The two wrappers are distinct types, so T must follow the name chosen.
            _data.data = GetPlayerDataSongLevel(_idPlayer, _dataRequestSend);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data player_items
        // API_Player_DataList_Item_Voice_Member
        else if (_nameAPI == "player_items/API_Player_DataList_Item_Voice_Member")
        {
            // The request is held in a local because its idCharacter is read three times below:
            // for the check, for the read and for the SetDataClient key.
            var _dataRequestSend = (DataAPI.DR_PlayerDataListItemVoiceMember)(object)_dataRequest;

            // The key is the API name with idCharacter appended, so each character has its own
            // entry; for idCharacter 3 the key is this name followed by 3. When IsData reports an
            // entry for that key, GetData returns it and GetPlayerDataListItemVoiceMember is not
            // called.
            if (Bank.ClientData.IsData(_nameAPI + _dataRequestSend.idCharacter))
            {
                return Bank.ClientData.GetData<T>(_nameAPI + _dataRequestSend.idCharacter, true);
            }

            var _data = new DataAPI.PlayerDataListItem();
            _data.listData = GetPlayerDataListItemVoiceMember(_idPlayer, _dataRequestSend);

            // SetDataClient receives the same combined key that IsData checks above. If the two
            // ever differ, the check never matches and the list is rebuilt on each call.
            return SetDataClient<T>(_nameAPI + _dataRequestSend.idCharacter, (T)(object)_data);
        }
        // API_Player_DataList_Item_Emotion_Member
        else if (_nameAPI == "player_items/API_Player_DataList_Item_Emotion_Member")
        {
            var _dataRequestSend = (DataAPI.DR_PlayerDataListItemEmotionMember)(object)_dataRequest;

            if (Bank.ClientData.IsData(_nameAPI + _dataRequestSend.idCharacter))
            {
                return Bank.ClientData.GetData<T>(_nameAPI + _dataRequestSend.idCharacter, true);
            }

            // Emotion items follow the voice branch step for step, including the
            // PlayerDataListItem wrapper, so T is the same type for all three per-character item
            // routes.
            var _data = new DataAPI.PlayerDataListItem();
            _data.listData = GetPlayerDataListItemEmotionMember(_idPlayer, _dataRequestSend);

            return SetDataClient<T>(_nameAPI + _dataRequestSend.idCharacter, (T)(object)_data);
        }
        // API_Player_DataList_Item_VictoryPose_Member
        else if (_nameAPI == "player_items/API_Player_DataList_Item_VictoryPose_Member")
        {
            var _dataRequestSend = (DataAPI.DR_PlayerDataListItemVictoryPoseMember)(object)_dataRequest;

            if (Bank.ClientData.IsData(_nameAPI + _dataRequestSend.idCharacter))
            {
                return Bank.ClientData.GetData<T>(_nameAPI + _dataRequestSend.idCharacter, true);
            }

            var _data = new DataAPI.PlayerDataListItem();
            _data.listData = GetPlayerDataListItemVictoryPoseMember(_idPlayer, _dataRequestSend);

            return SetDataClient<T>(_nameAPI + _dataRequestSend.idCharacter, (T)(object)_data);
        }
        // Data player_member_cards
        // API_Player_DataList_Costume_Member
        else if (_nameAPI == "player_member_cards/API_Player_DataList_Costume_Member")
        {
            // Costume lists take the player and the request but have no character key and no
            // ClientData check. They are rebuilt on every call and handed on under the bare name.
            var _data = new DataAPI.PlayerDataListCostumeMember();
            _data.listData = GetPlayerDataListCostumeMember(_idPlayer, (DataAPI.DR_PlayerDataListCostumeMember)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data gachas
        // API_Player_Action_Gacha_Card_Member
        else if (_nameAPI == "gachas/API_Player_Action_Gacha_Card_Member")
        {
            var _data = new DataAPI.PlayerDataListCardGacha();
            // The gacha route runs through this request path rather than _SendDataAPI, so the
            // caller receives the list GetActionCardGachaMember produces, wrapped in
            // PlayerDataListCardGacha, instead of a bool.
            _data.listData = GetActionCardGachaMember(_idPlayer, (DataAPI.DR_ActionGachaCardMember)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data treasure_boxes
        // API_Player_Action_Buy_TreasureBox
        else if (_nameAPI == "treasure_boxes/API_Player_Action_Buy_TreasureBox")
        {
            // Treasure box and pack purchases both return a DataListItemDeal wrapper, the same
            // type _GetDataTable uses for the shop deal lists, so one T serves all of them.
            var _data = new DataAPI.DataListItemDeal();
            _data.listData = GetActionBuyTreasureBox(_idPlayer, (DataAPI.DR_ActionBuyTreasureBox)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_Player_Action_Buy_PackItem
        else if (_nameAPI == "players/API_Player_Action_Buy_PackItem")
        {
            var _data = new DataAPI.DataListItemDeal();
            _data.listData = GetActionBuyPackItem(_idPlayer, (DataAPI.DR_ActionBuyPackItem)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data messages
        // API_Player_Action_View_Message
        else if (_nameAPI == "player_messages/API_Player_Action_View_Message")
        {
            // Viewing a message, collecting an achievement, dropping a reward, checking a skill
            // play reward, claiming a code and taking a challenge reward all return a
            // DataListItemReward list.
            var _data = new DataAPI.DataListItemReward();
            _data.listData = GetActionViewMessage(_idPlayer, (DataAPI.DR_ActionViewMessage)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data achievements
        // API_Player_Action_Collect_Achievement
        else if (_nameAPI == "player_achievements/API_Player_Action_Collect_Achievement")
        {
            var _data = new DataAPI.DataListItemReward();
            _data.listData = GetActionCollectAchievement(_idPlayer, (DataAPI.DR_ActionCollectAchievement)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data daily_quests
        // API_Player_Action_Collect_DailyQuest
        else if (_nameAPI == "player_daily_quests/API_Player_Action_Collect_DailyQuest")
        {
            // This branch fills data, not listData. Its T is therefore DataAPI.DataItemReward
            // rather than the list wrapper used by the other reward routes.
            var _data = new DataAPI.DataItemReward();
            _data.data = GetActionCollectDailyQuest(_idPlayer, (DataAPI.DR_ActionCollectDailyQuest)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data items
        // API_Player_Action_Drop_Item_Reward
        else if (_nameAPI == "player_items/API_Player_Action_Drop_Item_Reward")
        {
            var _data = new DataAPI.DataListItemReward();
            _data.listData = GetActionDropItemReward(_idPlayer, (DataAPI.DR_ActionDropItemReward)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_Player_Action_Check_Item_Reward_SkillPlay
        else if (_nameAPI == "player_items/API_Player_Action_Check_Item_Reward_SkillPlay")
        {
            var _data = new DataAPI.DataListItemReward();
            _data.listData = GetActionCheckItemRewardSkillPlay(_idPlayer, (DataAPI.DR_ActionCheckItemRewardSkillPlay)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data challenges
        // API_Player_Get_Ranking_Challenge
        else if (_nameAPI == "player_challenges/API_Player_Get_Ranking_Challenge")
        {
            var _data = new DataAPI.PlayerGetRankingChallenge();
            _data.data = GetPlayerRankingChallenge(_idPlayer, (DataAPI.DR_PlayerGetRankingChallenge)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data items
        // API_Player_Action_Craft_Item
        else if (_nameAPI == "player_items/API_Player_Action_Craft_Item")
        {
            var _data = new DataAPI.DataPlayerItem();
            _data.data = GetActionCraftItem(_idPlayer, (DataAPI.DR_ActionCraftItem)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data players
        // API_Player_Action_ClaimCode
        else if (_nameAPI == "players/API_Player_Action_ClaimCode")
        {
            var _data = new DataAPI.DataListItemReward();
            _data.listData = GetActionClaimCode(_idPlayer, (DataAPI.DR_ActionClaimCode)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data challenge
        // API_Player_Action_Get_RewardChallenge
        else if (_nameAPI == "player_challenges/API_Player_Action_Get_RewardChallenge")
        {
            var _data = new DataAPI.DataListItemReward();
            _data.listData = GetActionGetRewardChallenge(_idPlayer, (DataAPI.DR_ActionGetRewardChallenge)(object)_dataRequest);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }

        // An unmatched name returns default(T) without calling SetDataClient, so nothing is handed
        // on under that name.
        return default(T);
    }

    /// <summary>
    /// Lấy Data table bắt đầu từ resource, sau đó gán ArrayStruck 
    /// </summary>
    /// <returns>The data table.</returns>
    /// <param name="_nameAPI">Name API.</param>
    protected T _GetDataTable<T>(string _nameAPI)
    {
        // The Bank.ClientData check runs before any name is matched, so a name that has an entry
        // is answered from it, even when no branch below handles that name. Tables take no request
        // and use the bare name as their key. Once an entry exists for
        // characters/API_DataList_Character, for example, this method does not call
        // GetDataListCharacter again.
        if (Bank.ClientData.IsData(_nameAPI))
        {
            return Bank.ClientData.GetData<T>(_nameAPI, true);
        }

        // Data album_plays
        if (_nameAPI == "album_plays/API_DataList_AlbumPlay")
        {
            // Each branch below runs only when no entry exists for its name. It builds the full
            // table from a Get method that takes no arguments, then passes the table to
            // SetDataClient under that same name.
            var _data = new DataAPI.DataListAlbumPlay();
            _data.listData = GetDataListAlbumPlay();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data characters
        else if (_nameAPI == "characters/API_DataList_Character")
        {
            var _data = new DataAPI.DataListCharacter();
            _data.listData = GetDataListCharacter();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data member_cards
        else if (_nameAPI == "member_cards/API_DataList_MemberCard")
        {
            var _data = new DataAPI.DataListMemberCard();
            _data.listData = GetDataListMemberCard();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data gachas
        else if (_nameAPI == "gachas/API_DataList_Gacha")
        {
            var _data = new DataAPI.DataListGacha();
            _data.listData = GetDataListGacha();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data promotion_gachas
        else if (_nameAPI == "promotion_gachas/API_DataList_PromotionGacha")
        {
            var _data = new DataAPI.DataListPromotionGacha();
            _data.listData = GetDataListPromotionGacha();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data challenges
        else if (_nameAPI == "challenges/API_DataList_Challenge")
        {
            var _data = new DataAPI.DataListChallenge();
            _data.listData = GetDataListChallenge();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data login_rewards
        else if (_nameAPI == "login_rewards/API_DataList_Login_Reward")
        {
            var _data = new DataAPI.DataListLoginReward();
            _data.listData = GetDataListLoginReward();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data achievements
        else if (_nameAPI == "achievements/API_DataList_Achievement")
        {
            var _data = new DataAPI.DataListAchievement();
            _data.listData = GetDataListAchievement();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data items
        // API_DataList_Item_BackgroundLobby
        else if (_nameAPI == "items/API_DataList_Item_BackgroundLobby")
        {
            var _data = new DataAPI.DataListItemBackgroundLobby();
            _data.listData = GetDataListItemBackgroundLobby();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_DataList_Item_StagePlay
        else if (_nameAPI == "items/API_DataList_Item_StagePlay")
        {
            var _data = new DataAPI.DataListItemStagePlay();
            _data.listData = GetDataListItemStagePlay();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_DataList_Item_Dub
        else if (_nameAPI == "items/API_DataList_Item_Dub")
        {
            var _data = new DataAPI.DataListItemDub();
            _data.listData = GetDataListItemDub();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        else if (_nameAPI == "items/API_DataList_Item_Evolution")
        {
            var _data = new DataAPI.DataListItem();

            // The evolution item list filters all items by type, passing the enum value as an int.
            // Its wrapper is the general DataListItem rather than a type of its own.
            _data.listData = GetDataListItemByIndexType((int)EnumManager.TYPE_ITEM.EvolutionMember);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data item_deals
        // API_DataList_ItemDeal_Background
        else if (_nameAPI == "item_deals/API_DataList_ItemDeal_Background")
        {
            var _data = new DataAPI.DataListItemDeal();
            // All seven item deal lists ask for GROUP_DEAL.BuyItem and differ only in their
            // TYPE_ITEM value. A further deal category needs its own branch with its type value,
            // because nothing here derives the type from the name.
            _data.listData = GetDataListItemDealByIndexType((int)EnumManager.GROUP_DEAL.BuyItem, 
                                                            (int)EnumManager.TYPE_ITEM.BackgroundLobby);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_DataList_ItemDeal_StagePlay
        else if (_nameAPI == "item_deals/API_DataList_ItemDeal_StagePlay")
        {
            var _data = new DataAPI.DataListItemDeal();
            _data.listData = GetDataListItemDealByIndexType((int)EnumManager.GROUP_DEAL.BuyItem,
                                                            (int)EnumManager.TYPE_ITEM.StagePlay);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_DataList_ItemDeal_Dub
        else if (_nameAPI == "item_deals/API_DataList_ItemDeal_Dub")
        {
            var _data = new DataAPI.DataListItemDeal();
            _data.listData = GetDataListItemDealByIndexType((int)EnumManager.GROUP_DEAL.BuyItem,
                                                            (int)EnumManager.TYPE_ITEM.Dub);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_DataList_ItemDeal_Diamond
        else if (_nameAPI == "item_deals/API_DataList_ItemDeal_Diamond")
        {
            var _data = new DataAPI.DataListItemDeal();
            _data.listData = GetDataListItemDealByIndexType((int)EnumManager.GROUP_DEAL.BuyItem, 
                                                            (int)EnumManager.TYPE_ITEM.Diamond);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_DataList_ItemDeal_Coin
        else if (_nameAPI == "item_deals/API_DataList_ItemDeal_Coin")
        {
            var _data = new DataAPI.DataListItemDeal();
            _data.listData = GetDataListItemDealByIndexType((int)EnumManager.GROUP_DEAL.BuyItem,
                                                            (int)EnumManager.TYPE_ITEM.Coin);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_DataList_ItemDeal_Energy
        else if (_nameAPI == "item_deals/API_DataList_ItemDeal_Energy")
        {
            var _data = new DataAPI.DataListItemDeal();
            _data.listData = GetDataListItemDealByIndexType((int)EnumManager.GROUP_DEAL.BuyItem,
                                                            (int)EnumManager.TYPE_ITEM.Energy);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // API_DataList_ItemDeal_Coupon
        else if (_nameAPI == "item_deals/API_DataList_ItemDeal_Coupon")
        {
            var _data = new DataAPI.DataListItemDeal();
            _data.listData = GetDataListItemDealByIndexType((int)EnumManager.GROUP_DEAL.BuyItem,
                                                            (int)EnumManager.TYPE_ITEM.Coupon);

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data treasure_boxes
        else if (_nameAPI == "treasure_boxes/API_DataList_TreasureBox")
        {
            var _data = new DataAPI.DataListTreasureBox();
            // Treasure boxes and pack items have their own table wrappers here. The purchase
            // results for them in _SendRequestDataPlayer come back as DataListItemDeal instead.
            _data.listData = GetDataListTeasureBox();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data pack_items
        else if (_nameAPI == "pack_items/API_DataList_PackItem")
        {
            var _data = new DataAPI.DataListPackItem();
            _data.listData = GetDataListPackItem();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data member_cards
        // API_DataList_Start_MemberCard
        else if (_nameAPI == "member_cards/API_DataList_Start_MemberCard")
        {
            var _data = new DataAPI.DataListStartMemberCard();
            _data.listData = GetDataListStartMemberCard();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }
        // Data constant_values
        // API_Data_ConstantValue
        else if (_nameAPI == "constant_values/API_Data_ConstantValue")
        {
            var _data = new DataAPI.DataConstantValue();
            // Constant values are one object in data, not a list, so T for this name is
            // DataConstantValue.
            _data.data = GetDataConstantValue();

            return SetDataClient<T>(_nameAPI, (T)(object)_data);
        }

        // This is reached only when there is no entry for the name and no branch matches, and it
        // gives default(T).
        return default(T);
    }
}
