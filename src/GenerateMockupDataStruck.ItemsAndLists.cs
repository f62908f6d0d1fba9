/*
 * Simulates a game backend for one player: it grants rewards, answers album, login-reward,
 * daily-quest and card-drop checks, and resolves logins. Per-player records are read with
 * _GetDataTablePlayer or _SendRequestDataPlayer under path-like keys, changed in memory, then
 * written back with SetDataClient under a key. Each grant is such a read-modify-write cycle, so a
 * later read of the same key sees the earlier write. The table getters rebuild nested references
 * by id in place, so they change the shared table fields as well as returning them. The player
 * list and the player challenge list are built once and then read back from Bank.ClientData.
 */
using System.Collections.Generic;
using UnityEngine;
using DataStruct;
using static DataAPI;
using DataConstantValue = DataStruct.DataConstantValue;
using DataItemReward = DataStruct.DataItemReward;
using DataLogin = DataStruct.DataLogin;
using DataLoginReward = DataStruct.DataLoginReward;
using DataPlayerItem = DataStruct.DataPlayerItem;
using DataPromotionGacha = DataStruct.DataPromotionGacha;

public partial class GenerateMockupDataStruck
{
    /// <summary>
    /// Adds a one-off unlockable to a player's list. An item is a duplicate when any entry already
    /// holds the same idItem. The first copy becomes a new entry carrying _amount; a repeat adds
    /// the item's pointItem to the player's coins instead and leaves the list as it was.
    /// </summary>
    private PlayerDataListItem AddUnlockItem(PlayerDataListItem _dataList, DataItem _item, int _amount, string _idPlayer)
    {
        bool isMatch = false;
        for (int i = 0; i < _dataList.listData.Count; i++)
        {
            if (_dataList.listData[i].dataItem.idItem == _item.idItem)
            {
                isMatch = true;
                break;
            }
        }
        if (!isMatch)
        {
            DataPlayerItem dataPlayerItem = new DataPlayerItem();
            // Unity's integer Random.Range excludes the upper bound, so the suffix runs from 1 to
            // 9998. For example, "p1" with 4821 gives "p14821".
            dataPlayerItem.idPlayerItem = _idPlayer + Random.Range(1, 9999);
            dataPlayerItem.dataItem = _item;
            dataPlayerItem.amountItem = _amount;
            _dataList.listData.Add(dataPlayerItem);
        }
        else
        {
            // The coin refund is saved straight away to the player record, before the caller
            // stores the returned list. _amount plays no part here: a duplicate with pointItem 50
            // adds 50 coins whatever amount was granted.
            PlayerDataPlayer dataUser = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
            dataUser.data.coin += _item.pointItem;
            SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataUser);
        }

