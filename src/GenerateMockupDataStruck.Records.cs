/*
 * Builds lookup results from the mockup tables. Each getter scans one table for the first record
 * whose id equals the argument. It then replaces each reward entry with the full reward record
 * that GetDataItemReward returns for that entry's idRewardItem. When no id matches, the getter
 * returns a newly constructed record rather than null. Dub items are joined to dub records by
 * idLink. The claim-code list is built on the first call and later served from Bank.ClientData
 * under a fixed key.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class GenerateMockupDataStruck
{
    /// <summary>
    /// Pairs each dub item of index type 14 with the first dub whose idDub equals its idLink.
    /// Dub items with no matching dub are left out, so the result can be shorter than the dub item
    /// list.
    /// </summary>
    List<DataStruct.DataItemDub> GetDataListItemDub()
    {
        List<DataStruct.DataItem> listItemDub = GetDataListItemByIndexType((int)EnumManager.TYPE_ITEM.Dub);
        List<DataStruct.DataDub> listdataDub = tableDataDub;
        List<DataStruct.DataItemDub> newData = new List<DataStruct.DataItemDub>();

        for (int i = 0; i < listItemDub.Count; i++)
        {
            for (int j = 0; j < listdataDub.Count; j++)
            {
                if (listItemDub[i].idLink == listdataDub[j].idDub)
                {
                    DataStruct.DataItemDub dataTemp = new DataStruct.DataItemDub();
                    dataTemp.dataItem = listItemDub[i];
                    dataTemp.dataDub = listdataDub[j];
                    newData.Add(dataTemp);
                    break;
                }
            }
        }
        // Pairs come out in the order of the dub item list, not the order of tableDataDub.
        return newData;
    }
    /// <summary>
    /// A quest has a single reward, resolved from its idRewardItem. If _id matches no row, the
    /// blank DataQuest made first is returned and no reward lookup happens.
    /// </summary>
    private DataStruct.DataQuest GetDataQuest(string _id)
    {
        DataStruct.DataQuest dataTarget = new DataStruct.DataQuest();
        for (int i = 0; i < tableDataQuest.Count; i++)
        {
            if (_id == tableDataQuest[i].idQuest)
            {
                dataTarget = tableDataQuest[i];

                // Only the id is read from the stored reward, and the whole reward value is
                // replaced with the looked-up record.
                dataTarget.dataItemReward = GetDataItemReward(dataTarget.dataItemReward.idRewardItem);

                break;
            }
        }
        return dataTarget;

    }
    private DataStruct.DataMessage GetDataMessage(string _id)
    {
        DataStruct.DataMessage dataTarget = new DataStruct.DataMessage();
        for (int i = 0; i < tableDataMessage.Count; i++)
        {
            if (_id == tableDataMessage[i].idMessage)
            {
                dataTarget = tableDataMessage[i];
                // Each reward slot is overwritten by index, so the list keeps its length and
                // order. An empty reward list is left untouched.
                for (int j = 0; j < dataTarget.listItemReward.Count; j++)
                {
                    dataTarget.listItemReward[j] = GetDataItemReward(dataTarget.listItemReward[j].idRewardItem);
                }
                break;
            }
        }
        return dataTarget;

    }
    private DataStruct.DataAchievement GetDataAchievement(string _id)
    {
        DataStruct.DataAchievement dataTarget = new DataStruct.DataAchievement();
        for (int i = 0; i < tableDataAchievement.Count; i++)
        {
            if (_id == tableDataAchievement[i].idAchievement)
            {
                dataTarget = tableDataAchievement[i];

                for (int j = 0; j < dataTarget.listItemReward.Count; j++)
                {
                    dataTarget.listItemReward[j] = GetDataItemReward(dataTarget.listItemReward[j].idRewardItem);
                }
                break;
            }
        }
        return dataTarget;

    }
    private DataStruct.DataLoginReward GetDataLoginReward(string _id)
    {
        DataStruct.DataLoginReward dataTarget = new DataStruct.DataLoginReward();
        for (int i = 0; i < tableDataLoginReward.Count; i++)
        {
            if (_id == tableDataLoginReward[i].idLoginReward)
            {
                dataTarget = tableDataLoginReward[i];

                for (int j = 0; j < dataTarget.listItemReward.Count; j++)
                {
                    dataTarget.listItemReward[j] = GetDataItemReward(dataTarget.listItemReward[j].idRewardItem);
                }

                break;
            }
        }

        return dataTarget;
    }
    private DataAPI.DataListClaimCode GetDataListClaimCode()
    {
        string key = "GetDataListClaimCode";
        // Once the key is cached, the stored data is returned, so later calls don't rebuild from
        // tableDataClaimCode.
        if (Bank.ClientData.IsData(key))
        {
            return Bank.ClientData.GetData<DataAPI.DataListClaimCode>(key, true);
        }
        else
        {
            DataAPI.DataListClaimCode dataTarget = new DataAPI.DataListClaimCode();
            dataTarget.listData = new List<DataStruct.DataClaimCode>();


            // This is the table's own List object, not a copy. The reward writes below therefore
            // change the reward lists held by the tableDataClaimCode entries.
            dataTarget.listData = tableDataClaimCode;

            for (int i = 0; i < dataTarget.listData.Count; i++)
            {
                for (int j = 0; j < dataTarget.listData[i].listItemReward.Count; j++)
                {
                    dataTarget.listData[i].listItemReward[j] = GetDataItemReward(dataTarget.listData[i].listItemReward[j].idRewardItem);
                }
            }
            // The caller gets the value SetDataClient returns for this key, not dataTarget
            // directly.
            return SetDataClient(key, dataTarget);
        }
    }
}
