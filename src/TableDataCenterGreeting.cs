/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataCenterGreeting rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataCenterGreeting", menuName = "TableDataCharacter/TableDataCenterGreeting")]
public class TableDataCenterGreeting : ScriptableObject
{
    public List<DataStruct.DataCenterGreeting> data;
}
