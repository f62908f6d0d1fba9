/*
 * Editor-creatable asset under TableDataOther that stores a list of DataLoginReward entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataLoginReward", menuName = "TableDataOther/TableDataLoginReward")]
public class TableDataLoginReward : ScriptableObject
{
	public List<DataLoginReward> data;
}
