/*
 * Serializable link between a player and a song play. It holds that player's per-level records in
 * a list the constructor creates empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DataStruct
{
    [System.Serializable]
    public class DataPlayerSongPlay
    {
        public string idPlayerSongPlay;
        public string idPlayer;
        public string idSongPlay;
        public List<DataPlayerSongLevel> listPlayerSongLevel;


        public DataPlayerSongPlay()
        {
            listPlayerSongLevel = new List<DataPlayerSongLevel>();
        }
    }
}
