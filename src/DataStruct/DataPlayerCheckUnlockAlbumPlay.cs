/*
 * Serializable unlock-check result: an isUnlock flag paired with album data that the constructor
 * creates, so it starts non-null.
 */
using UnityEngine;

namespace DataStruct {
    [System.Serializable]
    public class DataPlayerCheckUnlockAlbumPlay {

        public bool isUnlock;
        public DataAlbumPlay dataAlbumPlay;

        public DataPlayerCheckUnlockAlbumPlay()
        {
            dataAlbumPlay = new DataAlbumPlay();
        }
    }
}
