/*
 * Serializable costume record with an id, a localized name, a code name, an index, an act number,
 * an extra flag, the ids of its characters and a thumbnail name. The constructor makes the list
 * and the name non-null.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataCardCostume
    {
        public string idCardCostume;
        public DataLanguage nameCostume;
        /// <summary>
        /// Joined after the character code name in DataMemberCard.nameAssetModel.
        /// </summary>
        public string codeName;
        public int indexCardCostume;
        public int currentAct;
        public bool isExtra;
        public List<string> listIdCharacter;
        public string loadNameThumbnail;

        public DataCardCostume()
        {
            listIdCharacter = new List<string>();
            nameCostume = new DataLanguage();
        }
    }
}
