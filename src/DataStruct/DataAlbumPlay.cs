/*
 * Serializable album record with an id, a localized name, an image name, an order index, a star
 * count for unlocking, a challenge condition and its songs. GetMaxStarAlbum adds up maxStar over
 * every level of every entry in listSongPlay. Songs listed only by id do not count toward that
 * total.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataAlbumPlay
    {
        public string idAlbumPlay;
        public DataLanguage nameAlbumPlay;
        public string loadNameImage;
        public int indexAlbum;
        public int starUnlock;
        public List<string> listIdSongPlay;
        public DataConditionChallenge dataConditionChallenge;
        public List<DataSongPlay> listSongPlay;

        public int GetMaxStarAlbum
        {
            get
            {
                int tempMaxStar = 0;
                // Example: two songs whose levels have maxStar 3,3,3 and 3,3 give 15. An empty
                // song list gives 0.
                for(int i = 0; i < listSongPlay.Count; i++)
                {
                    for(int j = 0; j < listSongPlay[i].listSongLevel.Count; j++)
                    {
                        tempMaxStar += listSongPlay[i].listSongLevel[j].maxStar;
                    }
                }
                return tempMaxStar;
            }
        }

        public DataAlbumPlay()
        {
            // The constructor creates both lists, the condition and the name, so the loops in
            // GetMaxStarAlbum never meet a null list on a fresh instance.
            listIdSongPlay = new List<string>();
            dataConditionChallenge = new DataConditionChallenge();
            listSongPlay = new List<DataSongPlay>();
            nameAlbumPlay = new DataLanguage();
        }
    }
}
