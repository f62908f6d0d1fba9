/*
 * Serializable pair of a quest id and its pointQuest value.
 */
using UnityEngine;

namespace DataStruct {
    [System.Serializable]
    public class DataPointDailyQuest {

        public string idQuest;
        public int pointQuest;
    }
}
