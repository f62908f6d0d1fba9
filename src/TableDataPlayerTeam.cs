/*
 * Editor-creatable asset under TableDataPlayer that stores a list of DataPlayerTeam entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerTeam", menuName = "TableDataPlayer/TableDataPlayerTeam")]
public class TableDataPlayerTeam : ScriptableObject
{
	public List<DataPlayerTeam> data;
}
