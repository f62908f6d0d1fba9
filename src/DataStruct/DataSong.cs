/*
 * Serializable song record with a localized name, plus load names and versions for its audio,
 * timeline and animation assets.
 */
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataSong
    {
        public string idSong;
        public DataLanguage nameSong;
        public string loadNameAssetAudio;
        public int versionAsset;
        public string nameAnimation;
        public string loadNameAssetTimeline;
        public int versionAssetTimeline;
        public string loadNameAssetAnimation;
        public int versionAssetAnimation;

        /// <summary>
        /// Left out of serialization, so the clip exists only in memory once it has been assigned
        /// at runtime.
        /// </summary>
        [NonSerialized]
        public AudioClip audioClip;

        public DataSong()
        {
            nameSong = new DataLanguage();
        }
    }
}
