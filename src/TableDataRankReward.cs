/*
 * Asset, created from its menu entry, holding DataStruct.DataRankReward rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataRankReward", menuName = "TableDataChallenge/TableDataRankReward")]
public class TableDataRankReward : ScriptableObject
{
    public List<DataStruct.DataRankReward> data;
}
