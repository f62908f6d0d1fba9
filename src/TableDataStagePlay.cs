/*
 * Editor-creatable asset under TableDataItem that stores a list of DataStagePlay entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataStagePlay", menuName = "TableDataItem/TableDataStagePlay")]
public class TableDataStagePlay : ScriptableObject
{
	public List<DataStagePlay> data;
}
