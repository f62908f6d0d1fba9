/*
 * Asset, created from its menu entry, holding DataStruct.DataPackItem rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataPackItem", menuName = "TableDataItem/TableDataPackItem")]
public class TableDataPackItem : ScriptableObject
{
    public List<DataStruct.DataPackItem> data;
}
