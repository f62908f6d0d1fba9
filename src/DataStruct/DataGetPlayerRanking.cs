/*
 * Serializable pair of a ranking number and an isRanking flag.
 */
using UnityEngine;

namespace DataStruct
{
    [System.Serializable]
    public class DataGetPlayerRanking
    {
        public bool isRanking;
        public int ranking;
    }
}
