/*
 * Asset, created from its menu entry, holding DataStruct.DataEmotion rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataEmotion", menuName = "TableDataCharacter/TableDataEmotion")]
public class TableDataEmotion : ScriptableObject
{
    public List<DataStruct.DataEmotion> data;
}
