/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of DataPlayerMessage
 * entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerMessage", menuName = "TableDataPlayer/TableDataPlayerMessage")]
public class TableDataPlayerMessage : ScriptableObject
{
	public List<DataPlayerMessage> data;
}
