/*
 * Serializable stage entry: a localized name plus a model asset name and its version number.
 */
using System;
using UnityEngine;

namespace DataStruct{
    [Serializable]
    public class DataStagePlay
    {
        public string idStagePlay;
        public DataLanguage nameStage = new DataLanguage();
        public string loadNameAssetModel;
        public int versionAssetModel = 0;
    }
}
