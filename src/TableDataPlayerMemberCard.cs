/*
 * Editor-creatable asset under the TableDataPlayer menu that stores a list of DataPlayerMemberCard
 * entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerMemberCard", menuName = "TableDataPlayer/TableDataPlayerMemberCard")]
public class TableDataPlayerMemberCard : ScriptableObject
{
	public List<DataPlayerMemberCard> data;
}
