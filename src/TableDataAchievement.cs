/*
 * Editor-creatable asset under TableDataOther that stores a list of DataAchievement entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataAchievement", menuName = "TableDataOther/TableDataAchievement")]
public class TableDataAchievement : ScriptableObject
{
	public List<DataAchievement> data;
}