        // The same list object is returned on both paths, so callers can always save it back under
        // the key they read it from.
        return _dataList;
    }

    /// <summary>
    /// The amount goes straight onto the stored coin total. For example, 1200 coins plus a grant of
    /// 300 saves 1500.
    /// </summary>
    private void AddItemCoinPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataPlayer dataUser = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        dataUser.data.coin += _amount;

        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataUser);
    }

    private void AddItemDiamondPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataPlayer dataUser = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        dataUser.data.diamond += _amount;

        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataUser);
    }

    /// <summary>
    /// Stackable kinds (energy, coupon, evolution, ticket) are passed to AddItem, while unlockable
    /// kinds go through AddUnlockItem. Each one is read from and written back to the same fixed
    /// key.
    /// </summary>
    private void AddItemEnergyPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataListItem dataList = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Energy", _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Energy", AddItem(dataList, _item, _amount, _idPlayer));
    }

    private void AddItemCouponPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataListItem dataList = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Coupon", _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Coupon", AddItem(dataList, _item, _amount, _idPlayer));
    }

    private void AddItemEvolutionPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataListItem dataList = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Evolution", _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Evolution", AddItem(dataList, _item, _amount, _idPlayer));
    }

    private void AddItemTicketPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataListItem dataList = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Ticket", _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Ticket", AddItem(dataList, _item, _amount, _idPlayer));
    }

    /// <summary>
    /// Every card grant makes a new player card, even for a card the player already owns. The card
    /// list is saved before the player record is read, so the two writes do not overwrite each
    /// other.
    /// </summary>
    private void AddItemCardPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataListMemberCard dataList = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        DataPlayerMemberCard dataPlayerMemerCard = new DataPlayerMemberCard();
        // The suffix runs from 1 to 99998 because the upper bound of Random.Range is excluded.
        dataPlayerMemerCard.idPlayerMemberCard = _idPlayer + Random.Range(1, 99999);
        dataPlayerMemerCard.idPlayer = _idPlayer;
        // idLink on the item holds the member card id, and the full card is looked up through
        // GetDataMemberCard.
        dataPlayerMemerCard.dataMemberCard = GetDataMemberCard(_item.idLink);
        dataList.listData.Add(dataPlayerMemerCard);
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataList);
        PlayerDataPlayer dataUser = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        // The collection keeps each card id once, so a second copy of a card grows the card list
        // but not the collection.
        if (!dataUser.data.listIdCollectionCard.Contains(dataPlayerMemerCard.dataMemberCard.idMemberCard))
        {
            dataUser.data.listIdCollectionCard.Add(dataPlayerMemerCard.dataMemberCard.idMemberCard);
        }
        // currentCard mirrors the size of the saved card list, counting duplicates. With 7 cards
        // stored, a new grant sets it to 8.
        dataUser.data.currentCard = dataList.listData.Count;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataUser);
    }

    /// <summary>
    /// Voices are kept per character. The list is fetched from the shared endpoint with the
    /// character id in the request body, and it is saved under that endpoint path with the
    /// character id appended.
    /// </summary>
    private void AddItemVoicePlayer(DataItem _item, int _amount, string _idPlayer)
    {
        DataVoice dataVoice = GetDataVoice(_item.idLink);
        // The save key is the read path plus the character id. The read itself uses the path
        // without it and passes idCharacter in the request instead.
        string url = "player_items/API_Player_DataList_Item_Voice_Member" + dataVoice.idCharacter;
        PlayerDataListItem dataList = _SendRequestDataPlayer<PlayerDataListItem, DR_PlayerDataListItemVoiceMember>("player_items/API_Player_DataList_Item_Voice_Member", _idPlayer, new DR_PlayerDataListItemVoiceMember { idCharacter = dataVoice.idCharacter });
        SetDataClient<PlayerDataListItem>(url, AddUnlockItem(dataList, _item, _amount, _idPlayer));
    }

    private void AddItemEmotionPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        DataEmotion dataEmotion = GetDataEmotion(_item.idLink);
        string url = "player_items/API_Player_DataList_Item_Emotion_Member" + dataEmotion.idCharacter;
        PlayerDataListItem dataList = _SendRequestDataPlayer<PlayerDataListItem, DR_PlayerDataListItemEmotionMember>("player_items/API_Player_DataList_Item_Emotion_Member", _idPlayer, new DR_PlayerDataListItemEmotionMember { idCharacter = dataEmotion.idCharacter });
        SetDataClient<PlayerDataListItem>(url, AddUnlockItem(dataList, _item, _amount, _idPlayer));
    }

    /// <summary>
    /// Backgrounds, stage plays and dubs are unlockables in single lists per player, so they use
    /// fixed keys and no character lookup.
    /// </summary>
    private void AddItemBackgroundPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataListItem dataList = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Background", _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Background", AddUnlockItem(dataList, _item, _amount, _idPlayer));
    }

    private void AddItemStagePlayPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataListItem dataList = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_StagePlay", _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_StagePlay", AddUnlockItem(dataList, _item, _amount, _idPlayer));
    }

    private void AddItemVictoryPosePlayer(DataItem _item, int _amount, string _idPlayer)
    {
        DataVictoryPose dataVictoryPose = GetDataVictoryPose(_item.idLink);
        string url = "player_items/API_Player_DataList_Item_VictoryPose_Member" + dataVictoryPose.idCharacter;
        PlayerDataListItem dataList = _SendRequestDataPlayer<PlayerDataListItem, DR_PlayerDataListItemVictoryPoseMember>("player_items/API_Player_DataList_Item_VictoryPose_Member", _idPlayer, new DR_PlayerDataListItemVictoryPoseMember { idCharacter = dataVictoryPose.idCharacter });
        SetDataClient<PlayerDataListItem>(url, AddUnlockItem(dataList, _item, _amount, _idPlayer));
    }

    private void AddItemDubPlayer(DataItem _item, int _amount, string _idPlayer)
    {
        PlayerDataListItem dataList = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Dub", _idPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Dub", AddUnlockItem(dataList, _item, _amount, _idPlayer));
    }
    
    /// <summary>
    /// Finds the player in the cached player list. When no player matches, it returns a new empty
    /// DataPlayer, so callers should check idPlayer rather than null.
    /// </summary>
    private DataPlayer GetPlayerDataPlayer(string _id)
    {
        DataListPlayer tableData = GetDataListPlayer();
        DataPlayer data = new DataPlayer();
        for (int i = 0; i < tableData.listData.Count; i++)
        {
            if (_id == tableData.listData[i].idPlayer)
            {
                // The member card is replaced by a fresh lookup by id, written back into the
                // shared list entry before it is returned.
                tableData.listData[i].dataMemberCard = GetDataMemberCard(tableData.listData[i].dataMemberCard.idMemberCard);
                data = tableData.listData[i];
                break;
            }
        }
        return data;
    }

    /// <summary>
    /// Collects every album record of the player from the table field and refreshes each song play
    /// by id in place, so the table entries are updated too.
    /// </summary>
    private List<DataPlayerAlbumPlay> GetPlayerDataListAlbumPlay(string _id)
    {
        List<DataPlayerAlbumPlay> data = new List<DataPlayerAlbumPlay>();
        for (int i = 0; i < tableDataPlayerAlbumPlay.Count; i++)
        {
            if (_id == tableDataPlayerAlbumPlay[i].idPlayer)
            {
                for (int j = 0; j < tableDataPlayerAlbumPlay[i].listPlayerSongPlay.Count; j++)
                {
                    tableDataPlayerAlbumPlay[i].listPlayerSongPlay[j] = GetDataPlayerSongPlay(tableDataPlayerAlbumPlay[i].listPlayerSongPlay[j].idPlayerSongPlay);
                }
                data.Add(tableDataPlayerAlbumPlay[i]);
            }
        }
        return data;
    }

    /// <summary>
    /// Returns all of the player's cards from the in-memory table, each card's definition reloaded
    /// by id and stored back into the table entry.
    /// </summary>
    private List<DataPlayerMemberCard> GetPlayerDataListMemberCard(string _id)
    {
        List<DataPlayerMemberCard> data = new List<DataPlayerMemberCard>();
        for (int i = 0; i < tableDataPlayerMemberCard.Count; i++)
        {
            if (_id == tableDataPlayerMemberCard[i].idPlayer)
            {
                tableDataPlayerMemberCard[i].dataMemberCard = GetDataMemberCard(tableDataPlayerMemberCard[i].dataMemberCard.idMemberCard);
                data.Add(tableDataPlayerMemberCard[i]);
            }
        }
        return data;
    }

    /// <summary>
    /// A cached team list under the client key takes priority and is used whole, without filtering
    /// by _id. The table field is scanned only when no cached copy exists.
    /// </summary>
    private List<DataPlayerTeam> GetPlayerDataListTeam(string _id)
    {
        List<DataPlayerTeam> data = new List<DataPlayerTeam>();
        if(Bank.ClientData.IsData("player_teams/API_Player_DataList_Team"))
        {
            data = Bank.ClientData.GetData<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", true).listData;
        }
        else
        {
            for (int i = 0; i < tableDataPlayerTeam.Count; i++)
            {
                if (_id == tableDataPlayerTeam[i].idPlayer)
                {
                    data.Add(tableDataPlayerTeam[i]);
                }
            }
        }       

        // Both sources then get each slot's player card reloaded by its id and the owner id,
        // replacing the stored entry.
        for (int i = 0; i < data.Count; i++)
        {
            for (int j = 0; j < data[i].listPlayerMemberCard.Count; j++)
            {
                data[i].listPlayerMemberCard[j] = GetDataPlayerMemberCard(data[i].listPlayerMemberCard[j].idPlayerMemberCard, _id);
            }
        }
        
        return data;
    }

    /// <summary>
    /// Lists the distinct characters behind the player's cards, keeping the order in which they
    /// first appear. For example, cards of characters A, B, A, C give A, B, C.
    /// </summary>
    private List<DataCharacter> GetPlayerDataListCharacter(string _id)
    {
        List<DataCharacter> data = new List<DataCharacter>();
        PlayerDataListMemberCard tableData = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _id);
        for (int i = 0; i < tableData.listData.Count; i++)
        {
            bool isAdd = false;
            for (int j = 0; j < data.Count; j++)
            {
                // Duplicates are found through GetDataCharacter, but the object added comes from
                // dataMemberCard.dataCharacter of the first card seen for that character.
                if (data[j].idCharacter == tableData.listData[i].GetDataCharacter.idCharacter)
                {
                    isAdd = true;
                    break;
                }
            }
            if(!isAdd)
            {
                data.Add(tableData.listData[i].dataMemberCard.dataCharacter);
            }
        }
        return data;
    }

    /// <summary>
    /// Album plays unlock in table order. The number of albums the player already has is the index
    /// of the next one to unlock.
    /// </summary>
    private DataPlayerCheckUnlockAlbumPlay GetPlayerDataCheckUnlockAlbumPlay(string _id)
    {
        DataPlayerCheckUnlockAlbumPlay data = new DataPlayerCheckUnlockAlbumPlay();
        PlayerDataPlayer dataUser = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _id);
        PlayerDataListAlbumPlay dataList = _GetDataTablePlayer<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", _id);
        DataListAlbumPlay table = _GetDataTable<DataListAlbumPlay>("album_plays/API_DataList_AlbumPlay");
        int indexCountPlay = dataList.listData.Count;

        // The bounds check comes first so that the indexer is never reached once every album is
        // unlocked. For example, with 2 owned, 5 in the table and 30 stars against a starUnlock of
        // 25, table entry 2 unlocks.
        if (indexCountPlay < table.listData.Count && dataUser.data.star >= table.listData[indexCountPlay].starUnlock)
        {
            data.isUnlock = true;
            data.dataAlbumPlay = table.listData[indexCountPlay];
            DataPlayerAlbumPlay dataAlbumPlay = new DataPlayerAlbumPlay();
            // The record id is the player id joined to the album id, so each album gets one id per
            // player.
            dataAlbumPlay.idPlayerAlbumPlay = _id + data.dataAlbumPlay.idAlbumPlay;
            dataAlbumPlay.idPlayer = _id;
            dataAlbumPlay.idAlbumPlay = data.dataAlbumPlay.idAlbumPlay;
            dataList.listData.Add(dataAlbumPlay);
            SetDataClient<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", dataList);
        }
        // Unless an album unlocked just now, isUnlock keeps its default and dataAlbumPlay stays
        // unset.
        return data;
    }

    /// <summary>
    /// Trades the collected diamond counter for one ticket from the "rw_ticket_sr" reward and
    /// resets the counter to zero. The ticket list is saved under its own key, so the player record
    /// read before it is not overwritten.
    /// </summary>
    private DataItemReward GetPlayerDataReceiveFreeTicketCollectionDiamond(string _id)
    {
        DataItemReward dataItemReward = new DataItemReward();
        PlayerDataPlayer dataUser = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _id);
        dataItemReward = GetDataItemReward("rw_ticket_sr");
        AddItemTicketPlayer(dataItemReward.dataItem, 1, _id);
        dataUser.data.diamondCollection = 0;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataUser);
        return dataItemReward;
    }

    /// <summary>
    /// Hands out at most one daily login reward. dateContinue holds the first day the next claim is
    /// allowed; a claim before that day returns data with isReceiveItem left at its default.
    /// </summary>
    private DataPlayerCheckLoginReward GetPlayerDataCheckLoginReward(string _id)
    {
        DataPlayerCheckLoginReward data = new DataPlayerCheckLoginReward();
        PlayerDataLoginReward dataUser = _GetDataTablePlayer<PlayerDataLoginReward>("player_login_rewards/API_Player_Data_Login_Reward", _id);
        DataListLoginReward tableList = _GetDataTable<DataListLoginReward>("login_rewards/API_DataList_Login_Reward");

        DataLoginReward tableData = new DataLoginReward();
        // A player with no reward track starts on the first table entry. With an empty table the
        // id stays empty.
        if (string.IsNullOrEmpty(dataUser.data.idLoginReward))
        {
            if (tableList.listData.Count > 0)
            {
                dataUser.data.idLoginReward = tableList.listData[0].idLoginReward;
            }
        }

        tableData = GetDataLoginReward(dataUser.data.idLoginReward);

        System.DateTime dateContinue;
        // A first-time player gets today as the allowed day, so the first check always pays out.
        if (string.IsNullOrEmpty(dataUser.data.dateContinue))
        {
            dataUser.data.dateContinue = System.DateTime.Now.ToShortDateString();
        }
        // The date is written with ToShortDateString and read back with DateTime.Parse, both in
        // the current culture, so the stored text only parses while that culture stays the same.
        dateContinue = System.DateTime.Parse(dataUser.data.dateContinue);
        if (dateContinue.Date > System.DateTime.Now.Date)
        {
            return data;
        }

        // More than limitContinue days past the claimable day resets the streak to the first
        // table entry.
        if ((System.DateTime.Now.Date - dateContinue.Date).Days > tableData.limitContinue)
        {
            dataUser.data.idLoginReward = tableList.listData[0].idLoginReward;
            tableData = GetDataLoginReward(dataUser.data.idLoginReward);
            dataUser.data.indexGetReward = 0;
            dataUser.data.dateContinue = System.DateTime.Now.ToShortDateString();
        }

        // From here on a reward counts as received even if the index falls outside the reward list
        // and nothing is granted.
        data.isReceiveItem = true;
        int i = dataUser.data.indexGetReward;
        // The index picks the next reward on the track. CheckAddItem sends it to the grant method
        // for the item's type.
        if (i < tableData.listItemReward.Count)
        {
            data.dataItemReward = tableData.listItemReward[i];
            CheckAddItem(_id, data.dataItemReward.dataItem.indexType, data.dataItemReward.dataItem, data.dataItemReward.amount);

        }
        // The index wraps to the start after the last reward. With 7 rewards, claiming index 6
        // grants the seventh and sets the index back to 0.
        dataUser.data.indexGetReward++;
        if (dataUser.data.indexGetReward >= tableData.listItemReward.Count)
        {
            dataUser.data.indexGetReward = 0;
        }
        // The next claim opens tomorrow. After a claim on day 10, dateContinue becomes day 11.
        // With limitContinue 1, a visit on day 13 is 2 days past and restarts the track.
        dataUser.data.dateContinue = System.DateTime.Now.AddDays(1).ToShortDateString();
        SetDataClient<PlayerDataLoginReward>("player_login_rewards/API_Player_Data_Login_Reward", dataUser);

        return data;
    }

    /// <summary>
    /// Rolls a random card drop. Random.Range(0, 3) yields 0, 1 or 2, so one roll in three drops
    /// nothing and otherwise that many cards drop.
    /// </summary>
    private List<DataPlayerMemberCard> GetPlayerDataCheckDropCard(string _id)
    {
        List<DataPlayerMemberCard> dataList = new List<DataPlayerMemberCard>();
        PlayerDataListMemberCard dataListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _id);
        int randDrop = UnityEngine.Random.Range(0, 3);
        if (randDrop == 0)
        {
            return dataList;
        }

        // Drops come only from the rarity 0 list and are drawn with replacement, so the same card
        // can drop twice in one roll.
        List<DataMemberCard> listStorgMemberCard = GetDataListMemberCardByRarity(0);

        for (int j = 0; j < randDrop; j++)
        {
            int randValue = UnityEngine.Random.Range(0, listStorgMemberCard.Count);
            DataPlayerMemberCard item = new DataPlayerMemberCard();
            // Drop ids are "p" and a number from 0 to 999998, built differently from the ids of
            // granted cards.
            item.idPlayerMemberCard = "p" + UnityEngine.Random.Range(0, 999999).ToString();
            item.idPlayer = _id;
            item.dataMemberCard = GetDataMemberCard(listStorgMemberCard[randValue].idMemberCard);
            dataListMemberCard.listData.Add(item);
            dataList.Add(item);
        }

        // currentCard is set from the enlarged card list before that list is saved, matching the
        // count kept by AddItemCardPlayer.
        PlayerDataPlayer dataUser = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _id);
        dataUser.data.currentCard = dataListMemberCard.listData.Count;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataUser);
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataListMemberCard);
        return dataList;
    }

    /// <summary>
    /// Filters the cached challenge list by player and refreshes each song play by id, which also
    /// changes the cached entries.
    /// </summary>
    private List<DataPlayerChallenge> GetPlayerDataListChallenge(string _id)
    {
        List<DataPlayerChallenge> data = new List<DataPlayerChallenge>();
        DataListPlayerChallenge tableData = GetDataListPlayerChallenge();
        for (int i = 0; i < tableData.listData.Count; i++)
        {
            if (tableData.listData[i].idPlayer == _id)
            {
                tableData.listData[i].dataSongPlay = GetDataSongPlay(tableData.listData[i].dataSongPlay.idSongPlay);
                data.Add(tableData.listData[i]);
            }
            
        }
        return data;
    }

    private DataPlayerLoginReward GetPlayerDataLoginReward(string _id)
    {
        DataPlayerLoginReward data = new DataPlayerLoginReward();

        // The player's entry in the table, or an empty record when there is none.
        for (int i = 0; i < tableDataPlayerLoginReward.Count; i++)
        {
            if (_id == tableDataPlayerLoginReward[i].idPlayer)
            {
                // There is no break, so if several entries match, the last one is returned.
                data = tableDataPlayerLoginReward[i];
            }
        }
        return data;
    }

    /// <summary>
    /// Returns today's quest set for the player and regenerates it when the stored set has another
    /// day's date. The date comparison is a plain match on short date strings.
    /// </summary>
    private DataPlayerDailyQuest GetPlayerDataDailyQuest(string _id)
    {
        DataPlayerDailyQuest data = new DataPlayerDailyQuest();
        bool isMatch = false;

        for (int i = 0; i < tableDataPlayerDailyQuest.Count; i++)
        {
            if (tableDataPlayerDailyQuest[i].idPlayer == _id)
            {
                if (tableDataPlayerDailyQuest[i].dateQuest != System.DateTime.Now.ToShortDateString())
                {
                    tableDataPlayerDailyQuest[i] = ReceiveDailyQuest(_id);
                    data = tableDataPlayerDailyQuest[i];
                }
                else
                {
                    // On the same day the set is kept, and each quest, including the "q0" entry,
                    // is refreshed from the quest table by id.
                    tableDataPlayerDailyQuest[i].dataQuest = GetDataQuest("q0");
                    for (int j = 0; j < tableDataPlayerDailyQuest[i].listQuest.Count; j++)
                    {
                        tableDataPlayerDailyQuest[i].listQuest[j] = GetDataQuest(tableDataPlayerDailyQuest[i].listQuest[j].idQuest);
                    }
                    data = tableDataPlayerDailyQuest[i];
                }
                isMatch = true;
                break;
            }
        }

        // A player with no entry gets a fresh set, appended to the table so that the next call
        // finds it.
        if(!isMatch)
        {
            data = ReceiveDailyQuest(_id);
            tableDataPlayerDailyQuest.Add(data);
        }

        return data;
    }

    /// <summary>
    /// Builds a new set of three quests with zeroed progress and unclaimed flags. The id is the
    /// player id with "d" appended.
    /// </summary>
    private DataPlayerDailyQuest ReceiveDailyQuest(string _id)
    {
        DataPlayerDailyQuest data = new DataPlayerDailyQuest();
        data.idPlayerDailyQuest = _id + "d";
        data.idPlayer = _id;
        data.dateQuest = System.DateTime.Now.ToShortDateString();
        data.dataQuest = GetDataQuest("q0");
        // The quests go into a separate list so that removing drawn quests leaves tableDataQuest
        // unchanged.
        List<DataQuest> mockQuestList = new List<DataQuest>(); 

        for (int i = 0; i < tableDataQuest.Count; i++)
        {
            mockQuestList.Add(tableDataQuest[i]);
        }
        for (int j = 0; j < 3; j++)
        {
            DataQuest dataQuest = new DataQuest();
            // Draws start at position 1 of the working copy, so its first entry is never picked.
            // Removal keeps the three picks distinct: with 5 quests, picks come from positions
            // 1–4, then 1–3, then 1–2.
            int randomValue = UnityEngine.Random.Range(1, mockQuestList.Count);
            dataQuest = mockQuestList[randomValue];
            mockQuestList.RemoveAt(randomValue);
            dataQuest = GetDataQuest(dataQuest.idQuest);
            data.listQuest.Add(dataQuest);
            // The progress and claimed lists grow in step with listQuest, so index j refers to the
            // same quest in all three.
            data.listPointQuest.Add(0);
            data.listIsGetItemQuest.Add(false);
        }

        return data;
    }

    /// <summary>
    /// Filters gifts by player and reloads each gift's reward by id, updating the table entry as
    /// well.
    /// </summary>
    private List<DataPlayerGift> GetPlayerDataListGift(string _id)
    {
        List<DataPlayerGift> data = new List<DataPlayerGift>();

        for (int i = 0; i < tableDataPlayerGift.Count; i++)
        {
            if (tableDataPlayerGift[i].idPlayer == _id)
            {
                tableDataPlayerGift[i].dataItemReward = GetDataItemReward(tableDataPlayerGift[i].dataItemReward.idRewardItem);
                data.Add(tableDataPlayerGift[i]);
            }
        }

        return data;
    }

    /// <summary>
    /// Filters messages by player and reloads each message body by id, in place in the table.
    /// </summary>
    private List<DataPlayerMessage> GetPlayerDataListMessage(string _id)
    {
        List<DataPlayerMessage> data = new List<DataPlayerMessage>();

        for (int i = 0; i < tableDataPlayeMessage.Count; i++)
        {
            if (tableDataPlayeMessage[i].idPlayer == _id)
            {
                tableDataPlayeMessage[i].dataMessage = GetDataMessage(tableDataPlayeMessage[i].dataMessage.idMessage);
                data.Add(tableDataPlayeMessage[i]);
            }
        }
        return data;
    }

    /// <summary>
    /// Unlike the other per-player lists, achievements are returned as stored, with no refresh.
    /// </summary>
    private List<DataPlayerAchievement> GetPlayerDataListAchievement(string _id)
    {
        List<DataPlayerAchievement> data = new List<DataPlayerAchievement>();

        for (int i = 0; i < tableDataPlayerAchievement.Count; i++)
        {
            if (tableDataPlayerAchievement[i].idPlayer == _id)
            {
                data.Add(tableDataPlayerAchievement[i]);
            }

        }

        return data;
    }

    /// <summary>
    /// Builds the player list once under the "GetDataListPlayer" key. Later calls return what is
    /// stored there, and GetLogin and GetLoginToken write new players to that key.
    /// </summary>
    private DataListPlayer GetDataListPlayer()
    {
        string tag = "GetDataListPlayer";
        if (Bank.ClientData.IsData(tag))
        {
            return Bank.ClientData.GetData<DataListPlayer>(tag, true);
        }

        DataListPlayer data = new DataListPlayer();
        data.listData = new List<DataPlayer>();
        // The field's list is assigned directly rather than copied, so the freshly built record
        // and tableDataPlayer share one list instance.
        data.listData = tableDataPlayer;
        
        return SetDataClient<DataListPlayer>(tag, data);
    }

    /// <summary>
    /// Each album's challenge condition and song plays are replaced by fresh lookups by id, in the
    /// shared table, which is then returned.
    /// </summary>
    private List<DataAlbumPlay> GetDataListAlbumPlay()
    {

        for (int i = 0; i < dataTableAlbumPlay.Count; i++)
        {
            dataTableAlbumPlay[i].dataConditionChallenge = GetDataConditionChallenge(dataTableAlbumPlay[i].dataConditionChallenge.idConditionChallenge);
            for (int j = 0; j < dataTableAlbumPlay[i].listSongPlay.Count; j++)
            {
                dataTableAlbumPlay[i].listSongPlay[j] = GetDataSongPlay(dataTableAlbumPlay[i].listSongPlay[j].idSongPlay);
            }
        }
        
        return dataTableAlbumPlay;
    }

    private List<DataCharacter> GetDataListCharacter()
    {
        return tableDataCharacter;
    }

    /// <summary>
    /// Each card is replaced in place by its full definition. The same in-place pattern is used by
    /// the gacha, promotion, challenge and login reward getters below.
    /// </summary>
    private List<DataMemberCard> GetDataListMemberCard()
    {
        for (int i = 0; i < tableDataMemberCard.Count; i++)
        {
            tableDataMemberCard[i] = GetDataMemberCard(tableDataMemberCard[i].idMemberCard);
        }

        return tableDataMemberCard;
    }

    private List<DataGacha> GetDataListGacha()
    {

        for (int i = 0; i < tableDataGacha.Count; i++)
        {
            tableDataGacha[i] = GetDataGacha(tableDataGacha[i].idGacha);
        }
        return tableDataGacha;
    }

    private List<DataPromotionGacha> GetDataListPromotionGacha()
    {

        for (int i = 0; i < tableDataPromotionGacha.Count; i++)
        {
            tableDataPromotionGacha[i] = GetDataPromotionGacha(tableDataPromotionGacha[i].idPromotionGacha);
        }
        return tableDataPromotionGacha;
    }

    private List<DataChallenge> GetDataListChallenge()
    {

        for (int i = 0; i < tableDataChallenge.Count; i++)
        {
            tableDataChallenge[i] = GetDataChallenge(tableDataChallenge[i].idChallenge);
        }
        return tableDataChallenge;
    }

    /// <summary>
    /// Only the nested item of each deal is reloaded. The deal itself stays as stored.
    /// </summary>
    private List<DataItemDeal> GetDataListItemDeal()
    {
        for (int i = 0; i < tableDataItemDeal.Count; i++)
        {
            tableDataItemDeal[i].dataItem = GetDataItem(tableDataItemDeal[i].dataItem.idItem);
        }
        return tableDataItemDeal;
    }

    private List<DataLoginReward> GetDataListLoginReward()
    {
        for (int i = 0; i < tableDataLoginReward.Count; i++)
        {
            tableDataLoginReward[i] = GetDataLoginReward(tableDataLoginReward[i].idLoginReward);
        }
        
        return tableDataLoginReward;
    }

    private List<DataAchievement> GetDataListAchievement()
    {
        for (int i = 0; i < tableDataAchievement.Count; i++)
        {
            for (int j = 0; j < tableDataAchievement[i].listItemReward.Count; j++)
            {
                tableDataAchievement[i].listItemReward[j] = GetDataItemReward(tableDataAchievement[i].listItemReward[j].idRewardItem);
            }
        }
        return tableDataAchievement;
    }

    /// <summary>
    /// Boxes and packs keep their own fields, while each item deal inside them is reloaded by id.
    /// </summary>
    private List<DataTreasureBox> GetDataListTeasureBox()
    {
        for (int i = 0; i < tableDataTreasureBox.Count; i++)
        {
            for (int j = 0; j < tableDataTreasureBox[i].listItemDeal.Count; j++)
            {
                tableDataTreasureBox[i].listItemDeal[j] = GetDataItemDeal(tableDataTreasureBox[i].listItemDeal[j].idItemDeal);
            }
        }

        return tableDataTreasureBox;
    }

    private List<DataPackItem> GetDataListPackItem()
    {
        for (int i = 0; i < tableDataPackItem.Count; i++)
        {
            for (int j = 0; j < tableDataPackItem[i].listItemDeal.Count; j++)
            {
                tableDataPackItem[i].listItemDeal[j] = GetDataItemDeal(tableDataPackItem[i].listItemDeal[j].idItemDeal);
            }
        }

        return tableDataPackItem;
    }

    /// <summary>
    /// Starting cards are those of rarity 0 and act 0. Definitions are loaded fresh, and the table
    /// is read but not changed.
    /// </summary>
    private List<DataMemberCard> GetDataListStartMemberCard()
    {
        List<DataMemberCard> dataList = new List<DataMemberCard>();
        for (int i = 0; i < this.tableDataMemberCard.Count; i++)
        {
            DataMemberCard dataMemberCard = GetDataMemberCard(this.tableDataMemberCard[i].idMemberCard);
            if (dataMemberCard.GetIndexRarity == 0 && dataMemberCard.indexAct == 0)
            {
                dataList.Add(dataMemberCard);
            }

        }



        return dataList;
    }

    private DataConstantValue GetDataConstantValue()
    {
        return this.tableDataConstantValue;
    }

    /// <summary>
    /// Built once under its key like the player list. The first build also rewrites each
    /// challenge's song play in the table field.
    /// </summary>
    private DataListPlayerChallenge GetDataListPlayerChallenge()
    {
        string tag = "GetDataListPlayerChallenge";
        if (Bank.ClientData.IsData(tag))
        {
            return Bank.ClientData.GetData<DataListPlayerChallenge>(tag, true);
        }

        DataListPlayerChallenge data = new DataListPlayerChallenge();
        data.listData = new List<DataPlayerChallenge>();
        for (int i = 0; i < tableDataPlayerChallenge.Count; i++)
        {
            tableDataPlayerChallenge[i].dataSongPlay = GetDataSongPlay(tableDataPlayerChallenge[i].dataSongPlay.idSongPlay);
            data.listData.Add(tableDataPlayerChallenge[i]);
        }
        return SetDataClient<DataListPlayerChallenge>(tag, data);
    }
    /// <summary>
    /// Resolves a login to a player record and creates an empty one when none matches.
    /// </summary>
    private DataLogin GetLogin(DR_Login _data)
    {
        DataLogin result = new DataLogin();
        string _id = _data.idAuthen;
        // Guest logins use the device code in place of the authentication id.
        if (_data.userType == "guest")
        {
            _id = _data.imeiCode;
        }
        // Every page asks the mock for the player "p1", so the login answers that player.
        _id = "p1";

        DataPlayer player = new DataPlayer();
        DataListPlayer tableData = GetDataListPlayer();
        for (int i = 0; i < tableData.listData.Count; i++)
        {
            if (_id == tableData.listData[i].idPlayer)
            {
                player = tableData.listData[i];
                break;
            }
        }

        // A new player's id and producer id both come from the login id, and the enlarged list is
        // saved under the cached key so later lookups find that player.
        if (string.IsNullOrEmpty(player.idPlayer))
        {
            player.idPlayer = _id;
            player.producerId = _id;
            tableData.listData.Add(player);
            SetDataClient<DataListPlayer>("GetDataListPlayer", tableData);
        }

        result.idPlayer = player.idPlayer;
        // The token returned is the player id, and GetLoginToken relies on that when it looks the
        // token up as a player id.
        result.idToken = player.idPlayer;
        result.userId = player.idPlayer;
        result.userType = _data.userType;

        return result;
    }

    /// <summary>
    /// Token login treats the token as a player id and creates the player the same way GetLogin
    /// does when no record matches. Unlike GetLogin, it leaves userType unset.
    /// </summary>
    private DataLogin GetLoginToken(DR_LoginToken _data)
    {
        DataLogin result = new DataLogin();
        string _id = _data.idToken;

        DataPlayer player = new DataPlayer();
        DataListPlayer tableData = GetDataListPlayer();
        for (int i = 0; i < tableData.listData.Count; i++)
        {
            if (_id == tableData.listData[i].idPlayer)
            {
                player = tableData.listData[i];
                break;
            }
        }

        if (string.IsNullOrEmpty(player.idPlayer))
        {
            player.idPlayer = _id;
            player.producerId = _id;
            tableData.listData.Add(player);
            SetDataClient<DataListPlayer>("GetDataListPlayer", tableData);
        }

        result.idPlayer = player.idPlayer;
        result.idToken = player.idPlayer;
        result.userId = player.idPlayer;

        return result;
    }

}
