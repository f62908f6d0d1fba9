/*
 * Asset, created from its menu entry, holding DataStruct.DataSong rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataTableSong", menuName = "DataStruct/DataTableSong")]
public class DataSongScripable : ScriptableObject
{
    public List<DataStruct.DataSong> data;
}
