/*
 * Serializable pairing of an item with a character emotion entry.
 */
using System;
using UnityEngine;

namespace DataStruct
{
    [Serializable]
    public class DataItemEmotionMember
    {
        public DataItem dataItem = new DataItem();
        public DataEmotion dataEmotion = new DataEmotion();
    }
}
