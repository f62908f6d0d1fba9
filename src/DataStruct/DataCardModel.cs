/*
 * Serializable record naming a card model's asset bundle, its load name and its asset version.
 */
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataCardModel
    {
        public string idCardModel;
        public string nameAssetBundle;
        public string loadNameAssetModel;
        public int versionAsset;
    }
}
