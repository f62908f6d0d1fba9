/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of
 * DataPlayerLoginReward entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerLoginReward", menuName = "TableDataPlayer/TableDataPlayerLoginReward")]
public class TableDataPlayerLoginReward : ScriptableObject
{
	public List<DataPlayerLoginReward> data;
}
