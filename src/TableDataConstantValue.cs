/*
 * Editor-creatable asset under TableDataOther holding a single DataConstantValue, not a list.
 */
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataConstantValue", menuName = "TableDataOther/TableDataConstantValue")]
public class TableDataConstantValue : ScriptableObject
{
	public DataConstantValue data;
}
