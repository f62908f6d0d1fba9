/*
 * Editor-creatable asset under TableDataPlayer that stores a list of DataPlayerDeal entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerDeal", menuName = "TableDataPlayer/TableDataPlayerDeal")]
public class TableDataPlayerDeal : ScriptableObject
{
	public List<DataPlayerDeal> data;
}
