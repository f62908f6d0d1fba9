/*
 * Serializable dub entry that names five audio assets (start, wrong, combo, fail, clear), each
 * with its own version number. It also has a runtime AudioClip slot for each of them.
 */
using System;
using UnityEngine;

namespace DataStruct
{
    [Serializable]
    public class DataDub
    {
        public string idDub;
        public DataLanguage nameDub = new DataLanguage();

        /// <summary>
        /// Each asset name is paired with the version field directly below it.
        /// </summary>
        public string loadNameAssetAudioStart;
        public int versionAssetStart = 0;

        public string loadNameAssetAudioWrong;
        public int versionAssetWrong = 0;

        public string loadNameAssetAudioCombo;
        public int versionAssetCombo = 0;

        public string loadNameAssetAudioFail;
        public int versionAssetFail = 0;

        public string loadNameAssetAudioClear;
        public int versionAssetClear = 0;

        /// <summary>
        /// NonSerialized keeps every clip field out of the stored data. The clips stay null until
        /// something assigns them at runtime.
        /// </summary>
        [NonSerialized]
        public AudioClip audioClipStart = null;
        [NonSerialized]
        public AudioClip audioClipWrong = null;
        [NonSerialized]
        public AudioClip audioClipCombo = null;
        [NonSerialized]
        public AudioClip audioClipFail = null;
        [NonSerialized]
        public AudioClip audioClipClear = null;
    }
}
