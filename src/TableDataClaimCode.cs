/*
 * Editor-creatable asset under TableDataOther that stores a list of DataClaimCode entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataClaimCode", menuName = "TableDataOther/TableDataClaimCode")]
public class TableDataClaimCode : ScriptableObject
{
	public List<DataClaimCode> data;
}
