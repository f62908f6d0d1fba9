/*
 * Serializable per-player login reward progress: a continue date string and a reward index.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataPlayerLoginReward
	{
		public string idPlayerLoginReward;
		public string idPlayer;
        public string idLoginReward;
        public string dateContinue;
        public int indexGetReward = 0;
	}
}
