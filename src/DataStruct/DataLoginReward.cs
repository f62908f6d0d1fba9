/*
 * Serializable login reward set: a continue limit and a list of reward items.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataLoginReward
	{
        public string idLoginReward;
		public int limitContinue = 0;
        public List<DataItemReward> listItemReward = new List<DataItemReward>();
	}
}
