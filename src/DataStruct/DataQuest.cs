/*
 * Serializable quest definition: a localized name and detail, a type index, a link id and index, a
 * point value and one reward.
 */
using System;

namespace DataStruct{
    [Serializable]
    public class DataQuest
    {
        public string idQuest;
        public DataLanguage nameQuest = new DataLanguage();
        public DataLanguage detailQuest = new DataLanguage();
        public int indexTypeQuest = 0;
        public string idLink;
        public int indexLink = 0;
        public int pointQuest = 0;
        public DataItemReward dataItemReward = new DataItemReward();
    }
}
