/*
 * Asset, created from its menu entry, holding DataStruct.DataItem rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataItem", menuName = "TableDataItem/TableDataItem")]
public class TableDataItem : ScriptableObject
{
    public List<DataStruct.DataItem> data;
}
