/*
 * Asset, created from its menu entry, holding DataStruct.DataCenterSkill rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataCenterSkill", menuName = "TableDataCard/TableDataCenterSkill")]
public class TableDataCenterSkill : ScriptableObject
{
    public List<DataStruct.DataCenterSkill> data;
}
