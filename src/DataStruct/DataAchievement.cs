/*
 * Serializable achievement record: a localized name and detail, a type index, a link id and index,
 * a point value, and its reward items.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataAchievement
	{
        public string idAchievement;
		public DataLanguage nameAchievement = new DataLanguage();
		public DataLanguage detailAchievement = new DataLanguage();
		public int indexTypeAchievement = 0;
		public string idLink;
		public int indexLink = 0;
		public int pointAchievement = 0;
        public List<DataItemReward> listItemReward = new List<DataItemReward>();
	}
}
