/*
 * Serializable per-player achievement progress: a point total and whether the reward items were
 * taken.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataPlayerAchievement
	{
		public string idPlayerAchievement;
		public string idPlayer;
        public string idAchievement;
		public int pointAchievement = 0;
        public bool isGetItemAchievement = false;
	}
}
