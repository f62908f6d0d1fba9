/*
 * Editor-creatable asset holding a list of DataStruct.DataAlbumPlay rows.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "DataTableAlbumPlay", menuName = "DataStruct/DataTableAlbumPlay")]
public class DataAlbumPlayScripable : ScriptableObject
{
    public List<DataStruct.DataAlbumPlay> data;
}
