/*
 * Serializable record of one player's results on one song level. It holds height values, rank
 * indexes and get-item indexes for score, combo and clear.
 */
using UnityEngine;

namespace DataStruct
{
    [System.Serializable]
    public class DataPlayerSongLevel
    {
        public string idPlayerSongLevel;
        public string idPlayer;
        public string idSongLevel;
        public int star;
        public int heightScore;
        public int heightCombo;
        public int heightClear;
        public int indexRankScore;
        public int indexRankCombo;
        public int indexRankClear;
        public int indexGetItemScore;
        public int indexGetItemCombo;
        public int indexGetItemClear;

        /// <summary>
        /// True when any get-item index is below its rank index. For example, indexRankCombo 3 with
        /// indexGetItemCombo 2 gives true. If all three get-item indexes are equal to or above
        /// their rank indexes, the result is false.
        /// </summary>
        public bool IsGetItemSkillPlayReward { get
            {
                bool isReward = false;
                if ( indexGetItemScore < indexRankScore ||
                    indexGetItemCombo < indexRankCombo  || 
                    indexGetItemClear < indexRankClear)
                {
                    isReward = true;
                }
                return isReward;
            } }

    }
}
