/*
 * Asset, created from its menu entry, holding DataStruct.DataItemReward rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataItemReward", menuName = "TableDataItem/TableDataItemReward")]
public class TableDataItemReward : ScriptableObject
{
    public List<DataStruct.DataItemReward> data;
}
