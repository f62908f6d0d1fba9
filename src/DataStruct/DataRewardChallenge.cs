/*
 * Serializable challenge rewards kept in two forms: item and rank reward ids, and the matching
 * reward objects.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataRewardChallenge
	{
		public string idRewardChallenge;
		public List<string> listIdItemReward = new List<string>();
		public List<string> listIdRankReward = new List<string>();
		public List<DataItemReward> listItemReward = new List<DataItemReward>();
		public List<DataRankReward> listRankReward = new List<DataRankReward>();
	}
}
