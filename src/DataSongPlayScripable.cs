/*
 * Asset, created from its menu entry, holding DataStruct.DataSongPlay rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataTableSongPlay", menuName = "DataStruct/DataTableSongPlay")]
public class DataSongPlayScripable : ScriptableObject
{
    public List<DataStruct.DataSongPlay> data;
}
