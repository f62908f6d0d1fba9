/*
 * Asset, created from its menu entry, holding a list of DataStruct.DataEvolutionCard rows.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TableDataEvolutionCard", menuName = "TableDataCard/TableDataEvolutionCard")]
public class TableDataEvolutionCard : ScriptableObject
{
    public List<DataStruct.DataEvolutionCard> data;
}
