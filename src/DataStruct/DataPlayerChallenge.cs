/*
 * Serializable per-player challenge result: a clear flag, the song played, score, combo and clear
 * counts, and whether the reward was taken.
 */
using System;

namespace DataStruct{
	[Serializable]
	public class DataPlayerChallenge
	{
        public string idPlayerChallenge;
        public string idPlayer;
        public string idChallenge;
        public bool isClear = false;
        public DataSongPlay dataSongPlay = new DataSongPlay();
        public int scoreChallenge = 0;
        public int comboChallenge = 0;
        public int clearChallenge = 0;
        public bool isGetReward = false;
	}
}
