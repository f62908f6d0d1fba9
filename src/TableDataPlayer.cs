/*
 * Editor-creatable asset under TableDataPlayer storing a list of DataPlayer entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayer", menuName = "TableDataPlayer/TableDataPlayer")]
public class TableDataPlayer : ScriptableObject
{
	public List<DataPlayer> data;
}
