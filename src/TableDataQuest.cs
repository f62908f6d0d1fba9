/*
 * Editor-creatable asset under TableDataOther storing a list of DataQuest entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataQuest", menuName = "TableDataOther/TableDataQuest")]
public class TableDataQuest : ScriptableObject
{
	public List<DataQuest> data;
}
