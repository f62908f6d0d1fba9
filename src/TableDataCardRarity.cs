/*
 * Asset, created from its menu entry, holding DataStruct.DataCardRarity rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataCardRarity", menuName = "TableDataCard/TableDataCardRarity")]
public class TableDataCardRarity : ScriptableObject
{
    public List<DataStruct.DataCardRarity> data;
}
