/*
 * Serializable gift to a player: one reward and an expiry date stored as a string.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataPlayerGift
	{
		public string idPlayerGift;
		public string idPlayer;
		public string expDate;
		public DataItemReward dataItemReward = new DataItemReward();
	}
}
