/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of DataPlayerAlbumPlay
 * entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerAlbumPlay", menuName = "TableDataPlayer/TableDataPlayerAlbumPlay")]
public class TableDataPlayerAlbumPlay : ScriptableObject
{
	public List<DataPlayerAlbumPlay> data;
}
