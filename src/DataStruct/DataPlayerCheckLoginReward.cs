/*
 * Serializable login-reward check result: an isReceiveItem flag and a reward object that the
 * constructor creates, so it starts non-null.
 */
using UnityEngine;

namespace DataStruct
{
    [System.Serializable]
    public class DataPlayerCheckLoginReward
    {
        public bool isReceiveItem;
        public DataItemReward dataItemReward;

        public DataPlayerCheckLoginReward()
        {
            dataItemReward = new DataItemReward();
        }
    }
}
