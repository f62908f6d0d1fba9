/*
 * Editor-creatable asset under TableDataOther storing a list of DataMessage entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataMessage", menuName = "TableDataOther/TableDataMessage")]
public class TableDataMessage : ScriptableObject
{
	public List<DataMessage> data;
}
