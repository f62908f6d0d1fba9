/*
 * Asset, created from its menu entry, holding DataStruct.DataVoice rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataVoice", menuName = "TableDataCharacter/TableDataVoice")]
public class TableDataVoice : ScriptableObject
{
    public List<DataStruct.DataVoice> data;
}
