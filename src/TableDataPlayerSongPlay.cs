/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of DataPlayerSongPlay
 * entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerSongPlay", menuName = "TableDataPlayer/TableDataPlayerSongPlay")]
public class TableDataPlayerSongPlay : ScriptableObject
{
	public List<DataPlayerSongPlay> data;
}
