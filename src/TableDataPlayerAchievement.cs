/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of
 * DataPlayerAchievement entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerAchievement", menuName = "TableDataPlayer/TableDataPlayerAchievement")]
public class TableDataPlayerAchievement : ScriptableObject
{
	public List<DataPlayerAchievement> data;
}
