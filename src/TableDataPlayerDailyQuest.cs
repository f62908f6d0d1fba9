/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of DataPlayerDailyQuest
 * entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerDailyQuest", menuName = "TableDataPlayer/TableDataPlayerDailyQuest")]
public class TableDataPlayerDailyQuest : ScriptableObject
{
	public List<DataPlayerDailyQuest> data;
}
