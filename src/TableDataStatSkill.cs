/*
 * Asset, created from its menu entry, holding DataStruct.DataStatSkill rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataStatSkill", menuName = "TableDataCard/TableDataStatSkill")]
public class TableDataStatSkill : ScriptableObject
{
    public List<DataStruct.DataStatSkill> data;
}
