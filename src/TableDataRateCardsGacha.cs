/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataRateCardsGacha rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataRateCardsGacha", menuName = "TableDataGacha/TableDataRateCardsGacha")]
public class TableDataRateCardsGacha : ScriptableObject
{
    public List<DataStruct.DataRateCardsGacha> data;
}
