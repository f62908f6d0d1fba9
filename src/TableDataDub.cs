/*
 * Asset, created from its menu entry, holding DataStruct.DataDub rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataDub", menuName = "TableDataItem/TableDataDub")]
public class TableDataDub : ScriptableObject
{
    public List<DataStruct.DataDub> data;
}
