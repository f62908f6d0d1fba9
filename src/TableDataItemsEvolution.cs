/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataItemsEvolution rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataItemsEvolution", menuName = "TableDataCard/TableDataItemsEvolution")]
public class TableDataItemsEvolution : ScriptableObject
{
    public List<DataStruct.DataItemsEvolution> data;
}
