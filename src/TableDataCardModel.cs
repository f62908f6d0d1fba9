/*
 * Asset, created from its menu entry, holding DataStruct.DataCardModel rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataCardModel", menuName = "TableDataCard/TableDataCardModel")]
public class TableDataCardModel : ScriptableObject
{
    public List<DataStruct.DataCardModel> data;
}
