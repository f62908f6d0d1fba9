/*
 * Editor-creatable asset under TableDataPlayer that stores a list of DataPlayerItem entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerItem", menuName = "TableDataPlayer/TableDataPlayerItem")]
public class TableDataPlayerItem : ScriptableObject
{
	public List<DataPlayerItem> data;
}
