/*
 * Serializable achievement table for one song. It holds four ascending thresholds, C through S,
 * for each of score, combo and clear count, and a reward for every threshold. The three
 * GetIndexRank methods turn a raw value into a rank index from 0 to 4 by testing the thresholds
 * from S down to C, so the first threshold that is met decides the rank.
 */
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{ 
    [System.Serializable]
    public class DataAchievementSong
    {
        public string idArchievementSong;
        public int scoreC;
        public int scoreB;
        public int scoreA;
        public int scoreS;
        public int comboC;
        public int comboB;
        public int comboA;
        public int comboS;
        public int clearC;
        public int clearB;
        public int clearA;
        public int clearS;
        public DataItemReward itemRewardScoreC;
        public DataItemReward itemRewardScoreB;
        public DataItemReward itemRewardScoreA;
        public DataItemReward itemRewardScoreS;
        public DataItemReward itemRewardComboC;
        public DataItemReward itemRewardComboB;
        public DataItemReward itemRewardComboA;
        public DataItemReward itemRewardComboS;
        public DataItemReward itemRewardClearC;
        public DataItemReward itemRewardClearB;
        public DataItemReward itemRewardClearA;
        public DataItemReward itemRewardClearS;

        /// <summary>
        /// Creates all twelve rewards up front, so no reward field is null even when no data has
        /// been loaded into it.
        /// </summary>
        public DataAchievementSong()
        {
            itemRewardScoreC = new DataItemReward();
            itemRewardScoreB = new DataItemReward();
            itemRewardScoreA = new DataItemReward();
            itemRewardScoreS = new DataItemReward();
            itemRewardComboC = new DataItemReward();
            itemRewardComboB = new DataItemReward();
            itemRewardComboA = new DataItemReward();
            itemRewardComboS = new DataItemReward();
            itemRewardClearC = new DataItemReward();
            itemRewardClearB = new DataItemReward();
            itemRewardClearA = new DataItemReward();
            itemRewardClearS = new DataItemReward();
        }

        /// <summary>
        /// Example with scoreC=1000, scoreB=2000, scoreA=3000 and scoreS=4000: 2500 fails S and A
        /// but passes B, giving 2. Any score below 1000 gives 0, and 4000 or more gives 4. Because
        /// S is tested first, an S threshold of 0 would rank every score as 4.
        /// </summary>
        public int GetIndexRankScore(int _score) {
            int tempIndexRank = 0;
            if (_score >= scoreS) {
                tempIndexRank = 4;
            } else if (_score >= scoreA) {
                tempIndexRank = 3;
            } else if (_score >= scoreB) {
                tempIndexRank = 2;
            } else if (_score >= scoreC) {
                tempIndexRank = 1;
            }
            return tempIndexRank;
        }
        /// <summary>
        /// Same S-first ladder as GetIndexRankScore, applied to the combo thresholds.
        /// </summary>
        public int GetIndexRankCombo(int _combo) {
            int tempIndexRank = 0;
            if (_combo >= comboS) {
                tempIndexRank = 4;
            } else if (_combo >= comboA) {
                tempIndexRank = 3;
            } else if (_combo >= comboB) {
                tempIndexRank = 2;
            } else if (_combo >= comboC) {
                tempIndexRank = 1;
            }
            return tempIndexRank;
        }
        /// <summary>
        /// Same S-first ladder, applied to the clear thresholds.
        /// </summary>
        public int GetIndexRankClear(int _clear) {
            int tempIndexRank = 0;
            if (_clear >= clearS) {
                tempIndexRank = 4;
            } else if (_clear >= clearA) {
                tempIndexRank = 3;
            } else if (_clear >= clearB) {
                tempIndexRank = 2;
            } else if (_clear >= clearC) {
                tempIndexRank = 1;
            }
            return tempIndexRank;
        }
    }
}
