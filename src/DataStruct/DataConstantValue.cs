using System;

namespace DataStruct
{
    /// <summary>
    /// Tunable game constants loaded from the server; every number defaults to 0.
    /// </summary>
    [Serializable]
	public class DataConstantValue
    {
        public string idConstantValue;

		//---- Upgrade Variabel ----//
		public int expUpgrade = 0;
		public int expCard = 0;
		public int coinUpgrade = 0;

		//---- Convert Variabel ----//
		public int voiceConvertCoin = 0;
		public int emotionConvertCoin = 0;
		public int victoryPoseConvertCoin = 0;
		public int centerGreetingConvertCoin = 0;

		//---- Card Variabel ----//
		public int coinEnhance = 0;
		public int coinCraft = 0;

		//---- Time Variabel ----//
		public int plusEnergy = 0;
		public int timeEnergy = 0;

		//---- Power Variabel ----//
		public int powerCard = 0;
		public int hpCard = 0;

		//---- Relationship Variabel ----//
		public int pointRelationship = 0;
		public int maxRelationship = 0;

		//---- Level Player Variabel ----//
		public int maxExpPlayer = 0;

		//---- EXP Song Variabel ----//
		public int expPlayerEasy = 0;
		public int expPlayerNormal = 0;
		public int expPlayerHard = 0;
		public int expPlayerExpert = 0;

		//---- Level Variabel ----//
		public int maxLevelPlayer = 0;
		public int upEnergyPlayer = 0;
		public int upMaxCardPlayer = 0;

		//---- EXP Level Variabel ----//
		public int expSongEasy = 0;
		public int expSongNormal = 0;
		public int expSongHard = 0;
		public int expSongExpert = 0;

		//---- Collection Variabel ----//
		public int collectionDiamond = 0;
		public string idRewardCollectionDimond;

		//---- Coin Variabel ----//

		public int coinSongEasy = 0;
		public int coinSongNormal = 0;
		public int coinSongHard = 0;
		public int coinSongExpert = 0;

		public string idCoinReward;

		//---- Starting Player Variabel ----//
		public int diamondStartPlayer = 0;
		public int coinStartPlayer = 0;
		public int energyStartPlayer = 0;

		//---- Starting Limit Card Variabel ----//
		public int startLimitCard = 0;

		//---- Card Price Variabel ----//
		public int coinEvolution = 0;

		//---- Base Score Variabel ----//
		public int baseScorePlay = 0;

		//--------//

		public bool isActiveServer = false;
		public DataLanguage detailAlertServer = new DataLanguage();
    }
}
