/*
 * Answers the game's data and action requests from in-memory tables. Resolvers look up a row by id
 * with linear scans and swap its link stubs, which are records holding only an id, for the
 * matching rows. Catalogue methods filter items by type and pair them with the rows their idLink
 * names, and player readers load one player's stored tables. Actions follow a read, change and
 * write order: they load a player table through _GetDataTablePlayer by path and player id, change
 * it, and store it back with SetDataClient under the same path before granting items through
 * CheckAddItem or AddListItemReward. Random picks go through GetIndexRandomAmount, weighted by
 * amount lists.
 */
using System.Collections.Generic;
using DataStruct;
using static DataAPI;
using DataAchievementSong = DataStruct.DataAchievementSong;
using DataCardModel = DataStruct.DataCardModel;
using DataCenterSkill = DataStruct.DataCenterSkill;
using DataEvolutionCard = DataStruct.DataEvolutionCard;
using DataItemReward = DataStruct.DataItemReward;
using DataPassiveSkill = DataStruct.DataPassiveSkill;
using DataPlayerItem = DataStruct.DataPlayerItem;
using DataPromotionGacha = DataStruct.DataPromotionGacha;
using DataRewardChallenge = DataStruct.DataRewardChallenge;

public partial class GenerateMockupDataStruck
{
    // ================================
    // Resolvers: id => table row with its links filled in place. An unknown id gives a fresh
    // empty record, as in the other resolvers.
    // ================================

    private DataMemberCard GetDataMemberCard(string _id)
    {
        DataMemberCard dataTarget = new DataMemberCard();
        // Linear scan over the table. The break at the end stops at the first row with the id, so
        // with duplicate ids the earliest row is used. The other resolvers scan the same way.
        for (int i = 0; i < tableDataMemberCard.Count; i++)
        {
            if (_id == tableDataMemberCard[i].idMemberCard)
            {
                dataTarget = tableDataMemberCard[i];
                // Link fields arrive as stubs holding only an id, and each one is swapped for the
                // full row. When the character is not found, the stub becomes an empty record, so
                // its id is gone for later calls.
                dataTarget.dataCharacter = GetDataCharacter(dataTarget.dataCharacter.idCharacter);
                dataTarget.dataCardCostume = GetDataCardCostume(dataTarget.dataCardCostume.idCardCostume);
                // Resolved inline rather than through a helper. When no rarity row matches, the
                // stub stays as it was instead of becoming an empty record.
                for (int j = 0; j < tableDataCardRarity.Count; j++)
                {
                    if (dataTarget.dataCardRarity.idCardRarity == tableDataCardRarity[j].idCardRarity)
                    {
                        dataTarget.dataCardRarity = tableDataCardRarity[j];
                        break;
                    }
                }
                // The voice is the one of this character, costume and rarity.
                dataTarget.dataRelationshipVoice = new DataRelationshipVoice();
                // The match uses the character and costume ids resolved just above, so those two
                // lookups must run before this loop; the first row matching all three values wins.
                for (int j = 0; j < tableDataRelationshipVoice.Count; j++)
                {
                    if (tableDataRelationshipVoice[j].idCharacter == dataTarget.dataCharacter.idCharacter && tableDataRelationshipVoice[j].idCostume == dataTarget.dataCardCostume.idCardCostume && tableDataRelationshipVoice[j].indexRarity == dataTarget.GetIndexRarity)
                    {
                        dataTarget.dataRelationshipVoice = tableDataRelationshipVoice[j];
                        break;
                    }
                }
                // Skills and evolution are found through plain id fields on the card, not through
                // stubs, so they resolve the same way on every call.
                dataTarget.dataCenterSkill = GetDataCenterSkill(dataTarget.idCenterSkill);
                dataTarget.dataPassiveSkill = GetDataPassiveSkill(dataTarget.idPassiveSkill);
                dataTarget.dataEvolutionCard = GetDataEvolutionCard(dataTarget.idEvolutionCard);
                break;
            }
        }
        return dataTarget;
    }

    private DataCenterSkill GetDataCenterSkill(string _id)
    {
        DataCenterSkill dataTarget = new DataCenterSkill();
        for (int i = 0; i < tableDataCenterSkill.Count; i++)
        {
            if (_id == tableDataCenterSkill[i].idCenterSkill)
            {
                dataTarget = tableDataCenterSkill[i];
                // The skill's stat list is changed in place, entry by entry.
                SetDataListStatSkill(dataTarget.listStatSkill);
                break;
            }
        }
        return dataTarget;
    }

