/*
 * Asset, created from its menu entry, holding DataStruct.DataCharacter rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataCharacter", menuName = "TableDataCharacter/TableDataCharacter")]
public class TableDataCharacter : ScriptableObject
{
    public List<DataStruct.DataCharacter> data;
}
