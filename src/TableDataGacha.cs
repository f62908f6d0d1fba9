/*
 * Asset, created from its menu entry, holding DataStruct.DataGacha rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataGacha", menuName = "TableDataGacha/TableDataGacha")]
public class TableDataGacha : ScriptableObject
{
    public List<DataStruct.DataGacha> data;
}
