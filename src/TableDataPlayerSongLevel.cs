/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of DataPlayerSongLevel
 * entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerSongLevel", menuName = "TableDataPlayer/TableDataPlayerSongLevel")]
public class TableDataPlayerSongLevel : ScriptableObject
{
	public List<DataPlayerSongLevel> data;
}
