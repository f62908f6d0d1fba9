/*
 * Editor-creatable asset under TableDataItem that stores a list of DataTreasureBox entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataTreasureBox", menuName = "TableDataItem/TableDataTreasureBox")]
public class TableDataTreasureBox : ScriptableObject
{
	public List<DataTreasureBox> data;
}
