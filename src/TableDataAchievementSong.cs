/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataAchievementSong rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataAchievementSong", menuName = "DataStruct/TableDataAchievementSong")]
public class TableDataAchievementSong : ScriptableObject
{
    public List<DataStruct.DataAchievementSong> data;
}
