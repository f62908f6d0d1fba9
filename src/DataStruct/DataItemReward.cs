/*
 * Serializable reward: an item and an amount, with an optional localized name of its own.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataItemReward
	{
        public string idRewardItem;
		public DataLanguage nameReward = new DataLanguage();
        public DataItem dataItem = new DataItem();
        public int amount = 0;

		public string GetNameReward{
			get{
				// Uses the reward's own name when it is non-empty, otherwise the item's name.
				// Nothing is written back.
				string _name = nameReward.Get;
				if (string.IsNullOrEmpty (_name)) {
					_name = dataItem.nameItem.Get;
				}
				return _name;
			}
		}
	}
}
