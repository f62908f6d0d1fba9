/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataBackgroundLobby rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataBackgroundLobby", menuName = "TableDataItem/TableDataBackgroundLobby")]
public class TableDataBackgroundLobby : ScriptableObject
{
    public List<DataStruct.DataBackgroundLobby> data;
}
