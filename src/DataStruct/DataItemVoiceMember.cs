/*
 * Serializable pairing of an item with a voice entry.
 */
using System;
using UnityEngine;

namespace DataStruct
{
    [Serializable]
    public class DataItemVoiceMember
    {
        public DataItem dataItem = new DataItem();
        public DataVoice dataVoice = new DataVoice();
    }
}
