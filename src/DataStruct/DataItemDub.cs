/*
 * Serializable pairing of an item with a dub entry.
 */
using System;
using UnityEngine;

namespace DataStruct
{
    [Serializable]
    public class DataItemDub
    {
        public DataItem dataItem = new DataItem();
        public DataDub dataDub = new DataDub();
    }
}
