/*
 * Editor-creatable asset under TableDataPlayer that stores a list of DataPlayerGift entries.
 */
using System.Collections.Generic;
using DataStruct;
using UnityEngine;

[CreateAssetMenu(fileName = "TableDataPlayerGift", menuName = "TableDataPlayer/TableDataPlayerGift")]
public class TableDataPlayerGift : ScriptableObject
{
	public List<DataPlayerGift> data;
}
