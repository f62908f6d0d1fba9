/*
 * Serializable reward for a band of ranks that starts at rankNumber.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataRankReward
	{
		public string idRankReward;
		public int rankNumber = 0;
		public int rankLength = 0;
		public List<DataItemReward> listItemReward = new List<DataItemReward>();

		public int GetLastNumber{
			get{
				// For example, rankNumber 4 with rankLength 3 gives 7.
				return rankNumber + rankLength;
			}
		}
	}
}
