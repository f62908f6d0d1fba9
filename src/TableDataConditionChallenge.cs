/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataConditionChallenge rows for
 * challenges.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataConditionChallenge", menuName = "TableDataChallenge/TableDataConditionChallenge")]
public class TableDataConditionChallenge : ScriptableObject
{
    public List<DataStruct.DataConditionChallenge> data;
}
