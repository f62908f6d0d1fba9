/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataChoiceItemGacha rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataChoiceItemGacha", menuName = "TableDataGacha/TableDataChoiceItemGacha")]
public class TableDataChoiceItemGacha : ScriptableObject
{
    public List<DataStruct.DataChoiceItemGacha> data;
}
