/*
 * Serializable difficulty entry for one song. It holds energy, damage, a maximum star count, note
 * and bonus counts per color, clear conditions, rewards and achievement thresholds. GetStrLevel
 * turns indexLevel into a localized label. The score properties weight the note counts by color:
 * red ×2, green ×1 and blue ×4. GetMaxColorScore adds up those weighted counts, and the bonus
 * counts play no part in any of them.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtDB;
using System;

namespace DataStruct
{
    [System.Serializable]
    public class DataSongLevel
    {
        /// <summary>
        /// Fixed labels in English and Thai; the language-dependent Get chooses which text is
        /// returned.
        /// </summary>
        DataLanguage langEasy = new DataLanguage() { en = "Easy", th = "ง่าย" };
        DataLanguage langNormal = new DataLanguage() { en = "Normal", th = "ปานกลาง" };
        DataLanguage langHard = new DataLanguage() { en = "Hard", th = "ยาก" };
        DataLanguage langExpert = new DataLanguage() { en = "Expert", th = "เชี่ยวชาญ" };
        string strMV = "MV";

        public string idSongLevel;
        public int energyLevel;
        public string loadNameJson;
        public int indexLevel;
        public int damageLevel;
        public int maxStar;

        public int redNotes;
        public int blueNotes;
        public int greenNotes;
        public int redBonus;
        public int blueBonus;
        public int greenBonus;
        public int maxNotes;

        public int conditionScore;
        public int conditionCombo;
        public int conditionClear;
        public List<DataItemReward> listItemReward;

        public string idAchievementSong;
        public DataAchievementSong dataAchievementSong;


        /// <summary>
        /// Left out of serialization, so it is only set in memory at runtime.
        /// </summary>
        [NonSerialized]
        public TextAsset textAsset;

        public string GetStrLevel
        {
            get
            {
                // Values 0 to 3 map to Easy, Normal, Hard and Expert. Any other value, including
                // negatives, returns the plain "MV" text.
                switch (indexLevel)
                {
                    case 0:
                        return langEasy.Get;
                    case 1:
                        return langNormal.Get;
                    case 2:
                        return langHard.Get;
                    case 3:
                        return langExpert.Get;
                    default:
                        return strMV;
                }
            }
        }

        public int GetMaxColorScore
        {
            get {
                // Example: 10 red, 20 green and 5 blue notes give 20 + 20 + 20 = 60.
                return (GetRedScore + GetGreenScore + GetBlueScore);
            }
        }
        public int GetRedScore
        {
            get
            {
                return (redNotes * 2);
            }
        }

        public int GetGreenScore
        {
            get
            {
                return (greenNotes);
            }
        }

        public int GetBlueScore
        {
            get
            {
                return (blueNotes * 4);
            }
        }

        public DataSongLevel()
        {
            listItemReward = new List<DataItemReward>();
            // Ensures the reward list and the achievement table exist even before data is loaded.
            dataAchievementSong = new DataAchievementSong();
        }
    }
}
