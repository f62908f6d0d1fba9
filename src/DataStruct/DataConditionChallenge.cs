/*
 * Serializable challenge condition: localized detail, type and team color indexes, character and
 * card id lists, a rarity index, a costume card id and an isSomeone flag.
 */
using System;
using System.Collections.Generic;

namespace DataStruct{
	[Serializable]
	public class DataConditionChallenge
	{
		public string idConditionChallenge;
		public DataLanguage detailCondition = new DataLanguage();
		public int indexTypeChallenge = 0;
		public int indexColorTeam = 0;
		public List<string> listIdCharacter = new List<string>();
		public List<string> listIdCard = new List<string>();
		public int indexRarity = 0;
		public string idCardCostume;
		public bool isSomeone = false;
	}
}
