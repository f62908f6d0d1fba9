/*
 * Serializable ranking row pairing a player's song-level record with the player's name, level and
 * card. The constructor creates both objects.
 */
using UnityEngine;

namespace DataStruct {
    [System.Serializable]
    public class DataRankingPlayerSongLevel {

        public DataPlayerSongLevel dataPlayerSongLevel;
        public string namePlayer;
        public int levelPlayer;
        public DataMemberCard dataMemberCard;

        public DataRankingPlayerSongLevel()
        {
            dataMemberCard = new DataMemberCard();
            dataPlayerSongLevel = new DataPlayerSongLevel();
        }
    }
}
