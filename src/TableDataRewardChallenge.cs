/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataRewardChallenge rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataRewardChallenge", menuName = "TableDataChallenge/TableDataRewardChallenge")]
public class TableDataRewardChallenge : ScriptableObject
{
    public List<DataStruct.DataRewardChallenge> data;
}
