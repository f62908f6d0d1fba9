/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataRelationshipVoice rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataRelationshipVoice", menuName = "TableDataCard/TableDataRelationshipVoice")]
public class TableDataRelationshipVoice : ScriptableObject
{
    public List<DataStruct.DataRelationshipVoice> data;
}
