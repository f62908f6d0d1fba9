/*
 * Asset, created from its menu entry, holding DataStruct.DataPassiveSkill rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataPassiveSkill", menuName = "TableDataCard/TableDataPassiveSkill")]
public class TableDataPassiveSkill : ScriptableObject
{
    public List<DataStruct.DataPassiveSkill> data;
}
