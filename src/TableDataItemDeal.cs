/*
 * Asset, created from its menu entry, holding DataStruct.DataItemDeal rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataItemDeal", menuName = "TableDataItem/TableDataItemDeal")]
public class TableDataItemDeal : ScriptableObject
{
    public List<DataStruct.DataItemDeal> data;
}
