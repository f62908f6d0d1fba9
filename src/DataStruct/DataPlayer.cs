using System;
using System.Collections.Generic;

namespace DataStruct{
	/// <summary>
	/// Saved player state; the constructor sets the starting values.
	/// </summary>
	[Serializable]
	public class DataPlayer
    {
		//---- ID Server ----//
		public string idPlayer;
		public string namePlayer;

		//---- Level ID Server ----//
		public int levelPlayer = 1;

		//---- Resource ID Server ----//
		public int currentExp = 0;
		/// <summary>
		/// New players start with 30 of 30 energy and 30 card slots.
		/// </summary>
		public int currentEnergy = 30;
		public int maxEnergy = 30;
		public int coin = 0;
		public int diamond = 0;

		//---- Count ID Server ----//
		public int star = 0;
		public int currentCard = 0;
		public int limitCard = 30;

        //---- Temp ID Server ----//
        public string idUser;
		public string producerId;

		//---- Member Or Costume ID Server ----//
		public DataMemberCard dataMemberCard = new DataMemberCard();
		public string idCharacter;
		public string idCardCostume;

		//---- Temp ID Server ----//
		public string nameAssetModelLobby;
		public string idBackgroundLobby;
		public string idDub;
		public string idStagePlay;

		//---- Collection Or Task ID Server ----//
		public List<string> listIdCollectionCard = new List<string>();
		public int diamondCollection = 0;

		//---- Temp ID Server ----//
		public int secTime = 0;
		public string updateDate;
		public bool isActive = false;

		/// <summary>
		/// Repeats the field defaults so both paths give the same starting state.
		/// </summary>
		public DataPlayer(){
			levelPlayer = 1;
			currentEnergy = 30;
			maxEnergy = 30;
			coin = 0;
			diamond = 0;
			limitCard = 30;
		}
	}
}
