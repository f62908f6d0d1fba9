/*
 * Mock player-side backend that builds per-player tables from an API name and applies game actions
 * on cards, teams, items, names and the lobby to those tables. _GetDataTablePlayer is the only way
 * the actions read a table. Each action loads the tables it needs, edits the returned objects in
 * place, and stores them again with SetDataClient under the same API names, so a later load of a
 * cached name sees the edit. ActionAutoTeam chains ActionClearMemberTeam and then
 * ActionSwitchMemberTeam once per chosen card, and each of those loads and stores the tables
 * again. Most actions return true whatever they find; ActionEnhanceMember returns its roll result
 * and ActionEditNameProducer returns false when the name is taken.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DataStruct;
using static DataAPI;
public partial class GenerateMockupDataStruck
{
    /// <summary>
    /// Returns the table for an API name. The names tested before the Bank.ClientData.IsData check
    /// run their generator on every call. The names after it are built only when ClientData has no
    /// entry, and otherwise come straight from the cache. A built table is passed to SetDataClient,
    /// and that call's result is returned. The (T)(object) cast throws InvalidCastException when T
    /// is not the wrapper type built for that name. A name that matches no branch and is not cached
    /// yields default(T).
    /// </summary>
    protected T _GetDataTablePlayer<T>(string _nameAPI, string _idPlayer)
    {
        if (_nameAPI == "players/API_Player_DataList_Character_Lobby")
        {
            PlayerDataListCharacter dataPlayerCharacter = new PlayerDataListCharacter();
            // This branch and the ones down to the item list sit ahead of the cache check, so
            // their data is generated again on each request.
            dataPlayerCharacter.listData = GetPlayerDataListCharacter(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerCharacter);
        }
        else if (_nameAPI == "player_album_plays/API_Player_Check_Unlock_AlbumPlay")
        {
            PlayerDataCheckUnlockAlbumPlay dataDataCheckUnlockAlbumPlay = new PlayerDataCheckUnlockAlbumPlay();
            dataDataCheckUnlockAlbumPlay.data = GetPlayerDataCheckUnlockAlbumPlay(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataDataCheckUnlockAlbumPlay);
        }
        else if (_nameAPI == "player_items/API_Player_Receive_Free_Ticket_CollectionDiamond")
        {
            PlayerDataItemReward dataPlayerDataItemReward = new PlayerDataItemReward();
            dataPlayerDataItemReward.data = GetPlayerDataReceiveFreeTicketCollectionDiamond(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerDataItemReward);
        }
        else if (_nameAPI == "player_login_rewards/API_Player_Check_Login_Reward")
        {
            PlayerDataCheckLoginReward dataPlayerCheckLoginReward = new PlayerDataCheckLoginReward();
            dataPlayerCheckLoginReward.data = GetPlayerDataCheckLoginReward(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerCheckLoginReward);
        }
        else if (_nameAPI == "player_member_cards/API_Player_Check_Drop_Card")
        {
            PlayerDataListMemberCard dataPlayerCheckDropCard = new PlayerDataListMemberCard();
            dataPlayerCheckDropCard.listData = GetPlayerDataCheckDropCard(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerCheckDropCard);
        }
        else if (_nameAPI == "player_teams/API_Player_DataList_Team")
        {
            PlayerDataListTeam dataPlayerTeam = new PlayerDataListTeam();
            dataPlayerTeam.listData = GetPlayerDataListTeam(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerTeam);
        }
        else if (_nameAPI == "player_challenges/API_Player_DataList_Challenge")
        {
            PlayerDataListChallenge dataDataChallenge = new PlayerDataListChallenge();
            dataDataChallenge.listData = GetPlayerDataListChallenge(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataDataChallenge);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_Item")
        {
            // The owned center greeting, voice, emotion and victory pose items, the last three
            // taken from the per-character lists that the grants update.
            PlayerDataListItem dataPlayerListItem = new PlayerDataListItem();
            dataPlayerListItem.listData = GetPlayerDataListItemByIndex(_idPlayer, 11);
            // Three requests go out for each entry of tableDataCharacter: voice, emotion, then
            // victory pose. With 4 characters that is 12 calls to _SendRequestDataPlayer, each
            // appending its listData after the items fetched just above.
            for (int i = 0; i < tableDataCharacter.Count; i++)
            {
                string idCharacter = tableDataCharacter[i].idCharacter;
                dataPlayerListItem.listData.AddRange(_SendRequestDataPlayer<PlayerDataListItem, DR_PlayerDataListItemVoiceMember>("player_items/API_Player_DataList_Item_Voice_Member", _idPlayer, new DR_PlayerDataListItemVoiceMember { idCharacter = idCharacter }).listData);
                dataPlayerListItem.listData.AddRange(_SendRequestDataPlayer<PlayerDataListItem, DR_PlayerDataListItemEmotionMember>("player_items/API_Player_DataList_Item_Emotion_Member", _idPlayer, new DR_PlayerDataListItemEmotionMember { idCharacter = idCharacter }).listData);
                dataPlayerListItem.listData.AddRange(_SendRequestDataPlayer<PlayerDataListItem, DR_PlayerDataListItemVictoryPoseMember>("player_items/API_Player_DataList_Item_VictoryPose_Member", _idPlayer, new DR_PlayerDataListItemVictoryPoseMember { idCharacter = idCharacter }).listData);
            }
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        else if (Bank.ClientData.IsData(_nameAPI) == true)
        {
            // Only names that matched none of the branches above get here. A cached table is
            // returned as is, so every branch below builds its table only on a cache miss.
            return Bank.ClientData.GetData<T>(_nameAPI, true);
        }
        else if (_nameAPI == "players/API_Player_Data_Player")
        {
            PlayerDataPlayer dataPlayerPlayer = new PlayerDataPlayer();
            dataPlayerPlayer.data = GetPlayerDataPlayer(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerPlayer);
        }
        else if (_nameAPI == "player_album_plays/API_Player_DataList_AlbumPlay")
        {
            PlayerDataListAlbumPlay dataDataListAlbumPlay = new PlayerDataListAlbumPlay();
            dataDataListAlbumPlay.listData = GetPlayerDataListAlbumPlay(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataDataListAlbumPlay);
        }
        else if (_nameAPI == "player_member_cards/API_Player_DataList_MemberCard")
        {
            PlayerDataListMemberCard dataPlayerCardMember = new PlayerDataListMemberCard();
            dataPlayerCardMember.listData = GetPlayerDataListMemberCard(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerCardMember);
        }
        else if (_nameAPI == "player_login_rewards/API_Player_Data_Login_Reward")
        {
            PlayerDataLoginReward dataPlayerLoginReward = new PlayerDataLoginReward();
            dataPlayerLoginReward.data = GetPlayerDataLoginReward(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerLoginReward);
        }
        else if (_nameAPI == "player_daily_quests/API_Player_Data_DailyQuest")
        {
            PlayerDataDailyQuest dataPlayerdataDailyQuest = new PlayerDataDailyQuest();
            dataPlayerdataDailyQuest.data = GetPlayerDataDailyQuest(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerdataDailyQuest);
        }
        else if (_nameAPI == "player_gifts/API_Player_DataList_Gift")
        {
            PlayerDataListGift dataPlayerGift = new PlayerDataListGift();
            dataPlayerGift.listData = GetPlayerDataListGift(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerGift);
        }
        else if (_nameAPI == "player_messages/API_Player_DataList_Message")
        {
            PlayerDataListMessage dataPlayerMessage = new PlayerDataListMessage();
            dataPlayerMessage.listData = GetPlayerDataListMessage(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerMessage);
        }
        else if (_nameAPI == "player_achievements/API_Player_DataList_Achievement")
        {
            PlayerDataListAchievement datadataAchievement = new PlayerDataListAchievement();
            datadataAchievement.listData = GetPlayerDataListAchievement(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)datadataAchievement);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_Item_Coupon")
        {
            PlayerDataListItem dataPlayerListItem = new PlayerDataListItem();
            // The item-type branches differ only in the type index given to
            // GetPlayerDataListItemByIndex, and each is cached under its own API name.
            dataPlayerListItem.listData = GetPlayerDataListItemByIndex(_idPlayer, (int)EnumManager.TYPE_ITEM.Coupon);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_Item_Energy")
        {
            PlayerDataListItem dataPlayerListItem = new PlayerDataListItem();
            dataPlayerListItem.listData = GetPlayerDataListItemByIndex(_idPlayer, (int)EnumManager.TYPE_ITEM.Energy);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_Item_Ticket")
        {
            PlayerDataListItem dataPlayerListItem = new PlayerDataListItem();
            dataPlayerListItem.listData = GetPlayerDataListItemByIndex(_idPlayer, 15);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_Item_Evolution")
        {
            PlayerDataListItem dataPlayerListItem = new PlayerDataListItem();
            dataPlayerListItem.listData = GetPlayerDataListItemByIndex(_idPlayer, (int)EnumManager.TYPE_ITEM.EvolutionMember);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_Item_Background")
        {
            PlayerDataListItem dataPlayerListItem = new PlayerDataListItem();
            dataPlayerListItem.listData = GetPlayerDataListItemByIndex(_idPlayer, (int)EnumManager.TYPE_ITEM.BackgroundLobby);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_Item_StagePlay")
        {
            PlayerDataListItem dataPlayerListItem = new PlayerDataListItem();
            dataPlayerListItem.listData = GetPlayerDataListItemByIndex(_idPlayer, (int)EnumManager.TYPE_ITEM.StagePlay);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_Item_Dub")
        {
            PlayerDataListItem dataPlayerListItem = new PlayerDataListItem();
            dataPlayerListItem.listData = GetPlayerDataListItemByIndex(_idPlayer, (int)EnumManager.TYPE_ITEM.Dub);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        else if (_nameAPI == "player_items/API_Player_DataList_CenterGreeting")
        {
            PlayerDataListCenterGreeting dataPlayerListItem = new PlayerDataListCenterGreeting();
            dataPlayerListItem.listData = GetPlayerDataListCenterGreeting(_idPlayer);
            return SetDataClient<T>(_nameAPI, (T)(object)dataPlayerListItem);
        }
        // An unrecognised name with no cache entry ends here.
        return default(T);
    }
    /// <summary>
    /// Feeds the experience of each consumed card into the target card, levels it up, removes the
    /// consumed cards, charges coins and updates the card count. The card and player tables are
    /// both written back, and the method returns true.
    /// </summary>
    bool ActionUpgradeLevelMember(string _idPlayer,DataActionUpgradeLevelMember _data)
    {
        DataPlayerMemberCard dataPlayerMemberCardTemp = new DataPlayerMemberCard();
        int coinUse = 0;
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        //player card upgrade
        for (int i = 0; i < dataPlayerListMemberCard.listData.Count; i++)
        {
            if (_data.idPlayerMemberCardUpgrade == dataPlayerListMemberCard.listData[i].idPlayerMemberCard)
            {
                // The list entry itself is taken, so the level and exp edits below land in the
                // table that is stored at the end.
                dataPlayerMemberCardTemp = dataPlayerListMemberCard.listData[i];
                break;
            }
        }
        //check player card using to upgrade
        for (int i = 0; i < _data.listIdPlayerMemberCard.Count; i++)
        {
            // Ids with no match in the list are skipped. A repeated id matches nothing the second
            // time because the first match was already removed.
            for (int j = 0; j < dataPlayerListMemberCard.listData.Count; j++)
            {
                if (_data.listIdPlayerMemberCard[i] == dataPlayerListMemberCard.listData[j].idPlayerMemberCard)
                {
                    // coinUse adds up the raw exp of every consumed card, including exp the target
                    // cannot absorb once it reaches max level; a card of the target's character
                    // gives double.
                    int p = dataPlayerListMemberCard.listData[j].GetExpToUpgrade(tableDataConstantValue.expUpgrade) * (dataPlayerListMemberCard.listData[j].GetDataCharacter.idCharacter == dataPlayerMemberCardTemp.GetDataCharacter.idCharacter ? 2 : 1);
                    coinUse += p;
                    // Each pass adds at most the gap to the next level, and GetMaxExp is re-read
                    // each time. Example, assuming GetMaxExp is 100 at every level, a level 1 card
                    // with 0 exp, and p = 250: the card reaches level 2 with p at 150, then level
                    // 3 with p at 50, then ends with exp 50 and p at 0.
                    while (p > 0)
                    {
                        if (dataPlayerMemberCardTemp.level < dataPlayerMemberCardTemp.GetMaxLevel)
                        {
                            int delta = dataPlayerMemberCardTemp.GetMaxExp(tableDataConstantValue.expCard) - dataPlayerMemberCardTemp.exp;
                            if (p < delta)
                            {
                                delta = p;
                            }
                            dataPlayerMemberCardTemp.exp += delta;
                            if (dataPlayerMemberCardTemp.exp >= dataPlayerMemberCardTemp.GetMaxExp(tableDataConstantValue.expCard))
                            {
                                // remaining is the overflow past the level cap. The fill above clamps
                                // delta to the gap, so remaining is 0 here.
                                int remaining = dataPlayerMemberCardTemp.exp - dataPlayerMemberCardTemp.GetMaxExp(tableDataConstantValue.expCard);
                                dataPlayerMemberCardTemp.level += 1;
                                // Once the cap is reached, exp is pinned to 0. The next pass then
                                // takes the else branch and drops whatever p is left.
                                if (dataPlayerMemberCardTemp.level < dataPlayerMemberCardTemp.GetMaxLevel)
                                {
                                    dataPlayerMemberCardTemp.exp = remaining;
                                }
                                else
                                {
                                    dataPlayerMemberCardTemp.exp = 0;
                                }
                            }
                            p -= delta;
                        }
                        else
                        {
                            p = 0;
                        }
                    }
                    // The method breaks right after RemoveAt(j), so the index shift never disturbs
                    // this scan.
                    dataPlayerListMemberCard.listData.RemoveAt(j);
                    break;
                }
            }
        }
        // Example: coinUse 250, rarity index 2 and coinUpgrade 5 give 250 × 3 × 5 = 3750 coins.
        dataPlayerPlayer.data.coin -= coinUse * (dataPlayerMemberCardTemp.dataMemberCard.GetIndexRarity+1) * tableDataConstantValue.coinUpgrade;
        // currentCard mirrors the number of cards left after the consumed ones are removed.
        dataPlayerPlayer.data.currentCard = dataPlayerListMemberCard.listData.Count;
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard",dataPlayerListMemberCard);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        return true;
    }
    /// <summary>
    /// Consumes one card to try to raise the target's enhance by one. The coin cost and the
    /// consumed card are taken whether or not the roll succeeds, and the roll's result is returned.
    /// </summary>
    bool ActionEnhanceMember(string _idPlayer, DataActionEnhanceMember _data)
    {
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        DataPlayerMemberCard dataPlayerMemberCard = new DataPlayerMemberCard();
        int coinUse = 0;
        // Both enhance values start at 0. A missing id therefore counts as enhance 0 in the chance
        // formula below.
        int currentCardEnhance = 0;
        int currentCardUse = 0;
        for (int i = 0; i < dataPlayerListMemberCard.listData.Count; i++)
        {
            if (_data.idPlayerMemberCardEnhance == dataPlayerListMemberCard.listData[i].idPlayerMemberCard)
            {
                dataPlayerMemberCard = dataPlayerListMemberCard.listData[i];
                currentCardEnhance = dataPlayerMemberCard.enhance;
                break;
            }
        }
        // The consumed card is looked up after the target so that currentCardEnhance is already
        // known when the cost is computed. If no card matches, the cost stays 0 and nothing is
        // removed.
        for (int i = 0; i < dataPlayerListMemberCard.listData.Count; i++)
        {
            if (_data.idCardEnhanceUse == dataPlayerListMemberCard.listData[i].idPlayerMemberCard)
            {
                currentCardUse = dataPlayerListMemberCard.listData[i].enhance;
                // Cost scales with the target's next enhance and rarity.
                coinUse = tableDataConstantValue.coinEnhance * (dataPlayerMemberCard.dataMemberCard.GetIndexRarity+1) * (currentCardEnhance+1);
                dataPlayerListMemberCard.listData.RemoveAt(i);
                break;
            }
        }
        // The chance is 2^(consumed enhance − target enhance) as a percent. A consumed card at 0
        // against a target at 2 gives 25, and equal levels give 100. Random.Range(0, 100) on ints
        // returns 0 to 99, so a chance of 100 or more always succeeds and 25 succeeds on 25 of the
        // 100 values.
        int percenSuccess = Mathf.RoundToInt(Mathf.Pow(2, currentCardUse) / Mathf.Pow(2, currentCardEnhance) * 100);
        bool isSuccess = false;
        if (UnityEngine.Random.Range(0, 100) < percenSuccess)
        {
            // Only the target changes on success. The consumed card was already removed above in
            // either case.
            dataPlayerMemberCard.enhance++;
            isSuccess = true;
        }
        dataPlayerPlayer.data.coin -= coinUse;
        dataPlayerPlayer.data.currentCard = dataPlayerListMemberCard.listData.Count;
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataPlayerListMemberCard);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        return isSuccess;
    }
    /// <summary>
    /// Deducts the card's evolution items from the player's evolution item table, raises the card's
    /// star by one, and charges coins. The card, player and evolution item tables are all written
    /// back.
    /// </summary>
    bool ActionEvolutionMember(string _idPlayer, DataActionEvolutionMember _data)
    {
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListItem dataPlayerListItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Evolution", _idPlayer);
        DataPlayerMemberCard dataPlayerMemberCard = new DataPlayerMemberCard();
        int coinUse = 0;
        for (int i = 0; i < dataPlayerListMemberCard.listData.Count; i++)
        {
            if (_data.idPlayerMemberCardEvolution == dataPlayerListMemberCard.listData[i].idPlayerMemberCard)
            {
                dataPlayerMemberCard = dataPlayerListMemberCard.listData[i];
                break;
            }
        }
        for (int i = 0; i < dataPlayerMemberCard.GetDataItemsEvolution.listItem.Count; i++)
        {
            // amount is the required count for this item id. Both branches below break, so only
            // the first owned entry with that id is charged, and it is removed once its amount
            // reaches zero or less.
            int amount = dataPlayerMemberCard.GetDataItemsEvolution.GetAmountItem(dataPlayerMemberCard.GetDataItemsEvolution.listItem[i].idItem);
            for (int j = 0; j < dataPlayerListItem.listData.Count; j++)
            {
                if (dataPlayerMemberCard.GetDataItemsEvolution.listItem[i].idItem == dataPlayerListItem.listData[j].dataItem.idItem)
                {
                    dataPlayerListItem.listData[j].amountItem -= amount;
                    if (dataPlayerListItem.listData[j].amountItem <= 0)
                    {
                        dataPlayerListItem.listData.RemoveAt(j);
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        dataPlayerMemberCard.star++;
        // The cost uses the star value after the increment. Example: rarity index 0, star 3 going
        // to 4, and coinEvolution 500 cost 1 × 4 × 500 = 2000.
        coinUse = (dataPlayerMemberCard.dataMemberCard.GetIndexRarity+1) * dataPlayerMemberCard.star * tableDataConstantValue.coinEvolution;
        dataPlayerPlayer.data.coin -= coinUse;
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataPlayerListMemberCard);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Evolution", dataPlayerListItem);
        return true;
    }
    /// <summary>
    /// Removes each listed card that exists and pays out the sum of their GetPriceCard values. Ids
    /// that are not found add nothing. A repeated id is paid only once, because its card is gone
    /// after the first match.
    /// </summary>
    bool ActionSellMember(string _idPlayer, DataActionSellMember _data)
    {
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        int coinGet = 0;
        for (int i = 0; i < _data.listIdPlayerMemberCard.Count; i++)
        {
            for (int j = 0; j < dataPlayerListMemberCard.listData.Count; j++)
            {
                if (_data.listIdPlayerMemberCard[i] == dataPlayerListMemberCard.listData[j].idPlayerMemberCard)
                {
                    coinGet += dataPlayerListMemberCard.listData[j].GetPriceCard;
                    dataPlayerListMemberCard.listData.RemoveAt(j);
                    break;
                }
            }
        }
        dataPlayerPlayer.data.coin += coinGet;
        dataPlayerPlayer.data.currentCard = dataPlayerListMemberCard.listData.Count;
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataPlayerListMemberCard);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        return true;
    }
    /// <summary>
    /// Puts card idMemberInStore into team idTeamSwitch. With an empty idMemberInTeam the card is
    /// appended; otherwise it takes the slot of idMemberInTeam. If the incoming card already sits
    /// in the same team, the two cards trade slots. Otherwise the outgoing card leaves this team,
    /// and its isTeam flag is recomputed from the other teams.
    /// </summary>
    bool ActionSwitchMemberTeam(string _idPlayer, DataActionSwitchMemberTeam _data)
    {
        PlayerDataListTeam dataPlayerListTeam = _GetDataTablePlayer<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", _idPlayer);
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        DataPlayerTeam dataPlayerTeam = new DataPlayerTeam();
        // -1 means the incoming card is not yet in this team. Any other value is its slot, which
        // turns the call into a swap within the team.
        int indexMemberTeamOld = -1;
        DataPlayerMemberCard dataPlayerMemberCardNew = new DataPlayerMemberCard();
        DataPlayerMemberCard dataPlayerMemberCardOld = new DataPlayerMemberCard();
        for (int i = 0; i < dataPlayerListTeam.listData.Count; i++)
        {
            if (dataPlayerListTeam.listData[i].idPlayerTeam == _data.idTeamSwitch)
            {
                dataPlayerTeam = dataPlayerListTeam.listData[i];
                for (int j = 0; j < dataPlayerTeam.listPlayerMemberCard.Count; j++)
                {
                    if (dataPlayerTeam.listPlayerMemberCard[j].idPlayerMemberCard == _data.idMemberInStore)
                    {
                        indexMemberTeamOld = j;
                        break;
                    }
                }
                break;
            }
        }
        // Both ids are tested on every entry with no break, so the whole list is scanned. The team
        // slot later receives the same object found here.
        for (int i = 0; i < dataPlayerListMemberCard.listData.Count; i++)
        {
            if (dataPlayerListMemberCard.listData[i].idPlayerMemberCard == _data.idMemberInStore)
            {
                dataPlayerMemberCardNew = dataPlayerListMemberCard.listData[i];
                dataPlayerMemberCardNew.isTeam = true;
            }
            if (dataPlayerListMemberCard.listData[i].idPlayerMemberCard == _data.idMemberInTeam)
            {
                dataPlayerMemberCardOld = dataPlayerListMemberCard.listData[i];
                dataPlayerMemberCardOld.isTeam = false;
            }
        }
        if (!string.IsNullOrEmpty(_data.idMemberInTeam))
        {
            for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
            {
                if (dataPlayerTeam.listPlayerMemberCard[i].idPlayerMemberCard == _data.idMemberInTeam)
                {
                    // Swap case: the outgoing card moves into the incoming card's old slot and
                    // stays a team member.
                    if (indexMemberTeamOld != -1)
                    {
                        dataPlayerMemberCardOld.isTeam = true;
                        dataPlayerTeam.listPlayerMemberCard[indexMemberTeamOld] = dataPlayerMemberCardOld;
                    }
                    dataPlayerTeam.listPlayerMemberCard[i] = dataPlayerMemberCardNew;
                    break;
                }
            }
            if (indexMemberTeamOld == -1)// switch from keep=>team
            {
                // This runs after the slot was overwritten, so the current team no longer lists
                // the outgoing card, and only another team can set isTeam back to true. Example:
                // card B replaced in team1 but still listed in team3 stays marked isTeam.
                bool check = false;
                for (int i = 0; i < dataPlayerListTeam.listData.Count; i++)
                {
                    for (int j = 0; j < dataPlayerListTeam.listData[i].listPlayerMemberCard.Count; j++)
                    {
                        if (dataPlayerListTeam.listData[i].listPlayerMemberCard[j].idPlayerMemberCard == dataPlayerMemberCardOld.idPlayerMemberCard)
                        {
                            dataPlayerMemberCardOld.isTeam = true;
                            check = true;
                            break;
                        }
                    }
                    if (check) break;
                }
            }
        }
        else
        {
            // An empty idMemberInTeam means a free slot, so the card is appended. ActionAutoTeam
            // fills a cleared team this way.
            dataPlayerTeam.listPlayerMemberCard.Add(dataPlayerMemberCardNew);
        }
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataPlayerListMemberCard);
        SetDataClient<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", dataPlayerListTeam);
        return true;
    }
    /// <summary>
    /// Empties a team and sets isTeam to false on its cards unless another team still lists them.
    /// Example: card A is in team1 and team3, card B only in team1; clearing team1 leaves A flagged
    /// and unflags B.
    /// </summary>
    bool ActionClearMemberTeam(string _idPlayer, DataActionClearMemberTeam _data)
    {
        PlayerDataListTeam dataPlayerListTeam = _GetDataTablePlayer<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", _idPlayer);
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        DataPlayerTeam dataPlayerTeam = new DataPlayerTeam();
        List<DataPlayerMemberCard> listCard = new List<DataPlayerMemberCard>();
        for (int i = 0; i < dataPlayerListTeam.listData.Count; i++)
        {
            if (dataPlayerListTeam.listData[i].idPlayerTeam == _data.idTeamClear)
            {
                dataPlayerTeam = dataPlayerListTeam.listData[i];
                break;
            }
        }
        for (int i = 0; i < dataPlayerTeam.listPlayerMemberCard.Count; i++)
        {
            // Team entries are matched by id to the card-list objects, so the flag changes land on
            // the cards that are stored.
            for (int j = 0; j < dataPlayerListMemberCard.listData.Count; j++)
            {
                if (dataPlayerTeam.listPlayerMemberCard[i].idPlayerMemberCard == dataPlayerListMemberCard.listData[j].idPlayerMemberCard)
                {
                    listCard.Add(dataPlayerListMemberCard.listData[j]);
                    break;
                }
            }
        }
        for (int i = 0; i < listCard.Count; i++)
        {
            listCard[i].isTeam = false;
            for (int j = 0; j < dataPlayerListTeam.listData.Count; j++)
            {
                // The cleared team is skipped by id because it still holds its cards until its
                // list is replaced below.
                if (dataPlayerTeam.idPlayerTeam != dataPlayerListTeam.listData[j].idPlayerTeam)
                {
                    for (int k = 0; k < dataPlayerListTeam.listData[j].listPlayerMemberCard.Count; k++)
                    {
                        if (listCard[i].idPlayerMemberCard == dataPlayerListTeam.listData[j].listPlayerMemberCard[k].idPlayerMemberCard)
                        {
                            listCard[i].isTeam = true;
                            break;
                        }
                    }
                }
            }
        }
        // The list is replaced only after the flag pass, because that pass reads the old
        // membership.
        dataPlayerTeam.listPlayerMemberCard = new List<DataPlayerMemberCard>();
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataPlayerListMemberCard);
        SetDataClient<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", dataPlayerListTeam);
        return true;
    }
    /// <summary>
    /// Sets isLock on the first card with the given id. An unknown id leaves the cards unchanged,
    /// but the table is still written back.
    /// </summary>
    bool ActionSwitchLockMemberCard(string _idPlayer, DataActionSwitchLockMemberCard _data)
    {
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        for (int i = 0; i < dataPlayerListMemberCard.listData.Count; i++)
        {
            if (dataPlayerListMemberCard.listData[i].idPlayerMemberCard == _data.idPlayerMemberCard)
            {
                dataPlayerListMemberCard.listData[i].isLock = _data.isLock;
                break;
            }
        }
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataPlayerListMemberCard);
        return true;
    }
    /// <summary>
    /// Clears the team, then fills it with up to six cards, strongest first by GetPowerCardPlayer.
    /// With fewer than six cards, all of them are added.
    /// </summary>
    bool ActionAutoTeam(string _idPlayer, DataActionAutoTeam _data)
    {

        DataActionClearMemberTeam dataActionClearMemberTeam = new DataActionClearMemberTeam();
        dataActionClearMemberTeam.idTeamClear = _data.idPlayerTeam;
        ActionClearMemberTeam(_idPlayer, dataActionClearMemberTeam);
        // The tables are loaded after the clear because ActionClearMemberTeam stored its changes
        // through SetDataClient.
        PlayerDataListTeam dataPlayerListTeam = _GetDataTablePlayer<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", _idPlayer);
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        // After the descending sort, each pick goes through ActionSwitchMemberTeam with an empty
        // idMemberInTeam, which appends the card and marks it isTeam.
        dataPlayerListMemberCard.listData.Sort(SortByPower);
        for (int i = 0; i < dataPlayerListMemberCard.listData.Count; i++)
        {
            // Only indexes 0 to 5 are added.
            if (i >= 6)
            {
                break;
            }
            DataActionSwitchMemberTeam dataActionSwitchMemberTeam = new DataActionSwitchMemberTeam();
            dataActionSwitchMemberTeam.idTeamSwitch = _data.idPlayerTeam;
            dataActionSwitchMemberTeam.idMemberInTeam = "";
            dataActionSwitchMemberTeam.idMemberInStore = dataPlayerListMemberCard.listData[i].idPlayerMemberCard;
            ActionSwitchMemberTeam(_idPlayer, dataActionSwitchMemberTeam);
        }
        return true;
    }
    /// <summary>
    /// A comparison for List.Sort with its arguments reversed, giving descending power. Equal
    /// powers return 0, and List.Sort is unstable, so tied cards have no set order.
    /// </summary>
    int SortByPower(DataPlayerMemberCard card1, DataPlayerMemberCard card2)
    {
        return card2.GetPowerCardPlayer.CompareTo(card1.GetPowerCardPlayer);
    }
    /// <summary>
    /// Sets up a player around a chosen starter card. It creates the card, fills the profile and
    /// starting currencies, builds five teams, grants a stage item and starts the login reward
    /// record. It then writes every table, including the shared player list.
    /// </summary>
    bool ActionSelectStartMember(string _idPlayer, DataActionSelectStartMember _data)
    {
        DataListPlayer dataListPlayer = GetDataListPlayer();
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListMemberCard dataPlayerListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        PlayerDataListTeam dataPlayerListTeam = _GetDataTablePlayer<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", _idPlayer);
        PlayerDataLoginReward dataPlayerLoginReward = _GetDataTablePlayer<PlayerDataLoginReward>("player_login_rewards/API_Player_Data_Login_Reward", _idPlayer);
        DataMemberCard dataMemberCard = GetDataMemberCard(_data.idMemberCard);
        DataPlayerMemberCard dataPlayerMemberCard = new DataPlayerMemberCard();
        // The id is the player id, "m" and an int from Random.Range(0, 999999), which returns 0 to
        // 999998.
        dataPlayerMemberCard.idPlayerMemberCard = _idPlayer + "m" + UnityEngine.Random.Range(0, 999999);
        dataPlayerMemberCard.idPlayer = _idPlayer;
        dataPlayerMemberCard.level = 1;
        dataPlayerMemberCard.star = 3;
        dataPlayerMemberCard.dataMemberCard = dataMemberCard;
        // The starter card is created locked and already marked isTeam, matching its place in the
        // first team below.
        dataPlayerMemberCard.isLock = true;
        dataPlayerMemberCard.isTeam = true;
        dataPlayerListMemberCard.listData.Add(dataPlayerMemberCard);

        dataPlayerPlayer.data.currentCard = dataPlayerListMemberCard.listData.Count;
        dataPlayerPlayer.data.dataMemberCard = dataMemberCard;
        dataPlayerPlayer.data.idCharacter = dataMemberCard.dataCharacter.idCharacter;
        dataPlayerPlayer.data.idCardCostume = dataMemberCard.dataCardCostume.idCardCostume;
        // The profile's character, costume and lobby model all come from the starter card's
        // catalog data.
        dataPlayerPlayer.data.nameAssetModelLobby = dataMemberCard.nameAssetModel;
        dataPlayerPlayer.data.idDub = "";
        dataPlayerPlayer.data.idStagePlay = "st_1";
        dataPlayerPlayer.data.idBackgroundLobby = "";
        dataPlayerPlayer.data.listIdCollectionCard.Add(dataMemberCard.idMemberCard);
        // The starting currencies replace the balances rather than add to them.
        dataPlayerPlayer.data.diamond = 3000;
        dataPlayerPlayer.data.coin = 30000;
        for (int i = 0; i < dataListPlayer.listData.Count; i++)
        {
            if (dataListPlayer.listData[i].idPlayer == _idPlayer)
            {
                // The player's entry in the shared list is replaced with this data object. If the
                // id is absent, the shared list keeps its old entries.
                dataListPlayer.listData[i] = dataPlayerPlayer.data;
                break;
            }
        }
        // Any existing teams are discarded. The five new teams get ids idPlayer + "team1" to
        // "team5", and only the first holds the starter card.
        dataPlayerListTeam.listData = new List<DataPlayerTeam>();
        for (int i = 0; i < 5; i++)
        {
            DataPlayerTeam dataPlayerTeam = new DataPlayerTeam();
            dataPlayerTeam.idPlayerTeam = _idPlayer + "team" + (i+1);
            dataPlayerTeam.idPlayer = _idPlayer;
            dataPlayerTeam.nameTeam = "team" + (i+1);
            if (i==0) dataPlayerTeam.listPlayerMemberCard.Add(dataPlayerMemberCard);
            dataPlayerListTeam.listData.Add(dataPlayerTeam);
        }
        AddItemStagePlayPlayer(GetDataItem("item_st_1"), 1, _idPlayer);

        dataPlayerLoginReward.data.idPlayerLoginReward = _idPlayer+"Login";
        dataPlayerLoginReward.data.idPlayer = _idPlayer;
        dataPlayerLoginReward.data.idLoginReward = "lr0";
        // ToShortDateString formats with the current culture, so the stored string follows the
        // device's date settings.
        dataPlayerLoginReward.data.dateContinue = System.DateTime.Now.ToShortDateString();
        dataPlayerLoginReward.data.indexGetReward = 0;
        SetDataClient<PlayerDataLoginReward>("player_login_rewards/API_Player_Data_Login_Reward", dataPlayerLoginReward);
        SetDataClient<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", dataPlayerListTeam);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        SetDataClient<DataListPlayer>("GetDataListPlayer", dataListPlayer);
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataPlayerListMemberCard);
        return true;
    }
    bool ActionEditNameTeam(string _idPlayer, DataActionEditNameTeam _data)
    {
        PlayerDataListTeam dataPlayerListTeam = _GetDataTablePlayer<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", _idPlayer);
        for (int i = 0; i < dataPlayerListTeam.listData.Count; i++)
        {
            if (dataPlayerListTeam.listData[i].idPlayerTeam == _data.idTeamEdit)
            {
                dataPlayerListTeam.listData[i].nameTeam = _data.strNameEdit;
                break;
            }
        }
        SetDataClient<PlayerDataListTeam>("player_teams/API_Player_DataList_Team", dataPlayerListTeam);
        return true;
    }
    /// <summary>
    /// Renames the player if no entry in the shared player list already uses the name. The check is
    /// an exact, case-sensitive comparison that includes the player's own entry, so re-entering the
    /// current name returns false and nothing is written.
    /// </summary>
    bool ActionEditNameProducer(string _idPlayer, DataActionEditNameProducer _data)
    {
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        DataListPlayer dataListPlayer = GetDataListPlayer();
        for (int i = 0; i < dataListPlayer.listData.Count; i++)
        {
            if (dataListPlayer.listData[i].namePlayer == _data.strNameEdit)
            {
                return false;
            }
        }
        for (int i = 0; i < dataListPlayer.listData.Count; i++)
        {
            // The shared-list entry is located by the id held in the player data, not by the
            // _idPlayer argument.
            if (dataListPlayer.listData[i].idPlayer == dataPlayerPlayer.data.idPlayer)
            {
                dataListPlayer.listData[i].namePlayer = _data.strNameEdit;
                break;
            }
        }
        SetDataClient<DataListPlayer>("GetDataListPlayer", dataListPlayer);
        dataPlayerPlayer.data.namePlayer = _data.strNameEdit;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        return true;
    }
    /// <summary>
    /// Sets the profile card from the catalog by card id; the player's own card list is not
    /// consulted.
    /// </summary>
    bool ActionChangeCardProfile(string _idPlayer, DataActionChangeCardProfile _data)
    {
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        dataPlayerPlayer.data.dataMemberCard = GetDataMemberCard(_data.idCardProfileChange);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        return true;
    }
    /// <summary>
    /// Uses one coin coupon and one exp coupon, matched by catalog item id rather than by player
    /// item id.
    /// </summary>
    bool ActionUseItemCoupon(string _idPlayer, DataActionUseItemCoupon _data)
    {
        PlayerDataListItem dataPlayerListItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Coupon", _idPlayer);
        // The loop walks backward so that RemoveAt(i) shifts only entries already visited. Every
        // entry with either id loses one, and an entry that reaches zero or less is removed.
        for (int i = dataPlayerListItem.listData.Count - 1; i >= 0; i--)
        {
            string idItem = dataPlayerListItem.listData[i].dataItem.idItem;
            if (_data.idItemCouponCoin == idItem || _data.idItemCouponExp == idItem)
            {
                dataPlayerListItem.listData[i].amountItem--;
                if (dataPlayerListItem.listData[i].amountItem <= 0)
                {
                    dataPlayerListItem.listData.RemoveAt(i);
                }
            }
        }
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Coupon", dataPlayerListItem);
        return true;
    }
    /// <summary>
    /// Uses one energy item, matched by player item id, and adds its pointItem to currentEnergy. An
    /// unknown id adds 0. Both branches break, so only the first match is used.
    /// </summary>
    bool ActionUseItemEnergy(string _idPlayer, DataActionUseItemEnergy _data)
    {
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListItem dataPlayerListItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Energy", _idPlayer);
        int pointItem = 0;
        for (int i = 0; i < dataPlayerListItem.listData.Count; i++)
        {
            if (_data.idPlayerItem == dataPlayerListItem.listData[i].idPlayerItem)
            {
                pointItem = dataPlayerListItem.listData[i].dataItem.pointItem;
                dataPlayerListItem.listData[i].amountItem--;
                if (dataPlayerListItem.listData[i].amountItem <= 0)
                {
                    dataPlayerListItem.listData.RemoveAt(i);
                    break;
                }
                else
                {
                    break;
                }
            }
        }
        // No upper bound is applied to currentEnergy here.
        dataPlayerPlayer.data.currentEnergy += pointItem;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Energy", dataPlayerListItem);
        return true;
    }
    /// <summary>
    /// Stores the character and costume ids and derives the lobby model name from their catalog
    /// code names.
    /// </summary>
    bool ActionChangeCharacterLobby(string _idPlayer, DataActionChangeCharacterLobby _data)
    {
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        dataPlayerPlayer.data.idCharacter = _data.idCharacter;
        dataPlayerPlayer.data.idCardCostume = _data.idCardCostume;
        DataCharacter dataCharacter = GetDataCharacter(_data.idCharacter);
        DataCardCostume dataCardCostume = GetDataCardCostume(_data.idCardCostume);
        // Example: code names "abc" and "x1" give "abc_x1".
        dataPlayerPlayer.data.nameAssetModelLobby = dataCharacter.codeName + "_" + dataCardCostume.codeName;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        return true;
    }
    /// <summary>
    /// Stores the chosen background id exactly as given.
    /// </summary>
    bool ActionChangeBackgroundLobby(string _idPlayer, DataActionChangeBackgroundLobby _data)
    {
        PlayerDataPlayer dataPlayerPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        dataPlayerPlayer.data.idBackgroundLobby = _data.idBackgroundLobby;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayerPlayer);
        return true;
    }
}
