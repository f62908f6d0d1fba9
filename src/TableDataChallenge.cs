/*
 * Asset, created from its menu entry, holding DataStruct.DataChallenge rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataChallenge", menuName = "TableDataChallenge/TableDataChallenge")]
public class TableDataChallenge : ScriptableObject
{
    public List<DataStruct.DataChallenge> data;
}