    private DataPassiveSkill GetDataPassiveSkill(string _id)
    {
        DataPassiveSkill dataTarget = new DataPassiveSkill();
        for (int i = 0; i < tableDataPassiveSkill.Count; i++)
        {
            if (_id == tableDataPassiveSkill[i].idPassiveSkill)
            {
                dataTarget = tableDataPassiveSkill[i];
                SetDataListStatSkill(dataTarget.listStatSkill);
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// Replaces each entry by the stat skill row with the same idStatSkill; unknown ids stay.
    /// </summary>
    private void SetDataListStatSkill(List<DataStatSkill> _listStatSkill)
    {
        // Each entry is matched by a scan of the stat table, so n entries against m rows cost up
        // to n x m comparisons. Assigning into _listStatSkill[i] changes the caller's list itself,
        // which is why nothing is returned.
        for (int i = 0; i < _listStatSkill.Count; i++)
        {
            for (int j = 0; j < tableDataStatSkill.Count; j++)
            {
                if (_listStatSkill[i].idStatSkill == tableDataStatSkill[j].idStatSkill)
                {
                    _listStatSkill[i] = tableDataStatSkill[j];
                    break;
                }
            }
        }
    }

    private DataCharacter GetDataCharacter(string _id)
    {
        DataCharacter dataTarget = new DataCharacter();
        for (int i = 0; i < tableDataCharacter.Count; i++)
        {
            if (_id == tableDataCharacter[i].idCharacter)
            {
                dataTarget = tableDataCharacter[i];
                break;
            }
        }
        return dataTarget;
    }

    private DataCardCostume GetDataCardCostume(string _id)
    {
        DataCardCostume dataTarget = new DataCardCostume();
        for (int i = 0; i < tableDataCardCostume.Count; i++)
        {
            if (_id == tableDataCardCostume[i].idCardCostume)
            {
                dataTarget = tableDataCardCostume[i];
                break;
            }
        }
        return dataTarget;
    }

    private DataItem GetDataItem(string _id)
    {
        DataItem dataTarget = new DataItem();
        for (int i = 0; i < tableDataItem.Count; i++)
        {
            if (_id == tableDataItem[i].idItem)
            {
                dataTarget = tableDataItem[i];
                break;
            }
        }
        return dataTarget;
    }

    private DataItemReward GetDataItemReward(string _id)
    {
        DataItemReward dataTarget = new DataItemReward();
        for (int i = 0; i < tableDataItemReward.Count; i++)
        {
            if (_id == tableDataItemReward[i].idRewardItem)
            {
                dataTarget = tableDataItemReward[i];
                // The reward's item stub is replaced by the full item row; an unknown item id
                // gives an empty item.
                dataTarget.dataItem = GetDataItem(dataTarget.dataItem.idItem);
                break;
            }
        }
        return dataTarget;
    }

    private DataItemDeal GetDataItemDeal(string _id)
    {
        DataItemDeal dataTarget = new DataItemDeal();
        for (int i = 0; i < tableDataItemDeal.Count; i++)
        {
            if (_id == tableDataItemDeal[i].idItemDeal)
            {
                dataTarget = tableDataItemDeal[i];
                // As with rewards, the deal's item stub becomes the full item row.
                dataTarget.dataItem = GetDataItem(dataTarget.dataItem.idItem);
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// The song row and its levels, built from listIdSongLevel.
    /// </summary>
    private DataSongPlay GetDataSongPlay(string _id)
    {
        DataSongPlay dataTarget = new DataSongPlay();
        for (int i = 0; i < dataTableSongPlay.Count; i++)
        {
            if (_id == dataTableSongPlay[i].idSongPlay)
            {
                dataTarget = dataTableSongPlay[i];
                for (int j = 0; j < dataTableSong.Count; j++)
                {
                    // Inline match, so an unknown song id keeps the stub.
                    if (dataTarget.dataSong.idSong == dataTableSong[j].idSong)
                    {
                        dataTarget.dataSong = dataTableSong[j];
                        break;
                    }
                }
                // A new list is built on each call, in the order of listIdSongLevel, so repeated
                // calls do not pile up levels. An id with no level row adds an empty level rather
                // than being skipped.
                dataTarget.listSongLevel = new List<DataSongLevel>();
                for (int j = 0; j < dataTarget.listIdSongLevel.Count; j++)
                {
                    dataTarget.listSongLevel.Add(GetDataSongLevel(dataTarget.listIdSongLevel[j]));
                }
                break;
            }
        }
        return dataTarget;
    }

    private DataSongLevel GetDataSongLevel(string _id)
    {
        DataSongLevel dataTarget = new DataSongLevel();
        for (int i = 0; i < dataTableSongLevel.Count; i++)
        {
            if (_id == dataTableSongLevel[i].idSongLevel)
            {
                dataTarget = dataTableSongLevel[i];
                for (int j = 0; j < tableDataAchievementSong.Count; j++)
                {
                    // Inline match; without one, dataAchievementSong keeps what it held.
                    if (dataTarget.idAchievementSong == tableDataAchievementSong[j].idArchievementSong)
                    {
                        dataTarget.dataAchievementSong = tableDataAchievementSong[j];
                        break;
                    }
                }
                for (int j = 0; j < dataTarget.listItemReward.Count; j++)
                {
                    // Each reward is replaced by the resolved row for its own idRewardItem. Unlike
                    // in SetDataListStatSkill, an unknown id here turns the entry into an empty
                    // reward.
                    dataTarget.listItemReward[j] = GetDataItemReward(dataTarget.listItemReward[j].idRewardItem);
                }
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// The challenge row with its condition and its songs, built from listIdSongPlay.
    /// </summary>
    private DataChallenge GetDataChallenge(string _id)
    {
        DataChallenge dataTarget = new DataChallenge();
        for (int i = 0; i < tableDataChallenge.Count; i++)
        {
            if (_id == tableDataChallenge[i].idChallenge)
            {
                dataTarget = tableDataChallenge[i];
                // The condition stub is resolved first. The song list is then rebuilt from
                // listIdSongPlay, and each song has its levels resolved through GetDataSongPlay.
                dataTarget.dataConditionChallenge = GetDataConditionChallenge(dataTarget.dataConditionChallenge.idConditionChallenge);
                dataTarget.listSongPlay = new List<DataSongPlay>();
                for (int j = 0; j < dataTarget.listIdSongPlay.Count; j++)
                {
                    dataTarget.listSongPlay.Add(GetDataSongPlay(dataTarget.listIdSongPlay[j]));
                }
                break;
            }
        }
        return dataTarget;
    }

    private DataConditionChallenge GetDataConditionChallenge(string _id)
    {
        DataConditionChallenge dataTarget = new DataConditionChallenge();
        for (int i = 0; i < tableDataConditionChallenge.Count; i++)
        {
            if (_id == tableDataConditionChallenge[i].idConditionChallenge)
            {
                dataTarget = tableDataConditionChallenge[i];
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// The gacha row with its rate table, its choices (from listIdChoiceItemGacha) and its
    /// promotion; a gacha without idPromotionGacha gets an empty promotion.
    /// </summary>
    private DataGacha GetDataGacha(string _id)
    {
        DataGacha dataTarget = new DataGacha();
        for (int i = 0; i < tableDataGacha.Count; i++)
        {
            if (_id == tableDataGacha[i].idGacha)
            {
                dataTarget = tableDataGacha[i];
                // The rate table and the choices are resolved here, so GetActionCardGachaMember
                // can read listIdMemberCard, listAmountCard and the choice prices straight from
                // the result.
                dataTarget.dataRateCardsGacha = GetDataRateCardsGacha(dataTarget.dataRateCardsGacha.idRateCardsGacha);
                dataTarget.listChoiceItemGacha = new List<DataChoiceItemGacha>();
                for (int j = 0; j < dataTarget.listIdChoiceItemGacha.Count; j++)
                {
                    dataTarget.listChoiceItemGacha.Add(GetDataChoiceItemGacha(dataTarget.listIdChoiceItemGacha[j]));
                }
                dataTarget.dataPromotionGacha = GetDataPromotionGacha(dataTarget.idPromotionGacha);
                break;
            }
        }
        return dataTarget;
    }

    private DataPromotionGacha GetDataPromotionGacha(string _id)
    {
        DataPromotionGacha dataTarget = new DataPromotionGacha();
        for (int i = 0; i < tableDataPromotionGacha.Count; i++)
        {
            if (_id == tableDataPromotionGacha[i].idPromotionGacha)
            {
                dataTarget = tableDataPromotionGacha[i];
                // A promotion keeps its choices as stubs in listChoiceItemGacha itself, with no
                // separate id list, so each entry is replaced in place by the row for its own id.
                dataTarget.dataRateCardsGacha = GetDataRateCardsGacha(dataTarget.dataRateCardsGacha.idRateCardsGacha);
                for (int j = 0; j < dataTarget.listChoiceItemGacha.Count; j++)
                {
                    dataTarget.listChoiceItemGacha[j] = GetDataChoiceItemGacha(dataTarget.listChoiceItemGacha[j].idChoiceItemGacha);
                }
                break;
            }
        }
        return dataTarget;
    }

    private DataRateCardsGacha GetDataRateCardsGacha(string _id)
    {
        DataRateCardsGacha dataTarget = new DataRateCardsGacha();
        for (int i = 0; i < tableDataRateCardsGacha.Count; i++)
        {
            if (_id == tableDataRateCardsGacha[i].idRateCardsGacha)
            {
                dataTarget = tableDataRateCardsGacha[i];
                break;
            }
        }
        return dataTarget;
    }

    private DataChoiceItemGacha GetDataChoiceItemGacha(string _id)
    {
        DataChoiceItemGacha dataTarget = new DataChoiceItemGacha();
        for (int i = 0; i < tableDataChoiceItemGacha.Count; i++)
        {
            if (_id == tableDataChoiceItemGacha[i].idChoiceItemGacha)
            {
                dataTarget = tableDataChoiceItemGacha[i];
                // The item stub is resolved so the ticket branch of GetActionCardGachaMember can
                // compare dataItem.idItem and read pointItem.
                dataTarget.dataItem = GetDataItem(dataTarget.dataItem.idItem);
                break;
            }
        }
        return dataTarget;
    }

    private DataVoice GetDataVoice(string _id)
    {
        DataVoice dataTarget = new DataVoice();
        for (int i = 0; i < tableDataVoice.Count; i++)
        {
            if (_id == tableDataVoice[i].idVoice)
            {
                dataTarget = tableDataVoice[i];
                break;
            }
        }
        return dataTarget;
    }

    private DataEmotion GetDataEmotion(string _id)
    {
        DataEmotion dataTarget = new DataEmotion();
        for (int i = 0; i < tableDataEmotion.Count; i++)
        {
            if (_id == tableDataEmotion[i].idEmotion)
            {
                dataTarget = tableDataEmotion[i];
                break;
            }
        }
        return dataTarget;
    }

    private DataVictoryPose GetDataVictoryPose(string _id)
    {
        DataVictoryPose dataTarget = new DataVictoryPose();
        for (int i = 0; i < tableDataVictoryPose.Count; i++)
        {
            if (_id == tableDataVictoryPose[i].idVictoryPose)
            {
                dataTarget = tableDataVictoryPose[i];
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// The evolution row; each star's item set comes from the items-evolution table.
    /// </summary>
    private DataEvolutionCard GetDataEvolutionCard(string _id)
    {
        DataEvolutionCard dataTarget = new DataEvolutionCard();
        for (int i = 0; i < tableDataEvolutionCard.Count; i++)
        {
            if (_id == tableDataEvolutionCard[i].idEvolutionCard)
            {
                dataTarget = tableDataEvolutionCard[i];
                dataTarget.dataItem = GetDataItem(dataTarget.dataItem.idItem);
                // For each star, the stub at j is replaced by the items-evolution row with the
                // same id, or kept when none matches. Then every item stub in that entry's
                // listItem is resolved; the inner loop runs on whatever sits at j after the swap.
                for (int j = 0; j < dataTarget.listItemsEvolution.Count; j++)
                {
                    for (int k = 0; k < tableDataItemsEvolution.Count; k++)
                    {
                        if (dataTarget.listItemsEvolution[j].idItemsEvolutionCard == tableDataItemsEvolution[k].idItemsEvolutionCard)
                        {
                            dataTarget.listItemsEvolution[j] = tableDataItemsEvolution[k];
                            break;
                        }
                    }
                    for (int k = 0; k < dataTarget.listItemsEvolution[j].listItem.Count; k++)
                    {
                        dataTarget.listItemsEvolution[j].listItem[k] = GetDataItem(dataTarget.listItemsEvolution[j].listItem[k].idItem);
                    }
                }
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// The reward row with its item rewards and rank rewards built from their id lists.
    /// </summary>
    private DataRewardChallenge GetDataRewardChallenge(string _id)
    {
        DataRewardChallenge dataTarget = new DataRewardChallenge();
        for (int i = 0; i < tableDataRewardChallenge.Count; i++)
        {
            if (_id == tableDataRewardChallenge[i].idRewardChallenge)
            {
                dataTarget = tableDataRewardChallenge[i];
                // Item rewards are rebuilt from listIdItemReward, in that order.
                dataTarget.listItemReward = new List<DataItemReward>();
                for (int j = 0; j < dataTarget.listIdItemReward.Count; j++)
                {
                    dataTarget.listItemReward.Add(GetDataItemReward(dataTarget.listIdItemReward[j]));
                }
                dataTarget.listRankReward = new List<DataRankReward>();
                // Rank rewards are picked by scanning the whole rank table for ids in
                // listIdRankReward, so they come in table order rather than id-list order, and an
                // id with no row is skipped. The rewards of each picked row are resolved inside
                // the table row before it is added.
                for (int j = 0; j < tableDataRankReward.Count; j++)
                {
                    if (dataTarget.listIdRankReward.Contains(tableDataRankReward[j].idRankReward))
                    {
                        for (int k = 0; k < tableDataRankReward[j].listItemReward.Count; k++)
                        {
                            tableDataRankReward[j].listItemReward[k] = GetDataItemReward(tableDataRankReward[j].listItemReward[k].idRewardItem);
                        }
                        dataTarget.listRankReward.Add(tableDataRankReward[j]);
                    }
                }
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// Matches on the request's nameAssetBundle rather than an id; the first row with the same
    /// bundle name wins.
    /// </summary>
    private DataCardModel GetDataCardModelByName(DR_DataCardModel _data)
    {
        DataCardModel dataTarget = new DataCardModel();
        for (int i = 0; i < tableDataCardModel.Count; i++)
        {
            if (_data.nameAssetBundle == tableDataCardModel[i].nameAssetBundle)
            {
                dataTarget = tableDataCardModel[i];
                break;
            }
        }
        return dataTarget;
    }

    // ================================
    // Catalogue lists
    // ================================

    private List<DataItem> GetDataListItemByIndexType(int _indexType)
    {
        List<DataItem> dataList = new List<DataItem>();
        for (int i = 0; i < tableDataItem.Count; i++)
        {
            // Plain filter on indexType, in table order.
            if (tableDataItem[i].indexType == _indexType)
            {
                dataList.Add(tableDataItem[i]);
            }
        }
        return dataList;
    }

    private List<DataItemDeal> GetDataListItemDealByIndexType(int _indexDeal, int _indexType)
    {
        List<DataItemDeal> dataList = new List<DataItemDeal>();
        List<DataItemDeal> listItemDeal = GetDataListItemDeal();
        for (int i = 0; i < listItemDeal.Count; i++)
        {
            // Both the deal group and the item type must match. For example, indexDeal 0
            // (GROUP_DEAL.BuyItem) with indexType 1 (TYPE_ITEM.Coin) keeps only buy deals of coin
            // items. The type is read from each deal's dataItem.
            if (listItemDeal[i].indexDeal == _indexDeal && listItemDeal[i].dataItem.indexType == _indexType)
            {
                dataList.Add(listItemDeal[i]);
            }
        }
        return dataList;
    }

    /// <summary>
    /// Background items (type 10) paired with the background whose id is their idLink.
    /// </summary>
    private List<DataItemBackgroundLobby> GetDataListItemBackgroundLobby()
    {
        List<DataItemBackgroundLobby> dataList = new List<DataItemBackgroundLobby>();
        List<DataItem> listItem = GetDataListItemByIndexType((int)EnumManager.TYPE_ITEM.BackgroundLobby);
        for (int i = 0; i < listItem.Count; i++)
        {
            for (int j = 0; j < tableDataBackgroundLobby.Count; j++)
            {
                // Pairs by idLink. An item whose idLink names no background is left out, and only
                // the first matching background is used.
                if (listItem[i].idLink == tableDataBackgroundLobby[j].idBackgroundLobby)
                {
                    dataList.Add(new DataItemBackgroundLobby { dataItem = listItem[i], dataBackgroundLobby = tableDataBackgroundLobby[j] });
                    break;
                }
            }
        }
        return dataList;
    }

    /// <summary>
    /// Stage items (type 12) paired with the stage whose id is their idLink.
    /// </summary>
    private List<DataItemStagePlay> GetDataListItemStagePlay()
    {
        List<DataItemStagePlay> dataList = new List<DataItemStagePlay>();
        List<DataItem> listItem = GetDataListItemByIndexType((int)EnumManager.TYPE_ITEM.StagePlay);
        for (int i = 0; i < listItem.Count; i++)
        {
            for (int j = 0; j < tableDataStagePlay.Count; j++)
            {
                // Same pairing as for backgrounds, so stage items with no matching stage are left
                // out.
                if (listItem[i].idLink == tableDataStagePlay[j].idStagePlay)
                {
                    dataList.Add(new DataItemStagePlay { dataItem = listItem[i], dataStagePlay = tableDataStagePlay[j] });
                    break;
                }
            }
        }
        return dataList;
    }

    /// <summary>
    /// Voice items (type 8) whose voice belongs to the character; an empty character id gives all of
    /// them.
    /// </summary>
    private List<DataItemVoiceMember> GetDataListItemVoiceMember(DR_DataListItemVoiceMember _data)
    {
        List<DataItemVoiceMember> dataList = new List<DataItemVoiceMember>();
        List<DataItem> listItem = GetDataListItemByIndexType(8);
        for (int i = 0; i < listItem.Count; i++)
        {
            // GetDataVoice gives an empty voice for an unknown idLink. With an empty character
            // filter, such an item is still listed, paired with that empty voice.
            DataVoice dataVoice = GetDataVoice(listItem[i].idLink);
            if (string.IsNullOrEmpty(_data.idCharacter) || dataVoice.idCharacter == _data.idCharacter)
            {
                dataList.Add(new DataItemVoiceMember { dataItem = listItem[i], dataVoice = dataVoice });
            }
        }
        return dataList;
    }

    /// <summary>
    /// Emotion items (type 9) whose emotion belongs to the character; an empty character id gives all
    /// of them.
    /// </summary>
    private List<DataItemEmotionMember> GetDataListItemEmotionMember(DR_DataListItemEmotionMember _data)
    {
        List<DataItemEmotionMember> dataList = new List<DataItemEmotionMember>();
        List<DataItem> listItem = GetDataListItemByIndexType(9);
        for (int i = 0; i < listItem.Count; i++)
        {
            // Same filter as the voice list, applied to emotions.
            DataEmotion dataEmotion = GetDataEmotion(listItem[i].idLink);
            if (string.IsNullOrEmpty(_data.idCharacter) || dataEmotion.idCharacter == _data.idCharacter)
            {
                dataList.Add(new DataItemEmotionMember { dataItem = listItem[i], dataEmotion = dataEmotion });
            }
        }
        return dataList;
    }

    /// <summary>
    /// Victory pose items (type 13) whose pose belongs to the character; an empty character id gives
    /// all of them.
    /// </summary>
    private List<DataItemVictoryPoseMember> GetDataListItemVictoryPoseMember(DR_DataListItemVictoryPoseMember _data)
    {
        List<DataItemVictoryPoseMember> dataList = new List<DataItemVictoryPoseMember>();
        List<DataItem> listItem = GetDataListItemByIndexType(13);
        for (int i = 0; i < listItem.Count; i++)
        {
            // Same filter as the voice list, applied to victory poses.
            DataVictoryPose dataVictoryPose = GetDataVictoryPose(listItem[i].idLink);
            if (string.IsNullOrEmpty(_data.idCharacter) || dataVictoryPose.idCharacter == _data.idCharacter)
            {
                dataList.Add(new DataItemVictoryPoseMember { dataItem = listItem[i], dataVictoryPose = dataVictoryPose });
            }
        }
        return dataList;
    }

    private List<DataCardCostume> GetDataListCostumeMember(DR_DataListCostumeMember _data)
    {
        List<DataCardCostume> dataList = new List<DataCardCostume>();
        for (int i = 0; i < tableDataCardCostume.Count; i++)
        {
            // A costume is listed when its listIdCharacter names the character, so a costume
            // shared by several characters shows up for each of them.
            if (tableDataCardCostume[i].listIdCharacter.Contains(_data.idCharacter))
            {
                dataList.Add(tableDataCardCostume[i]);
            }
        }
        return dataList;
    }

    private List<DataMemberCard> GetDataListMemberCardByRarity(int _indexRarity)
    {
        List<DataMemberCard> dataList = new List<DataMemberCard>();
        for (int i = 0; i < tableDataMemberCard.Count; i++)
        {
            // Each card is fully resolved before its rarity is tested. The result therefore holds
            // resolved cards, at the cost of one full resolve per row of the card table.
            DataMemberCard dataMemberCard = GetDataMemberCard(tableDataMemberCard[i].idMemberCard);
            if (dataMemberCard.GetIndexRarity == _indexRarity)
            {
                dataList.Add(dataMemberCard);
            }
        }
        return dataList;
    }

    /// <summary>
    /// The songs of the album, as GetDataListAlbumPlay resolves them.
    /// </summary>
    private List<DataSongPlay> GetDataListSongPlay(DR_DataListSongPlay _data)
    {
        List<DataSongPlay> dataList = new List<DataSongPlay>();
        for (int i = 0; i < dataTableAlbumPlay.Count; i++)
        {
            if (_data.idAlbumPlay == dataTableAlbumPlay[i].idAlbumPlay)
            {
                for (int j = 0; j < dataTableAlbumPlay[i].listSongPlay.Count; j++)
                {
                    // The album's own entries are used only for their idSongPlay; each song is
                    // resolved afresh, levels included.
                    dataList.Add(GetDataSongPlay(dataTableAlbumPlay[i].listSongPlay[j].idSongPlay));
                }
                break;
            }
        }
        return dataList;
    }

    private List<DataSongPlay> GetDataListSongPlayChallenge(DR_DataListSongPlayChallenge _data)
    {
        // Built through GetDataChallenge, so the songs come from listIdSongPlay in that order.
        return GetDataChallenge(_data.idChallenge).listSongPlay;
    }

    private List<DataSongLevel> GetDataListSongLevel(DR_DataListSongLevel _data)
    {
        // Built through GetDataSongPlay, so the levels follow listIdSongLevel.
        return GetDataSongPlay(_data.idSongPlay).listSongLevel;
    }

    /// <summary>
    /// Every player's record of the challenge, best score first, with the player's name, level and
    /// profile card.
    /// </summary>
    private List<DataRankingPlayerChallenge> GetDataListRankingPlayerChallenge(DR_DataListRankingPlayerChallenge _data)
    {
        List<DataRankingPlayerChallenge> dataList = new List<DataRankingPlayerChallenge>();
        DataListPlayerChallenge dataPlayerChallenge = GetDataListPlayerChallenge();
        DataListPlayer dataListPlayer = GetDataListPlayer();
        for (int i = 0; i < dataPlayerChallenge.listData.Count; i++)
        {
            // Every record of the challenge is kept, whatever the player. A record whose player is
            // missing from the player list keeps the new ranking record's name, level and card.
            if (dataPlayerChallenge.listData[i].idChallenge == _data.idChallenge)
            {
                DataRankingPlayerChallenge dataRanking = new DataRankingPlayerChallenge();
                dataRanking.dataPlayerChallenge = dataPlayerChallenge.listData[i];
                for (int j = 0; j < dataListPlayer.listData.Count; j++)
                {
                    if (dataListPlayer.listData[j].idPlayer == dataRanking.dataPlayerChallenge.idPlayer)
                    {
                        dataRanking.namePlayer = dataListPlayer.listData[j].namePlayer;
                        dataRanking.levelPlayer = dataListPlayer.listData[j].levelPlayer;
                        dataRanking.dataMemberCard = GetDataMemberCard(dataListPlayer.listData[j].dataMemberCard.idMemberCard);
                        break;
                    }
                }
                dataList.Add(dataRanking);
            }
        }
        // List.Sort is not stable, so players with equal scores can come out in any order.
        dataList.Sort(SortByScoreChallenge);
        return dataList;
    }

    int SortByScoreChallenge(DataRankingPlayerChallenge _data1, DataRankingPlayerChallenge _data2)
    {
        // The arguments are swapped to sort best first. With scores 500 and 300,
        // 300.CompareTo(500) is negative, so 500 goes first.
        return _data2.dataPlayerChallenge.scoreChallenge.CompareTo(_data1.dataPlayerChallenge.scoreChallenge);
    }

    /// <summary>
    /// Every player's record of the song level, best score first, with the player's name, level and
    /// profile card: the asking player's (whose token the request carries) from its album plays,
    /// the other players' from the player song level table. rankingPlayer is the asking player's
    /// 1-based place, 0 without a record.
    /// </summary>
    private DataListRankingPlayerSongLevel GetDataListRankingPlayerSongLevel(DR_DataListRankingPlayerSongLevel _data)
    {
        DataListRankingPlayerSongLevel dataRanking = new DataListRankingPlayerSongLevel();
        // The asking player is identified by the login token stored in ClientData under
        // "dataLogin". With no login stored, the idToken of the default record is used.
        string idPlayer = Bank.ClientData.GetData<DataStruct.DataLogin>("dataLogin", new DataStruct.DataLogin(), true).idToken;
        // A copy of the table list, so adding the asking player's record below leaves
        // tableDataPlayerSongLevel itself unchanged.
        List<DataPlayerSongLevel> listSongLevel = new List<DataPlayerSongLevel>(tableDataPlayerSongLevel);
        // The asking player's record comes from its album plays. When there is none, the empty
        // record from GetPlayerSongLevel is added instead and meets the id filter below with its
        // own idSongLevel.
        listSongLevel.Add(GetPlayerSongLevel(_GetDataTablePlayer<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", idPlayer), _data.idSongLevel));
        DataListPlayer dataListPlayer = GetDataListPlayer();
        for (int i = 0; i < listSongLevel.Count; i++)
        {
            if (listSongLevel[i].idSongLevel == _data.idSongLevel)
            {
                DataRankingPlayerSongLevel dataRankingPlayer = new DataRankingPlayerSongLevel();
                dataRankingPlayer.dataPlayerSongLevel = listSongLevel[i];
                for (int j = 0; j < dataListPlayer.listData.Count; j++)
                {
                    if (dataListPlayer.listData[j].idPlayer == listSongLevel[i].idPlayer)
                    {
                        dataRankingPlayer.namePlayer = dataListPlayer.listData[j].namePlayer;
                        dataRankingPlayer.levelPlayer = dataListPlayer.listData[j].levelPlayer;
                        dataRankingPlayer.dataMemberCard = GetDataMemberCard(dataListPlayer.listData[j].dataMemberCard.idMemberCard);
                        break;
                    }
                }
                dataRanking.listData.Add(dataRankingPlayer);
            }
        }
        dataRanking.listData.Sort(SortByScoreSongLevel);
        // This is the place of the first entry with the asking player's id after sorting; the
        // third entry in the sorted list gives 3.
        for (int i = 0; i < dataRanking.listData.Count; i++)
        {
            if (dataRanking.listData[i].dataPlayerSongLevel.idPlayer == idPlayer)
            {
                dataRanking.rankingPlayer = i + 1;
                break;
            }
        }
        return dataRanking;
    }

    int SortByScoreSongLevel(DataRankingPlayerSongLevel _data1, DataRankingPlayerSongLevel _data2)
    {
        // Best heightScore first, with the same swapped arguments as SortByScoreChallenge.
        return _data2.dataPlayerSongLevel.heightScore.CompareTo(_data1.dataPlayerSongLevel.heightScore);
    }

    // ================================
    // Player readers
    // ================================

    /// <summary>
    /// The song row of the player song table, its levels taken from the player song level table.
    /// </summary>
    private DataPlayerSongPlay GetDataPlayerSongPlay(string _id)
    {
        DataPlayerSongPlay dataTarget = new DataPlayerSongPlay();
        for (int i = 0; i < tableDataPlayerSongPlay.Count; i++)
        {
            if (_id == tableDataPlayerSongPlay[i].idPlayerSongPlay)
            {
                dataTarget = tableDataPlayerSongPlay[i];
                // Level stubs are replaced in place from the player song level table; an unknown
                // id keeps its stub.
                for (int j = 0; j < dataTarget.listPlayerSongLevel.Count; j++)
                {
                    for (int k = 0; k < tableDataPlayerSongLevel.Count; k++)
                    {
                        if (dataTarget.listPlayerSongLevel[j].idPlayerSongLevel == tableDataPlayerSongLevel[k].idPlayerSongLevel)
                        {
                            dataTarget.listPlayerSongLevel[j] = tableDataPlayerSongLevel[k];
                            break;
                        }
                    }
                }
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// The card with this id in the player's owned-card list, so team slots show the current card.
    /// </summary>
    private DataPlayerMemberCard GetDataPlayerMemberCard(string _idPlayerMemberCard, string _idPlayer)
    {
        // The stored list is read again on every call. The first card with the id is returned as
        // it sits in that list, and an unknown id gives a new empty card.
        PlayerDataListMemberCard dataList = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        for (int i = 0; i < dataList.listData.Count; i++)
        {
            if (_idPlayerMemberCard == dataList.listData[i].idPlayerMemberCard)
            {
                return dataList.listData[i];
            }
        }
        return new DataPlayerMemberCard();
    }

    private DataPlayerGift GetPlayerDataGift(string _id)
    {
        DataPlayerGift dataTarget = new DataPlayerGift();
        for (int i = 0; i < tableDataPlayerGift.Count; i++)
        {
            if (_id == tableDataPlayerGift[i].idPlayerGift)
            {
                dataTarget = tableDataPlayerGift[i];
                dataTarget.dataItemReward = GetDataItemReward(dataTarget.dataItemReward.idRewardItem);
                break;
            }
        }
        return dataTarget;
    }

    /// <summary>
    /// The player's items of one item type, from the player item table.
    /// </summary>
    private List<DataPlayerItem> GetPlayerDataListItemByIndex(string _id, int _indexType)
    {
        List<DataPlayerItem> dataList = new List<DataPlayerItem>();
        for (int i = 0; i < tableDataPlayerItem.Count; i++)
        {
            // The item of every row is resolved, the other players' rows too, because the type
            // test needs the resolved item. The resolved items stay in the table rows.
            tableDataPlayerItem[i].dataItem = GetDataItem(tableDataPlayerItem[i].dataItem.idItem);
            if (_id == tableDataPlayerItem[i].idPlayer && tableDataPlayerItem[i].dataItem.indexType == _indexType)
            {
                dataList.Add(tableDataPlayerItem[i]);
            }
        }
        return dataList;
    }

    /// <summary>
    /// The greetings the player's center greeting items (type 11) link to.
    /// </summary>
    private List<DataCenterGreeting> GetPlayerDataListCenterGreeting(string _id)
    {
        List<DataCenterGreeting> dataList = new List<DataCenterGreeting>();
        // Each of the player's type 11 items is matched to the first greeting with its idLink;
        // items with no greeting are left out.
        List<DataPlayerItem> listItem = GetPlayerDataListItemByIndex(_id, 11);
        for (int i = 0; i < listItem.Count; i++)
        {
            for (int j = 0; j < tableDataCenterGreeting.Count; j++)
            {
                if (listItem[i].dataItem.idLink == tableDataCenterGreeting[j].idCenterGreeting)
                {
                    dataList.Add(tableDataCenterGreeting[j]);
                    break;
                }
            }
        }
        return dataList;
    }

    private List<DataPlayerSongPlay> GetPlayerDataListSongPlay(string _idPlayer, DR_PlayerDataListSongPlay _data)
    {
        // The first album with the id decides; none gives a new empty list.
        PlayerDataListAlbumPlay dataList = _GetDataTablePlayer<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", _idPlayer);
        for (int i = 0; i < dataList.listData.Count; i++)
        {
            if (_data.idPlayerAlbumPlay == dataList.listData[i].idPlayerAlbumPlay)
            {
                return dataList.listData[i].listPlayerSongPlay;
            }
        }
        return new List<DataPlayerSongPlay>();
    }

    private List<DataPlayerSongLevel> GetPlayerDataListSongLevel(string _idPlayer, DR_PlayerDataListSongLevel _data)
    {
        PlayerDataListAlbumPlay dataList = _GetDataTablePlayer<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", _idPlayer);
        // Every album is searched, so a song id is found whichever album holds it; the first match
        // wins.
        for (int i = 0; i < dataList.listData.Count; i++)
        {
            for (int j = 0; j < dataList.listData[i].listPlayerSongPlay.Count; j++)
            {
                if (_data.idPlayerSongPlay == dataList.listData[i].listPlayerSongPlay[j].idPlayerSongPlay)
                {
                    return dataList.listData[i].listPlayerSongPlay[j].listPlayerSongLevel;
                }
            }
        }
        return new List<DataPlayerSongLevel>();
    }

    private DataPlayerSongLevel GetPlayerDataSongLevel(string _idPlayer, DR_PlayerDataSongLevel _data)
    {
        return GetPlayerSongLevel(_GetDataTablePlayer<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", _idPlayer), _data.idSongLevel);
    }

    /// <summary>
    /// The level record with this idSongLevel inside the given album list, or a detached empty one.
    /// </summary>
    private DataPlayerSongLevel GetPlayerSongLevel(PlayerDataListAlbumPlay _dataList, string _idSongLevel)
    {
        // The found record is returned as it sits in _dataList. GetActionCheckItemRewardSkillPlay
        // relies on this when it saves _dataList after moving the record's indexes.
        for (int i = 0; i < _dataList.listData.Count; i++)
        {
            for (int j = 0; j < _dataList.listData[i].listPlayerSongPlay.Count; j++)
            {
                for (int k = 0; k < _dataList.listData[i].listPlayerSongPlay[j].listPlayerSongLevel.Count; k++)
                {
                    if (_idSongLevel == _dataList.listData[i].listPlayerSongPlay[j].listPlayerSongLevel[k].idSongLevel)
                    {
                        return _dataList.listData[i].listPlayerSongPlay[j].listPlayerSongLevel[k];
                    }
                }
            }
        }
        return new DataPlayerSongLevel();
    }

    /// <summary>
    /// The player's voice items of the character; an empty character id gives all of them.
    /// </summary>
    private List<DataPlayerItem> GetPlayerDataListItemVoiceMember(string _idPlayer, DR_PlayerDataListItemVoiceMember _data)
    {
        List<DataPlayerItem> dataList = GetPlayerDataListItemByIndex(_idPlayer, 8);
        // Walks backwards so RemoveAt does not shift an unvisited item into the current index.
        // Going forward, removing item 2 of 5 would skip the item after it.
        for (int i = dataList.Count - 1; i >= 0; i--)
        {
            // An empty character id removes nothing. Otherwise, an item whose voice belongs to
            // another character is removed.
            if (!string.IsNullOrEmpty(_data.idCharacter) && GetDataVoice(dataList[i].dataItem.idLink).idCharacter != _data.idCharacter)
            {
                dataList.RemoveAt(i);
            }
        }
        return dataList;
    }

    private List<DataPlayerItem> GetPlayerDataListItemEmotionMember(string _idPlayer, DR_PlayerDataListItemEmotionMember _data)
    {
        List<DataPlayerItem> dataList = GetPlayerDataListItemByIndex(_idPlayer, 9);
        for (int i = dataList.Count - 1; i >= 0; i--)
        {
            // Same backward filter as for voice items, applied to emotions.
            if (!string.IsNullOrEmpty(_data.idCharacter) && GetDataEmotion(dataList[i].dataItem.idLink).idCharacter != _data.idCharacter)
            {
                dataList.RemoveAt(i);
            }
        }
        return dataList;
    }

    private List<DataPlayerItem> GetPlayerDataListItemVictoryPoseMember(string _idPlayer, DR_PlayerDataListItemVictoryPoseMember _data)
    {
        List<DataPlayerItem> dataList = GetPlayerDataListItemByIndex(_idPlayer, 13);
        for (int i = dataList.Count - 1; i >= 0; i--)
        {
            // Same backward filter as for voice items, applied to victory poses.
            if (!string.IsNullOrEmpty(_data.idCharacter) && GetDataVictoryPose(dataList[i].dataItem.idLink).idCharacter != _data.idCharacter)
            {
                dataList.RemoveAt(i);
            }
        }
        return dataList;
    }

    /// <summary>
    /// The costumes of the player's owned cards of the character, each once.
    /// </summary>
    private List<DataCardCostume> GetPlayerDataListCostumeMember(string _idPlayer, DR_PlayerDataListCostumeMember _data)
    {
        List<DataCardCostume> dataList = new List<DataCardCostume>();
        PlayerDataListMemberCard dataListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        // Holds the costume ids already taken, so each costume is added once, from the first owned
        // card that wears it. Costumes come from the stored cards as saved and are not resolved
        // again.
        List<string> listIdCostume = new List<string>();
        for (int i = 0; i < dataListMemberCard.listData.Count; i++)
        {
            DataCardCostume dataCardCostume = dataListMemberCard.listData[i].dataMemberCard.dataCardCostume;
            if (dataListMemberCard.listData[i].GetDataCharacter.idCharacter == _data.idCharacter && !listIdCostume.Contains(dataCardCostume.idCardCostume))
            {
                listIdCostume.Add(dataCardCostume.idCardCostume);
                dataList.Add(dataCardCostume);
            }
        }
        return dataList;
    }

    // ================================
    // Actions
    // ================================

    /// <summary>
    /// True once the player's record of the challenge is cleared.
    /// </summary>
    private bool ActionCheckFinishChallenge(string _idPlayer, DataActionCheckFinishChallenge _data)
    {
        DataListPlayerChallenge dataPlayerChallenge = GetDataListPlayerChallenge();
        for (int i = 0; i < dataPlayerChallenge.listData.Count; i++)
        {
            // The first record of this player and challenge decides; no record means false.
            if (dataPlayerChallenge.listData[i].idPlayer == _idPlayer && dataPlayerChallenge.listData[i].idChallenge == _data.idChallenge)
            {
                return dataPlayerChallenge.listData[i].isClear;
            }
        }
        return false;
    }

    /// <summary>
    /// Index picked at random with each entry's chance proportional to its amount. Example: amounts
    /// 5, 15 and 80 give index 2 four times in five.
    /// </summary>
    private int GetIndexRandomAmount(List<int> _listAmount)
    {
        int amountAll = 0;
        for (int i = 0; i < _listAmount.Count; i++)
        {
            // Total weight; for example 5 + 15 + 80 = 100.
            amountAll += _listAmount[i];
        }
        // Random.Range with ints excludes the upper bound, so randValue runs from 0 to amountAll -
        // 1. When the total is 0, it returns 0.
        int randValue = UnityEngine.Random.Range(0, amountAll);
        for (int i = 0; i < _listAmount.Count; i++)
        {
            randValue -= _listAmount[i];
            // Each weight is subtracted until the value drops below zero. With weights 5, 15 and
            // 80 and randValue 37, the value goes 32, 17, then -63, so index 2 is returned. A zero
            // weight never takes the value below zero, so that entry is never picked.
            if (randValue < 0)
            {
                return i;
            }
        }
        // Reached only when no weight brought the value below zero, as when every weight is 0 or
        // the list is empty; index 0 is returned then.
        return 0;
    }

    /// <summary>
    /// Pays the chosen price, then draws receiveGacha + bonusGacha cards, or one card of the ticket's
    /// rarity per ticket used on a ticket banner. Each card is a pick over the banner's rate table
    /// weighted by listAmountCard, the rates PopupRateGacha shows. A promotion banner uses its own
    /// choices and rate table. New cards join the owned list and the collection.
    /// </summary>
    private List<DataPlayerMemberCard> GetActionCardGachaMember(string _idPlayer, DR_ActionGachaCardMember _data)
    {
        List<DataPlayerMemberCard> dataList = new List<DataPlayerMemberCard>();
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListMemberCard dataListMemberCard = _GetDataTablePlayer<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", _idPlayer);
        DataGacha dataGacha = GetDataGacha(_data.idGacha);
        DataRateCardsGacha dataRate = dataGacha.dataRateCardsGacha;
        List<DataChoiceItemGacha> listChoice = dataGacha.listChoiceItemGacha;
        // A banner with a promotion uses the promotion's rate table and choices in place of its
        // own, for both the price and the draw.
        if (!string.IsNullOrEmpty(dataGacha.dataPromotionGacha.idPromotionGacha))
        {
            dataRate = dataGacha.dataPromotionGacha.dataRateCardsGacha;
            listChoice = dataGacha.dataPromotionGacha.listChoiceItemGacha;
        }
        DataChoiceItemGacha dataChoice = new DataChoiceItemGacha();
        // The chosen price row is found by idChoiceItemGacha; with no match it stays the new empty
        // choice.
        for (int i = 0; i < listChoice.Count; i++)
        {
            if (listChoice[i].idChoiceItemGacha == _data.idChoiceItemGacha)
            {
                dataChoice = listChoice[i];
                break;
            }
        }

        // For example, receiveGacha 10 and bonusGacha 1 draw 11 cards; the ticket branch replaces
        // this count below.
        int amountDraw = dataChoice.receiveGacha + dataChoice.bonusGacha;
        if (dataGacha.indexGachaType == 0)// COIN
        {
            dataPlayer.data.coin -= dataChoice.amount;
        }
        else if (dataGacha.indexGachaType == 2)// TICKET: amountGacha is the number of tickets used
        {
            amountDraw = _data.amountGacha;
            PlayerDataListItem dataListTicket = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Ticket", _idPlayer);
            // Only the first ticket row with the choice's item is reduced by the number used. It
            // is removed at zero or below, and the list is saved before any card is drawn.
            for (int i = 0; i < dataListTicket.listData.Count; i++)
            {
                if (dataListTicket.listData[i].dataItem.idItem == dataChoice.dataItem.idItem)
                {
                    dataListTicket.listData[i].amountItem -= _data.amountGacha;
                    if (dataListTicket.listData[i].amountItem <= 0)
                    {
                        dataListTicket.listData.RemoveAt(i);
                    }
                    break;
                }
            }
            SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Ticket", dataListTicket);
            // The ticket's pointItem is the rarity it draws: the banner's weights among those cards, evenly where it has none
            DataRateCardsGacha dataRateTicket = new DataRateCardsGacha();
            foreach (DataMemberCard dataMemberCard in GetDataListMemberCardByRarity(dataChoice.dataItem.pointItem))
            {
                dataRateTicket.listIdMemberCard.Add(dataMemberCard.idMemberCard);
                // Each card of that rarity keeps the weight the banner gives it through
                // GetAmountCard, at the same index as its id in listIdMemberCard.
                dataRateTicket.listAmountCard.Add(dataRate.GetAmountCard(dataMemberCard.idMemberCard));
            }
            // With no positive weight, GetIndexRandomAmount would always return 0. Setting every
            // weight to 1 makes each card equally likely, so three cards get a third each.
            if (!dataRateTicket.listAmountCard.Exists(x => x > 0))
            {
                dataRateTicket.listAmountCard = dataRateTicket.listIdMemberCard.ConvertAll(x => 1);
            }
            // From here on, the draws use this ticket table.
            dataRate = dataRateTicket;
        }
        else// DIAMOND OR SPECIAL: the spend also fills the free ticket gate
        {
            dataPlayer.data.diamond -= dataChoice.amount;
            dataPlayer.data.diamondCollection += dataChoice.amount;
        }

        for (int i = 0; i < amountDraw; i++)
        {
            DataPlayerMemberCard dataPlayerMemberCard = new DataPlayerMemberCard();
            // The new id is the player id, "m" and a random number below 999999; player p1 might
            // get p1m4821.
            dataPlayerMemberCard.idPlayerMemberCard = _idPlayer + "m" + UnityEngine.Random.Range(0, 999999);
            dataPlayerMemberCard.idPlayer = _idPlayer;
            // One weighted pick per card; the picked index reads the id at the same place in
            // listIdMemberCard.
            dataPlayerMemberCard.dataMemberCard = GetDataMemberCard(dataRate.listIdMemberCard[GetIndexRandomAmount(dataRate.listAmountCard)]);
            // The collection lists each card id once, however many copies are drawn.
            if (!dataPlayer.data.listIdCollectionCard.Contains(dataPlayerMemberCard.dataMemberCard.idMemberCard))
            {
                dataPlayer.data.listIdCollectionCard.Add(dataPlayerMemberCard.dataMemberCard.idMemberCard);
            }
            dataListMemberCard.listData.Add(dataPlayerMemberCard);
            dataList.Add(dataPlayerMemberCard);
        }

        // currentCard is the owned count after the draws. The player and the card list are saved
        // last, once all draws are done.
        dataPlayer.data.currentCard = dataListMemberCard.listData.Count;
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        SetDataClient<PlayerDataListMemberCard>("player_member_cards/API_Player_DataList_MemberCard", dataListMemberCard);
        return dataList;
    }

    /// <summary>
    /// Takes the price from coin or diamond and saves the player before any grant, since the grants
    /// read the player record again.
    /// </summary>
    private void RemoveResourcePlayer(string _idPlayer, int _indexTypePrice, int _price)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        // Price type 1 takes coin and type 2 takes diamond. Any other type takes nothing, and the
        // player is saved either way.
        if (_indexTypePrice == 1)// GET COIN
        {
            dataPlayer.data.coin -= _price;
        }
        else if (_indexTypePrice == 2)// GET DIAMOND
        {
            dataPlayer.data.diamond -= _price;
        }
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
    }

    /// <summary>
    /// Grants each reward by its item type.
    /// </summary>
    private void AddListItemReward(string _idPlayer, List<DataItemReward> _listItemReward)
    {
        for (int i = 0; i < _listItemReward.Count; i++)
        {
            // Rewards are granted in list order, each through CheckAddItem with its item's type.
            CheckAddItem(_idPlayer, _listItemReward[i].dataItem.indexType, _listItemReward[i].dataItem, _listItemReward[i].amount);
        }
    }

    /// <summary>
    /// Pays the box, then draws amountReceive deals, each weighted by listAmountDropItemDeal, and
    /// grants them.
    /// </summary>
    private List<DataItemDeal> GetActionBuyTreasureBox(string _idPlayer, DR_ActionBuyTreasureBox _data)
    {
        List<DataItemDeal> dataList = new List<DataItemDeal>();
        List<DataTreasureBox> listTreasureBox = GetDataListTeasureBox();
        for (int i = 0; i < listTreasureBox.Count; i++)
        {
            if (listTreasureBox[i].idTreasureBox == _data.idTreasureBox)
            {
                // The price is taken and saved first, before any deal is granted.
                RemoveResourcePlayer(_idPlayer, listTreasureBox[i].GetIndexTypePrice, listTreasureBox[i].GetPrice);
                for (int j = 0; j < listTreasureBox[i].amountReceive; j++)
                {
                    // Each draw is independent, so the same deal can come more than once.
                    // listItemDeal and listAmountDropItemDeal are read by the same index.
                    DataItemDeal dataItemDeal = listTreasureBox[i].listItemDeal[GetIndexRandomAmount(listTreasureBox[i].listAmountDropItemDeal)];
                    CheckAddItem(_idPlayer, dataItemDeal.dataItem.indexType, dataItemDeal.dataItem, dataItemDeal.amount);
                    dataList.Add(dataItemDeal);
                }
                break;
            }
        }
        return dataList;
    }

    /// <summary>
    /// Pays the pack in coin or diamond (a cash pack is paid in the store) and grants every deal.
    /// </summary>
    private List<DataItemDeal> GetActionBuyPackItem(string _idPlayer, DR_ActionBuyPackItem _data)
    {
        List<DataItemDeal> dataList = new List<DataItemDeal>();
        List<DataPackItem> listPackItem = GetDataListPackItem();
        for (int i = 0; i < listPackItem.Count; i++)
        {
            if (listPackItem[i].idPackItem == _data.idPackItem)
            {
                // The cast to int drops any fraction of the price.
                RemoveResourcePlayer(_idPlayer, listPackItem[i].GetIndexTypePrice, (int)listPackItem[i].GetPrice);
                // The result is the pack's own deal list, granted in full and returned as it is.
                dataList = listPackItem[i].listItemDeal;
                for (int j = 0; j < dataList.Count; j++)
                {
                    CheckAddItem(_idPlayer, dataList[j].dataItem.indexType, dataList[j].dataItem, dataList[j].amount);
                }
                break;
            }
        }
        return dataList;
    }

    /// <summary>
    /// Marks an unread message read and grants its rewards; a read message gives nothing.
    /// </summary>
    private List<DataItemReward> GetActionViewMessage(string _idPlayer, DR_ActionViewMessage _data)
    {
        List<DataItemReward> dataList = new List<DataItemReward>();
        PlayerDataListMessage dataListMessage = _GetDataTablePlayer<PlayerDataListMessage>("player_messages/API_Player_DataList_Message", _idPlayer);
        for (int i = 0; i < dataListMessage.listData.Count; i++)
        {
            // Only an unread message matches. A read or unknown message leaves dataList empty, so
            // nothing is granted.
            if (dataListMessage.listData[i].idPlayerMessage == _data.idPlayerMessage && !dataListMessage.listData[i].isRead)
            {
                dataListMessage.listData[i].isRead = true;
                dataList = dataListMessage.listData[i].dataMessage.listItemReward;
                break;
            }
        }
        // The read flag is saved before the rewards are granted.
        SetDataClient<PlayerDataListMessage>("player_messages/API_Player_DataList_Message", dataListMessage);
        AddListItemReward(_idPlayer, dataList);
        return dataList;
    }

    /// <summary>
    /// Grants the achievement's rewards once its points are reached, and only once.
    /// </summary>
    private List<DataItemReward> GetActionCollectAchievement(string _idPlayer, DR_ActionCollectAchievement _data)
    {
        List<DataItemReward> dataList = new List<DataItemReward>();
        PlayerDataListAchievement dataListAchievement = _GetDataTablePlayer<PlayerDataListAchievement>("player_achievements/API_Player_DataList_Achievement", _idPlayer);
        for (int i = 0; i < dataListAchievement.listData.Count; i++)
        {
            if (dataListAchievement.listData[i].idPlayerAchievement == _data.idPlayerAchievement)
            {
                DataAchievement dataAchievement = GetDataAchievement(dataListAchievement.listData[i].idAchievement);
                // Both the points reached and the not-yet-taken flag are required. The flag is set
                // before saving, so the same achievement cannot pay out twice.
                if (dataListAchievement.listData[i].pointAchievement >= dataAchievement.pointAchievement && !dataListAchievement.listData[i].isGetItemAchievement)
                {
                    dataListAchievement.listData[i].isGetItemAchievement = true;
                    dataList = dataAchievement.listItemReward;
                }
                break;
            }
        }
        SetDataClient<PlayerDataListAchievement>("player_achievements/API_Player_DataList_Achievement", dataListAchievement);
        AddListItemReward(_idPlayer, dataList);
        return dataList;
    }

    /// <summary>
    /// Grants the main quest or one daily quest once. Each daily quest claimed adds a point to the
    /// main quest, which PageDailyQuest claims at 3.
    /// </summary>
    private DataItemReward GetActionCollectDailyQuest(string _idPlayer, DR_ActionCollectDailyQuest _data)
    {
        DataItemReward dataItemReward = new DataItemReward();
        PlayerDataDailyQuest dataPlayer = _GetDataTablePlayer<PlayerDataDailyQuest>("player_daily_quests/API_Player_Data_DailyQuest", _idPlayer);
        // The main quest is tested first, and its reward is taken once, guarded by
        // isGetItemMainQuest.
        if (dataPlayer.data.dataQuest.idQuest == _data.idQuest && !dataPlayer.data.isGetItemMainQuest)
        {
            dataPlayer.data.isGetItemMainQuest = true;
            dataItemReward = dataPlayer.data.dataQuest.dataItemReward;
        }
        for (int i = 0; i < dataPlayer.data.listQuest.Count; i++)
        {
            // listIsGetItemQuest is read by the same index as listQuest. Each claimed daily quest
            // adds one to pointMainQuest, so three claims bring it to 3.
            if (dataPlayer.data.listQuest[i].idQuest == _data.idQuest && !dataPlayer.data.listIsGetItemQuest[i])
            {
                dataPlayer.data.listIsGetItemQuest[i] = true;
                dataPlayer.data.pointMainQuest++;
                dataItemReward = dataPlayer.data.listQuest[i].dataItemReward;
                break;
            }
        }
        // Saved before the item is granted. The reward granted is that of the last quest that
        // matched.
        SetDataClient<PlayerDataDailyQuest>("player_daily_quests/API_Player_Data_DailyQuest", dataPlayer);
        CheckAddItem(_idPlayer, dataItemReward.dataItem.indexType, dataItemReward.dataItem, dataItemReward.amount);
        return dataItemReward;
    }

    /// <summary>
    /// Song coin by level (coinSong*), doubled with the coupon, plus the play's coin bonus, paid as
    /// the idCoinReward reward; then the level's item rewards.
    /// </summary>
    private List<DataItemReward> GetActionDropItemReward(string _idPlayer, DR_ActionDropItemReward _data)
    {
        List<DataItemReward> dataList = new List<DataItemReward>();
        DataSongLevel dataSongLevel = GetDataSongLevel(_data.idSongLevel);
        DataItemReward dataCoinReward = GetDataItemReward(tableDataConstantValue.idCoinReward);
        // A new record with the constant reward's id, name and item, so setting its amount below
        // leaves the table's reward row unchanged.
        DataItemReward dataCoin = new DataItemReward { idRewardItem = dataCoinReward.idRewardItem, nameReward = dataCoinReward.nameReward, dataItem = dataCoinReward.dataItem };
        // indexLevel 0 to 3 picks the easy, normal, hard or expert coin; any other level keeps the
        // new record's amount.
        switch (dataSongLevel.indexLevel)
        {
            case 0: dataCoin.amount = tableDataConstantValue.coinSongEasy; break;
            case 1: dataCoin.amount = tableDataConstantValue.coinSongNormal; break;
            case 2: dataCoin.amount = tableDataConstantValue.coinSongHard; break;
            case 3: dataCoin.amount = tableDataConstantValue.coinSongExpert; break;
        }
        if (_data.isUseCoupon)
        {
            dataCoin.amount *= 2;
        }
        // Example: a normal level (1) with coinSongNormal 100 and a coupon gives 200, and
        // coinBonus 30 makes it 230.
        dataCoin.amount += _data.coinBonus;
        dataList.Add(dataCoin);
        // The level's rewards, as GetDataSongLevel resolved them, are granted together with the
        // coin.
        dataList.AddRange(dataSongLevel.listItemReward);
        AddListItemReward(_idPlayer, dataList);
        return dataList;
    }

    /// <summary>
    /// Grants every rank reward (C, B, A, S) of the level reached but not yet taken, for score,
    /// combo and clear, and moves the taken index up to the rank.
    /// </summary>
    private List<DataItemReward> GetActionCheckItemRewardSkillPlay(string _idPlayer, DR_ActionCheckItemRewardSkillPlay _data)
    {
        List<DataItemReward> dataList = new List<DataItemReward>();
        PlayerDataListAlbumPlay dataListAlbum = _GetDataTablePlayer<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", _idPlayer);
        DataPlayerSongLevel songLevel = GetPlayerSongLevel(dataListAlbum, _data.idSongLevel);
        DataAchievementSong dataAchievementSong = GetDataSongLevel(_data.idSongLevel).dataAchievementSong;
        // Rank 1 is C, so the reward for rank n sits at index n-1.
        DataItemReward[] listScore = { dataAchievementSong.itemRewardScoreC, dataAchievementSong.itemRewardScoreB, dataAchievementSong.itemRewardScoreA, dataAchievementSong.itemRewardScoreS };
        DataItemReward[] listCombo = { dataAchievementSong.itemRewardComboC, dataAchievementSong.itemRewardComboB, dataAchievementSong.itemRewardComboA, dataAchievementSong.itemRewardComboS };
        DataItemReward[] listClear = { dataAchievementSong.itemRewardClearC, dataAchievementSong.itemRewardClearB, dataAchievementSong.itemRewardClearA, dataAchievementSong.itemRewardClearS };
        // indexGetItem* counts the ranks already rewarded and indexRank* the rank reached. With 1
        // taken and rank 3 reached, the loop adds listScore[1] and listScore[2], the B and A
        // rewards, and leaves the taken index at 3.
        for (; songLevel.indexGetItemScore < songLevel.indexRankScore; songLevel.indexGetItemScore++)
        {
            // Each reward is resolved again by its id before it is granted.
            dataList.Add(GetDataItemReward(listScore[songLevel.indexGetItemScore].idRewardItem));
        }
        for (; songLevel.indexGetItemCombo < songLevel.indexRankCombo; songLevel.indexGetItemCombo++)
        {
            dataList.Add(GetDataItemReward(listCombo[songLevel.indexGetItemCombo].idRewardItem));
        }
        for (; songLevel.indexGetItemClear < songLevel.indexRankClear; songLevel.indexGetItemClear++)
        {
            dataList.Add(GetDataItemReward(listClear[songLevel.indexGetItemClear].idRewardItem));
        }
        // The advanced indexes belong to the record GetPlayerSongLevel found inside dataListAlbum,
        // so saving the album list keeps them; this happens before the grant.
        SetDataClient<PlayerDataListAlbumPlay>("player_album_plays/API_Player_DataList_AlbumPlay", dataListAlbum);
        AddListItemReward(_idPlayer, dataList);
        return dataList;
    }

    /// <summary>
    /// The player's 1-based place in the challenge ranking; isRanking is false without a record.
    /// </summary>
    private DataGetPlayerRanking GetPlayerRankingChallenge(string _idPlayer, DR_PlayerGetRankingChallenge _data)
    {
        DataGetPlayerRanking dataRanking = new DataGetPlayerRanking();
        // The whole ranking is rebuilt on each call, so the place reflects every stored record.
        List<DataRankingPlayerChallenge> dataList = GetDataListRankingPlayerChallenge(new DR_DataListRankingPlayerChallenge { idChallenge = _data.idChallenge });
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].dataPlayerChallenge.idPlayer == _idPlayer)
            {
                dataRanking.isRanking = true;
                dataRanking.ranking = i + 1;
                break;
            }
        }
        return dataRanking;
    }

    /// <summary>
    /// Grants, once, the challenge's clear rewards and the rank rewards whose range
    /// (rankNumber to rankNumber + rankLength) holds the player's place.
    /// </summary>
    private List<DataItemReward> GetActionGetRewardChallenge(string _idPlayer, DR_ActionGetRewardChallenge _data)
    {
        List<DataItemReward> dataList = new List<DataItemReward>();
        DataListPlayerChallenge dataPlayerChallenge = GetDataListPlayerChallenge();
        for (int i = 0; i < dataPlayerChallenge.listData.Count; i++)
        {
            DataPlayerChallenge playerChallenge = dataPlayerChallenge.listData[i];
            // The first record with the id that is not yet rewarded; isGetReward is set before the
            // rewards are counted.
            if (playerChallenge.idPlayerChallenge == _data.idPlayerChallenge && !playerChallenge.isGetReward)
            {
                playerChallenge.isGetReward = true;
                DataRewardChallenge dataReward = GetDataRewardChallenge(GetDataChallenge(playerChallenge.idChallenge).idRewardChallenge);
                // The player's place, as GetPlayerRankingChallenge finds it for the same
                // challenge.
                int ranking = GetPlayerRankingChallenge(_idPlayer, new DR_PlayerGetRankingChallenge { idChallenge = playerChallenge.idChallenge }).ranking;
                dataList.AddRange(dataReward.listItemReward);
                for (int j = 0; j < dataReward.listRankReward.Count; j++)
                {
                    // A range matches when the place lies between rankNumber and GetLastNumber,
                    // both included. For example, rankNumber 1 with rankLength 9 covers places 1
                    // to 10, so place 4 is rewarded and place 11 is not. Every range that holds
                    // the place adds its rewards.
                    if (ranking >= dataReward.listRankReward[j].rankNumber && ranking <= dataReward.listRankReward[j].GetLastNumber)
                    {
                        dataList.AddRange(dataReward.listRankReward[j].listItemReward);
                    }
                }
                break;
            }
        }
        // Saved under the shared challenge list key, with no player path, before the grant.
        SetDataClient<DataListPlayerChallenge>("GetDataListPlayerChallenge", dataPlayerChallenge);
        AddListItemReward(_idPlayer, dataList);
        return dataList;
    }

    /// <summary>
    /// Uses the listed evolution items (idPlayerItem and amount) and makes one idItemSelect item per
    /// four times its pointItem of points used, at pointItem x coinCraft coin each, as
    /// PageCraftItem counts it. The reply holds the item and the amount made.
    /// </summary>
    private DataPlayerItem GetActionCraftItem(string _idPlayer, DR_ActionCraftItem _data)
    {
        PlayerDataPlayer dataPlayer = _GetDataTablePlayer<PlayerDataPlayer>("players/API_Player_Data_Player", _idPlayer);
        PlayerDataListItem dataListItem = _GetDataTablePlayer<PlayerDataListItem>("player_items/API_Player_DataList_Item_Evolution", _idPlayer);
        DataPlayerItem dataPlayerItem = new DataPlayerItem();
        dataPlayerItem.idPlayer = _idPlayer;
        dataPlayerItem.dataItem = GetDataItem(_data.idItemSelect);
        // Points of the items used: pointItem x amount, summed over every listed item found in the
        // evolution list. Items not found add nothing.
        int pointCraft = 0;
        for (int i = 0; i < _data.listItemCraft.Count; i++)
        {
            for (int j = 0; j < dataListItem.listData.Count; j++)
            {
                if (dataListItem.listData[j].idPlayerItem == _data.listItemCraft[i].idPlayerItem)
                {
                    pointCraft += dataListItem.listData[j].dataItem.pointItem * _data.listItemCraft[i].amount;
                    // The used amount is taken off, and the row is removed at zero or below.
                    dataListItem.listData[j].amountItem -= _data.listItemCraft[i].amount;
                    if (dataListItem.listData[j].amountItem <= 0)
                    {
                        dataListItem.listData.RemoveAt(j);
                    }
                    break;
                }
            }
        }
        // Integer division: 12 points used for a target with pointItem 1 make 12 / 4 = 3 items,
        // and 13 points also make 3.
        dataPlayerItem.amountItem = pointCraft / (dataPlayerItem.dataItem.pointItem * 4);
        // Coin cost example: pointItem 1, coinCraft 50 and 3 items made cost 150 coin.
        dataPlayer.data.coin -= dataPlayerItem.dataItem.pointItem * tableDataConstantValue.coinCraft * dataPlayerItem.amountItem;
        // The made items go into the same evolution list before it is saved, and the player record
        // with the coin change is saved alongside it.
        AddItem(dataListItem, dataPlayerItem.dataItem, dataPlayerItem.amountItem, _idPlayer);
        SetDataClient<PlayerDataPlayer>("players/API_Player_Data_Player", dataPlayer);
        SetDataClient<PlayerDataListItem>("player_items/API_Player_DataList_Item_Evolution", dataListItem);
        return dataPlayerItem;
    }

    /// <summary>
    /// Grants the rewards of the code's row once per player; an unknown or used code gives nothing.
    /// </summary>
    private List<DataItemReward> GetActionClaimCode(string _idPlayer, DR_ActionClaimCode _data)
    {
        List<DataItemReward> dataList = new List<DataItemReward>();
        DataListClaimCode dataListClaimCode = GetDataListClaimCode();
        for (int i = 0; i < dataListClaimCode.listData.Count; i++)
        {
            // The first row that holds the code and that the player has not yet used. The player
            // id joins listClaim, so that row cannot be claimed again by the same player.
            if (dataListClaimCode.listData[i].listCodeClaim.Contains(_data.codeClaim) && !dataListClaimCode.listData[i].listClaim.Contains(_idPlayer))
            {
                dataListClaimCode.listData[i].listClaim.Add(_idPlayer);
                dataList = dataListClaimCode.listData[i].listItemReward;
                break;
            }
        }
        // Saved under the shared claim code key before the rewards are granted.
        SetDataClient<DataListClaimCode>("GetDataListClaimCode", dataListClaimCode);
        AddListItemReward(_idPlayer, dataList);
        return dataList;
    }
}
