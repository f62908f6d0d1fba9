/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataPromotionGacha rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataPromotionGacha", menuName = "TableDataGacha/TableDataPromotionGacha")]
public class TableDataPromotionGacha : ScriptableObject
{
    public List<DataStruct.DataPromotionGacha> data;
}
