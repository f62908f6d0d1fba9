/*
 * Editor-creatable asset holding a list of DataStruct.DataSongLevel rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataTableSongLevel", menuName = "DataStruct/DataTableSongLevel")]
public class DataSongLevelScripable : ScriptableObject
{
    public List<DataStruct.DataSongLevel> data;
}
