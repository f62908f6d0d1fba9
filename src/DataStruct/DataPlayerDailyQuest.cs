/*
 * Serializable daily quest state for one player and date. The main quest has its own point total
 * and claim flag. Side quests live in three parallel lists that share indexes: quest, points and
 * claim flag. The lookups find a quest by id, then read the same index from the other list,
 * guarding against a shorter list.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataPlayerDailyQuest
	{
		public string idPlayerDailyQuest;
		public string idPlayer;
        public string dateQuest;

		public DataQuest dataQuest = new DataQuest();
		public int pointMainQuest = 0;
		public bool isGetItemMainQuest = false;

        /// <summary>
        /// Index i in each of these three lists refers to the same quest.
        /// </summary>
        public List<DataQuest> listQuest = new List<DataQuest>();
        public List<int> listPointQuest = new List<int>();
        public List<bool> listIsGetItemQuest = new List<bool>();

        /// <summary>
        /// The constructor creates all three lists again, matching the field initializers.
        /// </summary>
        public DataPlayerDailyQuest()
        {
            listQuest = new List<DataQuest>();
            listPointQuest = new List<int>();
            listIsGetItemQuest = new List<bool>();
        }

        public int GetCompleteQuest
        {
            get
            {
                // Counts the true entries in listIsGetItemQuest. For example, [true, false, true]
                // gives 2.
                int _complete = 0;
                for (int i = 0; i < listIsGetItemQuest.Count; i++)
                {
                    if (listIsGetItemQuest[i])
                    {
                        _complete++;
                    }
                }
                return _complete;
            }
        }

        public int GetMaxQuest
        {
            get
            {
                // Taken from the claim flag list, not listQuest, so the result differs when the
                // lists differ in length.
                return listIsGetItemQuest.Count;
            }
        }

        public int GetPlayerPointQuest(string _id)
        {
            for (int i = 0; i < listQuest.Count; i++)
            {
                // The first match by id is used. An unknown id gives 0, and so does an id whose
                // index lies past the end of listPointQuest.
                if (listQuest[i].idQuest == _id && i < listPointQuest.Count)
                {
                    return listPointQuest[i];
                }
            }
            return 0;
        }

        public bool GetIsGetItemQuest(string _id)
        {
            for (int i = 0; i < listQuest.Count; i++)
            {
                // Performs the same lookup against the claim flags; an unknown id or a missing
                // flag gives false.
                if (listQuest[i].idQuest == _id && i < listIsGetItemQuest.Count)
                {
                    return listIsGetItemQuest[i];
                }
            }
            return false;
        }
	}
}
