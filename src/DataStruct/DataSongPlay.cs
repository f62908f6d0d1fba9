/*
 * Serializable song entry for an album. It pairs a song with the ids of its levels and the level
 * objects, and the constructor creates all three so none is null.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataSongPlay
    {
        public string idSongPlay;
        public DataSong dataSong;
        public List<string> listIdSongLevel;
        public List<DataSongLevel> listSongLevel;

        public DataSongPlay()
        {
            dataSong = new DataSong();
            listIdSongLevel = new List<string>();
            listSongLevel = new List<DataSongLevel>();
        }
    }
}
