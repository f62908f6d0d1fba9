/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataVictoryPose rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataVictoryPose", menuName = "TableDataCharacter/TableDataVictoryPose")]
public class TableDataVictoryPose : ScriptableObject
{
    public List<DataStruct.DataVictoryPose> data;
}
