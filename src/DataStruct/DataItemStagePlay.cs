/*
 * Serializable pairing of an item with a stage entry.
 */
using System;
using UnityEngine;

namespace DataStruct
{
    [Serializable]
    public class DataItemStagePlay
    {
        public DataItem dataItem = new DataItem();
        public DataStagePlay dataStagePlay = new DataStagePlay ();
    }
}
