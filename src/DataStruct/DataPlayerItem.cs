/*
 * Serializable player inventory entry: an item and the amount the player holds.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataPlayerItem
	{
		public string idPlayerItem;
		public string idPlayer;
		public DataItem dataItem = new DataItem();
		public int amountItem = 0;
	}
}
