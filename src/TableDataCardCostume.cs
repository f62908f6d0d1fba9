/*
 * Asset, created from its menu entry, holding DataStruct.DataCardCostume rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataCardCostume", menuName = "TableDataCard/TableDataCardCostume")]
public class TableDataCardCostume : ScriptableObject
{
    public List<DataStruct.DataCardCostume> data;
}
