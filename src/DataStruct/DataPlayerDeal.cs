/*
 * Serializable record of a deal taken by a player, with a deal type index and a date string.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataPlayerDeal
	{
		public string idPlayerDeal;
		public string idPlayer;
		public int indexTypeDeal = 0;
		public string idDeal;
		public string dateDeal;
	}
}
