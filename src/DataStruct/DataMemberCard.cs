/*
 * Serializable card record that ties a character, a costume, a rarity and a relationship voice to
 * base stats and image names. Skills and evolution are held both as ids and as objects. The
 * computed properties build the model asset name, the display name, the rarity index and the skill
 * level caps from these nested objects, so those objects must be filled in before the properties
 * are read.
 */
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataMemberCard
    {
        public string idMemberCard;
        public DataCharacter dataCharacter;
        public DataCardCostume dataCardCostume;
        public DataCardRarity dataCardRarity;
        public DataRelationshipVoice dataRelationshipVoice;
        public string idCenterSkill;
        public string idPassiveSkill;
        public string idEvolutionCard;
        public int indexTypeColor;
        public int indexAct;
        public int baseHp;
        public int basePower;
        public int maxRelationshipPoint;
        public string loadNameImage;
        public string loadNameThumbnail;
        public string loadNameIcon;

        /// <summary>
        /// These objects are created in the constructor. dataRelationshipVoice is not created
        /// there.
        /// </summary>
        public DataCenterSkill dataCenterSkill;
        public DataPassiveSkill dataPassiveSkill;
        public DataEvolutionCard dataEvolutionCard;

        public string nameAssetModel
        {
            get {
                // Example: a character code name "C1" and a costume code name "K2" give "C1_K2".
                return (dataCharacter.codeName + "_" + dataCardCostume.codeName);
            }
        }

        public string GetNameCard
        {
            get {
                // Always uses the costume's English text, while GetNameCostume reads the
                // language-dependent Get.
                return (dataCharacter.nameCharacter + " " + dataCardCostume.nameCostume.en);
            }
        }
        public string GetNameCostume
        {
            get { return dataCardCostume.nameCostume.Get; }
        }
        public int GetIndexRarity
        {
            get
            {
                return dataCardRarity.indexRarity;
            }
        }

        public int GetLevelMaxCenterSkill {
            get {
                // The maximum level is the number of stat entries; an empty list gives 0.
                return dataCenterSkill.listStatSkill.Count;
            }
        }

        public int GetLevelMaxPassiveSkill
        {
            get
            {
                return dataPassiveSkill.listStatSkill.Count;
            }
        }

        public DataMemberCard()
        {
            dataCharacter = new DataCharacter();
            dataCardCostume = new DataCardCostume();
            dataCardRarity = new DataCardRarity();
            dataCenterSkill = new DataCenterSkill();
            dataPassiveSkill = new DataPassiveSkill();
            dataEvolutionCard = new DataEvolutionCard();
        }
    }
}
