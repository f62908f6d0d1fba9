/*
 * Serializable pairing of an item with a victory pose entry.
 */
using System;
using UnityEngine;

namespace DataStruct
{
    [Serializable]
    public class DataItemVictoryPoseMember
    {
        public DataItem dataItem = new DataItem();
        public DataVictoryPose dataVictoryPose = new DataVictoryPose();
    }
}
