/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of DataPlayerChallenge
 * entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerChallenge", menuName = "TableDataPlayer/TableDataPlayerChallenge")]
public class TableDataPlayerChallenge : ScriptableObject
{
	public List<DataPlayerChallenge> data;
}
