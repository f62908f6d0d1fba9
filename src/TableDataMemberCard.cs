/*
 * Asset, created from its menu entry, holding DataStruct.DataMemberCard rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataMemberCard", menuName = "TableDataCard/TableDataMemberCard")]
public class TableDataMemberCard : ScriptableObject
{
    public List<DataStruct.DataMemberCard> data;
}
