/*
 * Serializable challenge ranking entry holding the player's name, level and member card.
 */
using UnityEngine;

namespace DataStruct {
    [System.Serializable]
    public class DataRankingPlayerChallenge {

        public DataPlayerChallenge dataPlayerChallenge;
        public string namePlayer;
        public int levelPlayer;
        public DataMemberCard dataMemberCard;

        /// <summary>
        /// Follows dataPlayerChallenge through dataSongPlay and dataSong to the localized song
        /// name, so every link in that chain must be set.
        /// </summary>
        public string GetNameSong { get { return dataPlayerChallenge.dataSongPlay.dataSong.nameSong.Get; } }

        public DataRankingPlayerChallenge()
        {
            dataMemberCard = new DataMemberCard();
            dataPlayerChallenge = new DataPlayerChallenge();
        }
    }
}
