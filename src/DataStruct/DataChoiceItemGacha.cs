/*
 * Serializable gacha choice entry that wraps an item with an amount and two integer gacha counts.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataChoiceItemGacha
	{
		public string idChoiceItemGacha;
		public DataItem dataItem = new DataItem();
		public int amount = 0;
		public int receiveGacha = 0;
		public int bonusGacha = 0;
	}
}
